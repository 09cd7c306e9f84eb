// Stand-in for the Windows host (the Win32 API unit Borland.Vcl.Units.Windows), which this
// machine does not have. Only the functions and records the code calls are written. The ones a
// job reaches do their work for real: file search on the real file system, file-time
// conversions, environment-string expansion, version info read from the file, and registry keys
// and values kept in memory for the life of the process (so TRegistry reads back what it wrote).
// Window and screen functions return the plain "nothing happened" value. Error codes are the
// Win32 ones and are left where System.GetLastError reads them.
namespace Borland.Vcl
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// A point in time as 100-nanosecond intervals since 1 January 1601, split into two halves.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct _FILETIME
	{
		public uint dwLowDateTime;
		public uint dwHighDateTime;
	}

	/// <summary>
	/// What FindFirstFile/FindNextFile report about one directory entry.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct _WIN32_FIND_DATA
	{
		public uint dwFileAttributes;
		public _FILETIME ftLastWriteTime;
		public uint nFileSizeHigh;
		public uint nFileSizeLow;
		public string cFileName;
	}

	/// <summary>
	/// The fixed part of a version resource, as VerQueryValue returns it for the root block "\".
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagVS_FIXEDFILEINFO
	{
		public uint dwSignature;
		public uint dwStrucVersion;
		public uint dwFileVersionMS;
		public uint dwFileVersionLS;
		public uint dwProductVersionMS;
		public uint dwProductVersionLS;
		public uint dwFileFlagsMask;
		public uint dwFileFlags;
		public uint dwFileOS;
		public uint dwFileType;
		public uint dwFileSubtype;
		public uint dwFileDateMS;
		public uint dwFileDateLS;
	}
}

