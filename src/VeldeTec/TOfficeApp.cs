/*
 * Four byte-sized members, oaWord through oaAccess, numbered 0 to 3.
 */
namespace VeldeTec {

	public enum TOfficeApp : byte {
		oaWord = 0,
		oaExcel = 1,
		oaOutlook = 2,
		oaAccess = 3
	};
} // VeldeTec
