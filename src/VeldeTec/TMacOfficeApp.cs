/*
 * Byte-sized enumeration whose only member is oaMacWord, valued 0.
 */
namespace VeldeTec {

	public enum TMacOfficeApp : byte {
		oaMacWord = 0
	};
} // VeldeTec
