// Stand-in for the Windows host: the clipboard functions of the Win32 API unit
// Borland.Vcl.Units.Windows. There is no system clipboard here, so the clipboard is kept in memory
// for the life of the process: the data handles put on it with SetClipboardData are held, in the
// order they were put, until EmptyClipboard frees them, so text put on the clipboard reads back.
// Registered format names are numbered from 0xC000 like the host does, the same name (any case)
// always giving the same number; RegisterWindowMessage draws on the same table of names, as on the
// host. Error codes are the Win32 ones, left where System.GetLastError reads them.
namespace Borland.Vcl.Units
{
	using System;
	using System.Collections.Generic;
	using Borland.Delphi;

	public sealed partial class Windows
	{
		#region Clipboard

		internal const int ERROR_CLIPBOARD_NOT_OPEN = 1418;

		/// <summary>
		/// Guards every field of the clipboard below.
		/// </summary>
		private static readonly object ClipboardLock = new object();

		/// <summary>
		/// Format codes on the clipboard in the order they were first put there, with their data
		/// handles; EnumClipboardFormats walks them in this order.
		/// </summary>
		private static readonly List<uint> ClipboardFormats = new List<uint>();
		private static readonly Dictionary<uint, IntPtr> ClipboardData = new Dictionary<uint, IntPtr>();

		/// <summary>
		/// The thread that has the clipboard open (0 when it is closed) and the window it named.
		/// </summary>
		private static int ClipboardOpenThread;
		private static IntPtr ClipboardOpenWindow;

		/// <summary>
		/// Registered format and message names (compared without regard to case) and their numbers.
		/// </summary>
		private static readonly Dictionary<string, uint> ClipboardFormatNames = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);
		private const uint FirstRegisteredClipboardFormat = 0xC000;

		/// <summary>
		/// True when the calling thread has the clipboard open; otherwise records
		/// ERROR_CLIPBOARD_NOT_OPEN. Called with ClipboardLock held.
		/// </summary>
		private static bool ClipboardOpenedByCaller()
		{
			if (ClipboardOpenThread == Environment.CurrentManagedThreadId)
				return true;
			SetLastError(ERROR_CLIPBOARD_NOT_OPEN);
			return false;
		}

		/// <summary>
		/// Opens the clipboard for the calling thread, naming hWndNewOwner (may be 0). Fails while
		/// another thread has it open; opening it again from the same thread succeeds.
		/// </summary>
		public static LongBool OpenClipboard(IntPtr hWndNewOwner)
		{
			lock (ClipboardLock)
			{
				int Caller = Environment.CurrentManagedThreadId;
				if (ClipboardOpenThread != 0 && ClipboardOpenThread != Caller)
				{
					SetLastError(ERROR_ACCESS_DENIED);
					return (LongBool)0;
				}
				ClipboardOpenThread = Caller;
				ClipboardOpenWindow = hWndNewOwner;
				return (LongBool)(-1);
			}
		}

		/// <summary>
		/// Closes the clipboard; fails when the calling thread has not opened it.
		/// </summary>
		public static LongBool CloseClipboard()
		{
			lock (ClipboardLock)
			{
				if (!ClipboardOpenedByCaller())
					return (LongBool)0;
				ClipboardOpenThread = 0;
				ClipboardOpenWindow = IntPtr.Zero;
				return (LongBool)(-1);
			}
		}

		/// <summary>
		/// Frees every data handle on the clipboard and leaves it without formats. The clipboard
		/// must be open.
		/// </summary>
		public static LongBool EmptyClipboard()
		{
			lock (ClipboardLock)
			{
				if (!ClipboardOpenedByCaller())
					return (LongBool)0;
				foreach (IntPtr Data in ClipboardData.Values)
				{
					if (Data != IntPtr.Zero)
						GlobalFree(Data);
				}
				ClipboardData.Clear();
				ClipboardFormats.Clear();
				return (LongBool)(-1);
			}
		}

		/// <summary>
		/// Puts hMem on the clipboard under uFormat; the clipboard owns it from then on. Data
		/// already there in that format is freed and replaced. The clipboard must be open.
		/// Returns hMem, or 0 on failure.
		/// </summary>
		public static IntPtr SetClipboardData(uint uFormat, IntPtr hMem)
		{
			lock (ClipboardLock)
			{
				if (!ClipboardOpenedByCaller())
					return IntPtr.Zero;
				if (ClipboardData.TryGetValue(uFormat, out IntPtr Old))
				{
					if (Old != IntPtr.Zero && Old != hMem)
						GlobalFree(Old);
				}
				else
					ClipboardFormats.Add(uFormat);
				ClipboardData[uFormat] = hMem;
				return hMem;
			}
		}

		/// <summary>
		/// The data handle on the clipboard in uFormat, still owned by the clipboard; 0 when the
		/// format is not there. The clipboard must be open.
		/// </summary>
		public static IntPtr GetClipboardData(uint uFormat)
		{
			lock (ClipboardLock)
			{
				if (!ClipboardOpenedByCaller())
					return IntPtr.Zero;
				if (ClipboardData.TryGetValue(uFormat, out IntPtr Data))
					return Data;
				return IntPtr.Zero;
			}
		}

		/// <summary>
		/// Given 0, the first format on the clipboard; given a format, the one after it; 0 after
		/// the last one, for a format not on the clipboard, or when the clipboard is not open.
		/// </summary>
		public static uint EnumClipboardFormats(uint format)
		{
			lock (ClipboardLock)
			{
				if (!ClipboardOpenedByCaller())
					return 0;
				SetLastError(ERROR_SUCCESS);
				int Next = format == 0 ? 0 : ClipboardFormats.IndexOf(format) + 1;
				if (Next <= 0 && format != 0)
					return 0;
				return Next < ClipboardFormats.Count ? ClipboardFormats[Next] : 0;
			}
		}

		/// <summary>
		/// The number of formats on the clipboard; the clipboard need not be open.
		/// </summary>
		public static int CountClipboardFormats()
		{
			lock (ClipboardLock)
			{
				return ClipboardFormats.Count;
			}
		}

		/// <summary>
		/// Whether the clipboard holds data in format; the clipboard need not be open.
		/// </summary>
		public static LongBool IsClipboardFormatAvailable(uint format)
		{
			lock (ClipboardLock)
			{
				return (LongBool)(ClipboardData.ContainsKey(format) ? -1 : 0);
			}
		}

		/// <summary>
		/// The number registered for Name (any case), taking the next free one from 0xC000 on
		/// first use; 0 for an empty name.
		/// </summary>
		private static uint RegisterName(string Name)
		{
			if (string.IsNullOrEmpty(Name))
			{
				SetLastError(ERROR_INVALID_PARAMETER);
				return 0;
			}
			lock (ClipboardLock)
			{
				if (!ClipboardFormatNames.TryGetValue(Name, out uint Number))
				{
					Number = FirstRegisteredClipboardFormat + (uint)ClipboardFormatNames.Count;
					ClipboardFormatNames.Add(Name, Number);
				}
				return Number;
			}
		}

		/// <summary>
		/// The number of the clipboard format named lpszFormat, registering it on first use.
		/// </summary>
		public static uint RegisterClipboardFormat(string lpszFormat)
		{
			return RegisterName(lpszFormat);
		}

		/// <summary>
		/// The number of the window message named lpString, registering it on first use; it
		/// comes from the same table as the clipboard format numbers.
		/// </summary>
		public static uint RegisterWindowMessage(string lpString)
		{
			return RegisterName(lpString);
		}

		#endregion
	}
}
