using System.Text;

namespace TntLXCRC32.Units
{
	/// <summary>
	/// The standard CRC-32 (IEEE 802.3, as in zip and PNG: reflected polynomial $EDB88320,
	/// initial value and final XOR $FFFFFFFF), computed by System.IO.Hashing.Crc32.
	/// </summary>
	public sealed class TntLXCRC32
	{
		/// <summary>
		/// CRC-32 of the string's characters as the Tnt units hold them: a WideString, i.e.
		/// UTF-16 code units stored low byte first (UTF-16LE, two bytes per char, no BOM, no
		/// terminator). "A" is hashed as the bytes $41 $00. The callers turn the result into a
		/// translation ID with ToString("X") (upper-case hex, no leading zeros), so changing the
		/// encoding would change every ID in existing translation CSV files.
		/// </summary>
		public static uint CalcStringCRC32(string S)
		{
			return System.IO.Hashing.Crc32.HashToUInt32(Encoding.Unicode.GetBytes(S ?? ""));
		}
	}
}
