/*
 * Pane, gripper pane and gripper are single values 2 to 4.
 */
namespace Borland.Vcl {
	public enum TThemedStatus : byte {
		tsStatusDontCare = 0,
		tsStatusRoot = 1,
		tsPane = 2,
		tsGripperPane = 3,
		tsGripper = 4
	}
}
