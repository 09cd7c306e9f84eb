/*
 * Implements the window side of a VCL form. CreateParams picks the owner window, border, position
 * and popup parent; CreateWnd adds the MDI client window for frames; MessageMethod handlers and
 * WndProc process window messages. Setters for BorderStyle, FormStyle, Menu, PopupMode and similar
 * properties either patch window styles in place or destroy and recreate the handle. During that
 * rebuild the recreating flag and the popup-children lists make dependent popup forms come back
 * with it. SetFocusedControl keeps Screen's active form and control current and sends focus
 * messages along the control chain. Actions, shortcuts, help, scaling, streaming and the path from
 * InitializeNewForm to Dispose complete the form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	using Windows = Borland.Vcl.Units.Windows;
	[TUnitName("Borland.Vcl.Forms")]
	public partial class TCustomForm : TScrollingWinControl, IMDIForm, IServiceProvider
	{
		/// <summary>
		/// Control that gets focus when the form is active. SetActiveControl validates it;
		/// SetFocusedControl also assigns it directly.
		/// </summary>
		internal TWinControl FActiveControl;

		/// <summary>
		/// End of the control chain SetFocusedControl last walked to. The next walk starts from
		/// here, and MouseWheelHandler forwards wheel messages to it.
		/// </summary>
		internal TWinControl FFocusedControl;

		internal TBorderIcons FBorderIcons;

		internal TFormBorderStyle FBorderStyle;

		internal bool FSizeChanging;

		internal TWindowState FWindowState;

		/// <summary>
		/// Window state saved by WMShowWindow on one show-status value and replayed on another.
		/// saIgnore means nothing is pending.
		/// </summary>
		internal TShowAction FShowAction;

		internal bool FKeyPreview;

		internal bool FActive;

		internal TFormStyle FFormStyle;

		internal TPosition FPosition;

		internal TDefaultMonitor FDefaultMonitor;

		internal TTileMode FTileMode;

		internal bool FDropTarget;

		internal TPrintScale FPrintScale;

		internal TControlCanvas FCanvas;

		internal string FHelpFile;

		internal TIcon FIcon;

		internal bool FInCMParentBiDiModeChanged;

		internal TMainMenu FMenu;

		/// <summary>
		/// Close sets 2 for a modal form. CloseModal sets 0 when closing is refused or raises.
		/// </summary>
		internal TModalResult FModalResult;

		internal IDesignerHook FDesigner;

		internal TMenuItem FWindowMenu;

		/// <summary>
		/// Zero means unscaled. GetPixelsPerInch then falls back to Screen.PixelsPerInch, and
		/// GetScaled reports false.
		/// </summary>
		internal int FPixelsPerInch;

		internal TMenuItem FObjectMenuItem;

		internal IOleForm FOleForm;

		/// <summary>
		/// Client width read from the stream while csReadingState is set. ReadState may rescale it,
		/// then applies it when reading ends; 0 means none was read.
		/// </summary>
		internal int FClientWidth;

		internal int FClientHeight;

		/// <summary>
		/// Text height stored in the stream. ReadState compares it with the current GetTextHeight
		/// to decide whether to scale.
		/// </summary>
		internal int FTextHeight;

		/// <summary>
		/// Procedure the MDI client window had before CreateWnd subclassed it with ClientWndProc.
		/// CallDefaultClientProc forwards to it.
		/// </summary>
		internal IntPtr FDefClientProc;

		internal TWinControl FActiveOleControl;

		/// <summary>
		/// Border style kept while the form is docked with bsNone. DoDock restores it on undocking.
		/// </summary>
		internal TFormBorderStyle FSavedBorderStyle;

		internal TNotifyEvent FOnActivate;

		internal TCloseEvent FOnClose;

		internal TCloseQueryEvent FOnCloseQuery;

		internal TNotifyEvent FOnDeactivate;

		internal THelpEvent FOnHelp;

		internal TNotifyEvent FOnHide;

		internal TNotifyEvent FOnPaint;

		internal TShortCutEvent FOnShortCut;

		internal TNotifyEvent FOnShow;

		internal TNotifyEvent FOnCreate;

		internal TNotifyEvent FOnDestroy;

		internal bool FAlphaBlend;

		internal byte FAlphaBlendValue;

		/// <summary>
		/// Forms whose windows are owned by this form. GetPopupChildren creates the list on demand,
		/// CreateParams adds to it, and Notification removes freed forms.
		/// </summary>
		internal TList FPopupChildren;

		internal TPopupMode FPopupMode;

		internal TCustomForm FPopupParent;

		/// <summary>
		/// Popup children whose handles went away with this form's handle. CreateWnd calls
		/// UpdateControlState on each and then clears the list.
		/// </summary>
		internal TList FRecreateChildren;

		/// <summary>
		/// Entries appended by CMPopupHwndDestroy. CreateWnd sends each ControlWnd the new window
		/// handle with its ID, then empties the array.
		/// </summary>
		internal TPopupWnd[] FPopupWnds;

		/// <summary>
		/// Owner form recorded by CreateParams. CreateParams reuses it on the next window creation,
		/// and PopupMode, PopupParent, RecreateAsPopup and Notification reset it.
		/// </summary>
		internal TCustomForm FInternalPopupParent;

		/// <summary>
		/// Owner window recorded as a raw handle, from CreateParams or RecreateAsPopup, when no
		/// owner form applies.
		/// </summary>
		internal IntPtr FInternalPopupParentWnd;

		internal bool FScreenSnap;

		/// <summary>
		/// Distance in pixels within which SnapEdge pulls an edge onto the work-area edge.
		/// InitializeNewForm sets 10.
		/// </summary>
		internal int FSnapBuffer;

		internal bool FTransparentColor;

		internal TColor FTransparentColorValue;

		/// <summary>
		/// True while this form is being created as the main form. With
		/// Application.MainFormOnTaskBar on, CreateParams then gives it no owner and adds the
		/// taskbar ex style.
		/// </summary>
		internal bool FCreatingMainForm;

		internal TGlassFrame FGlassFrame;

		/// <summary>
		/// Set when a resize exposes glass that must be repainted whole. The next PaintWindow skips
		/// the clip exclusion once and clears it.
		/// </summary>
		internal bool FRefreshGlassFrame;

		/// <summary>
		/// Wrapper for the MDI client window that CreateWnd makes for fsMDIForm. ClientHandle reads
		/// zero while it is null.
		/// </summary>
		internal THwndWrapper FClientHandle;

		protected internal TFormState FFormState;

		/// <summary>
		/// Sends a message meant for the MDI client window to the procedure it had before
		/// subclassing, and stores the result in Message.
		/// </summary>
		private static void CallDefaultClientProc([In] TCustomForm Self, [In] ref TMessage Message)
		{
			Message.Result = Windows.CallWindowProc(Self.FDefClientProc, Self.ClientHandle, (uint)Message.Msg, Message.WParam, Message.LParam);
		}

		/// <summary>
		/// True when any MDI child is maximized. It checks children 0 to MDIChildCount - 1 and
		/// stops at the first maximized one.
		/// </summary>
		private static bool HasMaximizedMDIChild([In] TCustomForm Self)
		{
			int num = 0;
			int num2 = Self.MDIChildCount - 1;
			int num3 = num;
			if (num2 >= num3)
			{
				num2++;
				do
				{
					if (Self.get_MDIChildren(num3).WindowState == TWindowState.wsMaximized)
					{
						return true;
					}
					num3++;
				}
				while (num3 != num2);
			}
			return false;
		}

		/// <summary>
		/// Called from WMNCCreate outside design time. Only forms that have a border, have the
		/// system-menu icon and are not MDI children are changed. Dialogs lose a fixed set of
		/// system-menu entries. Other forms get the minimize or maximize entry disabled when that
		/// border icon is missing.
		/// </summary>
		private static void ModifySystemMenu([In] TCustomForm Self)
		{
			if (Self.FBorderStyle != 0 && (Self.FBorderIcons & TBorderIcons.biSystemMenu) != 0 && Self.FormStyle != TFormStyle.fsMDIChild)
			{
				IntPtr systemMenu = Windows.GetSystemMenu(Self.Handle, 0);
				if (Self.FBorderStyle == TFormBorderStyle.bsDialog)
				{
					Windows.DeleteMenu(systemMenu, 61744u, 0u);
					Windows.DeleteMenu(systemMenu, 7u, 1024u);
					Windows.DeleteMenu(systemMenu, 5u, 1024u);
					Windows.DeleteMenu(systemMenu, 61488u, 0u);
					Windows.DeleteMenu(systemMenu, 61472u, 0u);
					Windows.DeleteMenu(systemMenu, 61440u, 0u);
					Windows.DeleteMenu(systemMenu, 61728u, 0u);
				}
				else
				{
					if ((Self.FBorderIcons & TBorderIcons.biMinimize) == 0)
					{
						Windows.EnableMenuItem(systemMenu, 61472u, 1u);
					}
					if ((Self.FBorderIcons & TBorderIcons.biMaximize) == 0)
					{
						Windows.EnableMenuItem(systemMenu, 61488u, 1u);
					}
				}
			}
		}

		/// <summary>
		/// Help context for the menu item in Message: first the control ID is looked up as a
		/// command, then the item handle as a handle. Returns 0 when Menu is null or neither lookup
		/// matches.
		/// </summary>
		private static int GetMenuHelpContext([In] ref TWMHelp Message, TMenu Menu)
		{
			int num = 0;
			if (Menu != null)
			{
				TMenu menu = Menu;
				tagHELPINFO helpInfo = Message.HelpInfo;
				num = (int)menu.GetHelpContext(helpInfo.iCtrlId, true);
				if (num == 0)
				{
					TMenu menu2 = Menu;
					tagHELPINFO helpInfo2 = Message.HelpInfo;
					num = (int)menu2.GetHelpContext((int)helpInfo2.hItemHandle, false);
				}
			}
			return num;
		}

		/// <summary>
		/// A control has help when it uses context help with a nonzero context, or keyword help
		/// with a keyword that is not empty. WMHelp walks up the parents until this holds.
		/// </summary>
		private static bool ControlHasHelp([In] TWinControl Control)
		{
			bool result = false;
			if (Control.HelpType == THelpType.htContext && (int)Control.HelpContext != 0)
			{
				result = true;
			}
			else if (Control.HelpType == THelpType.htKeyword && Borland.Delphi.Units.System.CompareStrings(Control.HelpKeyword, "") != 0)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Fills only the output that matches the control's help type; the other output keeps the
		/// caller's value.
		/// </summary>
		private static void GetControlHelp([In] TWinControl Control, ref THelpType HType, ref int ContextID, ref string Keyword)
		{
			if (Control.HelpType == THelpType.htContext)
			{
				HType = THelpType.htContext;
				ContextID = (int)Control.HelpContext;
			}
			else
			{
				HType = THelpType.htKeyword;
				Keyword = Control.HelpKeyword;
			}
		}

		/// <summary>
		/// Moves Edge onto SnapToEdge when it is closer than FSnapBuffer. SnapDistance lets the
		/// right or bottom edge snap through a left or top coordinate. Example with buffer 10: x
		/// 1000, width 300, work-area right 1306 gives |1300 - 1306| = 6, so x becomes 1006.
		/// </summary>
		private static void SnapEdge([In] TCustomForm Self, ref int Edge, int SnapToEdge, int SnapDistance = 0)
		{
			if (System.Math.Abs(Edge + SnapDistance - SnapToEdge) < Self.FSnapBuffer)
			{
				Edge = SnapToEdge - SnapDistance;
			}
		}

		/// <summary>
		/// Calls InitiateAction on every visible action client in Container and recurses into child
		/// containers. A container that is not showing is skipped whole, because Showing is tested
		/// before its children.
		/// </summary>
		private static void InitiateChildActions(TWinControl Container)
		{
			if (Container.Showing)
			{
				int num = 0;
				int num2 = Container.ControlCount - 1;
				int num3 = num;
				if (num2 >= num3)
				{
					num2++;
					do
					{
						TControl control = Container.get_Controls(num3);
						if ((control.ControlStyle & TControlStyle.csActionClient) != 0 && control.Visible)
						{
							control.InitiateAction();
						}
						if (control is TWinControl)
						{
							InitiateChildActions(control as TWinControl);
						}
						num3++;
					}
					while (num3 != num2);
				}
			}
		}

		/// <summary>
		/// The action offered to the form's controls by ActionExecute and ActionUpdate.
		/// </summary>
		private struct ActionContext
		{
			internal TBasicAction Action;
		}

		/// <summary>
		/// A null control, such as a form without an ActiveControl, counts as not handling the
		/// action.
		/// </summary>
		private static bool ExecuteControlAction([In] ref ActionContext context, TControl Control)
		{
			return Control != null && Control.ExecuteAction(context.Action);
		}

		/// <summary>
		/// Depth-first search: a visible control that executes the action ends it with true;
		/// otherwise that control's own children are searched. Returns false when Container is not
		/// showing or nothing handled the action.
		/// </summary>
		private static bool ExecuteChildActions([In] ref ActionContext context, TWinControl Container)
		{
			if (Container.Showing)
			{
				int num = 0;
				int num2 = Container.ControlCount - 1;
				int num3 = num;
				if (num2 >= num3)
				{
					num2++;
					do
					{
						TControl control = Container.get_Controls(num3);
						if ((control.Visible && ExecuteControlAction(ref context, control)) || (control is TWinControl && ExecuteChildActions(ref context, control as TWinControl)))
						{
							return true;
						}
						num3++;
					}
					while (num3 != num2);
				}
			}
			return false;
		}

		private static bool UpdateControlAction([In] ref ActionContext context, TControl Control)
		{
			return Control != null && Control.UpdateAction(context.Action);
		}

		/// <summary>
		/// Same search as ExecuteChildActions, but each control is asked to update the action
		/// instead of executing it.
		/// </summary>
		private static bool UpdateChildActions([In] ref ActionContext context, TWinControl Container)
		{
			if (Container.Showing)
			{
				int num = 0;
				int num2 = Container.ControlCount - 1;
				int num3 = num;
				if (num2 >= num3)
				{
					num2++;
					do
					{
						TControl control = Container.get_Controls(num3);
						if ((control.Visible && UpdateControlAction(ref context, control)) || (control is TWinControl && UpdateChildActions(ref context, control as TWinControl)))
						{
							return true;
						}
						num3++;
					}
					while (num3 != num2);
				}
			}
			return false;
		}

		/// <summary>
		/// Searches the components Owner owns and returns true as soon as one action list accepts
		/// the key as its shortcut. Other components are searched recursively for the components
		/// they own; action lists are not.
		/// </summary>
		private static bool DispatchActionShortCut([In] ref TWMKey Message, [In] Component Owner)
		{
			bool result = false;
			int num = 0;
			int num2 = TComponentHelper.get_ComponentCount(Owner) - 1;
			int num3 = num;
			if (num2 >= num3)
			{
				num2++;
				do
				{
					Component component = TComponentHelper.get_Components(Owner, num3);
					if (component is TCustomActionList)
					{
						if ((component as TCustomActionList).IsShortCut(ref Message))
						{
							result = true;
							break;
						}
					}
					else
					{
						result = DispatchActionShortCut(ref Message, component);
						if (result)
						{
							break;
						}
					}
					num3++;
				}
				while (num3 != num2);
			}
			return result;
		}

		/// <summary>
		/// For an MDI frame with a client window, passes the frame menu and the window-list submenu
		/// to the client in one message; either may be zero. The frame's current menu is compared
		/// before sending, and the menu bar is redrawn only if it was different.
		/// </summary>
		internal void RefreshMDIMenu()
		{
			if (FormStyle == TFormStyle.fsMDIForm && ClientHandle != IntPtr.Zero)
			{
				bool flag;
				IntPtr wParam = IntPtr.Zero;
				if (Menu != null)
				{
					wParam = Menu.Handle;
				}
				IntPtr intPtr = IntPtr.Zero;
				if (WindowMenu != null)
				{
					intPtr = WindowMenu.Handle;
				}
				flag = Windows.GetMenu(Handle) != wParam;
				Windows.SendMessage(ClientHandle, 560u, wParam, intPtr);
				if (flag)
				{
					Windows.DrawMenuBar(Handle);
				}
			}
		}

		/// <summary>
		/// Subclass procedure of the MDI client window. Painting goes to the form's PaintHandler
		/// and background erasing uses the form brush. All other messages go to the saved client
		/// procedure, and two of them are adjusted after it returns.
		/// </summary>
		internal void ClientWndProc(ref TMessage Message)
		{
			IntPtr dc;
			tagPAINTSTRUCT paintStruct = default(tagPAINTSTRUCT);
			TRect rect;
			int msg = Message.Msg;
			switch (msg)
			{
			case 15:
			{
				TWMPaint paintMessage = new TWMPaint(Message);
				dc = paintMessage.DC;
				if (dc == IntPtr.Zero)
				{
					// With no DC in the message, the client window paints itself. The origin is
					// moved by the client window's offset inside the form so the form's drawing
					// lines up: a client at form position (0, 40) shifts the origin by (0, -40).
					paintMessage.DC = Windows.BeginPaint(ClientHandle, out paintStruct);
				}
				try
				{
					if (dc == IntPtr.Zero)
					{
						Windows.GetWindowRect(ClientHandle, out rect);
						rect.TopLeft = ScreenToClient(rect.TopLeft);
						Controls.MoveWindowOrg(paintMessage.DC, -rect.Left, -rect.Top);
					}
					PaintHandler(ref paintMessage);
				}
				finally
				{
					// EndPaint only pairs with the BeginPaint above, so a DC passed in with the
					// message is left alone.
					if (dc == IntPtr.Zero)
					{
						Windows.EndPaint(ClientHandle, ref paintStruct);
					}
				}
				break;
			}
			case 20:
			{
				// Fills the form's client rect, and for an MDI frame also the client window's
				// rect, with the form brush. Result 1 marks the message handled.
				dc = ((TWMEraseBkgnd)Message).DC;
				TRect clientRect = ClientRect;
				Windows.FillRect(dc, ref clientRect, Brush.Handle);
				if (FormStyle == TFormStyle.fsMDIForm && ClientHandle != IntPtr.Zero)
				{
					Windows.GetClientRect(ClientHandle, out rect);
					Windows.FillRect(dc, ref rect, Brush.Handle);
				}
				Message.Result = (IntPtr)1;
				break;
			}
			case 63:
				CallDefaultClientProc(this, ref Message);
				if (FFormStyle == TFormStyle.fsMDIForm)
				{
					// The client edge is hidden while any MDI child is maximized and shown
					// otherwise.
					bool showEdge = !(MDIChildCount != 0 && HasMaximizedMDIChild(this));
					Forms.ShowMDIClientEdge(ClientHandle, showEdge);
				}
				break;
			default:
				if (msg == 132)
				{
					CallDefaultClientProc(this, ref Message);
					// This is the hit-test message, the one WMNCHitTest handles: a default result
					// of 1 is turned into -1, and all other results pass through.
					if (Message.Result == (IntPtr)1)
					{
						Message.Result = (IntPtr)(-1);
					}
				}
				else
				{
					CallDefaultClientProc(this, ref Message);
				}
				break;
			}
		}

		internal TCanvas GetCanvas()
		{
			return FCanvas;
		}

		/// <summary>
		/// Falls back to the application icon when the form's own icon is empty.
		/// </summary>
		[return: THandle]
		internal IntPtr GetIconHandle()
		{
			IntPtr handle = FIcon.Handle;
			if (handle == IntPtr.Zero)
			{
				handle = Borland.Vcl.Units.Forms.Application.GetIconHandle();
			}
			return handle;
		}

		/// <summary>
		/// A form embedded in the designer keeps its position in DesignInfo, left in the high 16
		/// bits as a signed value. Example: DesignInfo 0x00C80064 gives left 200.
		/// </summary>
		internal int GetLeft()
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Parent != null)
			{
				return (short)((TComponentHelper.get_DesignInfo(this) & -65536) >> 16);
			}
			return base.Left;
		}

		/// <summary>
		/// Maps the monitor nearest to the window to Screen's TMonitor object by comparing handles.
		/// </summary>
		internal TMonitor GetMonitor()
		{
			int num;
			TMonitor result = null;
			IntPtr intPtr = MultiMon.MonitorFromWindow(Handle, 2u);
			if (intPtr == IntPtr.Zero)
			{
				SysUtils.RaiseLastWin32Error();
			}
			int num2 = 0;
			int num3 = Borland.Vcl.Units.Forms.Screen.MonitorCount - 1;
			num = num2;
			if (num3 >= num)
			{
				num3++;
				do
				{
					if (Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Handle == intPtr)
					{
						return Borland.Vcl.Units.Forms.Screen.get_Monitors(num);
					}
					num++;
				}
				while (num != num3);
			}
			// If the handle is not in Screen's list, the list is rebuilt and searched once more;
			// null is returned if it is still missing.
			Borland.Vcl.Units.Forms.Screen.GetMonitors();
			int num4 = 0;
			int num5 = Borland.Vcl.Units.Forms.Screen.MonitorCount - 1;
			num = num4;
			if (num5 >= num)
			{
				num5++;
				do
				{
					if (Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Handle == intPtr)
					{
						result = Borland.Vcl.Units.Forms.Screen.get_Monitors(num);
						break;
					}
					num++;
				}
				while (num != num5);
			}
			return result;
		}

		/// <summary>
		/// Returns the stored value, or Screen.PixelsPerInch when the form is unscaled.
		/// </summary>
		internal int GetPixelsPerInch()
		{
			int num = FPixelsPerInch;
			if (num == 0)
			{
				num = Borland.Vcl.Units.Forms.Screen.PixelsPerInch;
			}
			return num;
		}

		/// <summary>
		/// Created on first use, so forms that never own popups keep the field null.
		/// </summary>
		internal TList GetPopupChildren()
		{
			if (FPopupChildren == null)
			{
				FPopupChildren = new TList();
			}
			return FPopupChildren;
		}

		internal TList GetRecreateChildren()
		{
			if (FRecreateChildren == null)
			{
				FRecreateChildren = new TList();
			}
			return FRecreateChildren;
		}

		/// <summary>
		/// Scaled is derived: a form counts as scaled exactly when it has a nonzero stored
		/// PixelsPerInch.
		/// </summary>
		internal bool GetScaled()
		{
			return FPixelsPerInch != 0;
		}

		/// <summary>
		/// Measures the digit 0 on the form canvas; CMFontChanged keeps the canvas font equal to
		/// Font. The result is written to the stream as TextHeight and used as the scaling base in
		/// ReadState.
		/// </summary>
		internal int GetTextHeight()
		{
			return Canvas.TextHeight("0");
		}

		/// <summary>
		/// Counterpart of GetLeft: in the designer, top comes from the low 16 bits of DesignInfo as
		/// a signed value. Example: DesignInfo 0x00C80064 gives top 100.
		/// </summary>
		internal int GetTop()
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Parent != null)
			{
				return (short)(TComponentHelper.get_DesignInfo(this) & 65535);
			}
			return base.Top;
		}

		/// <summary>
		/// Runs when FIcon changes and from CMIconChanged. With new-style controls the icon is
		/// resent to the window unless the form is a dialog. Otherwise a minimized form is only
		/// repainted, because WMPaint draws the icon itself while the window is iconic.
		/// </summary>
		internal void IconChanged(object Sender)
		{
			if (Controls.NewStyleControls)
			{
				if (HandleAllocated() && BorderStyle != TFormBorderStyle.bsDialog)
				{
					Windows.SendMessage(Handle, 128u, (IntPtr)1, GetIconHandle());
				}
			}
			else if (Forms.IsIconic(Handle) != 0)
			{
				Invalidate();
			}
		}

		/// <summary>
		/// AutoScroll is written only when it differs from what a sizeable frame implies. Sizeable
		/// with AutoScroll off, or fixed with it on, stores true.
		/// </summary>
		internal bool IsAutoScrollStored()
		{
			bool result = false;
			if (IsForm())
			{
				bool autoScroll = AutoScroll;
				TFormBorderStyle borderStyle = BorderStyle;
				int num;
				if (borderStyle == TFormBorderStyle.bsSizeable || borderStyle == TFormBorderStyle.bsSizeToolWin)
				{
					num = 1;
				}
				else
				{
					num = 0;
				}
				if ((autoScroll ? 1 : 0) != num)
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Client size and outer size are stored as alternatives, so exactly one pair is written.
		/// </summary>
		internal bool IsClientSizeStored()
		{
			return !IsFormSizeStored();
		}

		/// <summary>
		/// A form is streamed as a form unless it is embedded as a control; most stored_ methods
		/// return this.
		/// </summary>
		internal bool IsForm()
		{
			return !IsControl;
		}

		/// <summary>
		/// The outer Width and Height are stored when AutoScroll is on or either scroll bar has a
		/// range. Otherwise ClientWidth and ClientHeight are stored instead.
		/// </summary>
		internal bool IsFormSizeStored()
		{
			int result;
			if (!AutoScroll && HorzScrollBar.Range == 0 && VertScrollBar.Range == 0)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

		/// <summary>
		/// The icon is stored only for a form, not a control, and only when its handle is not zero.
		/// </summary>
		internal bool IsIconStored()
		{
			int result;
			if (!IsForm() || !(Icon.Handle != IntPtr.Zero))
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

		/// <summary>
		/// Merges or unmerges this form's menu into the main form's menu. Nothing happens for a
		/// modal form, for the main form itself, when the main form has no menu, or when the main
		/// form is an MDI frame and this form is not an MDI child. At design time, or when the menu
		/// neither auto-merges nor belongs to an MDI child, null is passed.
		/// </summary>
		internal void MergeMenu(bool MergeState)
		{
			if ((FFormState & TFormState.fsModal) == 0 && Borland.Vcl.Units.Forms.Application.MainForm != null && Borland.Vcl.Units.Forms.Application.MainForm.Menu != null && !object.Equals(Borland.Vcl.Units.Forms.Application.MainForm, this) && (FormStyle == TFormStyle.fsMDIChild || Borland.Vcl.Units.Forms.Application.MainForm.FormStyle != TFormStyle.fsMDIForm))
			{
				TMainMenu menu = null;
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && Menu != null && (Menu.AutoMerge || FormStyle == TFormStyle.fsMDIChild))
				{
					menu = Menu;
				}
				TMainMenu menu2 = Borland.Vcl.Units.Forms.Application.MainForm.Menu;
				if (MergeState)
				{
					menu2.Merge(menu);
				}
				else
				{
					menu2.Unmerge(menu);
				}
			}
		}

		/// <summary>
		/// Reads an old streamed property: true turns ParentFont on, and false changes nothing.
		/// </summary>
		internal void ReadIgnoreFontProperty(TReader Reader)
		{
			if (Reader.ReadBoolean())
			{
				ParentFont = true;
			}
		}

		internal void ReadTextHeight(TReader Reader)
		{
			FTextHeight = Reader.ReadInteger();
		}

		/// <summary>
		/// Sets the active flag and tells an embedded OLE control, with 1 or 0 in WParam. On
		/// activation a form without ActiveControl outside the designer takes what FindNextControl
		/// returns from the start. The menu is merged and window focus is restored.
		/// </summary>
		internal void SetActive(bool Value)
		{
			FActive = Value;
			if (FActiveOleControl != null)
			{
				FActiveOleControl.Perform(45099u, (IntPtr)(Value ? 1 : 0), IntPtr.Zero);
			}
			if (Value)
			{
				if (ActiveControl == null && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				{
					ActiveControl = FindNextControl(null, true, true, false);
				}
				MergeMenu(true);
				SetWindowFocus();
			}
		}

		/// <summary>
		/// Changing ActiveControl validates the new control, stores it and, unless loading,
		/// refocuses the window if the form is active and calls ActiveChanged.
		/// </summary>
		internal void SetActiveControl(TWinControl Control)
		{
			if (!object.Equals(FActiveControl, Control))
			{
				if (Control != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				{
					if (object.Equals(Control, this) || !object.Equals(Forms.GetRealParentForm(Control, true), this) || ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && !Control.CanFocus()))
					{
						throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SCannotFocus"));
					}
				}
				FActiveControl = Control;
				// While loading, only the field is set; Loaded clears it and sets it again through
				// this method once controls can take focus.
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
				{
					if (FActive)
					{
						SetWindowFocus();
					}
					ActiveChanged();
				}
			}
		}

		/// <summary>
		/// A new set of border icons is written into the window styles when a handle exists, and in
		/// the designer only for forms embedded in a parent.
		/// </summary>
		internal void SetBorderIcons(TBorderIcons Value)
		{
			if (FBorderIcons != Value)
			{
				FBorderIcons = Value;
				if (HandleAllocated() && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 || ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Parent != null)))
				{
					// A maximized MDI child is recreated instead. Other windows get their style
					// and ex style recomputed from the current values and applied, then
					// SetWindowPos is called with zero position and size.
					if (FFormStyle != TFormStyle.fsMDIChild || FWindowState != TWindowState.wsMaximized)
					{
						uint Style = (uint)Windows.GetWindowLong(Handle, -16);
						uint ExStyle = (uint)Windows.GetWindowLong(Handle, -20);
						GetBorderIconStyles(ref Style, ref ExStyle);
						Windows.SetWindowLong(Handle, -16, (IntPtr)Style);
						Windows.SetWindowLong(Handle, -20, (IntPtr)ExStyle);
						Windows.SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0, 55u);
					}
					else
					{
						RecreateWnd();
					}
				}
			}
		}

		/// <summary>
		/// Stores the border style, adjusts AutoScroll, and for a live window rebuilds the window,
		/// ex and class styles. The icon, the system menu and the frame are then refreshed.
		/// </summary>
		internal void SetBorderStyle(TFormBorderStyle Value)
		{
			if (FBorderStyle != Value)
			{
				FBorderStyle = Value;
				uint Style;
				int num = 0;
				if (AutoScroll)
				{
					TFormBorderStyle borderStyle = FBorderStyle;
					if (borderStyle == TFormBorderStyle.bsSizeable || borderStyle == TFormBorderStyle.bsSizeToolWin)
					{
						num = 1;
					}
				}
				// AutoScroll stays on only if it was on and the new style is sizeable. Switching
				// to bsSingle turns it off, and nothing here turns it back on.
				AutoScroll = (num != 0);
				if (HandleAllocated() && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 || ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Parent != null)))
				{
					Style = (uint)Windows.GetWindowLong(Handle, -16);
					uint ExStyle = (uint)Windows.GetWindowLong(Handle, -20);
					uint ClassStyle = (uint)Windows.GetClassLong(Handle, -26);
					GetBorderStyles(ref Style, ref ExStyle, ref ClassStyle);
					GetBorderIconStyles(ref Style, ref ExStyle);
					Windows.SetWindowLong(Handle, -16, (IntPtr)Style);
					Windows.SetWindowLong(Handle, -20, (IntPtr)ExStyle);
					Windows.SetClassLong(Handle, -26, (IntPtr)ClassStyle);
					if (HandleAllocated())
					{
						if (Controls.NewStyleControls)
						{
							if (BorderStyle != TFormBorderStyle.bsDialog)
							{
								Windows.SendMessage(Handle, 128u, (IntPtr)1, GetIconHandle());
							}
							else
							{
								Windows.SendMessage(Handle, 128u, (IntPtr)1, IntPtr.Zero);
							}
						}
						// Reverts the system menu to its default, then replays the message
						// WMNCCreate handles. That sets the menu again and runs ModifySystemMenu
						// for the new border.
						Windows.GetSystemMenu(Handle, -1);
						Perform(129u, IntPtr.Zero, IntPtr.Zero);
					}
					Windows.SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0, 55u);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// While a stream is read, the value is only recorded and flagged so ReadState can scale it
		/// before applying it; otherwise it is applied at once.
		/// </summary>
		internal void SetClientHeight(int Value)
		{
			if ((base.ControlState & TControlState.csReadingState) != 0)
			{
				FClientHeight = Value;
				base.ScalingFlags |= TScalingFlags.sfHeight;
			}
			else
			{
				base.ClientHeight = Value;
			}
		}

		internal void SetClientWidth(int Value)
		{
			if ((base.ControlState & TControlState.csReadingState) != 0)
			{
				FClientWidth = Value;
				base.ScalingFlags |= TScalingFlags.sfWidth;
			}
			else
			{
				base.ClientWidth = Value;
			}
		}

		internal void SetDesigner(IDesignerHook ADesigner)
		{
			FDesigner = ADesigner;
		}

		/// <summary>
		/// Z-order handles indexed by the stay-on-top flag: HWND_NOTOPMOST, HWND_TOPMOST.
		/// </summary>
		private static readonly IntPtr[] HWND_STYLE = { (IntPtr)(-2), (IntPtr)(-1) };

		/// <summary>
		/// Changing between fsNormal and fsStayOnTop only changes the z-order. Any other change
		/// rebuilds the window.
		/// </summary>
		internal void SetFormStyle(TFormStyle Value)
		{
			if (FFormStyle != Value)
			{
				if ((Value == TFormStyle.fsNormal && FFormStyle == TFormStyle.fsStayOnTop) || (Value == TFormStyle.fsStayOnTop && FFormStyle == TFormStyle.fsNormal))
				{
					FFormStyle = Value;
					if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && HandleAllocated())
					{
						// HWND_STYLE index 1 is used for fsStayOnTop and 0 for fsNormal.
						Windows.SetWindowPos(Handle, HWND_STYLE[(FFormStyle == TFormStyle.fsStayOnTop) ? 1 : 0], 0, 0, 0, 0, 531u);
					}
				}
				else
				{
					// An MDI child with poDesigned is switched to poDefault.
					if (Value == TFormStyle.fsMDIChild && Position == TPosition.poDesigned)
					{
						Position = TPosition.poDefault;
					}
					// Outside the designer the handle is destroyed under the recreating flag and
					// rebuilt by UpdateControlState. The flag is cleared in finally, so it is
					// reset even if the rebuild throws.
					bool flag = (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0;
					if (flag)
					{
						UpdateRecreatingFlag(true);
					}
					try
					{
						if (flag)
						{
							DestroyHandle();
						}
						TFormStyle fFormStyle = FFormStyle;
						FFormStyle = Value;
						// Entering or leaving fsMDIForm changes what NormalColor returns, so a
						// form without Ctl3D takes the new normal color.
						if (Value == TFormStyle.fsMDIForm || fFormStyle == TFormStyle.fsMDIForm)
						{
							if (!Ctl3D)
							{
								Color = NormalColor();
							}
						}
						if (flag)
						{
							UpdateControlState();
						}
						if (Value == TFormStyle.fsMDIChild)
						{
							// A new MDI child is always made visible; VisibleChanging throws if a
							// top-level MDI child is hidden.
							Visible = true;
						}
					}
					finally
					{
						if (flag)
						{
							UpdateRecreatingFlag(false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies the given icon into FIcon, which stays owned by the form. Its OnChange then calls
		/// IconChanged.
		/// </summary>
		internal void SetIcon(TIcon Value)
		{
			FIcon.Assign(Value);
		}

		/// <summary>
		/// In the designer the position goes into the high 16 bits of DesignInfo and the low 16
		/// bits are kept. Example: DesignInfo 0x00000064 with Value 200 becomes 0x00C80064.
		/// </summary>
		internal void SetLeft(int Value)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Parent != null)
			{
				TComponentHelper.set_DesignInfo(this, (TComponentHelper.get_DesignInfo(this) & 65535) | (Value << 16));
				// Moving the form by hand in the designer switches Position to poDesigned unless
				// it is poDefaultSizeOnly. While loading, the streamed Position is kept.
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && Position != TPosition.poDefaultSizeOnly)
				{
					Position = TPosition.poDesigned;
				}
			}
			else
			{
				base.Left = Value;
			}
		}

		/// <summary>
		/// Assigns the main menu and attaches it to, or detaches it from, the window. It then
		/// merges it and refreshes the MDI menu and the designer's drawing.
		/// </summary>
		internal void SetMenu(TMainMenu Value)
		{
			if (Value != null)
			{
				int num = 0;
				int num2 = Borland.Vcl.Units.Forms.Screen.FormCount - 1;
				int num3 = num;
				if (num2 >= num3)
				{
					num2++;
					do
					{
						if (object.Equals(Borland.Vcl.Units.Forms.Screen.get_Forms(num3).Menu, Value) && !object.Equals(Borland.Vcl.Units.Forms.Screen.get_Forms(num3), this))
						{
							// A menu may belong to only one form. If any other form on Screen
							// already uses Value, an exception naming the menu is thrown before
							// anything changes.
							throw EInvalidOperation.CreateFmt(EInvalidOperation.MetaEInvalidOperation.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SDuplicateMenus"), new object[]
							{
								TComponentHelper.get_Name(Value)
							});
						}
						num3++;
					}
					while (num3 != num2);
				}
			}
			if (FMenu != null)
			{
				// The old menu is detached from this window before the new one is attached.
				FMenu.WindowHandle = IntPtr.Zero;
			}
			// If this form or the new menu is being destroyed, the menu is treated as null.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) != 0 || (Value != null && (TComponentHelper.get_ComponentState(Value) & TComponentState.csDestroying) != 0))
			{
				Value = null;
			}
			FMenu = Value;
			if (Value != null)
			{
				// Registers for a free notification so that Notification sets Menu to null if the
				// menu is freed.
				Value.FreeNotification(this);
			}
			if (Value != null && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || BorderStyle != TFormBorderStyle.bsDialog))
			{
				// The menu is put on the bar when it does not auto-merge and the form is not an
				// MDI child, and always in the designer. Otherwise the bar is cleared, because
				// MergeMenu then shows the items through the main form's menu.
				if ((!Menu.AutoMerge && FormStyle != TFormStyle.fsMDIChild) || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
				{
					if (HandleAllocated())
					{
						if (Windows.GetMenu(Handle) != Menu.Handle)
						{
							Windows.SetMenu(Handle, Menu.Handle);
						}
						Value.WindowHandle = Handle;
					}
				}
				else if (FormStyle != TFormStyle.fsMDIChild && HandleAllocated())
				{
					Windows.SetMenu(Handle, IntPtr.Zero);
				}
			}
			else if (HandleAllocated())
			{
				Windows.SetMenu(Handle, IntPtr.Zero);
			}
			if (Active)
			{
				MergeMenu(true);
			}
			RefreshMDIMenu();
			// In a form embedded in the designer, the frame is refreshed and the non-client and
			// client paint handlers run at once. WMNCPaint then lets the designer paint the
			// changed menu.
			if (FDesigner != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Parent != null)
			{
				Windows.SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0, 55u);
				Perform(133u, IntPtr.Zero, IntPtr.Zero);
				Perform(15u, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Accepts 0, meaning unscaled, or values of 36 and more. While loading, a nonzero value is
		/// accepted only if the form is already scaled. Example: 30 is ignored; 120 is taken unless
		/// loading an unscaled form.
		/// </summary>
		internal void SetPixelsPerInch(int Value)
		{
			if (Value != GetPixelsPerInch() && (Value == 0 || (Value >= 36 && ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 || FPixelsPerInch != 0))))
			{
				FPixelsPerInch = Value;
			}
		}

		/// <summary>
		/// A new Position takes effect through a new window, except in the designer.
		/// </summary>
		internal void SetPosition(TPosition Value)
		{
			if (FPosition != Value)
			{
				FPosition = Value;
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				{
					RecreateWnd();
				}
			}
		}

		/// <summary>
		/// Changing PopupMode clears the recorded popup owner so CreateParams chooses again; pmAuto
		/// also drops an explicit PopupParent. A live window outside the designer is recreated.
		/// </summary>
		internal void SetPopupMode(TPopupMode Value)
		{
			if (Value != FPopupMode)
			{
				FPopupMode = Value;
				if (Value == TPopupMode.pmAuto && FPopupParent != null)
				{
					PopupParent = null;
				}
				FInternalPopupParent = null;
				FInternalPopupParentWnd = IntPtr.Zero;
				if (HandleAllocated() && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				{
					RecreateWnd();
				}
			}
		}

		/// <summary>
		/// Turning scaling on records the current Screen.PixelsPerInch; turning it off stores 0.
		/// </summary>
		internal void SetScaled(bool Value)
		{
			if (Value != GetScaled())
			{
				FPixelsPerInch = 0;
				if (Value)
				{
					FPixelsPerInch = Borland.Vcl.Units.Forms.Screen.PixelsPerInch;
				}
			}
		}

		/// <summary>
		/// In the designer, top goes into the low 16 bits of DesignInfo and the high bits are kept.
		/// Example: DesignInfo 0x00C80000 with Value 100 becomes 0x00C80064.
		/// </summary>
		internal void SetTop(int Value)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Parent != null)
			{
				TComponentHelper.set_DesignInfo(this, (TComponentHelper.get_DesignInfo(this) & -65536) | (Value & 65535));
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && Position != TPosition.poDefaultSizeOnly)
				{
					Position = TPosition.poDesigned;
				}
			}
			else
			{
				base.Top = Value;
			}
		}

		/// <summary>
		/// Chooses the window to focus. ActiveControl is used if there is one and no designer.
		/// Otherwise, for an embedded form without a designer, FindNextControl's first pick is
		/// used, or the form itself if there is none. In all other cases the form itself is
		/// focused.
		/// </summary>
		internal void SetWindowFocus()
		{
			TWinControl tWinControl;
			if (FActiveControl != null && FDesigner == null)
			{
				tWinControl = FActiveControl;
			}
			else if (Parent != null && FDesigner == null)
			{
				tWinControl = FindNextControl(null, true, true, false);
				if (tWinControl == null)
				{
					tWinControl = this;
				}
			}
			else
			{
				tWinControl = this;
			}
			Windows.SetFocus(tWinControl.Handle);
			// Only if focus really moved is the target sent the message CMUIActivate handles.
			if (Windows.GetFocus() == tWinControl.Handle)
			{
				tWinControl.Perform(45097u, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// The window-list submenu is handed to the MDI client window again through RefreshMDIMenu.
		/// </summary>
		internal void SetWindowMenu(TMenuItem Value)
		{
			if (!object.Equals(FWindowMenu, Value))
			{
				FWindowMenu = Value;
				if (Value != null)
				{
					Value.FreeNotification(this);
				}
				RefreshMDIMenu();
			}
		}

		/// <summary>
		/// The item is disabled as soon as it is assigned, and a free notification clears the
		/// reference if the item is freed.
		/// </summary>
		internal void SetObjectMenuItem(TMenuItem Value)
		{
			FObjectMenuItem = Value;
			if (Value != null)
			{
				Value.FreeNotification(this);
				Value.Enabled = false;
			}
		}

		/// <summary>
		/// Show commands indexed by TWindowState: SW_SHOWNORMAL, SW_MINIMIZE, SW_SHOWMAXIMIZED.
		/// </summary>
		private static readonly int[] WindowStateShowCommands = { 1, 6, 3 };

		/// <summary>
		/// Stores the state and, at run time while showing, calls ShowWindow. Example: wsMaximized
		/// has ordinal 2, which selects the third entry of WindowStateShowCommands.
		/// </summary>
		internal void SetWindowState(TWindowState Value)
		{
			if (FWindowState != Value)
			{
				FWindowState = Value;
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && Showing)
				{
					Windows.ShowWindow(Handle, WindowStateShowCommands[(int)Value]);
				}
			}
		}

		/// <summary>
		/// Moves the form onto the monitor DefaultMonitor names (main form, active form or primary
		/// monitor) when that is not the monitor the form is on. Nothing happens without a main
		/// form or with a DefaultMonitor of ordinal 0.
		/// </summary>
		internal void SetWindowToMonitor()
		{
			if (FDefaultMonitor != 0 && Borland.Vcl.Units.Forms.Application.MainForm != null)
			{
				int num;
				IntPtr intPtr = IntPtr.Zero;
				if (FDefaultMonitor == TDefaultMonitor.dmMainForm)
				{
					intPtr = Borland.Vcl.Units.Forms.Application.MainForm.Monitor.Handle;
				}
				else if (FDefaultMonitor == TDefaultMonitor.dmActiveForm && Borland.Vcl.Units.Forms.Screen.ActiveCustomForm != null)
				{
					intPtr = Borland.Vcl.Units.Forms.Screen.ActiveCustomForm.Monitor.Handle;
				}
				else if (FDefaultMonitor == TDefaultMonitor.dmPrimary)
				{
					intPtr = Borland.Vcl.Units.Forms.Screen.PrimaryMonitor.Handle;
				}
				IntPtr handle = Monitor.Handle;
				int num2 = 0;
				int num3 = Borland.Vcl.Units.Forms.Screen.MonitorCount - 1;
				num = num2;
				if (num3 >= num)
				{
					num3++;
					do
					{
						// The target monitor must differ from the current one. The inner loop
						// finds the current monitor again so offsets can be taken from it.
						if (Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Handle == intPtr && intPtr != handle)
						{
							int num4 = 0;
							int num5 = Borland.Vcl.Units.Forms.Screen.MonitorCount - 1;
							int num6 = num4;
							if (num5 >= num6)
							{
								num5++;
								do
								{
									if (Borland.Vcl.Units.Forms.Screen.get_Monitors(num6).Handle == handle)
									{
										if (FPosition == TPosition.poScreenCenter)
										{
											// Centered positions are recomputed on the target
											// monitor. Example: monitor at left 1920 and width
											// 1280 with a form 400 wide gives left 1920 + 440 =
											// 2360.
											SetBounds(Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Left + (Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Width - Width) / 2, Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Top + (Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Height - Height) / 2, Width, Height);
										}
										else if (FPosition == TPosition.poMainFormCenter)
										{
											SetBounds(Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Left + (Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Width - Width) / 2, Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Top + (Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Height - Height) / 2, Width, Height);
										}
										else
										{
											// Other positions keep their offset from the monitor's
											// corner, pulled back if the far edge would overflow.
											// Example: left 100 on a monitor at 0 becomes 2020 on
											// one at 1920.
											int num7 = Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Left + Left - Borland.Vcl.Units.Forms.Screen.get_Monitors(num6).Left;
											if (num7 + Width > Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Left + Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Width)
											{
												num7 = Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Left + Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Width - Width;
											}
											int num8 = Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Top + Top - Borland.Vcl.Units.Forms.Screen.get_Monitors(num6).Top;
											if (num8 + Height > Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Top + Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Height)
											{
												num8 = Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Top + Borland.Vcl.Units.Forms.Screen.get_Monitors(num).Height - Height;
											}
											SetBounds(num7, num8, Width, Height);
										}
									}
									num6++;
								}
								while (num6 != num5);
							}
						}
						num++;
					}
					while (num != num3);
				}
			}
		}

		/// <summary>
		/// Always writes the effective value, so an unscaled form writes the screen's value.
		/// </summary>
		internal void WritePixelsPerInch(TWriter Writer)
		{
			Writer.WriteInteger(GetPixelsPerInch());
		}

		internal void WriteTextHeight(TWriter Writer)
		{
			Writer.WriteInteger(GetTextHeight());
		}

		/// <summary>
		/// MDI frames use the application workspace color; all other forms use the window color.
		/// </summary>
		internal TColor NormalColor()
		{
			TColor result = TColor.clWindow;
			if (FormStyle == TFormStyle.fsMDIForm)
			{
				result = TColor.clAppWorkSpace;
			}
			return result;
		}

		/// <summary>
		/// A form that is not minimized paints normally. A minimized form only draws its icon at
		/// (0, 0).
		/// </summary>
		[MessageMethod(15)]
		public virtual void WMPaint(ref TWMPaint Message)
		{
			if (Forms.IsIconic(Handle) == 0)
			{
				// csCustomPaint is set only while the inherited handler runs and is cleared when
				// it returns.
				base.ControlState |= TControlState.csCustomPaint;
				base.WMPaint(ref Message);
				base.ControlState &= ~TControlState.csCustomPaint;
			}
			else
			{
				IntPtr intPtr = Windows.BeginPaint(Handle, out tagPAINTSTRUCT paintStruct);
				Windows.DrawIcon(intPtr, 0, 0, GetIconHandle());
				Windows.EndPaint(Handle, ref paintStruct);
			}
		}

		[MessageMethod(133)]
		public virtual void WMNCPaint(ref TWMNCPaint Message)
		{
			base.WMNCPaint(ref Message);
			if (FDesigner != null && Parent != null)
			{
				FDesigner.PaintMenu();
			}
		}

		/// <summary>
		/// While iconic, the message number is changed to the one WMIconEraseBkgnd handles before
		/// the message goes to DefaultHandler.
		/// </summary>
		[MessageMethod(20)]
		public virtual void WMEraseBkgnd(ref TWMEraseBkgnd Message)
		{
			if (Forms.IsIconic(Handle) == 0)
			{
				base.WMEraseBkgnd(ref Message);
			}
			else
			{
				Message.Msg = 39u;
				object message = Message;
				DefaultHandler(ref message);
				Message = (message as TWMEraseBkgnd);
			}
		}

		/// <summary>
		/// Only MDI children outside the designer fill the icon background, with the main form's
		/// brush. Forms of any other style do nothing with this message.
		/// </summary>
		[MessageMethod(39)]
		public virtual void WMIconEraseBkgnd(ref TWMEraseBkgnd Message)
		{
			if (FormStyle == TFormStyle.fsMDIChild)
			{
				if (FormStyle == TFormStyle.fsMDIChild && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				{
					IntPtr dC = Message.DC;
					TRect rect = ClientRect;
					Windows.FillRect(dC, ref rect, Borland.Vcl.Units.Forms.Application.MainForm.Brush.Handle);
				}
				else
				{
					object message = Message;
					DefaultHandler(ref message);
					Message = (message as TWMEraseBkgnd);
				}
			}
		}

		[MessageMethod(55)]
		public virtual void WMQueryDragIcon(ref TWMNoParams Message)
		{
			Message.Result = GetIconHandle();
		}

		/// <summary>
		/// After default processing the menu is attached again through SetMenu. Outside the
		/// designer ModifySystemMenu edits the system menu. SetBorderStyle replays this message for
		/// the same reason.
		/// </summary>
		[MessageMethod(129)]
		public virtual void WMNCCreate(ref TWMNCCreate Message)
		{
			object message = Message;
			DefaultHandler(ref message);
			Message = (message as TWMNCCreate);
			SetMenu(FMenu);
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
			{
				ModifySystemMenu(this);
			}
		}

		/// <summary>
		/// In the designer an embedded form skips the inherited hit-testing and uses the default
		/// handler.
		/// </summary>
		[MessageMethod(132)]
		public virtual void WMNCHitTest(ref TWMPosition Message)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Parent != null)
			{
				object message = Message;
				DefaultHandler(ref message);
				Message = (message as TWMPosition);
			}
			else
			{
				base.WMNCHitTest(ref Message);
			}
		}

		/// <summary>
		/// A press with hit-test value 2 on a dockable form at run time that is not minimized
		/// starts docking. The window is brought forward without moving, the press is reposted as
		/// message 162 with the same parameters, and a drag starts if the form is active.
		/// </summary>
		[MessageMethod(161)]
		public virtual void WMNCLButtonDown(ref TWMNCHitMessage Message)
		{
			if ((long)Message.HitTest == 2L && DragKind == TDragKind.dkDock && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && Forms.IsIconic(Handle) == 0)
			{
				Windows.SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0, 7u);
				Windows.PostMessage(Handle, 162u, Messages.UnwrapMessage(Message).WParam, Messages.UnwrapMessage(Message).LParam);
				if (Active)
				{
					BeginDrag(!Floating, -1);
				}
			}
			else
			{
				base.WMNCLButtonDown(ref Message);
			}
		}

		/// <summary>
		/// Before the window goes away, records what must be rebuilt: this form's popup children
		/// and its own place with its popup owner. It then clears the icon and detaches the menu.
		/// </summary>
		[MessageMethod(2)]
		public virtual void WMDestroy(ref TWMNoParams Message)
		{
			TList recreateChildren = GetRecreateChildren();
			if (FPopupChildren != null)
			{
				int num = 0;
				int num2 = FPopupChildren.Count - 1;
				int num3 = num;
				if (num2 >= num3)
				{
					num2 = num2 + 1;
					do
					{
						// Each popup child with a live handle is queued once on the recreate list,
						// so CreateWnd can restore it later.
						if ((FPopupChildren[num3] as TCustomForm).HandleAllocated() && recreateChildren.IndexOf(FPopupChildren[num3]) < 0)
						{
							recreateChildren.Add(FPopupChildren[num3]);
						}
						num3 = num3 + 1;
					}
					while (num3 != num2);
				}
			}
			if (FInternalPopupParent != null)
			{
				// A form with an internal popup parent queues itself on that parent's recreate
				// list, if the parent still lists it as a popup child.
				if (FInternalPopupParent.GetRecreateChildren().IndexOf(this) < 0 && FInternalPopupParent.GetPopupChildren().IndexOf(this) > -1)
				{
					FInternalPopupParent.GetRecreateChildren().Add(this);
				}
			}
			else
			{
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
				{
					// When not being destroyed and owned by a window other than the application
					// window, this form sends that owner its popup ID and handle. The data goes in
					// unmanaged memory that is freed as soon as SendMessage returns;
					// CMPopupHwndDestroy copies what it needs.
					IntPtr ownerWindow = GetOwnerWindow();
					if (ownerWindow != IntPtr.Zero && ownerWindow != Borland.Vcl.Units.Forms.Application.Handle)
					{
						TPopupFormInfo tPopupFormInfo;
						tPopupFormInfo.PopupID = Borland.Vcl.Units.Forms.Application.AddPopupForm(this);
						tPopupFormInfo.PopupWnd = WindowHandle;
						tPopupFormInfo.IsPopup = (FInternalPopupParentWnd != IntPtr.Zero);
						IntPtr intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TPopupFormInfo)));
						try
						{
							Marshal.StructureToPtr(tPopupFormInfo, intPtr, false);
							Windows.SendMessage(ownerWindow, 45128u, intPtr, Borland.Vcl.Units.Forms.Application.PopupControlWnd);
						}
						finally
						{
							Marshal.FreeHGlobal(intPtr);
						}
					}
				}
				FInternalPopupParentWnd = IntPtr.Zero;
			}
			// Sends the message CreateWnd uses to set the icon, here with a zero handle.
			if (Controls.NewStyleControls)
			{
				Windows.SendMessage(Handle, 128u, (IntPtr)1, IntPtr.Zero);
			}
			// An MDI child's menu is not attached to its own window, so only other forms detach
			// theirs.
			if (FMenu != null && FormStyle != TFormStyle.fsMDIChild)
			{
				Windows.SetMenu(Handle, IntPtr.Zero);
				FMenu.WindowHandle = IntPtr.Zero;
			}
			base.WMDestroy(ref Message);
		}

		/// <summary>
		/// Commands without a control handle go to the form's menu first. Anything the menu does
		/// not dispatch falls to the inherited handler.
		/// </summary>
		[MessageMethod(273)]
		public virtual void WMCommand(ref TWMCommand Message)
		{
			if (Message.Ctl != IntPtr.Zero || Menu == null || !Menu.DispatchCommand(Message.ItemID))
			{
				base.WMCommand(ref Message);
			}
		}

		[MessageMethod(279)]
		public virtual void WMInitMenuPopup(ref TWMInitMenuPopup Message)
		{
			if (FMenu != null)
			{
				FMenu.DispatchPopup(Message.MenuPopup);
			}
		}

		/// <summary>
		/// A zero result from ProcessMenuChar means no match, and the default handler then decides.
		/// </summary>
		[MessageMethod(288)]
		public virtual void WMMenuChar(ref TWMMenuChar Message)
		{
			if (Menu != null)
			{
				Menu.ProcessMenuChar(Message);
				if (Message.Result == IntPtr.Zero)
				{
					object message = Message;
					DefaultHandler(ref message);
					Message = (message as TWMMenuChar);
				}
			}
			else
			{
				object message = Message;
				DefaultHandler(ref message);
				Message = (message as TWMMenuChar);
			}
		}

		/// <summary>
		/// The selected menu item's long hint becomes Application.Hint. MenuFlag 65535 with ID 0
		/// selects no item and clears the hint. With flag bit 16 the ID is a position, resolved
		/// through GetSubMenu and looked up by handle.
		/// </summary>
		[MessageMethod(287)]
		public virtual void WMMenuSelect(ref TWMMenuSelect Message)
		{
			if (FMenu != null)
			{
				TMenuItem tMenuItem = null;
				if (Message.MenuFlag != 65535 || Message.IDItem != 0)
				{
					int id = Message.IDItem;
					TFindItemKind kind = TFindItemKind.fkCommand;
					if ((Message.MenuFlag & 16) != 0)
					{
						kind = TFindItemKind.fkHandle;
						id = (int)Windows.GetSubMenu(Message.Menu, id);
					}
					tMenuItem = FMenu.FindItem(id, kind);
				}
				if (tMenuItem != null)
				{
					Borland.Vcl.Units.Forms.Application.Hint = Controls.GetLongHint(tMenuItem.Hint);
				}
				else
				{
					Borland.Vcl.Units.Forms.Application.Hint = "";
				}
			}
		}

		/// <summary>
		/// At run time an MDI frame ignores this message. Other forms, and frames in the designer,
		/// set Active from it.
		/// </summary>
		[MessageMethod(6)]
		public virtual void WMActivate(ref TWMActivate Message)
		{
			if (FormStyle != TFormStyle.fsMDIForm || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
			{
				SetActive(Message.Active != 0);
			}
		}

		/// <summary>
		/// Sends the close request through Close, so OnCloseQuery and OnClose run and a modal form
		/// only sets ModalResult.
		/// </summary>
		[MessageMethod(16)]
		public virtual void WMClose(ref TWMNoParams Message)
		{
			Close();
		}

		/// <summary>
		/// Returns 1 when CloseQuery allows closing and 0 otherwise.
		/// </summary>
		[MessageMethod(17)]
		public virtual void WMQueryEndSession(ref TWMQueryEndSession Message)
		{
			Message.Result = (IntPtr)(CloseQuery() ? 1 : 0);
		}

		/// <summary>
		/// The low four bits of the command are masked off before comparing. For the main form, one
		/// command goes to Application.WndProc instead of the inherited handler. Another command is
		/// dropped for aligned, non-minimized forms at run time.
		/// </summary>
		[MessageMethod(274)]
		public virtual void WMSysCommand(ref TWMSysCommand Message)
		{
			if (((long)Message.CmdType & 65520L) == 61472L && object.Equals(Borland.Vcl.Units.Forms.Application.MainForm, this))
			{
				TMessage message = Message.OriginalMessage;
				Borland.Vcl.Units.Forms.Application.WndProc(ref message);
			}
			else if (((long)Message.CmdType & 65520L) != 61456L || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || base.Align == TAlign.alNone || WindowState == TWindowState.wsMinimized)
			{
				base.WMSysCommand(ref Message);
			}
			// After either of two commands, an aligned form at run time asks for alignment again.
			if (((long)Message.CmdType & 65520L) == 61472L || ((long)Message.CmdType & 65520L) == 61728L)
			{
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && base.Align != TAlign.alNone)
				{
					RequestAlign();
				}
			}
		}

		/// <summary>
		/// Show commands for saRestore, saMinimize and saMaximize: SW_RESTORE,
		/// SW_SHOWMINNOACTIVE and SW_SHOWMAXIMIZED.
		/// </summary>
		private static readonly int[] ShowActionShowCommands = { 9, 7, 3 };

		/// <summary>
		/// On status 1, the current minimized, maximized or normal state is saved and default
		/// processing runs. On status 3, the saved state is applied again once and the pending
		/// state is reset to saIgnore.
		/// </summary>
		[MessageMethod(24)]
		public virtual void WMShowWindow(ref TWMShowWindow Message)
		{
			IntPtr status = Message.Status;
			switch ((int)status.ToInt64())
			{
			case 1:
			{
				if (Forms.IsIconic(Handle) != 0)
				{
					FShowAction = TShowAction.saMinimize;
				}
				else if (Windows.IsZoomed(Handle) != 0)
				{
					FShowAction = TShowAction.saMaximize;
				}
				else
				{
					FShowAction = TShowAction.saRestore;
				}
				object message = Message;
				DefaultHandler(ref message);
				Message = (message as TWMShowWindow);
				break;
			}
			case 3:
				if (FShowAction != TShowAction.saIgnore)
				{
					// ShowActionShowCommands is indexed by ordinal minus 1, so saRestore maps to
					// the first entry and saMaximize to the third.
					Windows.ShowWindow(Handle, ShowActionShowCommands[(int)FShowAction - 1]);
					FShowAction = TShowAction.saIgnore;
					if (object.Equals(this, Borland.Vcl.Units.Forms.Application.MainForm))
					{
						Borland.Vcl.Units.Forms.Application.FAppIconic = false;
					}
				}
				break;
			default:
			{
				object message = Message;
				DefaultHandler(ref message);
				Message = (message as TWMShowWindow);
				break;
			}
			}
		}

		/// <summary>
		/// After default processing, an MDI child becomes active exactly when it is the window
		/// being activated. If the main form has csPalette set, an activated child also has the
		/// main form realize its palette.
		/// </summary>
		[MessageMethod(546)]
		public virtual void WMMDIActivate(ref TWMMDIActivate Message)
		{
			object message = Message;
			DefaultHandler(ref message);
			Message = (message as TWMMDIActivate);
			if (FormStyle == TFormStyle.fsMDIChild)
			{
				bool active = Message.ActiveWnd == Handle;
				SetActive(active);
				if (active && (Borland.Vcl.Units.Forms.Application.MainForm.ControlState & TControlState.csPalette) != 0)
				{
					((TCustomForm)Borland.Vcl.Units.Forms.Application.MainForm).PaletteChanged(true);
				}
			}
		}

		/// <summary>
		/// A nonzero low word of Handle means CtlFocus is a window to focus. Otherwise CtlFocus 0
		/// moves forward and any other value moves back from ActiveControl.
		/// </summary>
		[MessageMethod(40)]
		public virtual void WMNextDlgCtl(ref TWMNextDlgCtl Message)
		{
			if ((short)Message.Handle != 0)
			{
				Windows.SetFocus(Message.CtlFocus);
			}
			else
			{
				SelectNext(FActiveControl, (int)Message.CtlFocus == 0, true);
			}
		}

		/// <summary>
		/// Cancels any pending mouse or control mode before the menu loop starts, then hands the
		/// message on.
		/// </summary>
		[MessageMethod(529)]
		public virtual void WMEnterMenuLoop(ref TMessage Message)
		{
			SendCancelMode(null);
			object message = Message;
			DefaultHandler(ref message);
			Message = (message as TMessage);
		}

		/// <summary>
		/// Resolves help for the item in the message and sends it to Application. Nothing is done
		/// in the designer.
		/// </summary>
		[MessageMethod(83)]
		public virtual void WMHelp(ref TWMHelp Message)
		{
			int ContextID = default(int);
			THelpType HType = default(THelpType);
			string Keyword = default(string);
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
			{
				TWinControl HelpMessageControl;
				TPoint tPoint;
				tagHELPINFO helpInfo = Message.HelpInfo;
				// For context type 1 the item handle is a window. It is resolved to the nearest
				// enclosing control that has help, and the request is dropped if there is none.
				if (helpInfo.iContextType == 1)
				{
					HelpMessageControl = Controls.FindControl(helpInfo.hItemHandle);
					while (HelpMessageControl != null && !ControlHasHelp(HelpMessageControl))
					{
						HelpMessageControl = HelpMessageControl.Parent;
					}
					if (HelpMessageControl == null)
					{
						return;
					}
					GetControlHelp(HelpMessageControl, ref HType, ref ContextID, ref Keyword);
					tPoint = HelpMessageControl.ClientToScreen(Types.Point(0, 0));
				}
				else
				{
					// Any other context type is a menu: the form's main menu is checked first,
					// then its popup menu.
					HType = THelpType.htContext;
					ContextID = GetMenuHelpContext(ref Message, FMenu);
					if (ContextID == 0)
					{
						ContextID = GetMenuHelpContext(ref Message, PopupMenu);
					}
					tPoint = ClientToScreen(Types.Point(0, 0));
				}
				// With the help border icon and context help, the top-left screen point is sent
				// first, packed as an LParam, and the context follows.
				if ((BorderIcons & TBorderIcons.biHelp) != 0 && HType == THelpType.htContext)
				{
					Borland.Vcl.Units.Forms.Application.HelpCommand(13, (int)WinUtils.PointToLParam(tPoint));
					Borland.Vcl.Units.Forms.Application.HelpCommand(8, ContextID);
				}
				else if (HType == THelpType.htContext)
				{
					Borland.Vcl.Units.Forms.Application.HelpContext((THelpContext)ContextID);
				}
				else if (HType == THelpType.htKeyword)
				{
					Borland.Vcl.Units.Forms.Application.HelpKeyword(Keyword);
				}
			}
		}

		/// <summary>
		/// A settings change with WParam 47 makes the form request alignment again.
		/// </summary>
		[MessageMethod(26)]
		public virtual void WMSettingChange(ref TMessage Message)
		{
			base.WMWinIniChange(ref Message);
			if ((long)Message.WParam == 47L)
			{
				RequestAlign();
			}
		}

		[MessageMethod(70)]
		public virtual void WMWindowPosChanging(ref TWMWindowPosMsg Message)
		{
			tagWINDOWPOS WindowPos = Message.WindowPos;
			// With flag bit 32768 the form first reads its window state back from the window
			// placement.
			if ((WindowPos.flags & 32768u) == 32768u)
			{
				UpdateWindowState();
			}
			// Snapping applies only to pure moves: the new size must equal the current size, and
			// (0, 0) is left alone. It is skipped for forms embedded in the designer.
			if (FScreenSnap && (Parent == null || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) && (WindowPos.x != 0 || WindowPos.y != 0) && (int)WindowPos.cx == Width && (int)WindowPos.cy == Height)
			{
				TRect workareaRect = Monitor.WorkareaRect;
				SnapEdge(this, ref WindowPos.x, workareaRect.Left, 0);
				SnapEdge(this, ref WindowPos.y, workareaRect.Top, 0);
				SnapEdge(this, ref WindowPos.x, workareaRect.Right, Width);
				SnapEdge(this, ref WindowPos.y, workareaRect.Bottom, Height);
				Message.WindowPos = WindowPos;
			}
			base.WMWindowPosChanging(ref Message);
			TGlassFrame fGlassFrame = FGlassFrame;
			// With a partial glass frame, growing the window invalidates the area that changes. If
			// the glass-free area has collapsed, the strip exposed by growth is invalidated and a
			// full glass repaint is requested; otherwise the glass-free rectangle is extended by
			// the growth and kept from inverting.
			if (fGlassFrame.FrameExtended() && !fGlassFrame.SheetOfGlass && Visible && (WindowPos.cx != 0 || WindowPos.cy != 0))
			{
				int num = (int)WindowPos.cx - Width;
				int num2 = (int)WindowPos.cy - Height;
				if (num != 0 || num2 != 0)
				{
					TRect tRect = ClientRect;
					TRect invRect = Types.Rect(fGlassFrame.Left, fGlassFrame.Top, tRect.Right - fGlassFrame.Right, tRect.Bottom - fGlassFrame.Bottom);
					if (invRect.Bottom <= fGlassFrame.Top && num2 > 0)
					{
						invRect.Bottom = invRect.Top - num2;
						invRect.Top = fGlassFrame.Bottom;
						FRefreshGlassFrame = true;
					}
					else
					{
						if (num2 > 0)
						{
							invRect.Bottom = invRect.Bottom + num2;
						}
						if (invRect.Bottom < invRect.Top)
						{
							invRect.Bottom = invRect.Top;
						}
					}
					if (invRect.Right < fGlassFrame.Left && num > 0)
					{
						invRect.Left = invRect.Right - num;
						invRect.Right = fGlassFrame.Left;
						FRefreshGlassFrame = true;
					}
					else
					{
						if (num > 0)
						{
							invRect.Right = invRect.Right + num;
						}
						if (invRect.Right < invRect.Left)
						{
							invRect.Right = invRect.Left;
						}
					}
					Windows.InvalidateRect(Handle, ref invRect, 0);
				}
			}
		}

		/// <summary>
		/// In the designer, a form whose menu has items gets extra space above its client area,
		/// sized by GetSystemMetrics(15), for the menu bar the designer paints.
		/// </summary>
		[MessageMethod(131)]
		public virtual void WMNCCalcSize(ref TWMNCCalcSize Message)
		{
			base.WMNCCalcSize(ref Message);
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Parent != null && Menu != null && Menu.Items != null && Menu.Items.Count > 0)
			{
				tagNCCALCSIZE_PARAMS calcSize_Params = Message.CalcSize_Params;
				ref TRect rgrc = ref calcSize_Params.rgrc0;
				rgrc.Top = rgrc.Top + MultiMon.GetSystemMetrics(15);
				Message.CalcSize_Params = calcSize_Params;
			}
		}

		/// <summary>
		/// Only in the designer, for MDI children, for forms without a menu or for auto-merging
		/// menus is the system command passed on as an application message. Result 1 reports that
		/// the application handled it.
		/// </summary>
		[MessageMethod(45079)]
		public virtual void CMAppSysCommand(ref TMessage Message)
		{
			Message.Result = IntPtr.Zero;
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || FormStyle == TFormStyle.fsMDIChild || Menu == null || Menu.AutoMerge)
			{
				TWMSysCommand tWMSysCommand = new TWMSysCommand(Message);
				SendCancelMode(null);
				int cmdType = (int)(long)tWMSysCommand.CmdType;
				int key = tWMSysCommand.Key;
				if (Controls.SendAppMessage(45079u, cmdType, key) != 0)
				{
					Message.Result = (IntPtr)1;
				}
			}
		}

		/// <summary>
		/// Three ex-style bits are cleared before AddBiDiModeExStyle sets those the current
		/// BiDiMode needs, so no old bits remain. Every menu the form owns is then told the mode
		/// changed.
		/// </summary>
		[MessageMethod(45116)]
		public virtual void CMBiDiModeChanged(ref TMessage Message)
		{
			base.CMBiDiModeChanged(ref Message);
			if (HandleAllocated())
			{
				uint num = (uint)Windows.GetWindowLong(Handle, -20);
				uint num2 = num & 4294963199u & 4294959103u & 4294950911u;
				AddBiDiModeExStyle(ref num2);
				Windows.SetWindowLong(Handle, -20, (IntPtr)num2);
			}
			int num3 = 0;
			int num4 = TComponentHelper.get_ComponentCount(this) - 1;
			int num5 = num3;
			if (num4 >= num5)
			{
				num4 = num4 + 1;
				do
				{
					if (TComponentHelper.get_Components(this, num5) is TMenu)
					{
						(TComponentHelper.get_Components(this, num5) as TMenu).ParentBiDiModeChanged();
					}
					num5 = num5 + 1;
				}
				while (num5 != num4);
			}
		}

		[MessageMethod(45061)]
		public virtual void CMDialogKey(ref TWMKey Message)
		{
			// A non-negative GetKeyState means the key is up. Dialog navigation runs only while
			// key 18 is up.
			if (Windows.GetKeyState(18) >= 0)
			{
				ushort charCode = Message.CharCode;
				// Key 9 moves focus through the whole form, backwards while key 16 is held. It is
				// skipped while key 17 is down and falls to the inherited handler.
				if (charCode == 9)
				{
					if (Windows.GetKeyState(17) >= 0)
					{
						SelectNext(FActiveControl, Windows.GetKeyState(16) >= 0, true);
						Message.Result = (IntPtr)1;
						return;
					}
				}
				else if ((uint)(charCode - 37) < 4u)
				{
					if (FActiveControl != null)
					{
						TWinControl parent = FActiveControl.Parent;
						TWinControl fActiveControl = FActiveControl;
						int forward;
						if (Message.CharCode != 39 && Message.CharCode != 40)
						{
							forward = 0;
						}
						else
						{
							forward = 1;
						}
						((IWinControl)parent).SelectNext(fActiveControl, forward != 0, false);
						Message.Result = (IntPtr)1;
					}
					return;
				}
			}
			base.CMDialogKey(ref Message);
		}

		/// <summary>
		/// Keeps the canvas brush in step with the form color used for painting.
		/// </summary>
		[MessageMethod(45069)]
		public virtual void CMColorChanged(ref TMessage Message)
		{
			base.CMColorChanged(ref Message);
			if (FCanvas != null)
			{
				FCanvas.Brush.Color = Color;
			}
		}

		/// <summary>
		/// With Ctl3D on, a form still using NormalColor switches to clBtnFace; with it off,
		/// clBtnFace switches back. Other colors are kept.
		/// </summary>
		[MessageMethod(45072)]
		public virtual void CMCtl3DChanged(ref TMessage Message)
		{
			base.CMCtl3DChanged(ref Message);
			if (Ctl3D)
			{
				if (Color == NormalColor())
				{
					Color = TColor.clBtnFace;
				}
			}
			else if (Color == TColor.clBtnFace)
			{
				Color = NormalColor();
			}
		}

		[MessageMethod(45070)]
		public virtual void CMFontChanged(ref TMessage Message)
		{
			base.CMFontChanged(ref Message);
			if (FCanvas != null)
			{
				FCanvas.Font = Font;
			}
		}

		/// <summary>
		/// Reapplies the menu after a change, so the menu bar and MDI menu show it.
		/// </summary>
		[MessageMethod(45077)]
		public virtual void CMMenuChanged(ref TMessage Message)
		{
			RefreshMDIMenu();
			SetMenu(FMenu);
		}

		/// <summary>
		/// Reacts only when the form has no icon of its own, since then the displayed icon is the
		/// application's.
		/// </summary>
		[MessageMethod(45085)]
		public virtual void CMIconChanged(ref TMessage Message)
		{
			if (FIcon.Handle == IntPtr.Zero)
			{
				IconChanged(null);
			}
		}

		/// <summary>
		/// Release posts this message, so the form is freed only when it is processed, after the
		/// code that called Release has returned.
		/// </summary>
		[MessageMethod(45089)]
		public virtual void CMRelease(ref TMessage Message)
		{
			Free();
		}

		/// <summary>
		/// An MDI child sends the frame's client window message 564 after its caption changes.
		/// </summary>
		[MessageMethod(45074)]
		public virtual void CMTextChanged(ref TMessage Message)
		{
			base.CMTextChanged(ref Message);
			if (FormStyle == TFormStyle.fsMDIChild && Borland.Vcl.Units.Forms.Application.MainForm != null && Borland.Vcl.Units.Forms.Application.MainForm.ClientHandle != IntPtr.Zero)
			{
				Windows.SendMessage(Borland.Vcl.Units.Forms.Application.MainForm.ClientHandle, 564u, IntPtr.Zero, IntPtr.Zero);
			}
		}

		[MessageMethod(45097)]
		public virtual void CMUIActivate(ref object Message)
		{
			DefaultHandler(ref Message);
		}

		/// <summary>
		/// The flag makes any call that arrives while BiDiMode is being assigned return at once.
		/// ParentBiDiMode is set to true again after BiDiMode is assigned.
		/// </summary>
		[MessageMethod(45117)]
		public virtual void CMParentBiDiModeChanged(ref TMessage Message)
		{
			if (!FInCMParentBiDiModeChanged)
			{
				FInCMParentBiDiModeChanged = true;
				try
				{
					if (ParentBiDiMode)
					{
						if (Parent == null)
						{
							BiDiMode = Borland.Vcl.Units.Forms.Application.BiDiMode;
						}
						else
						{
							BiDiMode = Parent.BiDiMode;
						}
						ParentBiDiMode = true;
					}
				}
				finally
				{
					FInCMParentBiDiModeChanged = false;
				}
			}
		}

		/// <summary>
		/// Only forms with ParentFont react. A nonzero WParam supplies the font to copy; zero
		/// resets to a new TFont's defaults.
		/// </summary>
		[MessageMethod(45320)]
		public virtual void CMParentFontChanged(ref TCMParentFontChanged Message)
		{
			if (ParentFont)
			{
				if (Message.WParam != IntPtr.Zero)
				{
					Font.Assign(Message.Font);
				}
				else
				{
					TFont tFont = new TFont();
					try
					{
						Font.Assign(tFont);
					}
					finally
					{
						tFont.Free();
					}
				}
			}
		}

		/// <summary>
		/// Records a popup whose owner window was destroyed so CreateWnd can pass the new handle
		/// on. A popup window belonging to a VCL control is skipped. The array grows by one: with 2
		/// entries a new array of 3 is made and the new entry goes to index 2.
		/// </summary>
		[MessageMethod(45128)]
		public virtual void CMPopupHwndDestroy(ref TCMPopupHWndDestroy Message)
		{
			if (Controls.FindControl(Message.PopupFormInfo.PopupWnd) != null && Message.PopupFormInfo.IsPopup)
			{
				return;
			}
			int num = FPopupWnds?.Length ?? 0;
			TCustomForm tCustomForm = this;
			TPopupWnd[] fPopupWnds = FPopupWnds;
			int num2 = num + 1;
			TPopupWnd[] src = fPopupWnds;
			int num3 = num2;
			if (num2 < 0)
			{
				num3 = 0;
			}
			TPopupWnd[] array = new TPopupWnd[num3];
			TPopupWnd[] array2 = array;
			if (num2 > 0 && src != null)
			{
				int num4;
				if ((num4 = src.Length) > num2)
				{
					num4 = num2;
				}
				if (num4 > 0)
				{
					Array.Copy(src, array2, num4);
				}
			}
			tCustomForm.FPopupWnds = array;
			FPopupWnds[num].ID = Message.PopupFormInfo.PopupID;
			FPopupWnds[num].ControlWnd = Message.PopupControlWnd;
		}

		[MessageMethod(45125)]
		public virtual void CMUpdateActions(ref TMessage Message)
		{
			UpdateActions();
		}

		/// <summary>
		/// Result 1 tells the sender that IsShortCut handled the key.
		/// </summary>
		[MessageMethod(45124)]
		public virtual void CMIsShortCut(ref TWMKey Message)
		{
			if (IsShortCut(ref Message))
			{
				Message.Result = (IntPtr)1;
			}
			else
			{
				Message.Result = IntPtr.Zero;
			}
		}

		internal void SetActiveOleControl(TWinControl Control)
		{
			if (!object.Equals(FActiveOleControl, Control))
			{
				FActiveOleControl = Control;
			}
		}

		/// <summary>
		/// LWA_ALPHA and LWA_COLORKEY, indexed by whether AlphaBlend and TransparentColor are on.
		/// </summary>
		private static readonly int[] cUseAlpha = { 0, 2 };
		private static readonly int[] cUseColorKey = { 0, 1 };

		/// <summary>
		/// Brings the window's layered state in line with AlphaBlend and TransparentColor at run
		/// time, when the layered-attributes function is available and a handle exists. Example:
		/// AlphaBlend on and TransparentColor off give flags cUseAlpha[1] | cUseColorKey[0] = 2.
		/// </summary>
		internal void SetLayeredAttribs()
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && Forms.SetLayeredWindowAttributes != null && HandleAllocated())
			{
				int num = (int)Windows.GetWindowLong(Handle, -20);
				if (FAlphaBlend || FTransparentColor)
				{
					// The layered ex style must be on before SetLayeredWindowAttributes is called,
					// so it is added if missing.
					if ((num & 524288) == 0)
					{
						Windows.SetWindowLong(Handle, -20, (IntPtr)(num | 524288));
					}
					Forms.SetLayeredWindowAttributes(Handle, (uint)FTransparentColorValue, FAlphaBlendValue, (uint)(cUseAlpha[FAlphaBlend ? 1 : 0] | cUseColorKey[FTransparentColor ? 1 : 0]));
				}
				else
				{
					// With both features off, the layered ex style is removed and RedrawWindow
					// repaints the window.
					Windows.SetWindowLong(Handle, -20, (IntPtr)(num & -524289));
					Windows.RedrawWindow(Handle, IntPtr.Zero, IntPtr.Zero, 1157u);
				}
			}
		}

		internal void SetAlphaBlend([In] bool Value)
		{
			if (FAlphaBlend != Value)
			{
				FAlphaBlend = Value;
				SetLayeredAttribs();
			}
		}

		internal void SetAlphaBlendValue([In] byte Value)
		{
			if (FAlphaBlendValue != Value)
			{
				FAlphaBlendValue = Value;
				SetLayeredAttribs();
			}
		}

		internal void SetTransparentColor([In] bool Value)
		{
			if (FTransparentColor != Value)
			{
				FTransparentColor = Value;
				// A transparent color and a glass frame are not used together: enabling the color
				// disables the glass frame.
				if (FTransparentColor && FGlassFrame.Enabled)
				{
					FGlassFrame.Enabled = false;
				}
				SetLayeredAttribs();
			}
		}

		internal void SetTransparentColorValue([In] TColor Value)
		{
			if (FTransparentColorValue != Value)
			{
				FTransparentColorValue = Value;
				SetLayeredAttribs();
			}
		}

		/// <summary>
		/// Adds the layered ex style at creation time, so a new window already has it before
		/// SetLayeredAttribs runs.
		/// </summary>
		internal void InitAlphaBlending(ref TCreateParams Params)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && Forms.SetLayeredWindowAttributes != null && (FAlphaBlend || FTransparentColor))
			{
				Params.ExStyle |= 524288u;
			}
		}

		internal void SetGlassFrame([In] TGlassFrame Value)
		{
			FGlassFrame.Assign(Value);
		}

		/// <summary>
		/// With desktop composition on, applies the glass margins: the four frame sizes, or -1 on
		/// every side for sheet of glass. A disabled frame gives zero margins. In the designer the
		/// window is only invalidated.
		/// </summary>
		internal void UpdateGlassFrame(object Sender)
		{
			if (DwmApi.DwmCompositionEnabled() && HandleAllocated())
			{
				TGlassFrame fGlassFrame = FGlassFrame;
				_MARGINS margins = default(_MARGINS);
				if (fGlassFrame.Enabled)
				{
					if (!fGlassFrame.SheetOfGlass)
					{
						margins.cxLeftWidth = fGlassFrame.Left;
						margins.cxRightWidth = fGlassFrame.Right;
						margins.cyTopHeight = fGlassFrame.Top;
						margins.cyBottomHeight = fGlassFrame.Bottom;
					}
					else
					{
						margins.cxLeftWidth = -1;
						margins.cxRightWidth = -1;
						margins.cyTopHeight = -1;
						margins.cyBottomHeight = -1;
					}
				}
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
				{
					Windows.InvalidateRect(Handle, IntPtr.Zero, -1);
				}
				else
				{
					DwmApi.DwmExtendFrameIntoClientArea(Handle, margins);
					Invalidate();
				}
			}
			else if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
			{
				Windows.InvalidateRect(Handle, IntPtr.Zero, -1);
			}
		}

		[return: THandle]
		internal IntPtr GetClientHandle()
		{
			if (FClientHandle != null)
			{
				return FClientHandle.Handle;
			}
			return IntPtr.Zero;
		}

		internal TFormStyle GetFormStyle()
		{
			return FFormStyle;
		}

		/// <summary>
		/// Implements IMDIForm.GetFormStyle by returning this form's style.
		/// </summary>
		TFormStyle IMDIForm.GetFormStyle()
		{
			return this.GetFormStyle();
		}

		/// <summary>
		/// OldCreateOrder is read from old streams and discarded.
		/// </summary>
		internal void IgnoreIdent(TReader Reader)
		{
			Reader.ReadIdent();
		}

		/// <summary>
		/// Offers the action first to ActiveControl, then to the form, then to its visible controls
		/// depth-first; the first that executes it wins. Returns false in the designer or when the
		/// form is not showing.
		/// </summary>
		internal bool ActionExecute(TBasicAction Action)
		{
			ActionContext cl;
			cl.Action = Action;
			bool result;
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || !Showing)
			{
				result = false;
			}
			else
			{
				int num;
				if (!ExecuteControlAction(ref cl, ActiveControl) && !ExecuteControlAction(ref cl, this) && !ExecuteChildActions(ref cl, this))
				{
					num = 0;
				}
				else
				{
					num = 1;
				}
				result = (num != 0);
			}
			return result;
		}

		/// <summary>
		/// Same order as ActionExecute, but each candidate is asked to update the action.
		/// </summary>
		internal bool ActionUpdate(TBasicAction Action)
		{
			ActionContext cm;
			cm.Action = Action;
			bool result;
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || !Showing)
			{
				result = false;
			}
			else
			{
				int num;
				if (!UpdateControlAction(ref cm, ActiveControl) && !UpdateControlAction(ref cm, this) && !UpdateChildActions(ref cm, this))
				{
					num = 0;
				}
				else
				{
					num = 1;
				}
				result = (num != 0);
			}
			return result;
		}

		/// <summary>
		/// Asks the base class first. If it finds nothing, the form serves any type it is
		/// assignable to, and otherwise the designer is asked, if there is one.
		/// </summary>
		protected override object GetService(Type AType)
		{
			object obj = base.GetService(AType);
			if (obj == null)
			{
				if (AType.IsAssignableFrom(GetType()))
				{
					obj = this;
				}
				else if (FDesigner != null)
				{
					obj = FDesigner.GetService(AType);
				}
			}
			return obj;
		}

		object IServiceProvider.GetService(Type AType)
		{
			return GetService(AType);
		}

		/// <summary>
		/// Sends the activation message to the nested controls before OnActivate fires.
		/// </summary>
		protected internal virtual void Activate()
		{
			Forms.DoNestedActivation(45056u, ActiveControl, this);
			if (FOnActivate != null)
			{
				FOnActivate(this);
			}
		}

		protected internal virtual void ActiveChanged()
		{
		}

		/// <summary>
		/// After the normal alignment, the MDI client window is placed in what remains of the
		/// client area. Example: a 30-pixel top toolbar in a 600 by 400 client puts the client
		/// window at (0, 30), 600 by 370.
		/// </summary>
		protected internal override void AlignControls(TControl AControl, ref TRect Rect)
		{
			base.AlignControls(AControl, ref Rect);
			if (ClientHandle != IntPtr.Zero)
			{
				Windows.SetWindowPos(ClientHandle, (IntPtr)1, Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top, 20u);
				if (FormStyle == TFormStyle.fsMDIForm && Windows.GetClientRect(ClientHandle, out TRect _) != 0)
				{
					Windows.InvalidateRect(ClientHandle, IntPtr.Zero, -1);
				}
			}
		}

		protected internal override void BeginAutoDrag()
		{
		}

		/// <summary>
		/// Scales scroll bars, controls, the stored client size, the font and constraints by M/D.
		/// Example: M 120 and D 96 turn ClientWidth 400 into 500 and font size 8 into 10.
		/// </summary>
		protected internal override void ChangeScale(int M, int D)
		{
			ScaleScrollBars(M, D);
			ScaleControls(M, D);
			if (IsClientSizeStored())
			{
				// ClientHeight is read before ClientWidth is set, so the height scaled is the one
				// from before the width change.
				int num = ClientHeight;
				ClientWidth = Windows.MulDiv(ClientWidth, M, D);
				ClientHeight = Windows.MulDiv(num, M, D);
			}
			Font.Size = Windows.MulDiv(Font.Size, M, D);
			ScaleConstraints(M, D);
		}

		/// <summary>
		/// Runs the close sequence of a modal form without ending the loop itself. caNone sets
		/// ModalResult back to 0, and caFree releases the form. An exception also sets ModalResult
		/// to 0 and is reported through Application.HandleException instead of being thrown.
		/// </summary>
		protected internal void CloseModal()
		{
			try
			{
				TCloseAction tCloseAction = TCloseAction.caNone;
				if (CloseQuery())
				{
					tCloseAction = TCloseAction.caHide;
					DoClose(ref tCloseAction);
				}
				switch (tCloseAction)
				{
				case TCloseAction.caNone:
					ModalResult = (TModalResult)0;
					break;
				case TCloseAction.caFree:
					Release();
					break;
				}
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				ModalResult = (TModalResult)0;
				Borland.Vcl.Units.Forms.Application.HandleException(this);
				Borland.Delphi.Units.System.CurrentException = null;
			}
		}

		/// <summary>
		/// Builds the creation parameters: owner window and popup bookkeeping for top-level forms,
		/// then class style, default position and size, border and border-icon styles, window
		/// state, MDI child procedure and taskbar ex style.
		/// </summary>
		protected internal override void CreateParams(ref TCreateParams Params)
		{
			base.CreateParams(ref Params);
			InitAlphaBlending(ref Params);
			if (Parent == null && ParentWindow == IntPtr.Zero)
			{
				TCustomForm tCustomForm = null;
				TPopupMode tPopupMode;
				// Picks the popup mode in effect. The designer always uses pmExplicit, a modal
				// form set to pmNone uses pmAuto, fsNormal forms use PopupMode, and all other
				// styles use pmNone.
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
				{
					tPopupMode = TPopupMode.pmExplicit;
				}
				else if ((FormState & TFormState.fsModal) != 0 && FPopupMode == TPopupMode.pmNone)
				{
					tPopupMode = TPopupMode.pmAuto;
				}
				else if (FormStyle == TFormStyle.fsNormal)
				{
					tPopupMode = FPopupMode;
				}
				else
				{
					tPopupMode = TPopupMode.pmNone;
				}
				// A new owner is chosen only when none is recorded; otherwise the recorded form or
				// window is used again.
				if (FInternalPopupParent == null && FInternalPopupParentWnd == IntPtr.Zero)
				{
					switch (tPopupMode)
					{
					case TPopupMode.pmNone:
						// With MainFormOnTaskBar on, the main form has no owner. Other forms are
						// owned by the main form's handle once it exists, and join its popup
						// children when that handle is the main form's own window. With it off, or
						// before the main form exists, the application window owns the form.
						if (Borland.Vcl.Units.Forms.Application.MainFormOnTaskBar)
						{
							if (FCreatingMainForm || object.Equals(this, Borland.Vcl.Units.Forms.Application.MainForm))
							{
								Params.WndParent = IntPtr.Zero;
							}
							else if (Borland.Vcl.Units.Forms.Application.MainForm != null && Borland.Vcl.Units.Forms.Application.MainForm.HandleAllocated())
							{
								Params.WndParent = Borland.Vcl.Units.Forms.Application.MainFormHandle;
								if (Params.WndParent == Borland.Vcl.Units.Forms.Application.MainForm.Handle)
								{
									if (Borland.Vcl.Units.Forms.Application.MainForm.PopupChildren.IndexOf(this) < 0)
									{
										Borland.Vcl.Units.Forms.Application.MainForm.PopupChildren.Add(this);
									}
									FreeNotification(Borland.Vcl.Units.Forms.Application.MainForm);
								}
							}
							else
							{
								Params.WndParent = Borland.Vcl.Units.Forms.Application.Handle;
							}
						}
						else
						{
							Params.WndParent = Borland.Vcl.Units.Forms.Application.Handle;
						}
						break;
					// Owned by the active form's window unless that window is minimized, hidden or
					// disabled. A window with ex-style bit 128 is replaced by what
					// GetNonToolWindowPopupParent returns. If no window is left, the pmNone rules
					// apply.
					case TPopupMode.pmAuto:
						Params.WndParent = Borland.Vcl.Units.Forms.Application.ActiveFormHandle;
						if (Params.WndParent != IntPtr.Zero && ((0 != Forms.IsIconic(Params.WndParent)) || (0 == Windows.IsWindowVisible(Params.WndParent)) || (0 == Windows.IsWindowEnabled(Params.WndParent))))
						{
							Params.WndParent = IntPtr.Zero;
						}
						if (Params.WndParent != IntPtr.Zero && ((long)Windows.GetWindowLong(Params.WndParent, -20) & 128L) == 128L)
						{
							Params.WndParent = Forms.GetNonToolWindowPopupParent(Params.WndParent);
						}
						if (Params.WndParent != IntPtr.Zero && Borland.Vcl.Units.Forms.Screen.ActiveForm != null && (IntPtr)Borland.Vcl.Units.Forms.Screen.ActiveForm.WindowHandle == Params.WndParent)
						{
							tCustomForm = Borland.Vcl.Units.Forms.Screen.ActiveForm;
						}
						else if (Params.WndParent == IntPtr.Zero)
						{
							if (Borland.Vcl.Units.Forms.Application.MainFormOnTaskBar)
							{
								if (FCreatingMainForm || object.Equals(this, Borland.Vcl.Units.Forms.Application.MainForm))
								{
									Params.WndParent = IntPtr.Zero;
								}
								else if (Borland.Vcl.Units.Forms.Application.MainForm != null && Borland.Vcl.Units.Forms.Application.MainForm.HandleAllocated())
								{
									Params.WndParent = Borland.Vcl.Units.Forms.Application.MainFormHandle;
									if (Params.WndParent == Borland.Vcl.Units.Forms.Application.MainForm.Handle)
									{
										if (Borland.Vcl.Units.Forms.Application.MainForm.PopupChildren.IndexOf(this) < 0)
										{
											Borland.Vcl.Units.Forms.Application.MainForm.PopupChildren.Add(this);
										}
										FreeNotification(Borland.Vcl.Units.Forms.Application.MainForm);
									}
								}
								else
								{
									Params.WndParent = Borland.Vcl.Units.Forms.Application.Handle;
								}
							}
							else
							{
								Params.WndParent = Borland.Vcl.Units.Forms.Application.Handle;
							}
						}
						break;
					// Owned by PopupParent if set, otherwise by the main form's handle, and by the
					// application window if that is zero. An owner that is the main form's window
					// also records the main form as popup parent.
					case TPopupMode.pmExplicit:
						if (FPopupParent != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
						{
							Params.WndParent = FPopupParent.Handle;
							tCustomForm = FPopupParent;
						}
						else
						{
							Params.WndParent = Borland.Vcl.Units.Forms.Application.MainFormHandle;
						}
						if (Params.WndParent != IntPtr.Zero && Borland.Vcl.Units.Forms.Application.MainForm != null && (IntPtr)Borland.Vcl.Units.Forms.Application.MainForm.WindowHandle == Params.WndParent)
						{
							tCustomForm = Borland.Vcl.Units.Forms.Application.MainForm;
						}
						else if (Params.WndParent == IntPtr.Zero)
						{
							Params.WndParent = Borland.Vcl.Units.Forms.Application.Handle;
						}
						break;
					}
				}
				else if (FInternalPopupParentWnd != IntPtr.Zero)
				{
					Params.WndParent = FInternalPopupParentWnd;
				}
				else
				{
					tCustomForm = FInternalPopupParent;
					Params.WndParent = FInternalPopupParent.Handle;
				}
				// An owner that is a VCL form lists this form among its popup children and
				// notifies it when freed. Any other owner except the application window is kept as
				// a raw handle.
				if (tCustomForm != null)
				{
					if (tCustomForm.PopupChildren.IndexOf(this) < 0)
					{
						tCustomForm.PopupChildren.Add(this);
					}
					FreeNotification(tCustomForm);
					FInternalPopupParent = tCustomForm;
				}
				else if (Params.WndParent != Borland.Vcl.Units.Forms.Application.Handle)
				{
					FInternalPopupParentWnd = Params.WndParent;
				}
				Params.Style &= 3221028863u;
			}
			Params.WindowClass.style = 8u;
			// A top-level form in the designer gets a fixed set of style bits, and the remaining
			// setup is skipped.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Parent == null)
			{
				Params.Style |= 13565952u;
				return;
			}
			// poDefault and poDefaultPosOnly set X and Y to int.MinValue, except for forms
			// embedded in the designer.
			if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 || Parent == null) && (FPosition == TPosition.poDefault || FPosition == TPosition.poDefaultPosOnly))
			{
				Params.X = -2147483648;
				Params.Y = -2147483648;
			}
			GetBorderStyles(ref Params.Style, ref Params.ExStyle, ref Params.WindowClass.style);
			TFormBorderStyle tFormBorderStyle = FBorderStyle;
			// An MDI child with bsNone or bsDialog is treated as bsSizeable, as it is in
			// GetBorderStyles and GetBorderIconStyles.
			if (FormStyle == TFormStyle.fsMDIChild && (tFormBorderStyle == TFormBorderStyle.bsNone || tFormBorderStyle == TFormBorderStyle.bsDialog))
			{
				tFormBorderStyle = TFormBorderStyle.bsSizeable;
			}
			// Sizeable forms with poDefault or poDefaultSizeOnly set Width and Height to
			// int.MinValue.
			if ((tFormBorderStyle == TFormBorderStyle.bsSizeable || tFormBorderStyle == TFormBorderStyle.bsSizeToolWin) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 || Parent == null))
			{
				TPosition fPosition = FPosition;
				if (fPosition == TPosition.poDefault || fPosition == TPosition.poDefaultSizeOnly)
				{
					Params.Width = -2147483648;
					Params.Height = -2147483648;
				}
			}
			// Window-state styles apply only to border styles before bsDialog. From bsDialog on,
			// the stored state is forced to wsNormal.
			if (tFormBorderStyle < TFormBorderStyle.bsDialog)
			{
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				{
					if (FWindowState == TWindowState.wsMinimized)
					{
						// A main form starting minimized with MainFormOnTaskBar leaves its state
						// to Application.FInitialMainFormState instead of a style bit.
						if (Borland.Vcl.Units.Forms.Application.MainFormOnTaskBar && FCreatingMainForm)
						{
							Borland.Vcl.Units.Forms.Application.FInitialMainFormState = TWindowState.wsMinimized;
						}
						else
						{
							Params.Style |= 536870912u;
						}
					}
					else if (FWindowState == TWindowState.wsMaximized)
					{
						Params.Style |= 16777216u;
					}
				}
			}
			else
			{
				FWindowState = TWindowState.wsNormal;
			}
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csInline) != 0)
			{
				Params.Style &= 4282384383u;
			}
			if (FormStyle == TFormStyle.fsMDIChild)
			{
				Params.WndProc = new TFNWndProc(Windows.DefMDIChildProc);
			}
			GetBorderIconStyles(ref Params.Style, ref Params.ExStyle);
			// With MainFormOnTaskBar on, an extra ex style is set for the main form while it is
			// being created, and also in the designer or during recreation unless it is an MDI
			// child.
			if (Borland.Vcl.Units.Forms.Application.MainFormOnTaskBar && (FCreatingMainForm || (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || (base.ControlState & TControlState.csRecreating) != 0) && FormStyle != TFormStyle.fsMDIChild && object.Equals(this, Borland.Vcl.Units.Forms.Application.MainForm))))
			{
				Params.ExStyle |= 262144u;
			}
		}

		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected internal override void CreateWnd()
		{
			base.CreateWnd();
			// Sets the window's icon, except on dialogs, which get a zero icon.
			if (Controls.NewStyleControls)
			{
				if (BorderStyle != TFormBorderStyle.bsDialog)
				{
					Windows.SendMessage(Handle, 128u, (IntPtr)1, GetIconHandle());
				}
				else
				{
					Windows.SendMessage(Handle, 128u, (IntPtr)1, IntPtr.Zero);
				}
			}
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
			{
				TFormStyle formStyle = FormStyle;
				switch (formStyle)
				{
				// An MDI frame creates its client window at the current client size, passing the
				// window-list submenu. The client window's procedure is replaced by ClientWndProc,
				// and the old one is kept in FDefClientProc.
				case TFormStyle.fsMDIForm:
				{
					tagCLIENTCREATESTRUCT tagCLIENTCREATESTRUCT = default(tagCLIENTCREATESTRUCT);
					tagCLIENTCREATESTRUCT.idFirstChild = 65280u;
					tagCLIENTCREATESTRUCT.hWindowMenu = IntPtr.Zero;
					if (FWindowMenu != null)
					{
						tagCLIENTCREATESTRUCT.hWindowMenu = FWindowMenu.Handle;
					}
					FClientHandle = new THwndWrapper();
					FClientHandle.Handle = Windows.CreateWindowEx(512u, "MDICLIENT", "", 1446182913u, 0, 0, ClientWidth, ClientHeight, Handle, IntPtr.Zero, WinUtils.HInstance(), ref tagCLIENTCREATESTRUCT);
					FClientHandle.FObjInstance = WinUtils.MakeObjectInstance(new TWndMethod(ClientWndProc));
					FDefClientProc = Windows.SetWindowLong(ClientHandle, -4, FClientHandle.FObjInstance);
					break;
				}
				// A stay-on-top form is moved into the topmost z-order as soon as its window
				// exists.
				case TFormStyle.fsStayOnTop:
					Windows.SetWindowPos(Handle, (IntPtr)(-1), 0, 0, 0, 0, 19u);
					break;
				}
			}
			// Popup children whose handles went away with the previous window are brought back now
			// that their owner exists again, and the list is cleared.
			if (FRecreateChildren != null)
			{
				int num = 0;
				int num2 = FRecreateChildren.Count - 1;
				int num3 = num;
				if (num2 >= num3)
				{
					num2 = num2 + 1;
					do
					{
						(FRecreateChildren[num3] as TCustomForm).UpdateControlState();
						num3 = num3 + 1;
					}
					while (num3 != num2);
				}
				FRecreateChildren.Clear();
			}
			// Each window recorded by CMPopupHwndDestroy is sent its popup ID and this form's new
			// handle.
			int num4 = 0;
			TPopupWnd[] fPopupWnds = FPopupWnds;
			int popupCount;
			if (fPopupWnds == null)
			{
				popupCount = 0;
			}
			else
			{
				popupCount = fPopupWnds.Length;
			}
			int num5 = popupCount - 1;
			int num6 = num4;
			if (num5 >= num6)
			{
				num5 = num5 + 1;
				do
				{
					Windows.SendMessage(FPopupWnds[num6].ControlWnd, 45129u, (IntPtr)FPopupWnds[num6].ID, WindowHandle);
					num6 = num6 + 1;
				}
				while (num6 != num5);
			}
			// FPopupWnds is then reset to an empty array, since every entry has been sent.
			TCustomForm tCustomForm = this;
			TPopupWnd[] fPopupWnds2 = tCustomForm.FPopupWnds;
			TPopupWnd[] src = new TPopupWnd[0];
			TPopupWnd[] array = src;
			if (fPopupWnds2 != null)
			{
				int length = fPopupWnds2.Length;
				int num7 = length;
				if (length > 0)
				{
					num7 = 0;
				}
				if (num7 > 0)
				{
					Array.Copy(fPopupWnds2, array, num7);
				}
			}
			tCustomForm.FPopupWnds = array;
			// A glass frame saved with the form is applied once the window exists; during loading
			// Loaded does this instead.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && FGlassFrame.FrameExtended())
			{
				UpdateGlassFrame(null);
			}
		}

		/// <summary>
		/// Sends the deactivation message to the nested controls before OnDeactivate fires.
		/// </summary>
		protected internal virtual void Deactivate()
		{
			Forms.DoNestedActivation(45057u, ActiveControl, this);
			if (FOnDeactivate != null)
			{
				FOnDeactivate(this);
			}
		}

		/// <summary>
		/// PixelsPerInch is only written and TextHeight is read and written; both are streamed only
		/// for forms that are not controls. IgnoreFontProperty and OldCreateOrder are read from old
		/// streams and never written.
		/// </summary>
		protected internal override void DefineProperties(TFiler Filer)
		{
			base.DefineProperties(Filer);
			Filer.DefineProperty("PixelsPerInch", null, WritePixelsPerInch, !IsControl);
			Filer.DefineProperty("TextHeight", ReadTextHeight, WriteTextHeight, !IsControl);
			Filer.DefineProperty("IgnoreFontProperty", ReadIgnoreFontProperty, null, false);
			Filer.DefineProperty("OldCreateOrder", IgnoreIdent, null, false);
		}

		/// <summary>
		/// Callback state of DestroyHandle: every window of the thread that this form's window
		/// owns and that is a VCL form has its handle destroyed too. The enumeration's parameter
		/// is 1 while the owner is being rebuilt, and the popup then keeps its state for the
		/// rebuild.
		/// </summary>
		private sealed class PopupWindowDestroyer
		{
			internal IntPtr FOwner;

			internal LongBool DestroyPopupWindow(IntPtr Window, IntPtr Param)
			{
				if (Windows.GetWindow(Window, 4u) == FOwner && Controls.FindControl(Window) is TCustomForm popup)
				{
					bool recreating = Param != IntPtr.Zero;
					if (recreating)
					{
						popup.UpdateRecreatingFlag(true);
					}
					try
					{
						popup.DestroyHandle();
					}
					finally
					{
						if (recreating)
						{
							popup.UpdateRecreatingFlag(false);
						}
					}
				}
				// A true value keeps the enumeration going through every window of the thread.
				return (LongBool)(-1);
			}
		}

		/// <summary>
		/// Before the form's own handle goes, each popup child's handle is destroyed and queued for
		/// recreation. Then every thread window this form owns that is a VCL form is destroyed too.
		/// During a recreate both passes run under the children's recreating flag.
		/// </summary>
		protected internal override void DestroyHandle()
		{
			if (WindowHandle != IntPtr.Zero)
			{
				int num;
				if (FPopupChildren != null)
				{
					TList recreateChildren = GetRecreateChildren();
					int num2 = 0;
					int num3 = FPopupChildren.Count - 1;
					num = num2;
					if (num3 >= num)
					{
						num3 = num3 + 1;
						do
						{
							// The recreating flag is set on each child only while this form is
							// itself recreating, and is cleared in finally.
							if ((base.ControlState & TControlState.csRecreating) != 0)
							{
								(FPopupChildren[num] as TCustomForm).UpdateRecreatingFlag(true);
							}
							try
							{
								recreateChildren.Add(FPopupChildren[num]);
								(FPopupChildren[num] as TCustomForm).DestroyHandle();
							}
							finally
							{
								if ((base.ControlState & TControlState.csRecreating) != 0)
								{
									(FPopupChildren[num] as TCustomForm).UpdateRecreatingFlag(false);
								}
							}
							num = num + 1;
						}
						while (num != num3);
					}
				}
				PopupWindowDestroyer popupDestroyer = new PopupWindowDestroyer();
				popupDestroyer.FOwner = WindowHandle;
				Windows.EnumThreadWindows(Windows.GetCurrentThreadId(), popupDestroyer.DestroyPopupWindow, (IntPtr)((base.ControlState & TControlState.csRecreating) != 0 ? 1 : 0));
			}
			base.DestroyHandle();
		}

		/// <summary>
		/// A form flagged fsCreatedMDIChild is destroyed by sending its handle to the frame's MDI
		/// client window with message 545 instead of directly. An MDI frame's client handle is then
		/// zeroed, because it is destroyed with the frame.
		/// </summary>
		protected internal override void DestroyWindowHandle()
		{
			if ((FFormState & TFormState.fsCreatedMDIChild) != 0)
			{
				Windows.SendMessage(Borland.Vcl.Units.Forms.Application.MainForm.ClientHandle, 545u, Handle, IntPtr.Zero);
			}
			else
			{
				base.DestroyWindowHandle();
			}

			if (FClientHandle != null)
			{
				FClientHandle.Handle = IntPtr.Zero;
			}
		}

		protected internal virtual void DoClose(ref TCloseAction Action)
		{
			if (FOnClose != null)
			{
				FOnClose(this, ref Action);
			}
		}

		/// <summary>
		/// Runs OnCreate and then shows the form if fsVisible is set. An exception from OnCreate
		/// goes to HandleCreateException: true reports it and continues, false throws it again.
		/// </summary>
		protected internal virtual void DoCreate()
		{
			if (FOnCreate != null)
			{
				try
				{
					FOnCreate(this);
				}
				catch (Exception ex)
				{
					object exceptObject = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
					Borland.Delphi.Units.System.CurrentException = exceptObject;
					if (!HandleCreateException())
					{
						throw;
					}
					Borland.Delphi.Units.System.CurrentException = null;
				}
			}
			if ((FFormState & TFormState.fsVisible) != 0)
			{
				Visible = true;
			}
		}

		/// <summary>
		/// Exceptions from OnDestroy are reported through Application.HandleException and never
		/// leave this method, so destruction continues.
		/// </summary>
		protected internal virtual void DoDestroy()
		{
			if (FOnDestroy != null)
			{
				try
				{
					FOnDestroy(this);
				}
				catch (Exception ex)
				{
					object exceptObject = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
					Borland.Delphi.Units.System.CurrentException = exceptObject;
					Borland.Vcl.Units.Forms.Application.HandleException(this);
					Borland.Delphi.Units.System.CurrentException = null;
				}
			}
		}

		protected internal virtual void DoHide()
		{
			if (FOnHide != null)
			{
				FOnHide(this);
			}
		}

		protected internal virtual void DoShow()
		{
			if (FOnShow != null)
			{
				FOnShow(this);
			}
		}

		/// <summary>
		/// Adds the style bits for the border icons. The masks first clear every bit this method
		/// may set, so repeated calls do not keep old icons. The allowed icons depend on the border
		/// style: none for bsNone, only system menu and help for dialogs, only system menu for tool
		/// windows.
		/// </summary>
		protected internal virtual void GetBorderIconStyles(ref uint Style, ref uint ExStyle)
		{
			Style &= 4294246399u;
			ExStyle &= 4294966271u;
			TBorderIcons tBorderIcons = FBorderIcons;
			TFormBorderStyle tFormBorderStyle = FBorderStyle;
			if (FormStyle == TFormStyle.fsMDIChild && (tFormBorderStyle == TFormBorderStyle.bsNone || tFormBorderStyle == TFormBorderStyle.bsDialog))
			{
				tFormBorderStyle = TFormBorderStyle.bsSizeable;
			}
			switch (tFormBorderStyle)
			{
			case TFormBorderStyle.bsNone:
				tBorderIcons = (TBorderIcons)0;
				break;
			case TFormBorderStyle.bsDialog:
				tBorderIcons &= (TBorderIcons.biSystemMenu | TBorderIcons.biHelp);
				break;
			case TFormBorderStyle.bsToolWindow:
			case TFormBorderStyle.bsSizeToolWin:
				tBorderIcons &= TBorderIcons.biSystemMenu;
				break;
			}
			// Minimize and maximize boxes are added only for border styles with ordinal below 3.
			// An MDI child gets them only when it also has a system menu.
			if ((byte)tFormBorderStyle < 3)
			{
				if (FormStyle != TFormStyle.fsMDIChild || (tBorderIcons & TBorderIcons.biSystemMenu) != 0)
				{
					if ((tBorderIcons & TBorderIcons.biMinimize) != 0)
					{
						Style |= 131072u;
					}
					if ((tBorderIcons & TBorderIcons.biMaximize) != 0)
					{
						Style |= 65536u;
					}
				}
			}
			if ((tBorderIcons & TBorderIcons.biSystemMenu) != (TBorderIcons)0)
			{
				Style |= 524288u;
			}
			if ((tBorderIcons & TBorderIcons.biHelp) != (TBorderIcons)0)
			{
				ExStyle |= 1024u;
			}
		}

		/// <summary>
		/// Replaces the border-related bits of the window, ex and class styles with those for the
		/// effective border style; the masks clear them first. Dialogs get extra ex and class bits,
		/// plus two more style bits when new-style controls are off.
		/// </summary>
		protected internal virtual void GetBorderStyles(ref uint Style, ref uint ExStyle, ref uint ClassStyle)
		{
			Style &= 2134638463u;
			ExStyle &= 4294966910u;
			ClassStyle &= 4294957055u;
			TFormBorderStyle tFormBorderStyle = FBorderStyle;
			if (FormStyle == TFormStyle.fsMDIChild && (tFormBorderStyle == TFormBorderStyle.bsNone || tFormBorderStyle == TFormBorderStyle.bsDialog))
			{
				tFormBorderStyle = TFormBorderStyle.bsSizeable;
			}
			switch (tFormBorderStyle)
			{
			case TFormBorderStyle.bsNone:
				if (Parent == null && ParentWindow == IntPtr.Zero)
				{
					Style |= 2147483648u;
				}
				break;
			case TFormBorderStyle.bsSingle:
			case TFormBorderStyle.bsToolWindow:
				Style |= 12582912u;
				break;
			case TFormBorderStyle.bsSizeable:
			case TFormBorderStyle.bsSizeToolWin:
				Style |= 12845056u;
				break;
			case TFormBorderStyle.bsDialog:
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Parent != null)
				{
					Style |= 12582912u;
				}
				else
				{
					Style |= 2147483648u;
					Style |= 12582912u;
				}
				ExStyle |= 1u;
				ExStyle |= 256u;
				if (!Controls.NewStyleControls)
				{
					Style |= 4194304u;
					Style |= 128u;
				}
				ClassStyle |= 8u;
				ClassStyle |= 2048u;
				ClassStyle |= 8192u;
				break;
			}
			// Only border-style ordinals 4 and 5 go on; they get ex-style bit 128 unless the form
			// is an MDI child.
			if ((byte)tFormBorderStyle < 4 || (byte)tFormBorderStyle >= 6)
			{
				return;
			}
			if (FormStyle != TFormStyle.fsMDIChild)
			{
				ExStyle |= 128u;
			}
		}

		/// <summary>
		/// While minimized, the client size is worked out from the outer size minus the frame
		/// AdjustWindowRectEx reports. Example: a frame of (-4, -23, 4, 4) gives a width of Width -
		/// 8 and a height of Height - 27.
		/// </summary>
		protected internal override TRect GetClientRect()
		{
			TRect result;
			if (Forms.IsIconic(Handle) != 0)
			{
				Windows.SetRect(out result, 0, 0, 0, 0);
				Windows.AdjustWindowRectEx(ref result, (uint)Windows.GetWindowLong(Handle, -16), -((Menu != null != false) ? 1 : 0), (uint)Windows.GetWindowLong(Handle, -20));
				Windows.SetRect(out result, 0, 0, Width - result.Right + result.Left, Height - result.Bottom + result.Top);
			}
			else
			{
				result = base.GetClientRect();
			}
			return result;
		}

		/// <summary>
		/// Floating means not docked and FloatingDockSiteClass is still this form's own class.
		/// </summary>
		protected internal override bool GetFloating()
		{
			int result;
			if (HostDockSite != null || !object.Equals(FloatingDockSiteClass, ClassType()))
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

		/// <summary>
		/// Zero until a window exists.
		/// </summary>
		[return: THandle]
		protected internal virtual IntPtr GetOwnerWindow()
		{
			if (WindowHandle != IntPtr.Zero)
			{
				return Windows.GetWindow(WindowHandle, 4u);
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// Reports the exception; true tells DoCreate to continue without throwing it again.
		/// </summary>
		protected internal virtual bool HandleCreateException()
		{
			Borland.Vcl.Units.Forms.Application.HandleException(this);
			return true;
		}

		/// <summary>
		/// Sets the defaults of every new form: a 320 by 240 size at (0, 0), a system-sized icon,
		/// sizeable border with the three standard icons, poDefaultPosOnly, screen DPI, glass
		/// frame, opaque alpha, and registration with Screen.
		/// </summary>
		protected internal virtual void InitializeNewForm()
		{
			ControlStyle = (TControlStyle.csAcceptsControls | TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks | TControlStyle.csPannable);
			Left = 0;
			Top = 0;
			Width = 320;
			Height = 240;
			FIcon = new TIcon();
			FIcon.Width = MultiMon.GetSystemMetrics(49);
			FIcon.Height = MultiMon.GetSystemMetrics(50);
			FIcon.set_OnChange(new TNotifyEvent(IconChanged));
			FPosition = TPosition.poDefaultPosOnly;
			FCanvas = new TControlCanvas();
			FCanvas.Control = this;
			FBorderIcons = (TBorderIcons.biSystemMenu | TBorderIcons.biMinimize | TBorderIcons.biMaximize);
			FBorderStyle = TFormBorderStyle.bsSizeable;
			FWindowState = TWindowState.wsNormal;
			FDefaultMonitor = TDefaultMonitor.dmActiveForm;
			FInCMParentBiDiModeChanged = false;
			FPixelsPerInch = Borland.Vcl.Units.Forms.Screen.PixelsPerInch;
			FGlassFrame = new TGlassFrame(this);
			FGlassFrame.set_OnChange(new TNotifyEvent(UpdateGlassFrame));
			FRefreshGlassFrame = false;
			FPrintScale = TPrintScale.poProportional;
			FloatingDockSiteClass = (object)ClassType() as TWinControl.WinControlClass;
			FAlphaBlendValue = 255;
			FTransparentColorValue = TColor.clBlack;
			Visible = false;
			ParentColor = false;
			ParentFont = false;
			Ctl3D = true;
			Borland.Vcl.Units.Forms.Screen.AddForm(this);
			FSnapBuffer = 10;
		}

		/// <summary>
		/// ActiveControl read from the stream is applied again now that controls exist, and only if
		/// it can take focus. A form embedded in the designer skips this.
		/// </summary>
		protected internal override void Loaded()
		{
			base.Loaded();
			if (FActiveControl != null && (Parent == null || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
			{
				TWinControl fActiveControl = FActiveControl;
				FActiveControl = null;
				if (fActiveControl.CanFocus())
				{
					SetActiveControl(fActiveControl);
				}
			}
			if (FGlassFrame.FrameExtended())
			{
				UpdateGlassFrame(null);
			}
		}

		/// <summary>
		/// Inserting a main menu owned by this form makes it the menu if none is set. Removing a
		/// component clears every reference this form keeps to it, so no field points to a freed
		/// object.
		/// </summary>
		protected internal override void Notification(Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			switch (Operation)
			{
			case TOperation.opInsert:
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && Menu == null && object.Equals(TComponentHelper.get_Owner(AComponent), this) && AComponent is TMainMenu)
				{
					Menu = (AComponent as TMainMenu);
				}
				break;
			case TOperation.opRemove:
				if (object.Equals(Menu, AComponent))
				{
					Menu = null;
				}
				if (object.Equals(WindowMenu, AComponent))
				{
					WindowMenu = null;
				}
				if (object.Equals(ObjectMenuItem, AComponent))
				{
					ObjectMenuItem = null;
				}
				if (object.Equals(PopupParent, AComponent))
				{
					PopupParent = null;
				}
				if (FPopupChildren != null)
				{
					// A freed popup or recreate child is dropped from the list together with the
					// free-notification link between the two.
					int num = FPopupChildren.IndexOf(AComponent);
					if (num >= 0)
					{
						FPopupChildren.Delete(num);
						TComponentHelper.RemoveFreeNotification(AComponent, this);
					}
				}
				if (FRecreateChildren != null)
				{
					int num = FRecreateChildren.IndexOf(AComponent);
					if (num >= 0)
					{
						FRecreateChildren.Delete(num);
						TComponentHelper.RemoveFreeNotification(AComponent, this);
					}
				}
				if (object.Equals(FInternalPopupParent, AComponent))
				{
					FInternalPopupParent = null;
				}
				break;
			}
			if (FDesigner != null)
			{
				FDesigner.Notification(AComponent, Operation);
			}
		}

		protected internal virtual void Paint()
		{
			if (FOnPaint != null)
			{
				FOnPaint(this);
			}
		}

		/// <summary>
		/// Paints with the form canvas, which is locked and bound to DC only for the duration. A
		/// glass frame is filled first, with the glass-free center excluded from the clip unless a
		/// full repaint is pending. Then the designer grid or Paint runs.
		/// </summary>
		protected internal override void PaintWindow([THandle] IntPtr DC)
		{
			FCanvas.Lock();
			try
			{
				FCanvas.Handle = DC;
				try
				{
					int num = Windows.SaveDC(DC);
					try
					{
						TGlassFrame fGlassFrame = FGlassFrame;
						if (fGlassFrame.FrameExtended() || (FDesigner != null && fGlassFrame.Enabled))
						{
							TRect tRect = ClientRect;
							if (!fGlassFrame.SheetOfGlass && !FRefreshGlassFrame)
							{
								Windows.ExcludeClipRect(DC, fGlassFrame.Left, fGlassFrame.Top, tRect.Right - fGlassFrame.Right, tRect.Bottom - fGlassFrame.Bottom);
							}
							else
							{
								FRefreshGlassFrame = false;
							}
							if (FDesigner == null)
							{
								// At run time the glass area is filled with GetStockObject(4). The
								// designer shows it with a hatched caption-colored brush instead.
								Windows.FillRect(FCanvas.Handle, ref tRect, Windows.GetStockObject(4));
							}
							else
							{
								FCanvas.Brush.Color = TColor.clActiveCaption;
								FCanvas.Brush.Style = TBrushStyle.bsBDiagonal;
								Windows.SetBkColor(FCanvas.Handle, (uint)Graphics.ColorToRGB(Color));
								FCanvas.FillRect(tRect);
							}
						}
					}
					finally
					{
						Windows.RestoreDC(DC, num);
					}
					if (FDesigner != null)
					{
						FDesigner.PaintGrid();
					}
					else
					{
						Paint();
					}
				}
				finally
				{
					FCanvas.Handle = IntPtr.Zero;
				}
			}
			finally
			{
				FCanvas.Unlock();
			}
		}

		/// <summary>
		/// The active MDI child realizes its palette first. The other children follow until one
		/// succeeds in the foreground, and the form's own palette is tried only if none did in the
		/// foreground.
		/// </summary>
		protected internal override bool PaletteChanged(bool Foreground)
		{
			bool flag = false;
			TForm activeMDIChild = ActiveMDIChild;
			if (activeMDIChild != null)
			{
				flag = ((TCustomForm)activeMDIChild).PaletteChanged(Foreground);
			}
			int num = 0;
			int num2 = MDIChildCount - 1;
			int num3 = num;
			if (num2 >= num3)
			{
				num2++;
				do
				{
					if (Foreground && flag)
					{
						break;
					}
					TForm mDIChildren = get_MDIChildren(num3);
					if (!object.Equals(activeMDIChild, mDIChildren))
					{
						flag = ((TCustomForm)mDIChildren).PaletteChanged(Foreground) || flag;
					}
					num3++;
				}
				while (num3 != num2);
			}
			if (!(Foreground && flag))
			{
				flag = base.PaletteChanged(Foreground);
			}
			return flag;
		}

		/// <summary>
		/// Reads the form, then scales it from the stored text height to the current one. The
		/// stored client size and design size are rescaled and applied, and alignment is suspended
		/// throughout.
		/// </summary>
		protected internal override void ReadState(TReader Reader)
		{
			DisableAlign();
			try
			{
				FClientWidth = 0;
				FClientHeight = 0;
				FTextHeight = 0;
				int textHeight = default(int);
				bool flag = false;
				base.ReadState(Reader);
				if (FPixelsPerInch != 0 && FTextHeight > 0)
				{
					// If the font is flagged for scaling and the DPI changed, its height is
					// converted first. Example: height -11 at 96 DPI becomes MulDiv(-11, 120, 96)
					// = -14 at 120.
					if ((base.ScalingFlags & TScalingFlags.sfFont) != 0 && FPixelsPerInch != Borland.Vcl.Units.Forms.Screen.PixelsPerInch)
					{
						Font.Height = Windows.MulDiv(Font.Height, Borland.Vcl.Units.Forms.Screen.PixelsPerInch, FPixelsPerInch);
					}
					FPixelsPerInch = Borland.Vcl.Units.Forms.Screen.PixelsPerInch;
					textHeight = GetTextHeight();
					// Scaling uses the ratio of text heights. Example: stored 13 and current 16
					// turn a client width of 390 into MulDiv(390, 16, 13) = 480.
					if (FTextHeight != textHeight)
					{
						flag = true;
						ScaleScrollBars(textHeight, FTextHeight);
						ScaleConstraints(textHeight, FTextHeight);
						ScaleControls(textHeight, FTextHeight);
						if ((base.ScalingFlags & TScalingFlags.sfWidth) != 0)
						{
							FClientWidth = Windows.MulDiv(FClientWidth, textHeight, FTextHeight);
						}
						if ((base.ScalingFlags & TScalingFlags.sfHeight) != 0)
						{
							FClientHeight = Windows.MulDiv(FClientHeight, textHeight, FTextHeight);
						}
						if ((base.ScalingFlags & TScalingFlags.sfDesignSize) != 0)
						{
							TPoint fDesignSize = FDesignSize;
							fDesignSize.X = Windows.MulDiv(FDesignSize.X, textHeight, FTextHeight);
							fDesignSize.Y = Windows.MulDiv(FDesignSize.Y, textHeight, FTextHeight);
							FDesignSize = fDesignSize;
						}
					}
				}
				if (FClientWidth > 0)
				{
					base.ClientWidth = FClientWidth;
				}
				if (FClientHeight > 0)
				{
					base.ClientHeight = FClientHeight;
				}
				// The scaling flags apply to one read only, so they are cleared here.
				base.ScalingFlags = (TScalingFlags)0;
				if (!flag)
				{
					// Without a rescale, scroll bars and controls still get a 1:1 scaling pass.
					ScaleScrollBars(1, 1);
					ScaleControls(1, 1);
				}
				// Sends the message CMParentBiDiModeChanged handles, so a form inheriting its mode
				// takes it up after loading.
				Perform(45117u, IntPtr.Zero, IntPtr.Zero);
			}
			finally
			{
				EnableAlign();
			}
		}

		/// <summary>
		/// A top-level form is aligned by Screen. An embedded form at run time uses the normal
		/// control alignment; in the designer nothing happens.
		/// </summary>
		protected internal override void RequestAlign()
		{
			if (Parent == null)
			{
				Borland.Vcl.Units.Forms.Screen.AlignForm(this);
			}
			else if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
			{
				base.RequestAlign();
			}
		}

		/// <summary>
		/// Controls are ordered by the base class. Other children are ordered among the components
		/// without a parent, after the controls. Example: ControlCount 2 and Order 3 give position
		/// 1, and the child takes the component index of the second parentless component.
		/// </summary>
		protected internal override void SetChildOrder(Component Child, int Order)
		{
			if (Child is TControl)
			{
				base.SetChildOrder(Child, Order);
				return;
			}
			Order -= base.ControlCount;
			int num2;
			int num3;
			int num = -1;
			int num4 = 0;
			num2 = TComponentHelper.get_ComponentCount(this) - 1;
			num3 = num4;
			if (num2 >= num3)
			{
				num2++;
				do
				{
					if (!(Borland.Delphi.Units.System.GetClassHelper(TComponentHelper.get_Components(this, num3), typeof(TComponentHelper)) as IComponentHost).HasParent())
					{
						num++;
						if (num == Order)
						{
							TComponentHelper.set_ComponentIndex(Child, num3);
							break;
						}
					}
					num3++;
				}
				while (num3 != num2);
			}
		}

		/// <summary>
		/// A top-level form has no parent to send the change, so it sends itself the message
		/// CMParentBiDiModeChanged handles.
		/// </summary>
		protected internal override void SetParentBiDiMode(bool Value)
		{
			if (ParentBiDiMode != Value)
			{
				base.SetParentBiDiMode(Value);
				if (Parent == null)
				{
					Perform(45117u, IntPtr.Zero, IntPtr.Zero);
				}
			}
		}

		/// <summary>
		/// Docking into a site hides the border and saves the old style; undocking restores it. The
		/// style is saved only when the form was floating.
		/// </summary>
		protected internal override void DoDock(TWinControl NewDockSite, ref TRect ARect)
		{
			if (!object.Equals(NewDockSite, HostDockSite) && (NewDockSite == null || Floating))
			{
				if (NewDockSite == null)
				{
					FBorderStyle = FSavedBorderStyle;
				}
				else
				{
					FSavedBorderStyle = BorderStyle;
					FBorderStyle = TFormBorderStyle.bsNone;
				}
			}
			base.DoDock(NewDockSite, ref ARect);
		}

		/// <summary>
		/// Re-parenting a top-level form destroys its handle first under the recreating flag. At
		/// run time the active control is dropped, and a form that ends up top-level is rebuilt
		/// through UpdateControlState.
		/// </summary>
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected internal override void SetParent(TWinControl AParent)
		{
			if (!object.Equals(Parent, AParent) && !object.Equals(AParent, this))
			{
				bool flag = Parent == null;
				if (flag)
				{
					UpdateRecreatingFlag(true);
				}
				try
				{
					if (flag)
					{
						DestroyHandle();
					}
					if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
					{
						FActiveControl = null;
					}
					FFocusedControl = null;
					base.SetParent(AParent);
					if (Parent == null)
					{
						UpdateControlState();
					}
				}
				finally
				{
					if (flag)
					{
						UpdateRecreatingFlag(false);
					}
				}
			}
		}

		/// <summary>
		/// At run time, when showing, updates the form's own action, each visible top-level item of
		/// the main menu, and every action client inside the form.
		/// </summary>
		protected internal virtual void UpdateActions()
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || !Showing)
			{
				return;
			}
			InitiateAction();
			if (Menu != null)
			{
				int num = 0;
				int num2 = Menu.Items.Count - 1;
				int num3 = num;
				if (num2 >= num3)
				{
					num2++;
					do
					{
						TMenuItem tMenuItem = Menu.Items[num3];
						if (tMenuItem.Visible)
						{
							tMenuItem.InitiateAction();
						}
						num3++;
					}
					while (num3 != num2);
				}
			}
			InitiateChildActions(this);
		}

		/// <summary>
		/// Reads the window placement and sets the window state from showCmd: 2 gives wsMinimized,
		/// 3 wsMaximized, anything else wsNormal.
		/// </summary>
		protected internal void UpdateWindowState()
		{
			tagWINDOWPLACEMENT placement = default(tagWINDOWPLACEMENT);
			if (HandleAllocated())
			{
				placement.length = (uint)Marshal.SizeOf(typeof(tagWINDOWPLACEMENT));
				Windows.GetWindowPlacement(Handle, out placement);
				switch (placement.showCmd)
				{
				case 2:
					FWindowState = TWindowState.wsMinimized;
					return;
				case 3:
					FWindowState = TWindowState.wsMaximized;
					return;
				default:
					FWindowState = TWindowState.wsNormal;
					return;
				}
			}
		}

		protected internal override void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
		{
			base.ValidateRename(AComponent, CurName, NewName);
			if (FDesigner != null)
			{
				FDesigner.ValidateRename(AComponent, CurName, NewName);
			}
		}

		/// <summary>
		/// Throws when a visible top-level MDI child is about to change visibility, which is how
		/// hiding an MDI child is refused.
		/// </summary>
		protected internal override void VisibleChanging()
		{
			if (FormStyle == TFormStyle.fsMDIChild && Visible && Parent == null)
			{
				throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SMDIChildNotVisible"));
			}
		}

		protected internal override void WndProc(ref TMessage Message)
		{
			switch (Message.Msg)
			{
			case 274:
				// For one command, and for another when the application is iconic and this is the
				// taskbar main form, the message is handled by the base class and then
				// Application.InternalRestore runs.
				if (((long)Message.WParam & 65520L) == 61728L || (((long)Message.WParam & 65520L) == 61488L && Borland.Vcl.Units.Forms.Application.FAppIconic && object.Equals(this, Borland.Vcl.Units.Forms.Application.MainForm) && Borland.Vcl.Units.Forms.Application.MainFormOnTaskBar))
				{
					base.WndProc(ref Message);
					Borland.Vcl.Units.Forms.Application.InternalRestore();
					return;
				}
				break;

			case 6:
			case 7:
			case 8:
				{
					// When FocusMessages is off, these three messages are dropped entirely.
					if (!Borland.Vcl.Units.Forms.FocusMessages)
					{
						return;
					}
					// When message 7 arrives at run time, focus is passed on to the active MDI
					// child of a frame, or to ActiveControl, instead of staying on the form.
					if (Message.Msg == 7 && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
					{
						IntPtr wParam = IntPtr.Zero;
						if (FormStyle == TFormStyle.fsMDIForm)
						{
							if (ActiveMDIChild != null)
							{
								wParam = ActiveMDIChild.Handle;
							}
						}
						else if (FActiveControl != null && !object.Equals(FActiveControl, this))
						{
							wParam = FActiveControl.Handle;
						}
						if (wParam != IntPtr.Zero)
						{
							Windows.SetFocus(wParam);
							return;
						}
					}
					break;
				}
			case 70:
				{
					// During one component state, a form that is not maximized with Position
					// ordinal 1 or 2 gets flag bit 2. A sizeable form with poDefault or
					// poDefaultSizeOnly gets flag bit 1.
					if ((17 & (int)TComponentHelper.get_ComponentState(this)) == 1)
					{
						bool flag = false;
						TWMWindowPosMsg tWMWindowPosMsg = new TWMWindowPosMsg(Message);
						tagWINDOWPOS windowPos = tWMWindowPosMsg.WindowPos;
						TPosition position = Position;
						if ((byte)position >= 1u && (byte)position <= 2u)
						{
							if (WindowState != TWindowState.wsMaximized)
							{
								windowPos.flags |= 2u;
								flag = true;
							}
						}
						TPosition fPosition = Position;
						if (fPosition == TPosition.poDefault || fPosition == TPosition.poDefaultSizeOnly)
						{
							TFormBorderStyle fBorderStyle = BorderStyle;
							if (fBorderStyle == TFormBorderStyle.bsSizeable || fBorderStyle == TFormBorderStyle.bsSizeToolWin)
							{
								windowPos.flags |= 1u;
								flag = true;
							}
						}
						if (flag)
						{
							tWMWindowPosMsg.WindowPos = windowPos;
						}
					}
					break;
				}
			case 43:
				{
					// Owner-drawn items of the main menu are drawn with a temporary canvas on the
					// item DC and the screen menu font. The DC is saved and restored around it;
					// items not found fall through.
					TWMDrawItem tWMDrawItem = new TWMDrawItem(Message);
					tagDRAWITEMSTRUCT drawItemStruct = tWMDrawItem.DrawItemStruct;
					if (drawItemStruct.CtlType == 1u && Menu != null)
					{
						TMenuItem tMenuItem = Menu.FindItem((int)drawItemStruct.itemID, TFindItemKind.fkCommand);
						if (tMenuItem != null)
						{
							int nSavedDC;
							TControlCanvas tControlCanvas = new TControlCanvas();
							try
							{
								nSavedDC = Windows.SaveDC(drawItemStruct.hDC);
								try
								{
									tControlCanvas.Handle = drawItemStruct.hDC;
									tControlCanvas.Font = Borland.Vcl.Units.Forms.Screen.MenuFont;
									Borland.Vcl.Units.Menus.DrawMenuItem(tMenuItem, tControlCanvas, drawItemStruct.rcItem, (TOwnerDrawState)(ushort)Borland.Delphi.Units.System.ConvertSmallSet((ushort)drawItemStruct.itemState, 2, 0, 2, 0));
								}
								finally
								{
									tControlCanvas.Handle = IntPtr.Zero;
									Windows.RestoreDC(drawItemStruct.hDC, nSavedDC);
								}
							}
							finally
							{
								tControlCanvas.Free();
							}
							return;
						}
					}
					break;
				}
			case 44:
				{
					// Measuring uses the window DC and the menu font, and the item may change the
					// width and height. The DC is released in finally.
					TWMMeasureItem tWMMeasureItem = new TWMMeasureItem(Message);
					tagMEASUREITEMSTRUCT measureItemStruct = tWMMeasureItem.MeasureItemStruct;
					if (measureItemStruct.CtlType == 1u && Menu != null)
					{
						TMenuItem tMenuItem2 = Menu.FindItem((int)measureItemStruct.itemID, TFindItemKind.fkCommand);
						if (tMenuItem2 != null)
						{
							IntPtr intPtr = Windows.GetWindowDC(Handle);
							try
							{
								TControlCanvas tControlCanvas = new TControlCanvas();
								try
								{
									int nSavedDC = Windows.SaveDC(intPtr);
									try
									{
										tControlCanvas.Handle = intPtr;
										tControlCanvas.Font = Borland.Vcl.Units.Forms.Screen.MenuFont;
										int itemHeight = (int)measureItemStruct.itemHeight;
										int itemWidth = (int)measureItemStruct.itemWidth;
										((IMenuItem)tMenuItem2).MeasureItem(tControlCanvas, ref itemWidth, ref itemHeight);
										measureItemStruct.itemHeight = (uint)itemHeight;
										measureItemStruct.itemWidth = (uint)itemWidth;
									}
									finally
									{
										tControlCanvas.Handle = IntPtr.Zero;
										Windows.RestoreDC(intPtr, nSavedDC);
									}
								}
								finally
								{
									tControlCanvas.Free();
								}
							}
							finally
							{
								Windows.ReleaseDC(Handle, intPtr);
							}
							tWMMeasureItem.MeasureItemStruct = measureItemStruct;
							return;
						}
					}
					break;
				}
			case 798:
			case 799:
				// Both messages make the form apply its glass frame again.
				UpdateGlassFrame(null);
				break;
			case 45127:
				{
					// Walks up the window chain from WParam to the first VCL control. Its form
					// gets it as focused control, unless it is already active or belongs to the
					// active form of another form.
					IntPtr wnd = Message.WParam;
					TWinControl control = null;
					while (wnd != IntPtr.Zero && control == null)
					{
						control = Controls.FindControl(wnd);
						wnd = Windows.GetParent(wnd);
					}
					if (control != null)
					{
						TCustomForm parentForm = Forms.GetParentForm(control, false);
						if (!object.Equals(FActiveControl, control) && (object.Equals(parentForm, this) || !object.Equals(parentForm, Borland.Vcl.Units.Forms.Screen.FActiveCustomForm)))
						{
							parentForm.SetFocusedControl(control);
						}
					}
					break;
				}
			// A docked form is deactivated and activated by the same focus messages
			// SetFocusedControl sends along the chain.
			case 45083:
				if (HostDockSite != null)
				{
					Deactivate();
				}
				break;
			case 45082:
				if (HostDockSite != null)
				{
					Activate();
				}
				break;
			default:
				// Sends the form six notification messages again, among them the parent-font and
				// parent-BiDi ones.
				if (Message.Msg == (long)Forms.RM_TaskbarCreated)
				{
					Perform(45093u, IntPtr.Zero, IntPtr.Zero);
					Perform(45092u, IntPtr.Zero, IntPtr.Zero);
					Perform(45109u, IntPtr.Zero, IntPtr.Zero);
					Perform(45065u, IntPtr.Zero, IntPtr.Zero);
					Perform(45320u, IntPtr.Zero, IntPtr.Zero);
					Perform(45117u, IntPtr.Zero, IntPtr.Zero);
				}
				break;
			}
			base.WndProc(ref Message);
		}

		/// <summary>
		/// Records the new state unless in the designer or recreating, requests alignment unless
		/// minimized, and tells an OLE form about the resize.
		/// </summary>
		protected internal override void Resizing(TWindowState State)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && (base.ControlState & TControlState.csRecreating) == 0)
			{
				FWindowState = State;
			}
			if (State != TWindowState.wsMinimized)
			{
				RequestAlign();
			}
			if (FOleForm != null)
			{
				FOleForm.OnResize();
			}
		}

		/// <summary>
		/// Asks the MDI client window with message 553 which child is active. The result is null
		/// when this form is not a frame or no matching VCL form exists.
		/// </summary>
		protected internal TForm ActiveMDIChild
		{
			get
			{
				TForm result = null;
				if (FormStyle == TFormStyle.fsMDIForm && ClientHandle != IntPtr.Zero)
				{
					result = (Controls.FindControl(Windows.SendMessage(ClientHandle, 553u, IntPtr.Zero, IntPtr.Zero)) as TForm);
				}
				return result;
			}
		}

		/// <summary>
		/// Counts every form on Screen with fsMDIChild, not only children of this frame; 0 unless
		/// this form is a frame with a client window.
		/// </summary>
		protected internal int MDIChildCount
		{
			get
			{
				int num = 0;
				int num2;
				if (FormStyle == TFormStyle.fsMDIForm && ClientHandle != IntPtr.Zero)
				{
					int num3 = 0;
					num2 = Borland.Vcl.Units.Forms.Screen.FormCount - 1;
					int num4 = num3;
					if (num2 >= num4)
					{
						num2++;
						do
						{
							if (Borland.Vcl.Units.Forms.Screen.get_Forms(num4).FormStyle == TFormStyle.fsMDIChild)
							{
								num++;
							}
							num4++;
						}
						while (num4 != num2);
					}
				}
				return num;
			}
		}

		/// <summary>
		/// Counts down through Screen's MDI children. Example: forms [normal, A, B] and I = 1: A
		/// makes I 0 and B makes it -1, so B is returned. An index past the last child returns
		/// null.
		/// </summary>
		[SpecialName]
		protected internal TForm get_MDIChildren(int I)
		{
			int num;
			TForm tForm;
			if (FormStyle == TFormStyle.fsMDIForm && ClientHandle != IntPtr.Zero)
			{
				int num2 = 0;
				num = Borland.Vcl.Units.Forms.Screen.FormCount - 1;
				int num3 = num2;
				if (num >= num3)
				{
					num++;
					do
					{
						tForm = Borland.Vcl.Units.Forms.Screen.get_Forms(num3);
						if (tForm.FormStyle == TFormStyle.fsMDIChild)
						{
							I--;
							if (I < 0)
							{
								return tForm;
							}
						}
						num3++;
					}
					while (num3 != num);
				}
			}
			return null;
		}

		protected internal bool AlphaBlend
		{
			get { return FAlphaBlend; }
			[param: In]
			set { SetAlphaBlend(value); }
		}

		protected internal byte AlphaBlendValue
		{
			get { return FAlphaBlendValue; }
			[param: In]
			set { SetAlphaBlendValue(value); }
		}

		protected internal TBorderIcons BorderIcons
		{
			get { return FBorderIcons; }
			set { SetBorderIcons(value); }
		}

		/// <summary>
		/// stored_ methods decide whether a property is written to the stream. Most return IsForm,
		/// so forms embedded as controls skip them.
		/// </summary>
		protected internal bool stored_BorderIcons()
		{
			return IsForm();
		}

		protected internal new bool AutoScroll
		{
			get { return base.AutoScroll; }
			set { base.AutoScroll = value; }
		}

		protected internal bool stored_AutoScroll()
		{
			return IsAutoScrollStored();
		}

		protected internal new int ClientHeight
		{
			get { return base.ClientHeight; }
			set { SetClientHeight(value); }
		}

		protected internal bool stored_ClientHeight()
		{
			return IsClientSizeStored();
		}

		protected internal new int ClientWidth
		{
			get { return base.ClientWidth; }
			set { SetClientWidth(value); }
		}

		protected internal bool stored_ClientWidth()
		{
			return IsClientSizeStored();
		}

		protected internal bool TransparentColor
		{
			get { return FTransparentColor; }
			[param: In]
			set { SetTransparentColor(value); }
		}

		protected internal TColor TransparentColorValue
		{
			get { return FTransparentColorValue; }
			[param: In]
			set { SetTransparentColorValue(value); }
		}

		protected internal new bool Ctl3D
		{
			get { return base.Ctl3D; }
			set { base.Ctl3D = value; }
		}

		protected internal bool stored_Ctl3D()
		{
			return base.stored_Ctl3D();
		}

		protected internal TDefaultMonitor DefaultMonitor
		{
			get { return FDefaultMonitor; }
			set { FDefaultMonitor = value; }
		}

		protected internal bool stored_DefaultMonitor()
		{
			return IsForm();
		}

		protected internal new TControlScrollBar HorzScrollBar
		{
			get { return base.HorzScrollBar; }
			set { base.HorzScrollBar = value; }
		}

		protected internal bool stored_HorzScrollBar()
		{
			return IsForm();
		}

		protected internal TIcon Icon
		{
			get { return FIcon; }
			set { SetIcon(value); }
		}

		protected internal bool stored_Icon()
		{
			return IsIconStored();
		}

		protected internal TMenuItem ObjectMenuItem
		{
			get { return FObjectMenuItem; }
			set { SetObjectMenuItem(value); }
		}

		protected internal bool stored_ObjectMenuItem()
		{
			return IsForm();
		}

		protected internal int PixelsPerInch
		{
			get { return GetPixelsPerInch(); }
			set { SetPixelsPerInch(value); }
		}

		/// <summary>
		/// False because DefineProperties already writes PixelsPerInch.
		/// </summary>
		protected internal bool stored_PixelsPerInch()
		{
			return false;
		}

		protected internal new bool ParentFont
		{
			get { return base.ParentFont; }
			set { base.ParentFont = value; }
		}

		protected internal new TPopupMenu PopupMenu
		{
			get { return base.PopupMenu; }
			set { base.PopupMenu = value; }
		}

		protected internal bool stored_PopupMenu()
		{
			return IsForm();
		}

		protected internal TList PopupChildren
		{
			get { return GetPopupChildren(); }
		}

		protected internal TPosition Position
		{
			get { return FPosition; }
			set { SetPosition(value); }
		}

		protected internal bool stored_Position()
		{
			return IsForm();
		}

		protected internal TPrintScale PrintScale
		{
			get { return FPrintScale; }
			set { FPrintScale = value; }
		}

		protected internal bool stored_PrintScale()
		{
			return IsForm();
		}

		protected internal bool Scaled
		{
			get { return GetScaled(); }
			set { SetScaled(value); }
		}

		protected internal bool stored_Scaled()
		{
			return IsForm();
		}

		protected internal TTileMode TileMode
		{
			get { return FTileMode; }
			set { FTileMode = value; }
		}

		protected internal new TControlScrollBar VertScrollBar
		{
			get { return base.VertScrollBar; }
			set { base.VertScrollBar = value; }
		}

		protected internal bool stored_VertScrollBar()
		{
			return IsForm();
		}

		protected internal new bool Visible
		{
			get { return base.Visible; }
			set { SetVisible(value); }
		}

		protected internal bool stored_Visible()
		{
			return base.stored_Visible();
		}

		protected internal TMenuItem WindowMenu
		{
			get { return FWindowMenu; }
			set { SetWindowMenu(value); }
		}

		protected internal bool stored_WindowMenu()
		{
			return IsForm();
		}

		[THandle]
		protected internal IntPtr ClientHandle
		{
			[return: THandle]
			get { return GetClientHandle(); }
		}

		protected internal TFormStyle FormStyle
		{
			get { return GetFormStyle(); }
			set { SetFormStyle(value); }
		}

		protected internal bool stored_FormStyle()
		{
			return IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnActivate() { return FOnActivate; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnActivate(TNotifyEvent Value) { FOnActivate = Value; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnActivate() { return IsForm(); }

		/// <summary>
		/// Each form event holds one handler: add replaces it, and remove clears it only when the
		/// same delegate is passed.
		/// </summary>
		[Browsable(false)]
		protected internal event TNotifyEvent OnActivate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnActivate(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnActivate == value) set_OnActivate(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TCanResizeEvent get_OnCanResize() { return base.get_OnCanResize(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnCanResize(TCanResizeEvent Value) { base.set_OnCanResize(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnCanResize() { return IsForm(); }

		/// <summary>
		/// Inherited events are forwarded to the base class and follow its add and remove rules.
		/// </summary>
		[Browsable(false)]
		protected internal new event TCanResizeEvent OnCanResize
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnCanResize += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnCanResize -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnClick() { return base.get_OnClick(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnClick(TNotifyEvent Value) { base.set_OnClick(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnClick() { return IsForm(); }

		[Browsable(false)]
		protected internal new event TNotifyEvent OnClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnClick += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnClick -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TCloseEvent get_OnClose() { return FOnClose; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnClose(TCloseEvent Value) { FOnClose = Value; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnClose() { return IsForm(); }

		[Browsable(false)]
		protected internal event TCloseEvent OnClose
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnClose(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnClose == value) set_OnClose(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TCloseQueryEvent get_OnCloseQuery() { return FOnCloseQuery; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnCloseQuery(TCloseQueryEvent Value) { FOnCloseQuery = Value; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnCloseQuery() { return IsForm(); }

		[Browsable(false)]
		protected internal event TCloseQueryEvent OnCloseQuery
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnCloseQuery(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnCloseQuery == value) set_OnCloseQuery(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnCreate() { return FOnCreate; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnCreate(TNotifyEvent Value) { FOnCreate = Value; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnCreate() { return IsForm(); }

		[Browsable(false)]
		protected internal event TNotifyEvent OnCreate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnCreate(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnCreate == value) set_OnCreate(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnDblClick() { return base.get_OnDblClick(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDblClick(TNotifyEvent Value) { base.set_OnDblClick(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnDblClick() { return IsForm(); }

		[Browsable(false)]
		protected internal new event TNotifyEvent OnDblClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnDblClick += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnDblClick -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnDestroy() { return FOnDestroy; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDestroy(TNotifyEvent Value) { FOnDestroy = Value; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnDestroy() { return IsForm(); }

		[Browsable(false)]
		protected internal event TNotifyEvent OnDestroy
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnDestroy(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnDestroy == value) set_OnDestroy(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnDeactivate() { return FOnDeactivate; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDeactivate(TNotifyEvent Value) { FOnDeactivate = Value; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnDeactivate() { return IsForm(); }

		[Browsable(false)]
		protected internal event TNotifyEvent OnDeactivate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnDeactivate(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnDeactivate == value) set_OnDeactivate(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDragDropEvent get_OnDragDrop() { return base.get_OnDragDrop(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDragDrop(TDragDropEvent Value) { base.set_OnDragDrop(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnDragDrop() { return IsForm(); }

		[Browsable(false)]
		protected internal new event TDragDropEvent OnDragDrop
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnDragDrop += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnDragDrop -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDragOverEvent get_OnDragOver() { return base.get_OnDragOver(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDragOver(TDragOverEvent Value) { base.set_OnDragOver(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnDragOver() { return IsForm(); }

		[Browsable(false)]
		protected internal new event TDragOverEvent OnDragOver
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnDragOver += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnDragOver -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal THelpEvent get_OnHelp() { return FOnHelp; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnHelp(THelpEvent Value) { FOnHelp = Value; }

		[Browsable(false)]
		protected internal event THelpEvent OnHelp
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnHelp(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnHelp == value) set_OnHelp(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnHide() { return FOnHide; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnHide(TNotifyEvent Value) { FOnHide = Value; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnHide() { return IsForm(); }

		[Browsable(false)]
		protected internal event TNotifyEvent OnHide
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnHide(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnHide == value) set_OnHide(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TKeyEvent get_OnKeyDown() { return base.get_OnKeyDown(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnKeyDown(TKeyEvent Value) { base.set_OnKeyDown(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnKeyDown() { return IsForm(); }

		[Browsable(false)]
		protected internal new event TKeyEvent OnKeyDown
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnKeyDown += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnKeyDown -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TKeyPressEvent get_OnKeyPress() { return base.get_OnKeyPress(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnKeyPress(TKeyPressEvent Value) { base.set_OnKeyPress(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnKeyPress() { return IsForm(); }

		[Browsable(false)]
		protected internal new event TKeyPressEvent OnKeyPress
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnKeyPress += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnKeyPress -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TKeyEvent get_OnKeyUp() { return base.get_OnKeyUp(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnKeyUp(TKeyEvent Value) { base.set_OnKeyUp(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnKeyUp() { return IsForm(); }

		[Browsable(false)]
		protected internal new event TKeyEvent OnKeyUp
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnKeyUp += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnKeyUp -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseActivateEvent get_OnMouseActivate() { return base.get_OnMouseActivate(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseActivate(TMouseActivateEvent Value) { base.set_OnMouseActivate(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnMouseActivate() { return IsForm(); }

		[Browsable(false)]
		protected internal new event TMouseActivateEvent OnMouseActivate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnMouseActivate += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnMouseActivate -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseEvent get_OnMouseDown() { return base.get_OnMouseDown(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseDown(TMouseEvent Value) { base.set_OnMouseDown(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnMouseDown() { return IsForm(); }

		[Browsable(false)]
		protected internal new event TMouseEvent OnMouseDown
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnMouseDown += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnMouseDown -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseMoveEvent get_OnMouseMove() { return base.get_OnMouseMove(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseMove(TMouseMoveEvent Value) { base.set_OnMouseMove(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnMouseMove() { return IsForm(); }

		[Browsable(false)]
		protected internal new event TMouseMoveEvent OnMouseMove
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnMouseMove += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnMouseMove -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseEvent get_OnMouseUp() { return base.get_OnMouseUp(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseUp(TMouseEvent Value) { base.set_OnMouseUp(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnMouseUp() { return IsForm(); }

		[Browsable(false)]
		protected internal new event TMouseEvent OnMouseUp
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnMouseUp += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnMouseUp -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnPaint() { return FOnPaint; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnPaint(TNotifyEvent Value) { FOnPaint = Value; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnPaint() { return IsForm(); }

		[Browsable(false)]
		protected internal event TNotifyEvent OnPaint
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnPaint(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnPaint == value) set_OnPaint(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnResize() { return base.get_OnResize(); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnResize(TNotifyEvent Value) { base.set_OnResize(Value); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnResize() { return IsForm(); }

		[Browsable(false)]
		protected internal new event TNotifyEvent OnResize
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnResize += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnResize -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TShortCutEvent get_OnShortCut() { return FOnShortCut; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnShortCut(TShortCutEvent Value) { FOnShortCut = Value; }

		[Browsable(false)]
		protected internal event TShortCutEvent OnShortCut
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnShortCut(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnShortCut == value) set_OnShortCut(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnShow() { return FOnShow; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnShow(TNotifyEvent Value) { FOnShow = Value; }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnShow() { return IsForm(); }

		[Browsable(false)]
		protected internal event TNotifyEvent OnShow
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnShow(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnShow == value) set_OnShow(null); }
		}

		/// <summary>
		/// Dummy and f are never read. After the base constructor this only runs InitializeNewForm.
		/// </summary>
		[TIdentifier("CreateNew")]
		public TCustomForm(Component AOwner, int Dummy = 0, TCreateNewMarker f = TCreateNewMarker.NONE) : base(AOwner)
		{
			InitializeNewForm();
		}

		/// <summary>
		/// Tears the form down once. The name-space writer lock is held unless destruction had
		/// already started. Focus and fixup references are removed, the form is hidden (except an
		/// MDI child) and OnDestroy runs. Then the menu is unmerged, the window destroyed and the
		/// form taken off Screen before owned objects are freed.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				bool flag = false;
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
				{
					flag = true;
					Classes.GlobalNameSpace.AcquireWriterLock(int.MaxValue);
					Destroying();
				}
				try
				{
					Borland.Vcl.Units.Forms.Screen.FSaveFocusedList.Remove(this);
					Classes.RemoveFixupReferences(this, "");
					if (FOleForm != null)
					{
						FOleForm.OnDestroy();
					}
					if (FormStyle != TFormStyle.fsMDIChild)
					{
						// An MDI child is not hidden, because VisibleChanging would throw.
						Hide();
					}
					DoDestroy();
					MergeMenu(false);
					if (HandleAllocated())
					{
						DestroyWindowHandle();
					}
					Borland.Vcl.Units.Forms.Screen.RemoveForm(this);
					object canvas = FCanvas;
					SysUtils.FreeAndNil(ref canvas);
					FCanvas = canvas as TControlCanvas;
					object icon = FIcon;
					SysUtils.FreeAndNil(ref icon);
					FIcon = icon as TIcon;
					object popupChildren = FPopupChildren;
					SysUtils.FreeAndNil(ref popupChildren);
					FPopupChildren = popupChildren as TList;
					object recreateChildren = FRecreateChildren;
					SysUtils.FreeAndNil(ref recreateChildren);
					FRecreateChildren = recreateChildren as TList;
					object glassFrame = FGlassFrame;
					SysUtils.FreeAndNil(ref glassFrame);
					FGlassFrame = glassFrame as TGlassFrame;
					base.Dispose();
				}
				finally
				{
					if (flag)
					{
						Classes.GlobalNameSpace.ReleaseWriterLock();
					}
				}
				Disposed_ = true;
			}
		}

		/// <summary>
		/// A modal form only sets ModalResult 2. Otherwise, if CloseQuery agrees, OnClose may
		/// change the default action. For the main form any action but caNone ends the application;
		/// for other forms it hides, minimizes or releases them.
		/// </summary>
		public void Close()
		{
			if ((FFormState & TFormState.fsModal) != 0)
			{
				ModalResult = (TModalResult)2;
			}
			else if (CloseQuery())
			{
				TCloseAction action;
				// An MDI child minimizes by default when it has a minimize icon; without one,
				// closing does nothing unless OnClose chooses another action.
				if (FormStyle == TFormStyle.fsMDIChild)
				{
					if ((BorderIcons & TBorderIcons.biMinimize) != 0)
					{
						action = TCloseAction.caMinimize;
					}
					else
					{
						action = TCloseAction.caNone;
					}
				}
				else
				{
					action = TCloseAction.caHide;
				}
				DoClose(ref action);
				if (action != TCloseAction.caNone)
				{
					if (object.Equals(Borland.Vcl.Units.Forms.Application.MainForm, this))
					{
						Borland.Vcl.Units.Forms.Application.Terminate();
					}
					else if (action == TCloseAction.caHide)
					{
						Hide();
					}
					else if (action == TCloseAction.caMinimize)
					{
						WindowState = TWindowState.wsMinimized;
					}
					else
					{
						Release();
					}
				}
			}
		}

		/// <summary>
		/// An MDI frame asks every MDI child first and refuses at the first child that refuses. Its
		/// own OnCloseQuery can still refuse after all children agreed.
		/// </summary>
		public virtual bool CloseQuery()
		{
			if (FormStyle == TFormStyle.fsMDIForm)
			{
				int num = 0;
				int num2 = MDIChildCount - 1;
				int num3 = num;
				if (num2 >= num3)
				{
					num2++;
					do
					{
						if (!get_MDIChildren(num3).CloseQuery())
						{
							return false;
						}
						num3++;
					}
					while (num3 != num2);
				}
			}
			bool canClose = true;
			if (FOnCloseQuery != null)
			{
				FOnCloseQuery(this, ref canClose);
			}
			return canClose;
		}

		/// <summary>
		/// An MDI frame sends unhandled messages to DefFrameProc with its client window. Message 5
		/// is the exception and goes straight to DefWindowProc.
		/// </summary>
		public override void DefaultHandler(ref object Message)
		{
			if (ClientHandle != IntPtr.Zero)
			{
				TMessage message = Messages.UnwrapMessage(Message);
				if (message.Msg == 5)
				{
					message.Result = Windows.DefWindowProc(Handle, (uint)message.Msg, message.WParam, message.LParam);
				}
				else
				{
					message.Result = Windows.DefFrameProc(Handle, ClientHandle, (uint)message.Msg, message.WParam, message.LParam);
				}
			}
			else
			{
				base.DefaultHandler(ref Message);
			}
		}

		/// <summary>
		/// When Control or its parent chain is removed, the focus chain is cut back to Control's
		/// parent, and an active control inside it is cleared.
		/// </summary>
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public void DefocusControl(TWinControl Control, bool Removing)
		{
			if (Removing && Control.ContainsControl(FFocusedControl))
			{
				FFocusedControl = Control.Parent;
			}
			if (Control.ContainsControl(FActiveControl))
			{
				SetActiveControl(null);
			}
		}

		/// <summary>
		/// Redocking into a different site under the same parent rebuilds the window so styles
		/// match the new site.
		/// </summary>
		public override void Dock(TWinControl NewDockSite, TRect ARect)
		{
			TWinControl oldParent = Parent;
			TWinControl oldDockSite = HostDockSite;
			base.Dock(NewDockSite, ARect);
			if (Parent != null && object.Equals(Parent, oldParent) && !object.Equals(oldDockSite, HostDockSite))
			{
				RecreateWnd();
			}
		}

		/// <summary>
		/// Sets the active control and focuses the form if it was not active; if it was,
		/// SetActiveControl already moved focus.
		/// </summary>
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public void FocusControl(TWinControl Control)
		{
			bool wasActive = FActive;
			SetActiveControl(Control);
			if (!wasActive)
			{
				SetFocus();
			}
		}

		/// <summary>
		/// When the form is the root, components without a parent are also passed to Proc, after
		/// the controls the base class lists.
		/// </summary>
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected internal override void GetChildren(TGetChildProc Proc, Component Root)
		{
			base.GetChildren(Proc, Root);
			if (object.Equals(Root, this))
			{
				int num = 0;
				int num2 = TComponentHelper.get_ComponentCount(this) - 1;
				int num3 = num;
				if (num2 >= num3)
				{
					num2++;
					do
					{
						Component component = TComponentHelper.get_Components(this, num3);
						if (!(Borland.Delphi.Units.System.GetClassHelper(component, typeof(TComponentHelper)) as IComponentHost).HasParent())
						{
							Proc(component);
						}
						num3++;
					}
					while (num3 != num2);
				}
			}
		}

		/// <summary>
		/// Paints the client area into a memory bitmap and copies it into a new TBitmap, which the
		/// caller owns. Style bit 8388608 shifts painting by one pixel up and left. The GDI objects
		/// are freed in finally.
		/// </summary>
		public TBitmap GetFormImage()
		{
			TBitmap bitmap;
			int offset;
			if (((long)Windows.GetWindowLong(Handle, -16) & 8388608L) != 0L)
			{
				offset = -1;
			}
			else
			{
				offset = 0;
			}
			IntPtr screenDC = Windows.GetDC(IntPtr.Zero);
			IntPtr memoryBitmap = Windows.CreateCompatibleBitmap(screenDC, ClientWidth, ClientHeight);
			Windows.ReleaseDC(IntPtr.Zero, screenDC);
			IntPtr memoryDC = Windows.CreateCompatibleDC(IntPtr.Zero);
			IntPtr oldBitmap = Windows.SelectObject(memoryDC, memoryBitmap);
			try
			{
				PaintTo(memoryDC, offset, offset);
				bitmap = new TBitmap();
				bitmap.Width = ClientWidth;
				bitmap.Height = ClientHeight;
				Windows.BitBlt(bitmap.Canvas.Handle, 0, 0, ClientWidth, ClientHeight, memoryDC, 0, 0, 13369376u);
			}
			finally
			{
				Windows.SelectObject(memoryDC, oldBitmap);
				Windows.DeleteDC(memoryDC);
				Windows.DeleteObject(memoryBitmap);
			}
			return bitmap;
		}

		public void Hide()
		{
			Visible = false;
		}

		/// <summary>
		/// Offers the key to OnShortCut, then to the main menu if it is attached to a window, then
		/// to every action list the form owns; the first that accepts it stops the search.
		/// </summary>
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public virtual bool IsShortCut(ref TWMKey Message)
		{
			bool handled = false;
			if (FOnShortCut != null)
			{
				FOnShortCut(ref Message, ref handled);
			}
			int num;
			if (!handled && (Menu == null || !(Menu.WindowHandle != IntPtr.Zero) || !Menu.IsShortCut(ref Message)) && !DispatchActionShortCut(ref Message, this))
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			handled = (num != 0);
			return handled;
		}

		/// <summary>
		/// Moves the form onto AMonitor, or its own monitor, without resizing. Example: monitor
		/// left 0, width 1024, form left 900, width 300 gives left 724. The left and top checks use
		/// the original position and override the right and bottom fixes.
		/// </summary>
		public void MakeFullyVisible(TMonitor AMonitor = null)
		{
			if (AMonitor == null)
			{
				AMonitor = Monitor;
			}
			int left = Left;
			int top = Top;
			if (Left + Width > AMonitor.Left + AMonitor.Width)
			{
				left = AMonitor.Left + AMonitor.Width - Width;
			}
			if (Left < AMonitor.Left)
			{
				left = AMonitor.Left;
			}
			if (Top + Height > AMonitor.Top + AMonitor.Height)
			{
				top = AMonitor.Top + AMonitor.Height - Height;
			}
			if (Top < AMonitor.Top)
			{
				top = AMonitor.Top;
			}
			SetBounds(left, top, Width, Height);
		}

		/// <summary>
		/// Wheel input goes to the focused control first and to the base handling only when nothing
		/// is focused.
		/// </summary>
		public override void MouseWheelHandler(ref TMessage Message)
		{
			if (FFocusedControl != null)
			{
				Message.Result = FFocusedControl.Perform(45123u, Message.WParam, Message.LParam);
			}
			else
			{
				base.MouseWheelHandler(ref Message);
			}
		}

		/// <summary>
		/// Makes AWindowHandle the owner window. A live window is rebuilt so CreateParams uses it;
		/// otherwise UpdateControlState applies it.
		/// </summary>
		public void RecreateAsPopup([THandle] IntPtr AWindowHandle)
		{
			FInternalPopupParentWnd = AWindowHandle;
			FInternalPopupParent = null;
			if (HandleAllocated())
			{
				RecreateWnd();
			}
			else
			{
				UpdateControlState();
			}
		}

		/// <summary>
		/// Posts the message CMRelease handles, so the form is freed later and not during the
		/// current call.
		/// </summary>
		public void Release()
		{
			Windows.PostMessage(Handle, 45089u, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// The active control of an active form gets a cancel-mode message carrying Sender, which
		/// is freed afterwards. An MDI frame also forwards the call to its active child.
		/// </summary>
		public void SendCancelMode(TControl Sender)
		{
			if (Active && ActiveControl != null)
			{
				TCMCancelMode cancelMode = new TCMCancelMode();
				cancelMode.Sender = Sender;
				ActiveControl.Perform(45316u, IntPtr.Zero, cancelMode.OriginalMessage.LParam);
				object freed = cancelMode;
				SysUtils.FreeAndNil(ref freed);
				cancelMode = freed as TCMCancelMode;
			}
			if (FormStyle == TFormStyle.fsMDIForm && ActiveMDIChild != null)
			{
				ActiveMDIChild.SendCancelMode(Sender);
			}
		}

		/// <summary>
		/// An inactive form that is hidden or disabled cannot take focus and throws, except in the
		/// designer once a handle exists.
		/// </summary>
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public override void SetFocus()
		{
			if (!FActive)
			{
				if ((!Visible || !Enabled) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 || !HandleAllocated()))
				{
					throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SCannotFocus"));
				}
				SetWindowFocus();
			}
		}

		/// <summary>
		/// Moves focus to Control and updates Screen's active form and control. Messages are sent
		/// to each control left and each control entered. Returns false if a focus message fails or
		/// Control is already being focused.
		/// </summary>
		[UIPermission(SecurityAction.InheritanceDemand, Window = UIPermissionWindow.AllWindows)]
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public virtual bool SetFocusedControl(TWinControl Control)
		{
			TWinControl focusTarget;
			bool result = false;
			Borland.Vcl.Units.Forms.FocusCount++;
			if (FDesigner == null)
			{
				if (!object.Equals(Control, this))
				{
					FActiveControl = Control;
				}
				else
				{
					FActiveControl = null;
				}
			}
			Borland.Vcl.Units.Forms.Screen.FActiveControl = Control;
			Borland.Vcl.Units.Forms.Screen.FActiveCustomForm = this;
			// The focused form is moved to the front of Screen's form lists; for a TForm this
			// applies to both lists.
			Borland.Vcl.Units.Forms.Screen.FCustomForms.Remove(this);
			Borland.Vcl.Units.Forms.Screen.FCustomForms.Insert(0, this);
			if (this is TForm)
			{
				Borland.Vcl.Units.Forms.Screen.FActiveForm = (object)this as TForm;
				Borland.Vcl.Units.Forms.Screen.FForms.Remove(this);
				Borland.Vcl.Units.Forms.Screen.FForms.Insert(0, this);
			}
			else
			{
				Borland.Vcl.Units.Forms.Screen.FActiveForm = null;
			}
			// csFocusing on Control blocks nested calls for the same control until the finally
			// block clears it.
			if ((Control.ControlState & TControlState.csFocusing) == 0)
			{
				Control.ControlState = Control.ControlState | TControlState.csFocusing;
				try
				{
					IntPtr focusWnd;
					// When the focused form changes, the old form gets the deactivation message
					// and this form the activation message. If either send fails, the method
					// returns false.
					if (!object.Equals(Borland.Vcl.Units.Forms.Screen.FFocusedForm, this))
					{
						if (Borland.Vcl.Units.Forms.Screen.FFocusedForm != null)
						{
							focusWnd = Borland.Vcl.Units.Forms.Screen.FFocusedForm.Handle;
							Borland.Vcl.Units.Forms.Screen.FFocusedForm = null;
							if (!Borland.Vcl.Units.Forms.SendFocusMessage(focusWnd, 45057))
							{
								Borland.Delphi.Units.System.CurrentException = null;
								return result;
							}
						}
						Borland.Vcl.Units.Forms.Screen.FFocusedForm = this;
						if (!Borland.Vcl.Units.Forms.SendFocusMessage(Handle, 45056))
						{
							Borland.Delphi.Units.System.CurrentException = null;
							return result;
						}
					}
					if (FFocusedControl == null)
					{
						FFocusedControl = this;
					}
					if (!object.Equals(FFocusedControl, Control))
					{
						// Walks up from the previously focused control until an ancestor of
						// Control is reached, sending each control left behind an exit message.
						while (FFocusedControl != null && !FFocusedControl.ContainsControl(Control))
						{
							focusWnd = FFocusedControl.Handle;
							FFocusedControl = FFocusedControl.Parent;
							if (!Borland.Vcl.Units.Forms.SendFocusMessage(focusWnd, 45083))
							{
								Borland.Delphi.Units.System.CurrentException = null;
								return result;
							}
						}
						// Walks back down one level at a time toward Control, sending each control
						// entered the message. Example: from Panel1 inside the form to Edit2
						// inside Panel2, Panel1 gets the exit, then Panel2 and Edit2 are entered.
						while (!object.Equals(FFocusedControl, Control))
						{
							focusTarget = Control;
							while (!object.Equals(focusTarget.Parent, FFocusedControl))
							{
								focusTarget = focusTarget.Parent;
							}
							FFocusedControl = focusTarget;
							if (!Borland.Vcl.Units.Forms.SendFocusMessage(focusTarget.Handle, 45082))
							{
								Borland.Delphi.Units.System.CurrentException = null;
								return result;
							}
						}
						// Every scrolling ancestor scrolls Control into view, except when Control
						// is in the designer.
						focusTarget = Control.Parent;
						if ((TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) == 0 && focusTarget != null)
						{
							do
							{
								if (focusTarget is TScrollingWinControl)
								{
									(focusTarget as TScrollingWinControl).AutoScrollInView(Control);
								}
								focusTarget = focusTarget.Parent;
							}
							while (focusTarget != null);
						}
						FocusChanged(Control);
						if (FActiveOleControl != null && !object.Equals(FActiveOleControl, Control))
						{
							FActiveOleControl.Perform(45098u, IntPtr.Zero, IntPtr.Zero);
						}
					}
				}
				finally
				{
					Control.ControlState = Control.ControlState & ~TControlState.csFocusing;
				}
				Borland.Vcl.Units.Forms.Screen.UpdateLastActive();
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Makes the form visible and moves it to the front.
		/// </summary>
		public void Show()
		{
			Visible = true;
			BringToFront();
		}

		public virtual bool WantChildKey(TControl Child, ref TMessage Message)
		{
			return false;
		}

		public override IDesignerNotify GetRootDesigner()
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && FDesigner != null)
			{
				return FDesigner;
			}
			return null;
		}

		[Browsable(false)]
		public TCustomForm PopupParent
		{
			[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
			get { return FPopupParent; }
			[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
			set
			{
				// A new popup parent replaces the free-notification link and switches PopupMode to
				// pmExplicit. The recorded owner is reset, and a live window outside the designer
				// is rebuilt.
				if (!object.Equals(value, FPopupParent))
				{
					if (FPopupParent != null)
					{
						FPopupParent.RemoveFreeNotification(this);
					}
					FPopupParent = value;
					if (value != null)
					{
						value.FreeNotification(this);
						FPopupMode = TPopupMode.pmExplicit;
					}
					FInternalPopupParent = null;
					FInternalPopupParentWnd = IntPtr.Zero;
					if (HandleAllocated() && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
					{
						RecreateWnd();
					}
				}
			}
		}

		[Browsable(false)]
		public bool Active
		{
			get { return FActive; }
		}

		public TWinControl ActiveControl
		{
			get { return FActiveControl; }
			set { SetActiveControl(value); }
		}

		public bool stored_ActiveControl()
		{
			return IsForm();
		}

		[Browsable(false)]
		public new TBasicAction Action
		{
			get { return base.Action; }
			set { base.Action = value; }
		}

		[Browsable(false)]
		public TWinControl ActiveOleControl
		{
			get { return FActiveOleControl; }
			set { SetActiveOleControl(value); }
		}

		public TFormBorderStyle BorderStyle
		{
			get { return FBorderStyle; }
			set { SetBorderStyle(value); }
		}

		public bool stored_BorderStyle()
		{
			return IsForm();
		}

		[Browsable(false)]
		public TCanvas Canvas
		{
			get { return GetCanvas(); }
		}

		public new string Caption
		{
			[return: TCaption]
			get { return base.Caption; }
			[param: In, TCaption]
			set { base.Caption = value; }
		}

		public bool stored_Caption()
		{
			return IsForm();
		}

		public new TColor Color
		{
			get { return base.Color; }
			set { base.Color = value; }
		}

		public bool stored_Color()
		{
			return base.stored_Color();
		}

		[Browsable(false)]
		public IDesignerHook Designer
		{
			get { return FDesigner; }
			set { SetDesigner(value); }
		}

		[Browsable(false)]
		public bool DropTarget
		{
			get { return FDropTarget; }
			set { FDropTarget = value; }
		}

		public new TFont Font
		{
			get { return base.Font; }
			set { base.Font = value; }
		}

		public bool stored_Font()
		{
			return base.stored_Font();
		}

		[Browsable(false)]
		public TFormState FormState
		{
			get { return FFormState; }
		}

		[Browsable(false)]
		public TGlassFrame GlassFrame
		{
			get { return FGlassFrame; }
			[param: In]
			set { SetGlassFrame(value); }
		}

		[Browsable(false)]
		public string HelpFile
		{
			get { return FHelpFile; }
			set { FHelpFile = value; }
		}

		public bool KeyPreview
		{
			get { return FKeyPreview; }
			set { FKeyPreview = value; }
		}

		public bool stored_KeyPreview()
		{
			return IsForm();
		}

		public TMainMenu Menu
		{
			get { return FMenu; }
			set { SetMenu(value); }
		}

		public bool stored_Menu()
		{
			return IsForm();
		}

		[Browsable(false)]
		public TModalResult ModalResult
		{
			get { return FModalResult; }
			set { FModalResult = value; }
		}

		[Browsable(false)]
		public TMonitor Monitor
		{
			get { return GetMonitor(); }
		}

		[Browsable(false)]
		public IOleForm OleFormObject
		{
			get { return FOleForm; }
			set { FOleForm = value; }
		}

		[Browsable(false)]
		public TPopupMode PopupMode
		{
			get { return FPopupMode; }
			set { SetPopupMode(value); }
		}

		[Browsable(false)]
		public bool ScreenSnap
		{
			get { return FScreenSnap; }
			set { FScreenSnap = value; }
		}

		[Browsable(false)]
		public int SnapBuffer
		{
			get { return FSnapBuffer; }
			set { FSnapBuffer = value; }
		}

		public TWindowState WindowState
		{
			get { return FWindowState; }
			set { SetWindowState(value); }
		}

		public bool stored_WindowState()
		{
			return IsForm();
		}

		public new int Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		public bool stored_Height()
		{
			return IsFormSizeStored();
		}

		public new int Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		public bool stored_Width()
		{
			return IsFormSizeStored();
		}

		[Browsable(true)]
		public new int Left
		{
			get { return GetLeft(); }
			set { SetLeft(value); }
		}

		[Browsable(true)]
		public new int Top
		{
			get { return GetTop(); }
			set { SetTop(value); }
		}

		/// <summary>
		/// Makes the Forms unit's static setup run before this class's members are used.
		/// </summary>
		static TCustomForm()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
		}

		public enum TCreateNewMarker : byte
		{
			NONE = 0
		}
	}
}
