/*
 * Byte-sized values: DontCare 0, Root 1, then a single time state at 2.
 */
namespace Borland.Vcl {
	public enum TThemedClock : byte {
		tcClockDontCare = 0,
		tcClockRoot = 1,
		tcTimeNormal = 2
	}
}
