using System.Text;

namespace TntLXCRC32.Units
{
	/// <summary>
	/// The standard CRC-32 (IEEE 802.3, as in zip and PNG: reflected polynomial $EDB88320,
	/// initial value and final XOR $FFFFFFFF; "123456789" as single bytes gives $CBF43926).
	/// </summary>
	public sealed class TntLXCRC32
	{
		internal static readonly uint[] Table = CreateTable();

		internal static uint[] CreateTable()
		{
			uint[] Result = new uint[256];
			for (uint I = 0; I < 256; I++)
			{
				uint C = I;
				for (int K = 0; K < 8; K++)
					C = (C & 1) != 0 ? 0xEDB88320u ^ (C >> 1) : C >> 1;
				Result[I] = C;
			}
			return Result;
		}

		internal static uint CalcCRC32(byte[] Bytes)
		{
			uint Crc = 0xFFFFFFFFu;
			foreach (byte B in Bytes)
				Crc = Table[(Crc ^ B) & 0xFF] ^ (Crc >> 8);
			return Crc ^ 0xFFFFFFFFu;
		}

		/// <summary>
		/// CRC-32 of the string's characters as the Tnt units hold them: a WideString, i.e.
		/// UTF-16 code units stored low byte first (UTF-16LE, two bytes per char, no BOM, no
		/// terminator). "A" is hashed as the bytes $41 $00. The callers turn the result into a
		/// translation ID with ToString("X") (upper-case hex, no leading zeros), so changing the
		/// encoding would change every ID in existing translation CSV files.
		/// </summary>
		public static uint CalcStringCRC32(string S)
		{
			return CalcCRC32(Encoding.Unicode.GetBytes(S ?? ""));
		}
	}
}
