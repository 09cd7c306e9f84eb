// Stand-in for the Windows host, registry part (see Windows.cs). The keys and values live in
// memory for the life of the process: every predefined root (HKEY_CURRENT_USER, ...) starts
// empty, and what is written can be read back until the process ends. Names of keys and values
// are matched ignoring case and keep the case they were created with. Hive files (load, save,
// restore, replace) need a privilege this process does not hold; remote registries are not
// reachable.
namespace Borland.Vcl.Units
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using Borland.Vcl;

	public sealed partial class Windows
	{
		/// <summary>
		/// One registry key: its subkeys (kept in name order, as the registry lists them) and its
		/// values (kept in the order they were first written). The value with the empty name is
		/// the key's default value.
		/// </summary>
		internal sealed class RegKey
		{
			public string Name;
			public RegKey Parent;
			public bool Deleted;
			public readonly SortedDictionary<string, RegKey> SubKeys = new SortedDictionary<string, RegKey>(StringComparer.OrdinalIgnoreCase);
			public readonly List<RegValue> Values = new List<RegValue>();
			public long LastWriteTime = DateTime.UtcNow.ToFileTimeUtc();

			public RegValue FindValue(string AName)
			{
				string Key = AName ?? "";
				foreach (RegValue Value in Values)
					if (string.Equals(Value.Name, Key, StringComparison.OrdinalIgnoreCase))
						return Value;
				return null;
			}

			public void Touch()
			{
				LastWriteTime = DateTime.UtcNow.ToFileTimeUtc();
			}
		}

		internal sealed class RegValue
		{
			public string Name;
			public uint DataType;
			public byte[] Data;
		}

		internal static readonly object RegLock = new object();
		internal static readonly Dictionary<uint, RegKey> RegRoots = new Dictionary<uint, RegKey>();
		internal static readonly Dictionary<long, RegKey> RegHandles = new Dictionary<long, RegKey>();
		internal static long NextRegHandle = 0x100;

		/// <summary>
		/// The key a handle stands for: a predefined root (HKEY_CLASSES_ROOT 0x80000000 up to
		/// HKEY_DYN_DATA 0x80000006, however the IntPtr was sign-extended) or a handle handed out
		/// by RegOpenKeyEx/RegCreateKeyEx and not closed yet. Must be called under RegLock.
		/// </summary>
		internal static int RegFindKey(IntPtr hKey, out RegKey Key)
		{
			long Value = hKey.ToInt64();
			uint Low = unchecked((uint)Value);
			long High = Value >> 32;
			Key = null;
			if (Low >= 0x80000000u && Low <= 0x80000006u && (High == 0 || High == -1))
			{
				if (!RegRoots.TryGetValue(Low, out Key))
				{
					Key = new RegKey();
					Key.Name = "";
					RegRoots.Add(Low, Key);
				}
				return ERROR_SUCCESS;
			}
			if (!RegHandles.TryGetValue(Value, out Key))
				return ERROR_INVALID_HANDLE;
			if (Key.Deleted)
				return ERROR_KEY_DELETED;
			return ERROR_SUCCESS;
		}

		internal static string[] RegSplitPath(string SubKey)
		{
			return (SubKey ?? "").Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
		}

		internal static IntPtr RegNewHandle(RegKey Key)
		{
			long Handle = NextRegHandle;
			NextRegHandle += 4;
			RegHandles.Add(Handle, Key);
			return new IntPtr(Handle);
		}

		/// <summary>
		/// Opens the key lpSubKey below hKey (hKey itself for an empty name).
		/// </summary>
		public static int RegOpenKeyEx(IntPtr hKey, string lpSubKey, uint ulOptions, uint samDesired, out IntPtr phkResult)
		{
			phkResult = IntPtr.Zero;
			lock (RegLock)
			{
				RegKey Key;
				int Result = RegFindKey(hKey, out Key);
				if (Result != ERROR_SUCCESS)
					return Result;
				foreach (string Part in RegSplitPath(lpSubKey))
				{
					if (!Key.SubKeys.TryGetValue(Part, out Key))
						return ERROR_FILE_NOT_FOUND;
				}
				phkResult = RegNewHandle(Key);
				return ERROR_SUCCESS;
			}
		}

		/// <summary>
		/// Opens the key lpSubKey below hKey, creating it and any missing keys on the way.
		/// lpdwDisposition is REG_CREATED_NEW_KEY (1) or REG_OPENED_EXISTING_KEY (2).
		/// </summary>
		public static int RegCreateKeyEx(IntPtr hKey, string lpSubKey, uint Reserved, IntPtr lpClass, uint dwOptions, uint samDesired, IntPtr lpSecurityAttributes, out IntPtr phkResult, out uint lpdwDisposition)
		{
			phkResult = IntPtr.Zero;
			lpdwDisposition = 0;
			lock (RegLock)
			{
				RegKey Key;
				int Result = RegFindKey(hKey, out Key);
				if (Result != ERROR_SUCCESS)
					return Result;
				bool Created = false;
				foreach (string Part in RegSplitPath(lpSubKey))
				{
					RegKey Child;
					if (!Key.SubKeys.TryGetValue(Part, out Child))
					{
						Child = new RegKey();
						Child.Name = Part;
						Child.Parent = Key;
						Key.SubKeys.Add(Part, Child);
						Key.Touch();
						Created = true;
					}
					Key = Child;
				}
				phkResult = RegNewHandle(Key);
				lpdwDisposition = Created ? 1u : 2u;
				return ERROR_SUCCESS;
			}
		}

		public static int RegCloseKey(IntPtr hKey)
		{
			lock (RegLock)
			{
				RegKey Key;
				int Result = RegFindKey(hKey, out Key);
				if (Result == ERROR_INVALID_HANDLE)
					return Result;
				RegHandles.Remove(hKey.ToInt64());
				return ERROR_SUCCESS;
			}
		}

		/// <summary>
		/// Nothing is kept on disk, so there is nothing to flush.
		/// </summary>
		public static int RegFlushKey(IntPtr hKey)
		{
			lock (RegLock)
			{
				RegKey Key;
				return RegFindKey(hKey, out Key);
			}
		}

		/// <summary>
		/// Deletes the key lpSubKey below hKey. A key that still has subkeys is not deleted
		/// (ERROR_ACCESS_DENIED); handles still open on a deleted key fail with
		/// ERROR_KEY_DELETED.
		/// </summary>
		public static int RegDeleteKey(IntPtr hKey, string lpSubKey)
		{
			lock (RegLock)
			{
				RegKey Key;
				int Result = RegFindKey(hKey, out Key);
				if (Result != ERROR_SUCCESS)
					return Result;
				foreach (string Part in RegSplitPath(lpSubKey))
				{
					if (!Key.SubKeys.TryGetValue(Part, out Key))
						return ERROR_FILE_NOT_FOUND;
				}
				if (Key.Parent == null || Key.SubKeys.Count > 0)
					return ERROR_ACCESS_DENIED;
				Key.Parent.SubKeys.Remove(Key.Name);
				Key.Parent.Touch();
				Key.Deleted = true;
				return ERROR_SUCCESS;
			}
		}

		public static int RegDeleteValue(IntPtr hKey, string lpValueName)
		{
			lock (RegLock)
			{
				RegKey Key;
				int Result = RegFindKey(hKey, out Key);
				if (Result != ERROR_SUCCESS)
					return Result;
				RegValue Value = Key.FindValue(lpValueName);
				if (Value == null)
					return ERROR_FILE_NOT_FOUND;
				Key.Values.Remove(Value);
				Key.Touch();
				return ERROR_SUCCESS;
			}
		}

		/// <summary>
		/// Stores cbData bytes of lpData as the value lpValueName (the default value for an empty
		/// name), replacing any value of that name.
		/// </summary>
		public static int RegSetValueEx(IntPtr hKey, string lpValueName, uint Reserved, uint dwType, byte[] lpData, uint cbData)
		{
			lock (RegLock)
			{
				RegKey Key;
				int Result = RegFindKey(hKey, out Key);
				if (Result != ERROR_SUCCESS)
					return Result;
				if (cbData > 0 && (lpData == null || lpData.Length < cbData))
					return ERROR_INVALID_PARAMETER;
				byte[] Data = new byte[cbData];
				if (cbData > 0)
					Array.Copy(lpData, Data, (int)cbData);
				RegValue Value = Key.FindValue(lpValueName);
				if (Value == null)
				{
					Value = new RegValue();
					Value.Name = lpValueName ?? "";
					Key.Values.Add(Value);
				}
				Value.DataType = dwType;
				Value.Data = Data;
				Key.Touch();
				return ERROR_SUCCESS;
			}
		}

		/// <summary>
		/// Without a data buffer: only the type and the size in bytes of the value.
		/// </summary>
		public static int RegQueryValueEx(IntPtr hKey, string lpValueName, IntPtr lpReserved, out uint lpType, IntPtr lpData, ref uint lpcbData)
		{
			lpType = 0;
			lock (RegLock)
			{
				RegKey Key;
				int Result = RegFindKey(hKey, out Key);
				if (Result != ERROR_SUCCESS)
					return Result;
				RegValue Value = Key.FindValue(lpValueName);
				if (Value == null)
					return ERROR_FILE_NOT_FOUND;
				lpType = Value.DataType;
				lpcbData = (uint)Value.Data.Length;
				return ERROR_SUCCESS;
			}
		}

		/// <summary>
		/// Copies the value into lpData, whose size lpcbData gives; lpcbData comes back as the
		/// size of the value. A buffer too small gets nothing and the result is ERROR_MORE_DATA.
		/// </summary>
		public static int RegQueryValueEx(IntPtr hKey, string lpValueName, IntPtr lpReserved, out uint lpType, byte[] lpData, ref uint lpcbData)
		{
			lpType = 0;
			lock (RegLock)
			{
				RegKey Key;
				int Result = RegFindKey(hKey, out Key);
				if (Result != ERROR_SUCCESS)
					return Result;
				RegValue Value = Key.FindValue(lpValueName);
				if (Value == null)
					return ERROR_FILE_NOT_FOUND;
				lpType = Value.DataType;
				uint Size = (uint)Value.Data.Length;
				if (lpData != null)
				{
					if (lpcbData < Size || lpData.Length < Size)
					{
						lpcbData = Size;
						return ERROR_MORE_DATA;
					}
					Array.Copy(Value.Data, lpData, (int)Size);
				}
				lpcbData = Size;
				return ERROR_SUCCESS;
			}
		}

		/// <summary>
		/// A text value read into lpData, whose capacity lpcbData gives in bytes (the type is not
		/// asked for); lpcbData comes back as the size of the value. A value that does not fit
		/// gives nothing and the result is ERROR_MORE_DATA.
		/// </summary>
		public static int RegQueryValueEx(IntPtr hKey, string lpValueName, IntPtr lpReserved, IntPtr lpType, StringBuilder lpData, ref int lpcbData)
		{
			uint Size = lpcbData < 0 ? 0u : (uint)lpcbData;
			byte[] Data = new byte[Size];
			uint DataType;
			int Result = RegQueryValueEx(hKey, lpValueName, lpReserved, out DataType, Data, ref Size);
			lpcbData = (int)Size;
			if (Result == ERROR_SUCCESS && lpData != null)
			{
				Array.Resize(ref Data, (int)Size);
				string Text = Borland.Delphi.Units.System.PlatformStringOf(Data);
				int Null = Text.IndexOf('\0');
				lpData.Length = 0;
				lpData.Append(Null >= 0 ? Text.Substring(0, Null) : Text);
			}
			return Result;
		}

		/// <summary>
		/// Counts and largest sizes of a key's subkeys and values: name lengths in characters
		/// without the terminator, data lengths in bytes.
		/// </summary>
		public static int RegQueryInfoKey(IntPtr hKey, IntPtr lpClass, IntPtr lpcClass, IntPtr lpReserved, ref uint lpcSubKeys, ref uint lpcMaxSubKeyLen, IntPtr lpcMaxClassLen, out uint lpcValues, out uint lpcMaxValueNameLen, out uint lpcMaxValueLen, IntPtr lpcbSecurityDescriptor, out _FILETIME lpftLastWriteTime)
		{
			lpcValues = 0;
			lpcMaxValueNameLen = 0;
			lpcMaxValueLen = 0;
			lpftLastWriteTime = new _FILETIME();
			lock (RegLock)
			{
				RegKey Key;
				int Result = RegFindKey(hKey, out Key);
				if (Result != ERROR_SUCCESS)
					return Result;
				lpcSubKeys = (uint)Key.SubKeys.Count;
				lpcMaxSubKeyLen = 0;
				foreach (RegKey Child in Key.SubKeys.Values)
					lpcMaxSubKeyLen = global::System.Math.Max(lpcMaxSubKeyLen, (uint)Child.Name.Length);
				lpcValues = (uint)Key.Values.Count;
				foreach (RegValue Value in Key.Values)
				{
					lpcMaxValueNameLen = global::System.Math.Max(lpcMaxValueNameLen, (uint)Value.Name.Length);
					lpcMaxValueLen = global::System.Math.Max(lpcMaxValueLen, (uint)Value.Data.Length);
				}
				lpftLastWriteTime = ToFileTime(Key.LastWriteTime);
				return ERROR_SUCCESS;
			}
		}

		/// <summary>
		/// Puts the name of the key's dwIndex-th subkey in lpName. lpcName gives the buffer size
		/// in characters (terminator included) and comes back as the name's length;
		/// ERROR_NO_MORE_ITEMS past the last subkey, ERROR_MORE_DATA when the name does not fit.
		/// </summary>
		public static int RegEnumKeyEx(IntPtr hKey, uint dwIndex, StringBuilder lpName, ref uint lpcName, IntPtr lpReserved, StringBuilder lpClass, IntPtr lpcClass, IntPtr lpftLastWriteTime)
		{
			lock (RegLock)
			{
				RegKey Key;
				int Result = RegFindKey(hKey, out Key);
				if (Result != ERROR_SUCCESS)
					return Result;
				if (dwIndex >= Key.SubKeys.Count)
					return ERROR_NO_MORE_ITEMS;
				string Name = null;
				uint Index = 0;
				foreach (RegKey Child in Key.SubKeys.Values)
				{
					if (Index++ == dwIndex)
					{
						Name = Child.Name;
						break;
					}
				}
				return RegPutName(Name, lpName, ref lpcName);
			}
		}

		/// <summary>
		/// Puts the name of the key's dwIndex-th value in lpValueName, as RegEnumKeyEx does for
		/// subkeys. Type and data are not asked for by the callers and are not returned.
		/// </summary>
		public static int RegEnumValue(IntPtr hKey, uint dwIndex, StringBuilder lpValueName, ref uint lpcValueName, IntPtr lpReserved, IntPtr lpType, IntPtr lpData, IntPtr lpcbData)
		{
			lock (RegLock)
			{
				RegKey Key;
				int Result = RegFindKey(hKey, out Key);
				if (Result != ERROR_SUCCESS)
					return Result;
				if (dwIndex >= Key.Values.Count)
					return ERROR_NO_MORE_ITEMS;
				return RegPutName(Key.Values[(int)dwIndex].Name, lpValueName, ref lpcValueName);
			}
		}

		internal static int RegPutName(string Name, StringBuilder Buffer, ref uint Size)
		{
			if (Buffer == null || Size < Name.Length + 1)
			{
				Size = (uint)Name.Length + 1;
				return ERROR_MORE_DATA;
			}
			Buffer.Length = 0;
			Buffer.Append(Name);
			Size = (uint)Name.Length;
			return ERROR_SUCCESS;
		}

		/// <summary>
		/// A null or empty machine name is this computer: the result is the predefined key
		/// itself. No other computer can be reached.
		/// </summary>
		public static int RegConnectRegistry(string lpMachineName, IntPtr hKey, out IntPtr phkResult)
		{
			phkResult = IntPtr.Zero;
			if (!string.IsNullOrEmpty(lpMachineName))
				return ERROR_BAD_NETPATH;
			lock (RegLock)
			{
				RegKey Key;
				int Result = RegFindKey(hKey, out Key);
				if (Result != ERROR_SUCCESS)
					return Result;
				phkResult = RegNewHandle(Key);
				return ERROR_SUCCESS;
			}
		}

		public static int RegLoadKey(IntPtr hKey, string lpSubKey, string lpFile)
		{
			return ERROR_PRIVILEGE_NOT_HELD;
		}

		public static int RegUnLoadKey(IntPtr hKey, string lpSubKey)
		{
			return ERROR_PRIVILEGE_NOT_HELD;
		}

		public static int RegReplaceKey(IntPtr hKey, string lpSubKey, string lpNewFile, string lpOldFile)
		{
			return ERROR_PRIVILEGE_NOT_HELD;
		}

		public static int RegRestoreKey(IntPtr hKey, string lpFile, uint dwFlags)
		{
			return ERROR_PRIVILEGE_NOT_HELD;
		}

		public static int RegSaveKey(IntPtr hKey, string lpFile, IntPtr lpSecurityAttributes)
		{
			return ERROR_PRIVILEGE_NOT_HELD;
		}
	}
}
