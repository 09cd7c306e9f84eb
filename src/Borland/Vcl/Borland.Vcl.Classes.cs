using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
namespace Borland.Vcl
{
	/// <summary>
	/// A stream is an abstract method to handle reading or writing data sequentially.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	public abstract class TStream
	{
		/// <summary>
		/// Override SetSize to implement the setting of the size of the stream.
		/// </summary>
		/// <param name="NewSize">The new size of the stream.</param>
		protected internal abstract void SetSize(Int64 NewSize);
		
		/// <summary>
		/// Read reads up to Count bytes from the stream into the Buffer.
		/// </summary>
		/// <param name="Buffer">The buffer to receive the data read from the stream.</param>
		/// <param name="Offset">The offset in the buffer to write the read data from the stream.</param>
		/// <param name="Count"> Count is the maximum number of bytes to read from the stream. Fewer
		///  bytes will be returned if there are fewer bytes available in the stream.</param>
		/// <returns> Read returns the number of bytes actually read.</returns>
		public abstract int Read(ref byte[] Buffer, int Offset, int Count);

		/// <summary>
		/// Write writes up to Count bytes to the stream, and returns the number of bytes written.
		/// </summary>
		/// <param name="Buffer">The buffer to store the data written to the stream.</param>
		/// <param name="Offset">The offset in the buffer to write the read data from the stream.</param>
		/// <param name="Count">Count is the maximum number of bytes to be written.</param>
		public abstract int Write([In] byte[] Buffer, int Offset, int Count);

		/// <summary>
		/// Seek sets the current position in the stream to the specified 0ffset.
		/// Any subsequent read or write method calls will start at this position.
		/// </summary>
		/// <param name="Offset"> Offset is the new position in the stream relative to the starting
		/// position specified in Origin.</param>
		/// <param name="Origin">Origin specifies how to interpret the Offset as follows: When TSeekOrigin.soBeginning
		/// is specified, Offset is interpreted as an offset from the beginning of the stream.
		/// When TSeekOrigin.soCurrent is specified, Offset is interpreted as an offset from
		/// the current position in the stream. When TSeekOrigin.soEnd is specified, Offset
		/// is interpreted as an offset from the end of the stream; thus, a positive offset
		/// is beyond the end of the stream and a negative offset (the usual case) points to
		/// bytes within the bounds of the stream.</param>
		/// <returns>The new position.</returns>
		public abstract Int64 Seek([In] Int64 Offset, TSeekOrigin Origin);

		internal Int64 GetPosition() => Seek(0, TSeekOrigin.soCurrent);
		internal void SetPosition([In] Int64 Pos) => Seek(Pos, TSeekOrigin.soBeginning);

		/// <summary>
		/// Returns the number of bytes actually skipped.
		/// </summary>
		/// <param name="Amount">Amount is the number of bytes from the current position in the stream that will be</param>
		internal Int32 Skip(Int32 Amount)
		{
			// The start position is truncated to Int32, so the returned difference is only
			// meaningful below 2 GB. The result can be less than Amount when the seek is clamped.
			var LStartPos = (Int32) Position;
			return (Int32) (Seek(Amount, TSeekOrigin.soCurrent) - LStartPos);
		}

		/// <summary>
		/// GetSize is a virtual method that returns the size of the stream.
		/// </summary>
		protected internal virtual Int64 GetSize()
		{
			// The current position is saved, the stream is sought to the end to learn its size,
			// and the position is then restored, so a caller's position is unchanged.
			var LPos = Seek(0, TSeekOrigin.soCurrent);
			var Result = Seek(0, TSeekOrigin.soEnd);
			Seek(LPos, TSeekOrigin.soBeginning);
			return Result;
		}

		/// <summary>
		/// Read reads up to Count bytes from the stream into the Buffer.
		/// </summary>
		public virtual int Read(ref byte[] Buffer, int Count) => Read(ref Buffer, 0, Count);

		/// <summary>
		/// Reads one byte from the stream.
		/// </summary>
		public int Read(ref byte Buffer)
		{
			byte[] LBuffer = new byte[1];
			Int32 Result = Read(ref LBuffer, 1);
			Buffer = LBuffer[0];
			return Result;
		}

		/// <summary>
		/// Read reads up to Count bytes from the stream into the Buffer.
		/// </summary>
		public int Read(ref byte Buffer, int Count)
		{
			if (Count != 0)
			{
				// Only the first byte is stored in Buffer. The remaining Count - 1 bytes are
				// skipped, and the result counts both the read and the skipped bytes.
				byte[] LBuffer = new byte[1];
				Int32 Result = Read(ref LBuffer, 1);
				if (Count > 1)
					Result += Skip(Count - 1);
				Buffer = LBuffer[0];
				return Result;
			}
			else
				return 0;
		}

		/// <summary>
		/// Reads 1 Boolean from the stream.
		/// </summary>
		public int Read(ref bool Buffer)
		{
			byte[] LBuffer = {0};
			Int32 Result;
			Result = Read(ref LBuffer, 1);
			Buffer = LBuffer[0] != 0;
			return Result;
		}

		/// <summary>
		/// Reads Count Boolean's from the stream.
		/// </summary>
		public int Read(ref bool Buffer, int Count)
		{
			if (Count != 0)
			{
				byte[] LBuffer = {0};
				Int32 Result = Read(ref LBuffer, 1);
				if (Count > 1)
					Result += Skip(Count - 1);
				Buffer = LBuffer[0] != 0;
				return Result;
			}
			else
				return 0;
		}

		/// <summary>
		/// Reads 1 char from the stream.
		/// </summary>
		public int Read(ref char Buffer)
		{
			byte[] LBuffer = {0, 0};
			Int32 Result;
			Result = Read(ref LBuffer, 2);
			// The two bytes are combined little-endian. Example: bytes 0x41 0x00 give 'A'.
			Buffer = (char) (LBuffer[0] | LBuffer[1] << 8);
			return Result;
		}

		/// <summary>
		/// Reads Count char's from the stream.
		/// </summary>
		public int Read(ref char Buffer, int Count)
		{
			Int32 Result = default;
			var LBytes = new byte[2];
			Int32 LSkipped = 0;
			// Count caps the bytes read into the value at 2. Any bytes beyond that are skipped but
			// still counted in the result. Example: Count 5 reads 2 bytes and skips 3, so the
			// result is 5.
			if (Count > 2)
			{
				LSkipped = Count - 2;
				Count = 2;
			}
			if (Count != 0)
			{
				// High bytes are cleared so that a partial read of 1 byte yields a zero-extended
				// value.
				LBytes[1] = 0;
				Result = Read(ref LBytes, Count);
				Buffer = (char) (LBytes[0] | LBytes[1] << 8);
				if (LSkipped != 0)
					Result += Skip(LSkipped);
			}
			else
				return Result;
			return Result;
		}

		/// <summary>
		/// Reads 1 char from the stream.
		/// </summary>
		public int Read(ref AnsiChar Buffer)
		{
			byte[] LBuffer = new byte[1];
			Int32 Result;
			Result = Read(ref LBuffer, 1);
			Buffer = (AnsiChar) LBuffer[0];
			return Result;
		}

		/// <summary>
		/// Reads Count char's from the stream.
		/// </summary>
		public int Read(ref AnsiChar Buffer, int Count)
		{
			if (Count != 0)
			{
				byte[] LBuffer = new byte[1];
				Int32 Result = Read(ref LBuffer, 1);
				if (Count > 1)
					Result += Skip(Count - 1);
				Buffer = (AnsiChar) LBuffer[0];
				return Result;
			}
			else
				return 0;
		}

		/// <summary>
		/// Reads 1 SByte from the stream.
		/// </summary>
		public int Read(ref sbyte Buffer)
		{
			byte[] LBuffer = new byte[1];
			Int32 Result;
			Result = Read(ref LBuffer, 1);
			Buffer = (sbyte) LBuffer[0];
			return Result;
		}

		/// <summary>
		/// Reads Count SByte's from the stream.
		/// </summary>
		public int Read(ref sbyte Buffer, int Count)
		{
			if (Count != 0)
			{
				byte[] LBuffer = new byte[1];
				Int32 Result = Read(ref LBuffer, 1);
				if (Count > 1)
					Result += Skip(Count - 1);
				Buffer = (sbyte) LBuffer[0];
				return Result;
			}
			else
				return 0;
		}

		/// <summary>
		/// Reads 1 Int16 from the stream.
		/// </summary>
		public int Read(ref short Buffer)
		{
			byte[] LBuffer = {0, 0};
			Int32 Result;
			Result = Read(ref LBuffer, 2);
			Buffer = (short) (LBuffer[0] | LBuffer[1] << 8);
			return Result;
		}

		/// <summary>
		/// Reads Count Int16's from the stream.
		/// </summary>
		public int Read(ref short Buffer, int Count)
		{
			Int32 Result = default;
			var LBytes = new byte[2];
			Int32 LSkipped = 0;
			if (Count > 2)
			{
				LSkipped = Count - 2;
				Count = 2;
			}
			if (Count != 0)
			{
				LBytes[1] = 0;
				Result = Read(ref LBytes, Count);
				Buffer = (short) (LBytes[0] | LBytes[1] << 8);
				if (LSkipped != 0)
					Result += Skip(LSkipped);
			}
			else
				return Result;
			return Result;
		}

		/// <summary>
		/// Reads 1 UInt16 from the stream.
		/// </summary>
		public int Read(ref ushort Buffer)
		{
			byte[] LBuffer = {0, 0};
			Int32 Result;
			Result = Read(ref LBuffer, 2);
			Buffer = (ushort) (LBuffer[0] | LBuffer[1] << 8);
			return Result;
		}

		/// <summary>
		/// Reads Count UInt16's from the stream.
		/// </summary>
		public int Read(ref ushort Buffer, int Count)
		{
			Int32 Result = default;
			var LBytes = new byte[2];
			Int32 LSkipped = 0;
			if (Count > 2)
			{
				LSkipped = Count - 2;
				Count = 2;
			}
			if (Count != 0)
			{
				LBytes[1] = 0;
				Result = Read(ref LBytes, Count);
				Buffer = (ushort) (LBytes[0] | LBytes[1] << 8);
				if (LSkipped != 0)
					Result += Skip(LSkipped);
			}
			else
				return Result;
			return Result;
		}

		/// <summary>
		/// Reads 1 Int32 from the stream.
		/// </summary>
		public int Read(ref int Buffer)
		{
			byte[] LBuffer = {0, 0, 0, 0};
			Int32 Result;
			Result = Read(ref LBuffer, 4);
			// Little-endian assembly: bytes 01 00 00 80 give 0x80000001, which as Int32 is
			// negative.
			Buffer = LBuffer[0] | LBuffer[1] << 8 | LBuffer[2] << 16 | LBuffer[3] << 24;
			return Result;
		}

		/// <summary>
		/// Reads Count Int32's from the stream.
		/// </summary>
		public int Read(ref int Buffer, int Count)
		{
			Int32 Result = default;
			var LBytes = new byte[4];
			Int32 LSkipped = 0;
			// As in the 2-byte case, at most 4 bytes form the value and the rest are skipped.
			// Count 2 reads only the low half, and the upper bytes stay zero.
			if (Count > 4)
			{
				LSkipped = Count - 4;
				Count = 4;
			}
			if (Count != 0)
			{
				LBytes[1] = 0;
				LBytes[2] = 0;
				LBytes[3] = 0;
				Result = Read(ref LBytes, Count);
				Buffer = LBytes[0] | LBytes[1] << 8 | LBytes[2] << 16 | LBytes[3] << 24;
				if (LSkipped != 0)
					Result += Skip(LSkipped);
			}
			else
				return Result;
			return Result;
		}

		/// <summary>
		/// Reads 1 UInt32 from the stream.
		/// </summary>
		public int Read(ref uint Buffer)
		{
			byte[] LBuffer = {0, 0, 0, 0};
			Int32 Result;
			Result = Read(ref LBuffer, 4);
			Buffer = LBuffer[0] | (uint) LBuffer[1] << 8 | (uint) LBuffer[2] << 16 | (uint) LBuffer[3] << 24;
			return Result;
		}

		/// <summary>
		/// Reads Count UInt32's from the stream.
		/// </summary>
		public int Read(ref uint Buffer, int Count)
		{
			Int32 Result = default;
			var LBytes = new byte[4];
			Int32 LSkipped = 0;
			if (Count > 4)
			{
				LSkipped = Count - 4;
				Count = 4;
			}
			if (Count != 0)
			{
				LBytes[1] = 0;
				LBytes[2] = 0;
				LBytes[3] = 0;
				Result = Read(ref LBytes, Count);
				Buffer = LBytes[0] | (uint) LBytes[1] << 8 | (uint) LBytes[2] << 16 | (uint) LBytes[3] << 24;
				if (LSkipped != 0)
					Result += Skip(LSkipped);
			}
			else
				return Result;
			return Result;
		}

		/// <summary>
		/// Reads 1 Int64 from the stream.
		/// </summary>
		public int Read(ref long Buffer)
		{
			byte[] LBuffer = {0, 0, 0, 0, 0, 0, 0, 0};
			Int32 Result;
			Result = Read(ref LBuffer, 8);
			Buffer = LBuffer[0] | (long) LBuffer[1] << 8 | (long) LBuffer[2] << 16 | (long) LBuffer[3] << 24 | (long)
				LBuffer[4] << 32 | (long) LBuffer[5] << 40 | (long) LBuffer[6] << 48 | (long) LBuffer[7] << 56;
			return Result;
		}

		/// <summary>
		/// Reads Count Int64's from the stream.
		/// </summary>
		public int Read(ref long Buffer, int Count)
		{
			Int32 Result = default;
			var LBytes = new byte[8];
			Int32 LSkipped = 0;
			if (Count > 8)
			{
				LSkipped = Count - 8;
				Count = 8;
			}
			if (Count != 0)
			{
				LBytes[1] = 0;
				LBytes[2] = 0;
				LBytes[3] = 0;
				LBytes[4] = 0;
				LBytes[5] = 0;
				LBytes[6] = 0;
				LBytes[7] = 0;
				Result = Read(ref LBytes, Count);
				Buffer = LBytes[0] | (long) LBytes[1] << 8 | (long) LBytes[2] << 16 | (long) LBytes[3] << 24 | (long)
					LBytes[4] << 32 | (long) LBytes[5] << 40 | (long) LBytes[6] << 48 | (long) LBytes[7] << 56;
				if (LSkipped != 0)
					Result += Skip(LSkipped);
			}
			else
				return Result;
			return Result;
		}

		/// <summary>
		/// Reads 1 UInt64 from the stream.
		/// </summary>
		public int Read(ref ulong Buffer)
		{
			byte[] LBuffer = {0, 0, 0, 0, 0, 0, 0, 0};
			Int32 Result;
			Result = Read(ref LBuffer, 8);
			Buffer = LBuffer[0] | (ulong) LBuffer[1] << 8 | (ulong) LBuffer[2] << 16 | (ulong) LBuffer[3] << 24 |
			         (ulong) LBuffer[4] << 32 | (ulong) LBuffer[5] << 40 | (ulong) LBuffer[6] << 48 | (ulong)
				         LBuffer[7] << 56;
			return Result;
		}

		/// <summary>
		/// Reads Count UInt64's from the stream.
		/// </summary>
		public int Read(ref ulong Buffer, int Count)
		{
			Int32 Result = default;
			var LBytes = new byte[8];
			Int32 LSkipped = 0;
			if (Count > 8)
			{
				LSkipped = Count - 8;
				Count = 8;
			}
			if (Count != 0)
			{
				LBytes[1] = 0;
				LBytes[2] = 0;
				LBytes[3] = 0;
				LBytes[4] = 0;
				LBytes[5] = 0;
				LBytes[6] = 0;
				LBytes[7] = 0;
				Result = Read(ref LBytes, Count);
				Buffer = LBytes[0] | (ulong) LBytes[1] << 8 | (ulong) LBytes[2] << 16 | (ulong) LBytes[3] << 24 |
				         (ulong) LBytes[4] << 32 | (ulong) LBytes[5] << 40 | (ulong) LBytes[6] << 48 | (ulong)
					         LBytes[7] << 56;
				if (LSkipped != 0)
					Result += Skip(LSkipped);
			}
			else
				return Result;
			return Result;
		}

		/// <summary>
		/// Reads 1 Single from the stream.
		/// </summary>
		public int Read(ref float Buffer)
		{
			byte[] LBytes = new byte[4];
			Int32 Result = Read(ref LBytes, 4);
			Buffer = BitConverter.ToSingle(LBytes, 0);
			return Result;
		}

		/// <summary>
		/// Reads Count Single's from the stream.
		/// </summary>
		public int Read(ref float Buffer, int Count)
		{
			Int32 Result;
			var LBytes = new byte[4];
			// Only an exact 4-byte Count decodes a float. Any other Count sets Buffer to 0 and
			// skips Count bytes.
			if (Count != 4)
			{
				Buffer = 0;
				Result = Skip(Count);
			}
			else
			{
				Result = Read(ref LBytes, 4);
				Buffer = BitConverter.ToSingle(LBytes, 0);
			}
			return Result;
		}

		/// <summary>
		/// Reads 1 Double from the stream.
		/// </summary>
		public int Read(ref double Buffer)
		{
			byte[] LBytes = new byte[8];
			Int32 Result = Read(ref LBytes, 8);
			Buffer = BitConverter.ToDouble(LBytes, 0);
			return Result;
		}

		/// <summary>
		/// Reads Count Double's from the stream.
		/// </summary>
		public int Read(ref double Buffer, int Count)
		{
			Int32 Result;
			var LBytes = new byte[8];
			// Only an exact 8-byte Count decodes a double. Other counts yield 0 and skip the
			// bytes.
			if (Count == 8)
			{
				Result = Read(ref LBytes, 8);
				Buffer = BitConverter.ToDouble(LBytes, 0);
			}
			else
			{
				Buffer = 0;
				Result = Skip(Count);
			}
			return Result;
		}

		/// <summary>
		/// Reads 1 Extended from the stream.
		/// </summary>
		public int ReadExtended([Extended] ref double Buffer)
		{
			// The extended format occupies 10 bytes on the stream, and it is converted to double,
			// so some precision can be lost.
			byte[] LBytes = new byte[10];
			Int32 Result = Read(ref LBytes, 10);
			Buffer = Borland.Delphi.Units.System.ExtendedAsBytesToDouble(LBytes);
			return Result;
		}

		/// <summary>
		/// Reads Count Extended's from the stream.
		/// </summary>
		public int ReadExtended([Extended] ref double Buffer, Int32 Count)
		{
			Int32 Result;
			var LBytes = new byte[10];
			// An 8-byte Count is read as a double. A 10-byte Count is read as an 80-bit extended
			// value converted to double. Any other Count yields 0 and skips.
			if (Count == 8)
			{
				Result = Read(ref LBytes, 8);
				Buffer = BitConverter.ToDouble(LBytes, 0);
			}
			else
			{
				if (Count == 10)
				{
					Result = Read(ref LBytes, 10);
					Buffer = Borland.Delphi.Units.System.ExtendedAsBytesToDouble(LBytes);
				}
				else
				{
					Buffer = 0;
					Result = Skip(Count);
				}
			}
			return Result;
		}

		/// <summary>
		/// Write writes up to Count bytes to the stream, and returns the number of bytes written.
		/// </summary>
		public virtual int Write([In] byte[] Buffer, int Count) => Write(Buffer, 0, Count);

		///<summary>Writes a single byte to the stream</summary>
		public int Write([In] byte Buffer)
		{
			byte[] LBuffer = {Buffer};
			return Write(LBuffer, 1);
		}

		///<summary>Writes a single byte to the stream Count times</summary>
		public int Write([In] byte Buffer, int Count)
		{
			// Only the first LCount bytes of the value are written. Extra count is skipped rather
			// than filled, so the gap holds whatever the stream already contained.
			Int32 LCount = Count;
			if (LCount > 1)
				LCount = 1;
			byte[] LBuffer = {Buffer};
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single Boolean to the stream</summary>
		public int Write([In] bool Buffer)
		{
			byte[] LBuffer = {Convert.ToByte(Buffer)};
			return Write(LBuffer, 1);
		}

		///<summary>Writes a single Boolean to the stream Count times</summary>
		public int Write([In] bool Buffer, int Count)
		{
			Int32 LCount = Count;
			if (LCount > 1)
				LCount = 1;
			byte[] LBuffer = {Convert.ToByte(Buffer)};
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single Char to the stream</summary>
		public int Write([In] char Buffer)
		{
			byte[] LBuffer = {(byte) (Buffer & 0xFF), (byte) ((Buffer >> 8) & 0xFF)};
			return Write(LBuffer, 2);
		}

		///<summary>Writes a single Char to the stream Count times</summary>
		public int Write([In] char Buffer, int Count)
		{
			Int32 LCount = Count;
			// Count 1 writes only the low byte of the value.
			if (LCount > 2)
				LCount = 2;
			byte[] LBuffer = {(byte) (Buffer & 0xFF), (byte) ((Buffer >> 8) & 0xFF)};
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single Char to the stream</summary>
		public int Write([In] AnsiChar Buffer)
		{
			byte[] LBuffer = {(byte) Buffer};
			return Write(LBuffer, 1);
		}

		///<summary>Writes a single Char to the stream Count times</summary>
		public int Write([In] AnsiChar Buffer, int Count)
		{
			Int32 LCount = Count;
			if (LCount > 1)
				LCount = 1;
			byte[] LBuffer = {(byte) Buffer};
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single SByte to the stream</summary>
		public int Write([In] sbyte Buffer)
		{
			byte[] LBuffer = {(byte) Buffer};
			return Write(LBuffer, 1);
		}

		///<summary>Writes a single SByte to the stream Count times</summary>
		public int Write([In] sbyte Buffer, int Count)
		{
			Int32 LCount = Count;
			if (LCount > 1)
				LCount = 1;
			byte[] LBuffer = {(byte) Buffer};
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single Int16 to the stream</summary>
		public int Write([In] short Buffer)
		{
			byte[] LBuffer = {(byte) (Buffer & 0xFF), (byte) ((Buffer >> 8) & 0xFF)};
			return Write(LBuffer, 2);
		}

		///<summary>Writes a single Int16 to the stream Count times</summary>
		public int Write([In] short Buffer, int Count)
		{
			Int32 LCount = Count;
			if (LCount > 2)
				LCount = 2;
			byte[] LBuffer = {(byte) (Buffer & 0xFF), (byte) ((Buffer >> 8) & 0xFF)};
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single UInt16 to the stream</summary>
		public int Write([In] ushort Buffer)
		{
			byte[] LBuffer = {(byte) (Buffer & 0xFF), (byte) ((Buffer >> 8) & 0xFF)};
			return Write(LBuffer, 2);
		}

		///<summary>Writes a single UInt16 to the stream Count times</summary>
		public int Write([In] ushort Buffer, int Count)
		{
			Int32 LCount = Count;
			if (LCount > 2)
				LCount = 2;
			byte[] LBuffer = {(byte) (Buffer & 0xFF), (byte) ((Buffer >> 8) & 0xFF)};
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single Int32 to the stream</summary>
		public int Write([In] int Buffer)
		{
			byte[] LBuffer = {(byte) (Buffer & 0xFF), (byte) ((Buffer >> 8) & 0xFF), (byte) ((Buffer >> 16) & 0xFF),
				(byte) ((Buffer >> 24) & 0xFF)};
			return Write(LBuffer, 4);
		}

		///<summary>Writes a single Int32 to the stream Count times</summary>
		public int Write([In] int Buffer, int Count)
		{
			Int32 LCount = Count;
			if (LCount > 4)
				LCount = 4;
			byte[] LBuffer = {(byte) (Buffer & 0xFF), (byte) ((Buffer >> 8) & 0xFF), (byte) ((Buffer >> 16) & 0xFF),
				(byte) ((Buffer >> 24) & 0xFF)};
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single UInt32 to the stream</summary>
		public int Write([In] uint Buffer)
		{
			byte[] LBuffer = {(byte) (Buffer & 0xFF), (byte) ((Buffer >> 8) & 0xFF), (byte) ((Buffer >> 16) & 0xFF),
				(byte) ((Buffer >> 24) & 0xFF)};
			return Write(LBuffer, 4);
		}

		///<summary>Writes a single UInt32 to the stream Count times</summary>
		public int Write([In] uint Buffer, int Count)
		{
			Int32 LCount = Count;
			if (LCount > 4)
				LCount = 4;
			byte[] LBuffer = {(byte) (Buffer & 0xFF), (byte) ((Buffer >> 8) & 0xFF), (byte) ((Buffer >> 16) & 0xFF),
				(byte) ((Buffer >> 24) & 0xFF)};
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single Int64 to the stream</summary>
		public int Write([In] long Buffer) => Write(BitConverter.GetBytes(Buffer), 8);

		///<summary>Writes a single Int64 to the stream Count times</summary>
		public int Write([In] long Buffer, int Count)
		{
			Int32 LCount = Count;
			if (LCount > 8)
				LCount = 8;
			// BitConverter uses the machine byte order, which is little-endian on the usual .NET
			// platforms and matches the manual shifts used for the smaller types.
			var LBuffer = BitConverter.GetBytes(Buffer);
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single UInt64 to the stream</summary>
		public int Write([In] ulong Buffer) => Write(BitConverter.GetBytes(Buffer), 8);

		///<summary>Writes a single UInt64 to the stream Count times</summary>
		public int Write([In] ulong Buffer, int Count)
		{
			Int32 LCount = Count;
			if (LCount > 8)
				LCount = 8;
			var LBuffer = BitConverter.GetBytes(Buffer);
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single Single to the stream</summary>
		public int Write([In] float Buffer) => Write(BitConverter.GetBytes(Buffer), 4);

		///<summary>Writes a single Single to the stream Count times</summary>
		public int Write([In] float Buffer, int Count)
		{
			Int32 LCount = Count;
			if (LCount > 4)
				LCount = 4;
			var LBuffer = BitConverter.GetBytes(Buffer);
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single Double to the stream</summary>
		public int Write([In] double Buffer) => Write(BitConverter.GetBytes(Buffer), 8);

		///<summary>Writes a single Double to the stream Count times</summary>
		public int Write([In] double Buffer, int Count)
		{
			Int32 LCount = Count;
			if (LCount > 8)
				LCount = 8;
			var LBuffer = BitConverter.GetBytes(Buffer);
			Int32 Result = Write(LBuffer, LCount);
			if (LCount < Count)
				Result += Skip(Count - LCount);
			return Result;
		}

		///<summary>Writes a single Extended to the stream</summary>
		public int WriteExtended([In] [Extended] double Buffer) => Write(Borland.Delphi.Units.System.DoubleToExtendedAsBytes(Buffer), 10);

		///<summary>Writes a single Extended to the stream Count times</summary>
		public int WriteExtended([In] [Extended] double Buffer, Int32 Count)
		{
			// This mirrors ReadExtended: 8 bytes are written as a double and 10 bytes as extended.
			// Any other Count writes nothing and only moves the position by Count.
			if (Count == 8)
				return Write(BitConverter.GetBytes(Buffer), 8);
			else if (Count == 10)
				return Write(Borland.Delphi.Units.System.DoubleToExtendedAsBytes(Buffer), 10);
			return Skip(Count);
		}

		/// <summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		/// </summary>
		public void ReadBuffer(byte[] Buffer, int Count)
		{
			// A Count of zero is a no-op. A short read of any nonzero count raises EReadError.
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref byte Buffer)
		{
			if (Read(ref Buffer) != 1)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref byte Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref bool Buffer)
		{
			if (Read(ref Buffer) != 1)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref bool Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref char Buffer)
		{
			// The fixed-size overloads compare against the type's byte width, so end-of-stream in
			// the middle of a value raises an error.
			if (Read(ref Buffer) != 2)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref char Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref AnsiChar Buffer)
		{
			if (Read(ref Buffer) != 1)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref AnsiChar Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref sbyte Buffer)
		{
			if (Read(ref Buffer) != 1)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref sbyte Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref short Buffer)
		{
			if (Read(ref Buffer) != 2)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref short Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref ushort Buffer)
		{
			if (Read(ref Buffer) != 2)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref ushort Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref int Buffer)
		{
			if (Read(ref Buffer) != 4)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref int Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref uint Buffer)
		{
			if (Read(ref Buffer) != 4)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref uint Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref long Buffer)
		{
			if (Read(ref Buffer) != 8)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref long Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref ulong Buffer)
		{
			if (Read(ref Buffer) != 8)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref ulong Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref float Buffer)
		{
			if (Read(ref Buffer) != 4)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref float Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref double Buffer)
		{
			if (Read(ref Buffer) != 8)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBuffer(ref double Buffer, int Count)
		{
			if ((Count != 0) && (Read(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBufferExtended([Extended] ref double Buffer)
		{
			if (ReadExtended(ref Buffer) != 10)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		///<summary>
		/// Read the count bytes from the stream into the buffer or throw 
		/// an exception if they can't be read.
		///</summary>
		public void ReadBufferExtended([Extended] ref double Buffer, Int32 Count)
		{
			if ((Count != 0) && (ReadExtended(ref Buffer, Count) != Count))
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}

		/// <summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		/// </summary>
		public void WriteBuffer([In] byte[] Buffer, int Count)
		{
			// A Count of zero is a no-op. A short write raises EWriteError.
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] byte Buffer)
		{
			if (Write(Buffer) != 1)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] byte Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] bool Buffer)
		{
			if (Write(Buffer) != 1)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] bool Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] char Buffer)
		{
			if (Write(Buffer) != 2)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] char Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] AnsiChar Buffer)
		{
			if (Write(Buffer) != 1)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] AnsiChar Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] sbyte Buffer)
		{
			if (Write(Buffer) != 1)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] sbyte Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] short Buffer)
		{
			if (Write(Buffer) != 2)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] short Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] ushort Buffer)
		{
			if (Write(Buffer) != 2)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] ushort Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] int Buffer)
		{
			// This passes an explicit 4 so that the Count overload writes the full Int32.
			if (Write(Buffer, 4) != 4)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] int Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] uint Buffer)
		{
			if (Write(Buffer) != 4)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] uint Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] long Buffer)
		{
			if (Write(Buffer) != 8)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] long Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] ulong Buffer)
		{
			if (Write(Buffer) != 8)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] ulong Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] float Buffer)
		{
			if (Write(Buffer) != 4)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] float Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] double Buffer)
		{
			if (Write(Buffer) != 8)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBuffer([In] double Buffer, int Count)
		{
			if ((Count != 0) && (Write(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBufferExtended([In] [Extended] double Buffer)
		{
			if (WriteExtended(Buffer) != 10)
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		///<summary>
		/// Write the count bytes from the buffer to the stream or throw 
		/// an exception.
		///</summary>
		public void WriteBufferExtended([In] [Extended] double Buffer, Int32 Count)
		{
			if ((Count != 0) && (WriteExtended(Buffer, Count) != Count))
				throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
		}

		/// <summary>
		/// CopyFrom copies Count bytes from the Source stream to the current object. If Count
		/// is zero, then the Source stream is reset to position zero, then all data is copied.
		/// The number of bytes actually copied is returned.
		/// </summary>
		public Int64 CopyFrom(TStream Source, Int64 Count)
		{
			Int32 ChunkSize;
			// A Count of zero means the whole source: the source is rewound to 0 and its full size
			// is copied, whatever its current position.
			if (Count == 0)
			{
				Source.Position = 0;
				Count = Source.Size;
			}
			// The return value is the requested or whole-stream count, not a running total,
			// because a short transfer raises an exception before the method can return.
			var Result = Count;
			// Data is copied in chunks of at most 61440 bytes, so the buffer stays bounded for
			// large streams.
			if (Count > 61440)
				ChunkSize = 61440;
			else
				ChunkSize = (Int32) Count;
			// A negative Count would make ChunkSize negative; this clamps the buffer length to 0
			// so the array allocation does not throw.
			byte[] Buffer = new byte[ChunkSize >= 0 ? ChunkSize : 0];
			while (Count != 0)
			{
				Int32 NumRead;
				if (Count > ChunkSize)
					NumRead = ChunkSize;
				else
					NumRead = (Int32) Count;
				// ReadBuffer and WriteBuffer throw on a short transfer, so the loop either copies
				// exactly Count bytes or fails with an exception.
				Source.ReadBuffer(Buffer, NumRead);
				WriteBuffer(Buffer, NumRead);
				Count -= NumRead;
			}
			return Result;
		}
		
		public static implicit operator Stream([In] TStream Value)
		{
			// A wrapper around a CLR stream hands back its own Handle rather than wrapping it a
			// second time. Any other TStream gets an adapter.
			var cs = Value as TCLRStreamWrapper;
			return (cs != null) ? cs.Handle : new TStreamToCLRStream(Value);
		}
		public static implicit operator TStream([In] Stream Value) => new TCLRStreamWrapper(Value);

		public byte ReadByte()
		{
			// If the stream is at its end, no byte is read and 0 is returned, so end-of-stream
			// cannot be told apart from a zero byte.
			byte Result = default;
			Read(ref Result);
			return Result;
		}

		public Component ReadComponent(Component Instance)
		{
			// The reader is freed in finally, so its buffer is released even when reading the
			// component fails.
			TReader LReader = new TReader(this, 4096);
			try
			{
				return LReader.ReadRootComponent(Instance);
			}
			finally
			{
				LReader.Free();
			}
		}

		/// <summary>
		/// Returns a read component implementation. 
		/// </summary>
		public Component ReadComponentRes(Component Instance)
		{
			// The header must be consumed first so that the reader starts at the component body.
			ReadResHeader();
			Instance = ReadComponent(Instance);
			return Instance;
		}

		public void WriteComponent(Component Instance) => WriteDescendent(Instance, null);

		///<summary>
		/// Adds a resource header and instance public key to the stream.
		/// The Instance is then written to the stream.
		///</summary>
		public void WriteComponentRes([In] String ResName, Component Instance)
			=> WriteDescendentRes(ResName, Instance, null);
		
		public virtual void WriteDescendent(Component Instance, Component Ancestor)
		{
			// The writer is freed in finally; freeing it is expected to flush its 4096-byte buffer
			// to this stream.
			var LWriter = new TWriter(this, 4096);
			try
			{
				LWriter.WriteDescendent(Instance, Ancestor);
			}
			finally
			{
				LWriter.Free();
			}
		}
		
		/// <summary>
		/// Adds a resource header and instance public key to the stream.
		/// The Instance is then written to the stream.
		/// </summary>
		public void WriteDescendentRes([In] String ResName, Component Instance, Component Ancestor)
		{
			// The header is written with a zero size first; after the body is written, the size is
			// patched in at the offset FixupInfo - 4.
			WriteResourceHeader(ResName, out var LFixupInfo);
			WriteDescendent(Instance, Ancestor);
			FixupResourceHeader(LFixupInfo);
		}

		public void WriteResourceHeader([In] String ResName, out Int32 FixupInfo)
		{
			Int32 J, K, L;
			var Prefix = new byte[80];
			Prefix[0] = 255;
			Prefix[1] = 10;
			Prefix[2] = 0;
			AnsiString S;
			// The name is upper-cased with the invariant locale, so the written header does not
			// depend on the current culture.
			S.Data = Borland.Delphi.Units.System.StringToBytes(Borland.Vcl.Units.SysUtils.UpperCase(ResName, TLocaleOptions.loInvariantLocale));
			K = S.Data?.Length ?? 0;
			// The name is limited to 63 bytes so that the header, which is at most 73 bytes, fits
			// in the 80-byte Prefix and a later 79-byte read covers it.
			if (K > 63)
				K = 63;
			J = 1;
			L = K;
			if (L >= J)
			{
				// L becomes one past the last index, so the loop copies name bytes 1..K into
				// Prefix[3..K+2]. An empty or null name skips the loop and writes only the
				// terminator.
				L++;
				do
				{
					Prefix[2 + J] = S.Data[J - 1];
					J++;
				} while (J != L);
			}
			Prefix[3 + K] = 0;
			// L is the full header length: three signature bytes, K name bytes, one terminator and
			// six trailing bytes. Example: the name "FORM1" gives K = 5 and L = 15.
			L = K + 10;
			// These two bytes follow the name terminator, and the last four bytes are zeroed here;
			// FixupResourceHeader later overwrites those four bytes with the body size.
			Prefix[L - 6] = 48;
			Prefix[L - 5] = 16;
			Prefix[L - 4] = 0;
			Prefix[L - 3] = 0;
			Prefix[L - 2] = 0;
			Prefix[L - 1] = 0;
			// Write the resource name formatted as a windows resource
			WriteBuffer(Prefix, L);
			// Return something that can be used to fix up the header
			FixupInfo = (Int32)Position;
		}

		public void FixupResourceHeader(Int32 FixupInfo)
		{
			// The size is the number of bytes written since WriteResourceHeader returned, so it
			// covers only the component body. Example: FixupInfo 16 and Position 116 give a size
			// of 100.
			var Size = (Int32) (Position - FixupInfo);
			// The last four bytes of the header written by WriteResourceHeader hold the size, so
			// they start at FixupInfo - 4; the header is rewritten in place.
			Position = FixupInfo - 4;
			WriteBuffer(Size, 4);
			// This returns to the end of the body so that later writes append after the component
			// and do not overwrite it.
			Position = FixupInfo + Size;
		}

		public void ReadResHeader()
		{
			var Prefix = new byte[80];
			// The buffer is zeroed so that a short read leaves zeros, and the terminator search
			// stops inside the buffer.
			for (Int32 I = 0; I != 80; I++)
				Prefix[I] = 0;
			// The read is a fixed 79 bytes, which can run past the header into the component body.
			// J records how many bytes actually arrived, so the seek below can rewind the excess.
			var J = Read(ref Prefix, 79);
			// Only the three-byte signature written by WriteResourceHeader is accepted; any other
			// start raises EInvalidImage.
			if ((Prefix[0] == 255) && (Prefix[1] == 10) && (Prefix[2] == 0))
			{
				var L = 0;
				// This scans for the zero byte that ends the name, starting after the three
				// signature bytes.
				for (; Prefix[3 + L] != 0; L++)
				{
				}
				// The header length is L + 10, and J bytes were consumed. Seeking by the
				// difference leaves the position at the first byte of the body. Example: name
				// length 5 and J = 79 give a seek of -64.
				Seek(L + 10 - J, TSeekOrigin.soCurrent);
			}
			else
				throw new EInvalidImage(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SInvalidImage"));
		}

		[Browsable(false)]
		public Int64 Position
		{
			get => GetPosition();
			[param: In] set => SetPosition(value);
		}

		[Browsable(false)]
		public Int64 Size { get => GetSize(); set => SetSize(value); }
		public void Free() => TObjectHelper.Free(this);
		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType() => TObjectHelper.ClassType(this);

		[TMethod(4u)]
		public static string ClassName(MetaTStream Self) => TObjectHelper.ClassName(Self);

		[TMethod(4u)]
		public static bool ClassNameIs(MetaTStream Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(MetaTStream Self) => TObjectHelper.ClassParent(Self);

		[TMethod(4u)]
		public static System.Type ClassInfo(MetaTStream Self) => TObjectHelper.ClassInfo(Self);

		[TMethod(4u)]
		public static bool InheritsFrom(MetaTStream Self, ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);

		[TMethod(4u)]
		public static MemberInfo MethodAddress(MetaTStream Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

		[TMethod(4u)]
		public static string MethodName(MetaTStream Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

		/// <summary>
		/// Running the unit's class constructor first ensures that its initialisation has happened
		/// before any stream is used.
		/// </summary>
		static TStream() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);

		public TStream()
		{
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTStream : ClassReference
		{
			public static MetaTStream Instance;

			public MetaTStream() => FInstanceTypeHandle = typeof(TStream).TypeHandle;
			static MetaTStream()
			{
				// The shared metaclass instance is created before the TStream class constructor
				// runs, so the class references are ready.
				Instance = new MetaTStream();
				RuntimeHelpers.RunClassConstructor(typeof(TStream).TypeHandle);
			}
			/// <summary>
			/// The base metaclass creates no instance and returns null.
			/// </summary>
			public virtual object CreateInstance() => null;
		}
	}
}
