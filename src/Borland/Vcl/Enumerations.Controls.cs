/*
 * Declares the handler type of an undock event; Allow is passed by ref so the handler's answer
 * reaches the caller.
 */
namespace Borland.Vcl {
	public delegate void TUnDockEvent(object Sender, TControl Client, TWinControl NewTarget, ref bool Allow);

}
