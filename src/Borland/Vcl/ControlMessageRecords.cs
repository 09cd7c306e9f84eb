using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	// The component message records of the Controls unit (CM_*). Like the WM_* records they read
	// their fields out of the TMessage they were made from. An object travels in WParam or LParam
	// as a GCHandle: the sender's record takes a weak handle to it (freed when the record is freed,
	// or when it is collected) and the receiver's record turns the handle back into the object.
	// A record in WParam or LParam is a pointer to unmanaged memory the sender filled.

	/// <summary>
	/// Turns objects into the handle values a message carries and back.
	/// </summary>
	internal static class MessageObjects
	{
		/// <summary>
		/// Frees the handle Slot holds, if any, and makes it a weak handle to Value (none for
		/// null); returns the handle value to put in the message, 0 for null.
		/// </summary>
		internal static IntPtr Hold(ref GCHandle Slot, object Value)
		{
			Release(ref Slot);
			if (Value == null)
				return IntPtr.Zero;
			Slot = GCHandle.Alloc(Value, GCHandleType.Weak);
			return GCHandle.ToIntPtr(Slot);
		}

		internal static void Release(ref GCHandle Slot)
		{
			if (Slot.IsAllocated)
				Slot.Free();
		}

		/// <summary>
		/// The object behind a handle value from a message; null for 0 or an object already gone.
		/// </summary>
		internal static object Target(IntPtr Value)
		{
			if (Value == IntPtr.Zero)
				return null;
			return GCHandle.FromIntPtr(Value).Target;
		}
	}

	/// <summary>
	/// A component message whose data lives in the record the sender built: LParam carries that
	/// record, so every record made from the message reads and writes the sender's fields, and the
	/// sender sees what the receiver wrote once Perform returns.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMObjectMsg : TWMNoParams, IDisposable
	{
		private GCHandle FSelf;

		/// <summary>
		/// The record the data lives in: this one on the sending side, the sender's on the
		/// receiving side.
		/// </summary>
		internal readonly TCMObjectMsg FSource;

		public TCMObjectMsg()
		{
			FSource = this;
			SetLParam(MessageObjects.Hold(ref FSelf, this));
		}

		public TCMObjectMsg(TMessage Message) : base(Message)
		{
			FSource = (MessageObjects.Target(GetLParam()) as TCMObjectMsg) ?? this;
		}

		public void Dispose()
		{
			MessageObjects.Release(ref FSelf);
			GC.SuppressFinalize(this);
		}

		~TCMObjectMsg()
		{
			MessageObjects.Release(ref FSelf);
		}
	}

	/// <summary>
	/// CM_MOUSEACTIVATE: the mouse activation the control is asked about.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMMouseActivate : TCMObjectMsg
	{
		private TMouseActivateRec FMouseActivateRec;

		[System.ComponentModel.Browsable(false)]
		public TMouseActivateRec MouseActivateRec
		{
			get
			{
				return ((TCMMouseActivate)FSource).FMouseActivateRec;
			}
			[param: In]
			set
			{
				((TCMMouseActivate)FSource).FMouseActivateRec = value;
			}
		}

		public TCMMouseActivate()
		{
		}

		public TCMMouseActivate(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// CM_HINTSHOW: the hint about to be shown; the control may change any field of HintInfo, and
	/// a nonzero Result stops the hint.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMHintInfo : TCMObjectMsg
	{
		private THintInfo FHintInfo;

		[System.ComponentModel.Browsable(false)]
		public THintInfo HintInfo
		{
			get
			{
				return ((TCMHintInfo)FSource).FHintInfo;
			}
			[param: In]
			set
			{
				((TCMHintInfo)FSource).FHintInfo = value;
			}
		}

		public TCMHintInfo()
		{
		}

		public TCMHintInfo(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// CM_CANCELMODE: the control that asks the others to end their modes (drag, capture, an open
	/// drop-down) travels in LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMCancelMode : TWMNoParams, IDisposable
	{
		private GCHandle FSender;

		[System.ComponentModel.Browsable(false)]
		public TControl Sender
		{
			get
			{
				return MessageObjects.Target(GetLParam()) as TControl;
			}
			[param: In]
			set
			{
				SetLParam(MessageObjects.Hold(ref FSender, value));
			}
		}

		public void Dispose()
		{
			MessageObjects.Release(ref FSender);
			GC.SuppressFinalize(this);
		}

		~TCMCancelMode()
		{
			MessageObjects.Release(ref FSender);
		}

		public TCMCancelMode()
		{
		}

		public TCMCancelMode(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// CM_DRAG: the drag step in WParam, the drag record in LParam. The record is shared, so a
	/// Target the receiver writes into it is seen by the sender.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMDrag : TWMNoParams, IDisposable
	{
		private GCHandle FDragRec;

		[System.ComponentModel.Browsable(false)]
		public TDragMessage DragMessage
		{
			get
			{
				return (TDragMessage)(Int64)GetWParam();
			}
			[param: In]
			set
			{
				SetWParam((IntPtr)(Int32)value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public TDragRec DragRec
		{
			get
			{
				return MessageObjects.Target(GetLParam()) as TDragRec;
			}
			[param: In]
			set
			{
				if (!object.ReferenceEquals(value, DragRec))
					SetLParam(MessageObjects.Hold(ref FDragRec, value));
			}
		}

		public void Dispose()
		{
			MessageObjects.Release(ref FDragRec);
			GC.SuppressFinalize(this);
		}

		~TCMDrag()
		{
			MessageObjects.Release(ref FDragRec);
		}

		public TCMDrag()
		{
		}

		public TCMDrag(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// CM_DOCKNOTIFICATION: a docked client control passes on one of its messages (the
	/// notification record: the client's message and its parameters) to its host dock site.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMDockNotification : TCMObjectMsg
	{
		private TControl FClient;
		private TDockNotifyRec FNotifyRec;

		[System.ComponentModel.Browsable(false)]
		public TControl Client
		{
			get
			{
				return ((TCMDockNotification)FSource).FClient;
			}
			[param: In]
			set
			{
				((TCMDockNotification)FSource).FClient = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public TDockNotifyRec NotifyRec
		{
			get
			{
				return ((TCMDockNotification)FSource).FNotifyRec;
			}
			[param: In]
			set
			{
				((TCMDockNotification)FSource).FNotifyRec = value;
			}
		}

		public TCMDockNotification()
		{
		}

		public TCMDockNotification(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// CM_POPUPHWNDDESTROY: WParam points to what the destroyed popup form was, LParam is the
	/// window of the control that owned it.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMPopupHWndDestroy : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public TPopupFormInfo PopupFormInfo
		{
			get
			{
				return (TPopupFormInfo)Marshal.PtrToStructure(GetWParam(), typeof(TPopupFormInfo));
			}
		}

		[System.ComponentModel.Browsable(false)]
		public IntPtr PopupControlWnd
		{
			get
			{
				return GetLParamHWND();
			}
		}

		public TCMPopupHWndDestroy()
		{
		}

		public TCMPopupHWndDestroy(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// CM_CREATEPOPUP: the id of the popup form to create again in WParam, the window that owns
	/// it in LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMCreatePopup : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr PopupID
		{
			get
			{
				return GetWParam();
			}
		}

		[System.ComponentModel.Browsable(false)]
		public IntPtr OwnerWnd
		{
			get
			{
				return GetLParamHWND();
			}
		}

		public TCMCreatePopup()
		{
		}

		public TCMCreatePopup(TMessage Message) : base(Message)
		{
		}

		/// <summary>
		/// Reads Message as a TCMCreatePopup: the record is made over the same TMessage, so what is written
		/// through it lands in Message.
		/// </summary>
		public static explicit operator TCMCreatePopup(TMessage Message)
		{
			return new TCMCreatePopup(Message);
		}
	}

	/// <summary>
	/// CM_PARENTFONTCHANGED: WParam nonzero when LParam carries the parent's font (a GCHandle);
	/// zero means the default font.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMParentFontChanged : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public TFont Font
		{
			get
			{
				return MessageObjects.Target(GetLParam()) as TFont;
			}
		}

		public TCMParentFontChanged()
		{
		}

		public TCMParentFontChanged(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// CM_CONTROLLISTCHANGE and the other messages about a child control.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMControlMsg : TWMNoParams
	{
		public TCMControlMsg()
		{
		}

		public TCMControlMsg(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// CM_CHILDKEY: a key a child control got, passed up to its parents.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMChildKey : TWMNoParams
	{
		public TCMChildKey()
		{
		}

		public TCMChildKey(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// CM_CHANGED: a child control changed, passed up to its parents.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMChanged : TWMNoParams
	{
		public TCMChanged()
		{
		}

		public TCMChanged(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// CM_MOUSEWHEEL: a mouse wheel turn passed on to a control.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCMMouseWheel : TWMNoParams
	{
		public TCMMouseWheel()
		{
		}

		public TCMMouseWheel(TMessage Message) : base(Message)
		{
		}
	}
}