namespace Borland.Vcl.Units
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Globalization;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Text;
	using Borland.Delphi;

	public sealed partial class Windows
	{
		internal const int ERROR_SUCCESS = 0;
		internal const int ERROR_FILE_NOT_FOUND = 2;
		internal const int ERROR_PATH_NOT_FOUND = 3;
		internal const int ERROR_ACCESS_DENIED = 5;
		internal const int ERROR_INVALID_HANDLE = 6;
		internal const int ERROR_NO_MORE_FILES = 18;
		internal const int ERROR_BAD_NETPATH = 53;
		internal const int ERROR_INVALID_PARAMETER = 87;
		internal const int ERROR_MORE_DATA = 234;
		internal const int ERROR_NO_MORE_ITEMS = 259;
		internal const int ERROR_KEY_DELETED = 1018;
		internal const int ERROR_PRIVILEGE_NOT_HELD = 1314;
		internal const int ERROR_RESOURCE_TYPE_NOT_FOUND = 1813;

		internal static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

		/// <summary>
		/// Records the error of the last call, where System.GetLastError reads it.
		/// </summary>
		internal static void SetLastError(int ErrorCode)
		{
			Marshal.SetLastPInvokeError(ErrorCode);
		}

		#region Messages and screen

		/// <summary>
		/// No window can be shown here: the caption and text go to the standard error stream,
		/// and the answer is IDOK (1).
		/// </summary>
		public static int MessageBox(IntPtr hWnd, string lpText, string lpCaption, uint uType)
		{
			Console.Error.WriteLine(string.IsNullOrEmpty(lpCaption) ? lpText : lpCaption + ": " + lpText);
			return 1;
		}

		/// <summary>
		/// No screen metric or system flag is known here; every one reads as 0.
		/// </summary>
		public static int GetSystemMetrics(int nIndex)
		{
			return 0;
		}

		/// <summary>
		/// The system texts of the Win32 errors this stand-in reports.
		/// </summary>
		internal static readonly Dictionary<int, string> SystemMessages = new Dictionary<int, string>
		{
			{ ERROR_SUCCESS, "The operation completed successfully." },
			{ ERROR_FILE_NOT_FOUND, "The system cannot find the file specified." },
			{ ERROR_PATH_NOT_FOUND, "The system cannot find the path specified." },
			{ ERROR_ACCESS_DENIED, "Access is denied." },
			{ ERROR_INVALID_HANDLE, "The handle is invalid." },
			{ ERROR_NO_MORE_FILES, "There are no more files." },
			{ ERROR_BAD_NETPATH, "The network path was not found." },
			{ ERROR_INVALID_PARAMETER, "The parameter is incorrect." },
			{ ERROR_MORE_DATA, "More data is available." },
			{ ERROR_NO_MORE_ITEMS, "No more data is available." },
			{ ERROR_KEY_DELETED, "Illegal operation attempted on a registry key that has been marked for deletion." },
			{ ERROR_PRIVILEGE_NOT_HELD, "A required privilege is not held by the client." },
			{ ERROR_RESOURCE_TYPE_NOT_FOUND, "The specified resource type cannot be found in the image file." }
		};

		/// <summary>
		/// Only messages from the system table (FORMAT_MESSAGE_FROM_SYSTEM) are known. The text,
		/// ended by CR LF as the system gives it, is put in lpBuffer; the result is its length, or
		/// 0 when the message is unknown or does not fit in nSize characters.
		/// </summary>
		public static uint FormatMessage(uint dwFlags, IntPtr lpSource, uint dwMessageId, uint dwLanguageId, StringBuilder lpBuffer, uint nSize, IntPtr Arguments)
		{
			string text;
			if ((dwFlags & 0x1000u) == 0 || !SystemMessages.TryGetValue((int)dwMessageId, out text))
			{
				SetLastError(317); // ERROR_MR_MID_NOT_FOUND
				return 0;
			}
			text = text + "\r\n";
			if (lpBuffer == null || text.Length >= nSize)
			{
				SetLastError(122); // ERROR_INSUFFICIENT_BUFFER
				return 0;
			}
			lpBuffer.Length = 0;
			lpBuffer.Append(text);
			return (uint)text.Length;
		}

		#endregion

		#region Locale and environment

		/// <summary>
		/// A locale id is valid when the culture data knows it.
		/// </summary>
		public static LongBool IsValidLocale(uint Locale, uint dwFlags)
		{
			try
			{
				CultureInfo.GetCultureInfo((int)Locale);
				return (LongBool)(-1);
			}
			catch (CultureNotFoundException)
			{
				return (LongBool)0;
			}
			catch (ArgumentException)
			{
				return (LongBool)0;
			}
		}

		/// <summary>
		/// Replaces each %NAME% with the value of that environment variable; names that are not
		/// set stay as written. The result is the length of the expanded text plus its
		/// terminator; lpDst receives the text only when that fits in nSize characters.
		/// </summary>
		public static uint ExpandEnvironmentStrings(string lpSrc, StringBuilder lpDst, uint nSize)
		{
			string expanded = Environment.ExpandEnvironmentVariables(lpSrc ?? "");
			uint needed = (uint)expanded.Length + 1;
			if (lpDst != null && needed <= nSize)
			{
				lpDst.Length = 0;
				lpDst.Append(expanded);
			}
			return needed;
		}

		#endregion

		#region File search

		/// <summary>
		/// One open search: the entries still to report, in the order FindNextFile gives them.
		/// </summary>
		internal sealed class FindSearch
		{
			public Queue<_WIN32_FIND_DATA> Entries;
		}

		internal static readonly Dictionary<long, FindSearch> FindSearches = new Dictionary<long, FindSearch>();
		internal static long NextFindHandle = 0x1000;

		internal static _FILETIME ToFileTime(long Value)
		{
			_FILETIME Result;
			Result.dwLowDateTime = unchecked((uint)Value);
			Result.dwHighDateTime = unchecked((uint)(Value >> 32));
			return Result;
		}

		internal static long FromFileTime(_FILETIME Value)
		{
			return unchecked((long)(((ulong)Value.dwHighDateTime << 32) | Value.dwLowDateTime));
		}

		internal static _WIN32_FIND_DATA MakeFindData(FileSystemInfo Info, string Name)
		{
			_WIN32_FIND_DATA Result = new _WIN32_FIND_DATA();
			Result.cFileName = Name;
			if (Name == "." || Name == "..")
				Result.dwFileAttributes = (uint)FileAttributes.Directory;
			else
				Result.dwFileAttributes = (uint)Info.Attributes;
			Result.ftLastWriteTime = ToFileTime(Info.LastWriteTimeUtc.ToFileTimeUtc());
			FileInfo File = Info as FileInfo;
			long Size = (File != null) ? File.Length : 0;
			Result.nFileSizeHigh = unchecked((uint)(Size >> 32));
			Result.nFileSizeLow = unchecked((uint)Size);
			return Result;
		}

		/// <summary>
		/// Lists the entries of the folder named in lpFileName whose names match its last part
		/// ('*' and '?' wildcards, case ignored, "*.*" matches every name), "." and ".." first and
		/// the rest in name order. The first entry is returned in lpFindFileData with a handle for
		/// FindNextFile; with no match the handle is INVALID_HANDLE_VALUE and the error is
		/// ERROR_FILE_NOT_FOUND, or ERROR_PATH_NOT_FOUND when the folder does not exist.
		/// </summary>
		public static IntPtr FindFirstFile(string lpFileName, out _WIN32_FIND_DATA lpFindFileData)
		{
			lpFindFileData = new _WIN32_FIND_DATA();
			if (string.IsNullOrEmpty(lpFileName))
			{
				SetLastError(ERROR_PATH_NOT_FOUND);
				return INVALID_HANDLE_VALUE;
			}
			string Folder = Path.GetDirectoryName(lpFileName);
			string Pattern = Path.GetFileName(lpFileName);
			if (string.IsNullOrEmpty(Folder))
				Folder = ".";
			if (string.IsNullOrEmpty(Pattern) || !Directory.Exists(Folder))
			{
				SetLastError(ERROR_PATH_NOT_FOUND);
				return INVALID_HANDLE_VALUE;
			}
			EnumerationOptions Options = new EnumerationOptions();
			Options.MatchType = MatchType.Win32;
			Options.MatchCasing = MatchCasing.CaseInsensitive;
			Options.AttributesToSkip = 0;
			Options.IgnoreInaccessible = true;
			Options.RecurseSubdirectories = false;
			Options.ReturnSpecialDirectories = true;
			List<KeyValuePair<string, FileSystemInfo>> Found = new List<KeyValuePair<string, FileSystemInfo>>();
			try
			{
				foreach (FileSystemInfo Info in new DirectoryInfo(Folder).EnumerateFileSystemInfos(Pattern, Options))
					Found.Add(new KeyValuePair<string, FileSystemInfo>(Info.Name, Info));
			}
			catch (UnauthorizedAccessException)
			{
				SetLastError(ERROR_ACCESS_DENIED);
				return INVALID_HANDLE_VALUE;
			}
			catch (IOException)
			{
				SetLastError(ERROR_PATH_NOT_FOUND);
				return INVALID_HANDLE_VALUE;
			}
			Found.Sort(delegate (KeyValuePair<string, FileSystemInfo> A, KeyValuePair<string, FileSystemInfo> B)
			{
				int RankA = (A.Key == ".") ? 0 : (A.Key == "..") ? 1 : 2;
				int RankB = (B.Key == ".") ? 0 : (B.Key == "..") ? 1 : 2;
				if (RankA != RankB)
					return RankA - RankB;
				return string.Compare(A.Key, B.Key, StringComparison.OrdinalIgnoreCase);
			});
			if (Found.Count == 0)
			{
				SetLastError(ERROR_FILE_NOT_FOUND);
				return INVALID_HANDLE_VALUE;
			}
			FindSearch Search = new FindSearch();
			Search.Entries = new Queue<_WIN32_FIND_DATA>();
			foreach (KeyValuePair<string, FileSystemInfo> Entry in Found)
				Search.Entries.Enqueue(MakeFindData(Entry.Value, Entry.Key));
			lpFindFileData = Search.Entries.Dequeue();
			long Handle;
			lock (FindSearches)
			{
				Handle = NextFindHandle;
				NextFindHandle += 4;
				FindSearches.Add(Handle, Search);
			}
			SetLastError(ERROR_SUCCESS);
			return new IntPtr(Handle);
		}

		/// <summary>
		/// The next entry of a search begun by FindFirstFile; false with ERROR_NO_MORE_FILES once
		/// all were reported.
		/// </summary>
		public static LongBool FindNextFile(IntPtr hFindFile, out _WIN32_FIND_DATA lpFindFileData)
		{
			lpFindFileData = new _WIN32_FIND_DATA();
			FindSearch Search;
			lock (FindSearches)
			{
				if (!FindSearches.TryGetValue(hFindFile.ToInt64(), out Search))
				{
					SetLastError(ERROR_INVALID_HANDLE);
					return (LongBool)0;
				}
			}
			if (Search.Entries.Count == 0)
			{
				SetLastError(ERROR_NO_MORE_FILES);
				return (LongBool)0;
			}
			lpFindFileData = Search.Entries.Dequeue();
			return (LongBool)(-1);
		}

		public static LongBool FindClose(IntPtr hFindFile)
		{
			lock (FindSearches)
			{
				if (FindSearches.Remove(hFindFile.ToInt64()))
					return (LongBool)(-1);
			}
			SetLastError(ERROR_INVALID_HANDLE);
			return (LongBool)0;
		}

		#endregion

		#region File times

		/// <summary>
		/// Turns a UTC file time into the same instant on the local clock.
		/// </summary>
		public static LongBool FileTimeToLocalFileTime(ref _FILETIME lpFileTime, out _FILETIME lpLocalFileTime)
		{
			lpLocalFileTime = new _FILETIME();
			try
			{
				DateTime Local = DateTime.FromFileTimeUtc(FromFileTime(lpFileTime)).ToLocalTime();
				lpLocalFileTime = ToFileTime(DateTime.SpecifyKind(Local, DateTimeKind.Utc).ToFileTimeUtc());
				return (LongBool)(-1);
			}
			catch (ArgumentOutOfRangeException)
			{
				SetLastError(ERROR_INVALID_PARAMETER);
				return (LongBool)0;
			}
		}

		/// <summary>
		/// Packs a file time as MS-DOS date (bits 9-15 year since 1980, 5-8 month, 0-4 day) and
		/// time (bits 11-15 hours, 5-10 minutes, 0-4 seconds halved). Only 1980 to 2107 can be
		/// packed.
		/// </summary>
		public static LongBool FileTimeToDosDateTime(ref _FILETIME lpFileTime, out ushort lpFatDate, out ushort lpFatTime)
		{
			lpFatDate = 0;
			lpFatTime = 0;
			DateTime Time;
			try
			{
				Time = DateTime.FromFileTimeUtc(FromFileTime(lpFileTime));
			}
			catch (ArgumentOutOfRangeException)
			{
				SetLastError(ERROR_INVALID_PARAMETER);
				return (LongBool)0;
			}
			if (Time.Year < 1980 || Time.Year > 2107)
			{
				SetLastError(ERROR_INVALID_PARAMETER);
				return (LongBool)0;
			}
			lpFatDate = (ushort)(((Time.Year - 1980) << 9) | (Time.Month << 5) | Time.Day);
			lpFatTime = (ushort)((Time.Hour << 11) | (Time.Minute << 5) | (Time.Second / 2));
			return (LongBool)(-1);
		}

		#endregion

		#region Version info

		internal static readonly int FixedFileInfoSize = Marshal.SizeOf(typeof(tagVS_FIXEDFILEINFO));

		/// <summary>
		/// The version numbers the file carries, or null when it has none (or does not exist).
		/// </summary>
		internal static FileVersionInfo ReadVersionInfo(string FileName)
		{
			if (string.IsNullOrEmpty(FileName) || !File.Exists(FileName))
				return null;
			try
			{
				FileVersionInfo Info = FileVersionInfo.GetVersionInfo(Path.GetFullPath(FileName));
				if (Info.FileVersion == null && Info.ProductVersion == null)
					return null;
				return Info;
			}
			catch (IOException)
			{
				return null;
			}
		}

		/// <summary>
		/// The size of the version block GetFileVersionInfo fills, or 0 (with
		/// ERROR_RESOURCE_TYPE_NOT_FOUND, or ERROR_FILE_NOT_FOUND) when the file has no version.
		/// </summary>
		public static uint GetFileVersionInfoSize(string lptstrFilename, out uint lpdwHandle)
		{
			lpdwHandle = 0;
			if (string.IsNullOrEmpty(lptstrFilename) || !File.Exists(lptstrFilename))
			{
				SetLastError(ERROR_FILE_NOT_FOUND);
				return 0;
			}
			if (ReadVersionInfo(lptstrFilename) == null)
			{
				SetLastError(ERROR_RESOURCE_TYPE_NOT_FOUND);
				return 0;
			}
			return (uint)FixedFileInfoSize;
		}

		/// <summary>
		/// Fills lpData with the file's fixed version block (tagVS_FIXEDFILEINFO).
		/// </summary>
		public static LongBool GetFileVersionInfo(string lptstrFilename, uint dwHandle, uint dwLen, byte[] lpData)
		{
			FileVersionInfo Info = ReadVersionInfo(lptstrFilename);
			if (Info == null)
			{
				SetLastError(ERROR_RESOURCE_TYPE_NOT_FOUND);
				return (LongBool)0;
			}
			if (lpData == null || dwLen < FixedFileInfoSize || lpData.Length < FixedFileInfoSize)
			{
				SetLastError(122); // ERROR_INSUFFICIENT_BUFFER
				return (LongBool)0;
			}
			tagVS_FIXEDFILEINFO Fixed = new tagVS_FIXEDFILEINFO();
			Fixed.dwSignature = 0xFEEF04BDu;
			Fixed.dwStrucVersion = 0x00010000u;
			Fixed.dwFileVersionMS = (uint)((Info.FileMajorPart << 16) | (Info.FileMinorPart & 0xFFFF));
			Fixed.dwFileVersionLS = (uint)((Info.FileBuildPart << 16) | (Info.FilePrivatePart & 0xFFFF));
			Fixed.dwProductVersionMS = (uint)((Info.ProductMajorPart << 16) | (Info.ProductMinorPart & 0xFFFF));
			Fixed.dwProductVersionLS = (uint)((Info.ProductBuildPart << 16) | (Info.ProductPrivatePart & 0xFFFF));
			GCHandle Pin = GCHandle.Alloc(lpData, GCHandleType.Pinned);
			try
			{
				Marshal.StructureToPtr(Fixed, Pin.AddrOfPinnedObject(), false);
			}
			finally
			{
				Pin.Free();
			}
			return (LongBool)(-1);
		}

		/// <summary>
		/// Keeps an unmanaged copy of a version block for as long as the block itself lives, so
		/// the pointer VerQueryValue hands out stays valid.
		/// </summary>
		internal sealed class PinnedBlock
		{
			public IntPtr Memory;

			~PinnedBlock()
			{
				if (Memory != IntPtr.Zero)
					Marshal.FreeHGlobal(Memory);
			}
		}

		internal static readonly ConditionalWeakTable<byte[], PinnedBlock> PinnedBlocks = new ConditionalWeakTable<byte[], PinnedBlock>();

		/// <summary>
		/// Only the root block "\" (the tagVS_FIXEDFILEINFO) is known; lplpBuffer points at it.
		/// </summary>
		public static LongBool VerQueryValue(byte[] pBlock, string lpSubBlock, out IntPtr lplpBuffer, out uint puLen)
		{
			lplpBuffer = IntPtr.Zero;
			puLen = 0;
			if (pBlock == null || pBlock.Length < FixedFileInfoSize || lpSubBlock != "\\")
				return (LongBool)0;
			PinnedBlock Block = PinnedBlocks.GetValue(pBlock, delegate (byte[] Data)
			{
				PinnedBlock Result = new PinnedBlock();
				Result.Memory = Marshal.AllocHGlobal(FixedFileInfoSize);
				return Result;
			});
			Marshal.Copy(pBlock, 0, Block.Memory, FixedFileInfoSize);
			lplpBuffer = Block.Memory;
			puLen = (uint)FixedFileInfoSize;
			return (LongBool)(-1);
		}

		#endregion
	}
}
