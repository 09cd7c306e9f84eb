using System;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	using Windows = Borland.Vcl.Units.Windows;

	/// <summary>
	/// Image list that can show one of its images under the mouse while something is dragged:
	/// BeginDrag starts showing it over a window, DragMove moves it, EndDrag takes it away.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TDragImageList : TCustomImageList
	{
		/// <summary>The crNone cursor: no cursor is combined with the drag image.</summary>
		private const TCursor crNone = (TCursor)(-1);

		internal TCursor FDragCursor;
		internal bool FDragging;
		internal IntPtr FDragHandle;
		internal TPoint FDragHotspot;
		internal int FDragIndex;

		public TDragImageList(Component AOwner) : base(AOwner)
		{
		}

		protected internal override void Initialize()
		{
			base.Initialize();
			DragCursor = crNone;
		}

		/// <summary>
		/// Starts showing the drag image over Window at (X, Y) and captures the mouse for it.
		/// Without a native image list nothing is shown and the result is false.
		/// </summary>
		public bool BeginDrag(IntPtr Window, int X, int Y)
		{
			bool Result = false;
			if (HandleAllocated())
			{
				if (!Dragging)
					SetDragImage(FDragIndex, FDragHotspot.X, FDragHotspot.Y);
				Result = DragLock(Window, X, Y);
				if (Result)
					Windows.SetCapture(Window);
			}
			return Result;
		}

		/// <summary>
		/// Moves the drag image to another window; locking the window it is already over does
		/// nothing.
		/// </summary>
		public bool DragLock(IntPtr Window, int XPos, int YPos)
		{
			bool Result = false;
			if (HandleAllocated() && Window != FDragHandle)
			{
				DragUnlock();
				FDragHandle = Window;
				Result = CommCtrl.ImageList_DragEnter(FDragHandle, XPos, YPos);
			}
			return Result;
		}

		public bool DragMove(int X, int Y)
		{
			if (HandleAllocated())
				return CommCtrl.ImageList_DragMove(X, Y);
			return false;
		}

		public void DragUnlock()
		{
			if (HandleAllocated() && FDragHandle != IntPtr.Zero)
			{
				CommCtrl.ImageList_DragLeave(FDragHandle);
				FDragHandle = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Takes the drag image away and releases the mouse; false when no drag was going on.
		/// </summary>
		public bool EndDrag()
		{
			bool Result = false;
			if (HandleAllocated() && Dragging)
			{
				DragUnlock();
				CommCtrl.ImageList_EndDrag();
				Result = true;
				FDragging = false;
				DragCursor = crNone;
				Windows.ReleaseCapture();
			}
			return Result;
		}

		/// <summary>
		/// Chooses the image to drag and its hot spot; a drag still shown is ended first.
		/// </summary>
		public bool SetDragImage(int Index, int HotSpotX, int HotSpotY)
		{
			bool Result = false;
			if (HandleAllocated())
			{
				CommCtrl.ImageList_EndDrag();
				Result = CommCtrl.ImageList_BeginDrag(Handle, Index, HotSpotX, HotSpotY);
				FDragIndex = Index;
				FDragHotspot = Borland.Vcl.Units.Types.Point(HotSpotX, HotSpotY);
				FDragging = Result;
			}
			return Result;
		}

		/// <summary>
		/// Cursor shown with the drag image.
		/// </summary>
		public TCursor DragCursor
		{
			get => FDragCursor;
			set => FDragCursor = value;
		}

		public bool Dragging
		{
			get => FDragging;
		}
	}
}
