namespace Borland.Vcl
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The 22-byte "placeable" header that precedes a Windows metafile in a .wmf file: the key
	/// 0x9AC6CDD7, the bounding box in metafile units, the units per inch, and a checksum (the XOR
	/// of the ten words before it, see Graphics.ComputeAldusChecksum).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	public struct TMetafileHeader
	{
		public const uint AldusKey = 0x9AC6CDD7;

		public uint Key;
		public short Handle;
		public _SMALL_RECT Box;
		public ushort Inch;
		public uint Reserved;
		public ushort CheckSum;
	}
}
