/*
 * Three single-valued parts follow DontCare 0 and Root 1, at 2 to 4.
 */
namespace Borland.Vcl {
	public enum TThemedTaskBand : byte {
		ttbTaskBandDontCare = 0,
		ttbTaskBandRoot = 1,
		ttbGroupCount = 2,
		ttbFlashButton = 3,
		ttpFlashButtonGroupMenu = 4
	}
}
