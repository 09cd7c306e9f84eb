/*
 * Horizontal then vertical bar, then the same pair for chunk, from 2 to 5.
 */
namespace Borland.Vcl {
	public enum TThemedProgress : byte {
		tpProgressDontCare = 0,
		tpProgressRoot = 1,
		tpBar = 2,
		tpBarVert = 3,
		tpChunk = 4,
		tpChunkVert = 5
	}
}
