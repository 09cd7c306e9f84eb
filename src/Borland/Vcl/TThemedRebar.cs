/*
 * The gripper takes 2 and 3, the band has six states at 4 to 9, and chevron and vertical chevron
 * each run Normal, Hot, Pressed, Disabled over 10–13 and 14–17.
 */
namespace Borland.Vcl {
	public enum TThemedRebar : byte {
		trRebarDontCare = 0,
		trRebarRoot = 1,
		trGripper = 2,
		trGripperVert = 3,
		trBandNormal = 4,
		trBandHot = 5,
		trBandPressed = 6,
		trBandDisabled = 7,
		trBandChecked = 8,
		trBandHotChecked = 9,
		trChevronNormal = 10,
		trChevronHot = 11,
		trChevronPressed = 12,
		trChevronDisabled = 13,
		trChevronVertNormal = 14,
		trChevronVertHot = 15,
		trChevronVertPressed = 16,
		trChevronVertDisabled = 17
	}
}
