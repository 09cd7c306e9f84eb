using System;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	using Windows = Borland.Vcl.Units.Windows;
	/// <summary>
	/// What is being dragged. Controls keeps one in DragObject while a drag runs and updates
	/// DragTarget, DragHandle, DragPos and DragTargetPos as the mouse moves; Finished is called
	/// when the drag ends, dropped or not.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TDragObject : IDisposable
	{
		internal bool FAlwaysShowDragImages;
		internal IntPtr FDragHandle;
		internal TPoint FDragPos;
		internal object FDragTarget;
		internal TPoint FDragTargetPos;
		internal bool FCancelling;
		internal bool FDropped;
		internal bool FRightClickCancels;
		protected internal bool Disposed_;

		public TDragObject()
		{
		}

		public virtual void Dispose()
		{
			Disposed_ = true;
		}

		public void Free() => TObjectHelper.Free(this);

		public bool AlwaysShowDragImages { get { return FAlwaysShowDragImages; } set { FAlwaysShowDragImages = value; } }
		public bool Cancelling { get { return FCancelling; } set { FCancelling = value; } }
		public IntPtr DragHandle { get { return FDragHandle; } set { FDragHandle = value; } }
		public TPoint DragPos { get { return FDragPos; } set { FDragPos = value; } }
		public object DragTarget { get { return FDragTarget; } set { FDragTarget = value; } }
		public TPoint DragTargetPos { get { return FDragTargetPos; } set { FDragTargetPos = value; } }
		public bool Dropped => FDropped;
		public bool RightClickCancels { get { return FRightClickCancels; } set { FRightClickCancels = value; } }

		/// <summary>
		/// The cursor shown over the current target: crDrag when the target accepts, crNoDrop
		/// (-13) when it does not.
		/// </summary>
		protected internal virtual TCursor GetDragCursor(bool Accepted, int X, int Y) =>
			Accepted ? TCursor.crDrag : (TCursor)(-13);

		/// <summary>
		/// Takes the mouse for the drag and returns the window holding the capture (the one
		/// ReleaseCapture is given at the end).
		/// </summary>
		protected internal virtual IntPtr Capture()
		{
			IntPtr Handle = Windows.GetCapture();
			Windows.SetCapture(Handle);
			return Handle;
		}

		/// <summary>
		/// Lets go of the mouse capture the drag took on Handle.
		/// </summary>
		protected internal virtual void ReleaseCapture(IntPtr Handle)
		{
			Windows.ReleaseCapture();
		}

		/// <summary>
		/// Called once at the end of a drag with the target (null when cancelled) and whether it
		/// was accepted. The base object does nothing.
		/// </summary>
		protected internal virtual void Finished(object Target, int X, int Y, bool Accepted)
		{
		}

		public virtual string GetName() => GetType().Name;

		static TDragObject() => RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
	}

	/// <summary>
	/// A drag that belongs to a control: the control being dragged or docked.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TBaseDragControlObject : TDragObject
	{
		internal TControl FControl;

		public TBaseDragControlObject(TControl AControl) : base()
		{
			FControl = AControl;
		}

		public TControl Control { get { return FControl; } set { FControl = value; } }

		protected internal virtual void EndDrag(object Target, int X, int Y)
		{
			FControl.DoEndDrag(Target, X, Y);
		}

		/// <summary>
		/// The control hears of the end of the drag; a drag that was not accepted has no target.
		/// </summary>
		protected internal override void Finished(object Target, int X, int Y, bool Accepted)
		{
			if (!Accepted)
			{
				FControl.DragCanceled();
				Target = null;
			}
			EndDrag(Target, X, Y);
		}
	}

	/// <summary>
	/// The default drag object of a control dragged with DragKind dkDrag; its cursor is the
	/// control's DragCursor.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TDragControlObject : TBaseDragControlObject
	{
		public TDragControlObject(TControl AControl) : base(AControl)
		{
		}

		protected internal override TCursor GetDragCursor(bool Accepted, int X, int Y) =>
			Accepted ? FControl.DragCursor : (TCursor)(-13);
	}

	/// <summary>
	/// The default drag object of a dock drag. DockRect is where the control would land in
	/// screen coordinates; the outline drawn there is erased again (FEraseDockRect keeps what
	/// was drawn). DropAlign and DropOnControl say where in the target it is dropped.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TDragDockObject : TBaseDragControlObject
	{
		internal TRect FDockRect;
		internal TRect FEraseDockRect;
		internal TAlign FDropAlign;
		internal TControl FDropOnControl;
		internal bool FFloating;
		internal int FFrameWidth;

		public TDragDockObject(TControl AControl) : base(AControl)
		{
			FFrameWidth = 4;
		}

		public TRect DockRect { get { return FDockRect; } set { FDockRect = value; } }
		public TAlign DropAlign => FDropAlign;
		public TControl DropOnControl => FDropOnControl;
		public bool Floating { get { return FFloating; } set { FFloating = value; } }
		public int FrameWidth => FFrameWidth;

		/// <summary>
		/// Whether the outline is erased and redrawn on every move.
		/// </summary>
		protected internal virtual bool EraseWhenMoving => true;

		protected internal override TCursor GetDragCursor(bool Accepted, int X, int Y) => TCursor.crDefault;

		protected internal override void EndDrag(object Target, int X, int Y)
		{
			FControl.DoEndDock(Target, X, Y);
		}

		/// <summary>
		/// Draws the dock outline at DockRect on the desktop (a hatched frame in the host).
		/// </summary>
		protected internal virtual void DrawDragDockImage() => DrawDockFrame(FDockRect);

		/// <summary>
		/// Draws the outline again at FEraseDockRect, which takes it away (the frame is drawn
		/// with XOR).
		/// </summary>
		protected internal virtual void EraseDragDockImage() => DrawDockFrame(FEraseDockRect);

		private void DrawDockFrame(TRect Rect)
		{
			IntPtr DC = Windows.GetDC(IntPtr.Zero);
			try
			{
				Windows.PatBlt(DC, Rect.Left, Rect.Top, Rect.Right - Rect.Left, FFrameWidth, 5898313u);
				Windows.PatBlt(DC, Rect.Left, Rect.Bottom - FFrameWidth, Rect.Right - Rect.Left, FFrameWidth, 5898313u);
				Windows.PatBlt(DC, Rect.Left, Rect.Top + FFrameWidth, FFrameWidth, Rect.Bottom - Rect.Top - 2 * FFrameWidth, 5898313u);
				Windows.PatBlt(DC, Rect.Right - FFrameWidth, Rect.Top + FFrameWidth, FFrameWidth, Rect.Bottom - Rect.Top - 2 * FFrameWidth, 5898313u);
			}
			finally
			{
				Windows.ReleaseDC(IntPtr.Zero, DC);
			}
		}
	}
}
