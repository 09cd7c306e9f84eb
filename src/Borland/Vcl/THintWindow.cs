using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// The small window that shows a control's hint. The application makes one from
	/// Forms.HintWindowClass, sizes it with CalcHintRect and shows it with ActivateHintData.
	/// </summary>
	[TUnitName("Borland.Vcl.Forms")]
	public class THintWindow : TCustomControl
	{
		private const uint WM_KEYFIRST = 0x0100;
		private const uint WM_KEYLAST = 0x0108;
		private const uint WM_COMMAND = 0x0111;
		private const uint WM_MOUSEMOVE = 0x0200;
		private const uint WM_MOUSELAST = 0x020D;
		private const uint WM_NCMOUSEMOVE = 0x00A0;
		private const uint CM_BASE = 0xB000;
		private const uint CM_ACTIVATE = CM_BASE + 0;
		private const uint CM_DEACTIVATE = CM_BASE + 1;
		private const uint CM_APPKEYDOWN = CM_BASE + 22;
		private const uint CM_APPSYSCOMMAND = CM_BASE + 23;

		internal bool FActivating;
		internal int FLastActive;

		/// <summary>
		/// Class object for THintWindow: Instance is its single copy, and Create builds a hint
		/// window of the class for the given owner.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class THintWindowClass : TControl.ControlClass
		{
			public static THintWindowClass Instance;

			public THintWindowClass()
			{
				FInstanceTypeHandle = typeof(THintWindow).TypeHandle;
				FClassParent = TControl.ControlClass.Instance;
			}

			static THintWindowClass()
			{
				Instance = new THintWindowClass();
				RuntimeHelpers.RunClassConstructor(typeof(THintWindow).TypeHandle);
			}

			public override object Create(Component AOwner)
			{
				return new THintWindow(AOwner);
			}
		}

		/// <summary>
		/// A hint window starts with the tooltip background colour.
		/// </summary>
		public THintWindow(Component AOwner) : base(AOwner)
		{
			Color = TColor.clInfoBk;
		}

		/// <summary>
		/// Shows AHint in Rect. While it is being shown FActivating is set, and the time it was
		/// shown is kept in FLastActive.
		/// </summary>
		public virtual void ActivateHint(TRect Rect, string AHint)
		{
			FActivating = true;
			try
			{
				Caption = AHint;
				SetBounds(Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top);
				Visible = true;
				Invalidate();
			}
			finally
			{
				FLastActive = Environment.TickCount;
				FActivating = false;
			}
		}

		/// <summary>
		/// The plain hint window has no use for the hint data and shows the text alone.
		/// </summary>
		public virtual void ActivateHintData(TRect Rect, string AHint, object AData)
		{
			ActivateHint(Rect, AHint);
		}

		/// <summary>
		/// The rectangle, from (0, 0), that AHint needs when wrapped at MaxWidth, plus a margin
		/// of 6 pixels across and 2 down.
		/// </summary>
		public virtual TRect CalcHintRect(int MaxWidth, string AHint, object AData)
		{
			TRect Result = Types.Rect(0, 0, MaxWidth, 0);
			int MaxLine = 0;
			int Lines = 0;
			if (!string.IsNullOrEmpty(AHint))
			{
				foreach (string Line in AHint.Replace("\r\n", "\n").Split('\n'))
				{
					MaxLine = Math.Max(MaxLine, Math.Min(MaxWidth, Canvas.TextWidth(Line)));
					Lines++;
				}
			}
			Result.Right = MaxLine + 6;
			Result.Bottom = Lines * Canvas.TextHeight("Wq") + 2;
			return Result;
		}

		/// <summary>
		/// True for the messages that end a hint: keys, activation changes, commands and mouse
		/// clicks (mouse moves inside the client area do not count).
		/// </summary>
		public virtual bool IsHintMsg(ref tagMSG Msg)
		{
			uint M = (uint)Msg.message;
			return (M >= WM_KEYFIRST && M <= WM_KEYLAST) || M == CM_ACTIVATE || M == CM_DEACTIVATE ||
				M == CM_APPKEYDOWN || M == CM_APPSYSCOMMAND || M == WM_COMMAND ||
				(M > WM_MOUSEMOVE && M <= WM_MOUSELAST) || M == WM_NCMOUSEMOVE;
		}

		/// <summary>
		/// Whether the hint goes away when its timeout or the mouse leaving says so; the plain
		/// hint window always agrees.
		/// </summary>
		public virtual bool ShouldHideHint()
		{
			return true;
		}

		/// <summary>
		/// Drops the window handle; the next show makes a new one.
		/// </summary>
		public void ReleaseHandle()
		{
			DestroyHandle();
		}
	}
}
