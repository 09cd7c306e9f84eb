namespace Borland.Vcl {
	/// <summary>
	/// The icon a task dialog shows. The ordinal indexes Dialogs.CTaskDlgIcons, whose entry 0 is
	/// no icon and whose next entries are the warning, error and information icon codes.
	/// </summary>
	public enum TTaskDialogIcon : byte {
		tdiNone = 0,
		tdiWarning = 1,
		tdiError = 2,
		tdiInformation = 3
	}
}
