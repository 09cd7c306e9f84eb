/*
 * One time value, at 2, follows DontCare and Root.
 */
namespace Borland.Vcl {
	public enum TThemedTaskBar : byte {
		ttbTaskBarDontCare = 0,
		ttbTaskBarRoot = 1,
		ttbTimeNormal = 2
	}
}
