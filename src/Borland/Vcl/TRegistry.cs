/*
 * Wraps the Windows registry API around one open "current" key handle, a root key and an access
 * mask. A key name that Registry.IsRelative rejects has its first character removed and is
 * resolved from RootKey. Any other name is resolved from the current key if one is open, and from
 * RootKey otherwise (GetBaseKey). OpenKey, OpenKeyReadOnly and CloseKey set and release the
 * current key, and the Read and Write methods act on its values through GetData and PutData. The
 * copy and delete helpers borrow other handles by swapping the current key with SetCurrentKey and
 * restore it in finally blocks.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Borland.Vcl.Units;
using Borland.Delphi;
using Borland.Delphi.Units;
using System.Security.Permissions;



namespace Borland.Vcl{
/// <summary>
/// Code that links against this class must hold unrestricted RegistryPermission.
/// </summary>
[RegistryPermission(SecurityAction.LinkDemand, Unrestricted = true)]
public class TRegistry : IDisposable
{

    ///<summary>
    ///TRegistry extends TObject maintains the Registry heirarchy abaility
    ///</summary>
    ///

    // for inheritence
    [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class TRegistryMetaclass :  Borland.Delphi.ClassReference
    {
        /// <summary>
        /// The metaclass records TRegistry's type handle, and its CreateInstance overloads build
        /// instances through the matching constructors.
        /// </summary>
        public TRegistryMetaclass() { FInstanceTypeHandle = typeof(TRegistry).TypeHandle; }
        public static TRegistryMetaclass Instance;
        static TRegistryMetaclass()
        {
            Instance = new TRegistry.TRegistryMetaclass();
            // Forces TRegistry's static constructor to run, which in turn runs the Registry unit's
            // class constructor.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TRegistry).TypeHandle);
        }
        public virtual System.Object CreateInstance() { return new TRegistry(); }
        public virtual System.Object CreateInstance(uint AAccess) { return new TRegistry(AAccess); }
    }

    /// <summary>
    /// FCurrentKey must exist before RootKey is set, because SetRootKey calls CloseKey, which reads
    /// the handle. LazyWrite also stores its flag on that object. The defaults are
    /// HKEY_CURRENT_USER with full access.
    /// </summary>
    public TRegistry() 
    {
        FCurrentKey = new TRegKeyHandle();
        RootKey = HKEY_CURRENT_USER;
        FAccess = KEY_ALL_ACCESS;
        LazyWrite = true;
    }
    /// <summary>
    /// Runs the default constructor first, then replaces only the access mask used for later opens.
    /// </summary>
    public TRegistry(uint AAccess) : this() 
    {
        FAccess = AAccess;
    } // TRegistry.Create
    /// <summary>
    /// Closes the current key once. Disposed_ makes repeated calls do nothing, and SuppressFinalize
    /// is applied to the handle wrapper after its key is closed here.
    /// </summary>
    public virtual void Dispose()
    {
        if (!Disposed_) {
            CloseKey();
            GC.SuppressFinalize(FCurrentKey);
            Disposed_ = true;
        }
    }
    public void Free() => Borland.Delphi.TObjectHelper.Free(this);

    /// <summary>
    /// Does nothing when no key is open. Otherwise it flushes first if LazyWrite is off, then
    /// zeroes the handle and empties CurrentPath so both stay consistent.
    /// </summary>
    public void CloseKey() 
    {
        if (CurrentKey != IntPtr.Zero)
        {
            if (!LazyWrite) Borland.Vcl.Units.Windows.RegFlushKey(CurrentKey);
            Borland.Vcl.Units.Windows.RegCloseKey(CurrentKey);
            FCurrentKey.Handle = IntPtr.Zero;
            FCurrentPath = "";
        }
    }

    /// <summary>
    /// Creates the key with full access whatever FAccess holds, then closes the new handle at once,
    /// so the current key and path do not change. Failure throws, so the method only ever returns
    /// true.
    /// </summary>
    public bool CreateKey(string Key) 
    {
        bool Result;
        IntPtr Handle = IntPtr.Zero;
        string S = Key;
        bool Relative = Borland.Vcl.Units.Registry.IsRelative(S);
        if (!Relative) Borland.Delphi.Units.System.DeleteString(ref S,1,1);
        uint Disp = 0;
        Result  = ( Borland.Vcl.Units.Windows.RegCreateKeyEx((IntPtr)GetBaseKey( Relative),
                                                 S, 0, IntPtr.Zero, REG_OPTION_NON_VOLATILE,
                                                 KEY_ALL_ACCESS, IntPtr.Zero, out Handle, out Disp) == ERROR_SUCCESS);
     
        if (Result) Borland.Vcl.Units.Windows.RegCloseKey(Handle);
        else throw ERegistryException.CreateFmt(ERegistryException.ERegistryExceptionMetaclass.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts),"Borland.Vcl.RTLConsts:SRegCreateFailed"), new object[] { Key });
   
        return Result;
    }

    /// <summary>
    /// Removes all subkeys before the key itself. For each subkey it makes the key's handle current
    /// so that the child names resolve against it, and it recurses. GetKey receives the unstripped
    /// name because it strips the name itself.
    /// </summary>
    public bool DeleteKey(string Key) 
    {
		int I;
		bool Relative;
		StringBuilder Name;
		IntPtr OldKey, Handle;
        uint NameLen;
        string S = Key;
        Relative = Borland.Vcl.Units.Registry.IsRelative(S);
        if (!Relative) Borland.Delphi.Units.System.DeleteString(ref S,1,1);
        OldKey = CurrentKey;
        Handle = GetKey(Key);
        TRegKeyInfo Info = new TRegKeyInfo();
        if (Handle != IntPtr.Zero)
        {
            try
            {
                SetCurrentKey(Handle);
                if (GetKeyInfo(ref Info))
                {
                  // Sized one past the longest subkey name to leave room for the terminating null.
                  Name = new StringBuilder((int)Info.MaxSubKeyLen + 1);
                  // Enumerates from the last index down to zero, so deleting a child does not
                  // shift the indexes still to be visited.
                  for (I = (int)(Info.NumSubKeys - 1); I >= 0; I -= 1)
                  {
                    // Reset on every pass because RegEnumKeyEx overwrites NameLen with the length
                    // it actually returned.
                    NameLen = (uint)Name.Capacity;
                    if (Borland.Vcl.Units.Windows.RegEnumKeyEx(Handle, ((uint)I), Name, ref NameLen,
                        IntPtr.Zero, null, IntPtr.Zero, IntPtr.Zero) == ERROR_SUCCESS)
                        DeleteKey(Name.ToString());
                  }
                }
             }
            finally
            {
              // Restores the caller's current key before closing Handle, so the current key never
              // refers to a closed handle.
              SetCurrentKey(OldKey);
              Borland.Vcl.Units.Windows.RegCloseKey(Handle);
            }
        }
        // The base key is chosen after OldKey is back in place, so a relative name resolves
        // against the caller's current key. This runs even when the key could not be opened for
        // the recursion.
        return (Borland.Vcl.Units.Windows.RegDeleteKey((IntPtr)GetBaseKey( Relative), S) == ERROR_SUCCESS);
    }

    public bool DeleteValue(string Name) 
    {
        return (Borland.Vcl.Units.Windows.RegDeleteValue(CurrentKey, Name) == ERROR_SUCCESS);
    }


    /// <summary>
    /// Passes no data buffer, so the query reports only the value's type and its byte size in
    /// DataSize. DataSize is read as the buffer size going in, which is zero for a fresh record.
    /// The type is converted even when the query fails.
    /// </summary>
    public bool GetDataInfo(string ValueName, ref TRegDataInfo Value)
    {
        uint AType;
        bool Result = Borland.Vcl.Units.Windows.RegQueryValueEx(CurrentKey, ValueName, IntPtr.Zero, out AType, IntPtr.Zero, ref Value.DataSize) == ERROR_SUCCESS;
        Value.RegData = Borland.Vcl.Units.Registry.DataTypeToRegData((int)AType);
        return Result;
    }

    /// <summary>
    /// Returns the stored size in bytes, or -1 when the value is missing or cannot be queried.
    /// </summary>
    public int GetDataSize(string ValueName)
    {
        TRegDataInfo Info = new TRegDataInfo();
        if (GetDataInfo(ValueName, ref Info))
             return (int)Info.DataSize;
        else
             return -1;
    }

    /// <summary>
    /// Returns rdUnknown when the value cannot be queried.
    /// </summary>
    public TRegDataType GetDataType(string ValueName)
    {
        TRegDataInfo Info = new TRegDataInfo();
        if (GetDataInfo(ValueName, ref Info))

            return Info.RegData;
        else
            return TRegDataType.rdUnknown;
    }

    /// <summary>
    /// Fills counts and maximum name lengths for the current key, which the enumeration loops use
    /// to size their buffers.
    /// </summary>
    public bool GetKeyInfo(ref TRegKeyInfo Value)
    {
        bool Result =
        Borland.Vcl.Units.Windows.RegQueryInfoKey(CurrentKey, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, ref Value.NumSubKeys,
                               ref Value.MaxSubKeyLen, IntPtr.Zero, out Value.NumValues,out Value.MaxValueLen, out Value.MaxDataLen, IntPtr.Zero,
                               out Value.FileTime) == ERROR_SUCCESS;
           {
            // On an NT platform with a Far East locale both maximum lengths are doubled, for
            // example 10 becomes 20, which enlarges the buffers built from them. This runs
            // whatever the query returned.
            if ((Borland.Vcl.Units.SysUtils.SysLocale.FarEast) && (Borland.Vcl.Units.SysUtils.Win32Platform == VER_PLATFORM_WIN32_NT))
            {
              Value.MaxSubKeyLen  = Value.MaxSubKeyLen + Value.MaxSubKeyLen;
              Value.MaxValueLen = Value.MaxValueLen + Value.MaxValueLen;
            }
          }
        return Result;
    }

    /// <summary>
    /// Clears the list first, so it stays empty when the key information cannot be read. Subkey
    /// names are added in index order.
    /// </summary>
    public void GetKeyNames(TStrings Strings)
    {
        StringBuilder Name;
        int I;
        uint NameLen;
        TRegKeyInfo Info = new TRegKeyInfo();
        Strings.Clear();
        if (GetKeyInfo(ref Info))
        {
          Name = new StringBuilder((int)Info.MaxSubKeyLen + 1);
          for (I = 0; I <=  (int)(Info.NumSubKeys - 1); I ++)
          {
            // Restored to the buffer's full capacity on every pass, because the call shrinks it to
            // the returned name's length.
            NameLen = (uint)Name.Capacity;
            Borland.Vcl.Units.Windows.RegEnumKeyEx(CurrentKey, ((uint)I), Name, ref NameLen,
              IntPtr.Zero, null, IntPtr.Zero, IntPtr.Zero);
            Strings.Add(Name.ToString());
          }
        }
    }

    /// <summary>
    /// Works like GetKeyNames but sizes the buffer from MaxValueLen and enumerates value names.
    /// </summary>
    public void GetValueNames(TStrings Strings)
    {
		StringBuilder Name;
		int I;
        uint NameLen;
        TRegKeyInfo Info = new TRegKeyInfo();
        Strings.Clear();
        if (GetKeyInfo(ref Info))
        {
            Name = new StringBuilder((int)Info.MaxValueLen + 1);
            for (I = 0; I <= (int)(Info.NumValues - 1); I ++)
            {
                NameLen = (uint)Name.Capacity;
                Borland.Vcl.Units.Windows.RegEnumValue(CurrentKey, ((uint)I), Name, ref NameLen,
              IntPtr.Zero , IntPtr.Zero, IntPtr.Zero , IntPtr.Zero);
                Strings.Add(Name.ToString());
            }
      }
    }

    /// <summary>
    /// Returns false both when the key has no subkeys and when its information cannot be read.
    /// </summary>
    public bool HasSubKeys()
    {
        TRegKeyInfo Info = new TRegKeyInfo();
        return GetKeyInfo(ref Info) && (Info.NumSubKeys > 0);
    }

    /// <summary>
    /// Tests existence with a read-only mask, so a key that could not be opened with the caller's
    /// wider rights still counts as existing. The WOW64 view bits are kept so the same registry
    /// view is checked. The key is opened, closed and never made current.
    /// </summary>
    public bool KeyExists(string Key)
    {
        uint SaveAccess;
        IntPtr TempKey;
        SaveAccess = FAccess;
        try
        {
          FAccess = STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_ENUMERATE_SUB_KEYS | (SaveAccess & (KEY_WOW64_32KEY  | KEY_WOW64_64KEY ));
          TempKey = GetKey(Key);
          if (TempKey != IntPtr.Zero)
            Borland.Vcl.Units.Windows.RegCloseKey(TempKey);
          return TempKey != IntPtr.Zero;
        }
        finally
        {
            // Runs even if GetKey throws, so the caller's access mask always comes back.
            FAccess = SaveAccess;
        }
    }

    /// <summary>
    /// Always loads beneath RootKey, whatever key is current. An absolute name only loses its first
    /// character.
    /// </summary>
    public bool LoadKey(string Key, string FileName)
    {
        string S = Key;
        if (!Borland.Vcl.Units.Registry.IsRelative(S)) Borland.Delphi.Units.System.DeleteString(ref S,1,1);
        return Borland.Vcl.Units.Windows.RegLoadKey(RootKey, S, FileName) == ERROR_SUCCESS;
    }

    /// <summary>
    /// Acts only when the source exists and the target does not, and otherwise does nothing
    /// silently. Values are copied first, then the subkey tree, and the source is deleted only
    /// after both copies finish.
    /// </summary>
    public void MoveKey(string OldName, string NewName, bool Delete)
    {
        if ((KeyExists(OldName)) && (!KeyExists(NewName)))
        {
          IntPtr SrcKey;
          SrcKey = GetKey(OldName);
          if (SrcKey != IntPtr.Zero)
          {
            try
            {
              IntPtr DestKey;
              // CreateKey throws if creation fails, so reaching GetKey means the target exists.
              CreateKey(NewName);
              DestKey = GetKey(NewName);
              if (DestKey != IntPtr.Zero)
              {
                try
                {
                  DoCopyValues(SrcKey, DestKey);
                  DoCopyKey(SrcKey, DestKey);
                  if (Delete)
                    DeleteKey(OldName);
                }
                finally
                  {
                    // The handles close in reverse order of opening, each in its own finally, so
                    // an exception in the copy still releases both.
                    Borland.Vcl.Units.Windows.RegCloseKey(DestKey);
                  }
              }
            }
            finally
            {
              Borland.Vcl.Units.Windows.RegCloseKey(SrcKey);
            }
          }
        }
    }

    /// <summary>
    /// With CanCreate and a non-empty name the key is created if missing, using FAccess. Otherwise
    /// an existing key is opened. On success the new handle replaces the current key, and any
    /// previous one is closed.
    /// </summary>
    public bool OpenKey(string Key, bool CanCreate)
    {
        bool Result; 
        bool Relative;
        IntPtr TempKey;
        string S = Key;
        Relative = Borland.Vcl.Units.Registry.IsRelative(S);
        if (!Relative) Borland.Delphi.Units.System.DeleteString(ref S,1,1);
        TempKey = IntPtr.Zero;
        if (CanCreate && Borland.Delphi.Units.System.CompareStrings(S,"") != 0)
        {
        	uint Disp;
            Result = Borland.Vcl.Units.Windows.RegCreateKeyEx((IntPtr)
            		GetBaseKey( Relative),
            		S, 0, 
            		IntPtr.Zero, (uint)REG_OPTION_NON_VOLATILE,
            		FAccess, IntPtr.Zero, out TempKey, out Disp) == ERROR_SUCCESS;
        }
        else
        	Result = Borland.Vcl.Units.Windows.RegOpenKeyEx( (IntPtr)
        		GetBaseKey( Relative),
        	 S, 0, FAccess, out TempKey) == ERROR_SUCCESS;
        if (Result)
        {
          // The path must be built before ChangeKey, because ChangeKey empties CurrentPath through
          // CloseKey. With CurrentPath "Software" and Key "App" the new path is "Software\App". An
          // absolute name or a first open stores only the stripped name.
          if ((CurrentKey != IntPtr.Zero) && Relative)
            S = CurrentPath + "\\" + S;

          ChangeKey(TempKey, S);
        }
        return Result;
    }

    /// <summary>
    /// Tries three ever narrower masks in turn: KEY_READ, then read rights with query and
    /// enumerate, then query alone. Each keeps FAccess's WOW64 view bits. The first mask that opens
    /// the key replaces FAccess, so later GetKey calls use the same rights. If all three fail,
    /// FAccess and the current key stay as they were.
    /// </summary>
    public bool OpenKeyReadOnly(string Key)
    {
        bool Result; 
        bool Relative;
        IntPtr TempKey;
        uint Saved;
        string S = Key;
        Relative = Borland.Vcl.Units.Registry.IsRelative(S);
        if (!Relative) Borland.Delphi.Units.System.DeleteString(ref S,1,1);
        TempKey = IntPtr.Zero;
        Saved = FAccess & (KEY_WOW64_32KEY  | KEY_WOW64_64KEY );
        Result  = Borland.Vcl.Units.Windows.RegOpenKeyEx( (IntPtr)GetBaseKey( Relative), S, 0,
                                                  KEY_READ | Saved, out TempKey) == ERROR_SUCCESS;
        if (Result)
        {
            FAccess = KEY_READ | Saved;
            if ((CurrentKey != IntPtr.Zero) && Relative)
                S = CurrentPath + "\\" + S;
            ChangeKey(TempKey, S);
        }
        else {
            Result = Borland.Vcl.Units.Windows.RegOpenKeyEx( (IntPtr)GetBaseKey( Relative), S, 0,
                                                  STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_ENUMERATE_SUB_KEYS | Saved, out TempKey) == ERROR_SUCCESS;
            if (Result)
            {
                FAccess = STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_ENUMERATE_SUB_KEYS | Saved;
                if ((CurrentKey != IntPtr.Zero) && Relative)
                    S = CurrentPath + "\\" + S;
                ChangeKey(TempKey, S);
            }
            else {
                    Result = Borland.Vcl.Units.Windows.RegOpenKeyEx( (IntPtr)GetBaseKey( Relative), S, 0,
                                                  KEY_QUERY_VALUE  | Saved, out TempKey) == ERROR_SUCCESS;
                    if (Result)
                    {
                        FAccess = KEY_QUERY_VALUE | Saved;
                        if ((CurrentKey != IntPtr.Zero) && Relative)
                            S = CurrentPath + "\\" + S;
                        ChangeKey(TempKey, S);
                    }
                }
        }
        return Result;
    }

    /// <summary>
    /// Reads into an 8-byte buffer and decodes it even before the check. ReadError is raised unless
    /// the value is binary and exactly 8 bytes long. A missing or larger value makes GetData throw.
    /// </summary>
    public Borland.Delphi.Currency ReadCurrency(string Name)
		{
			int BytesRead;
			Borland.Delphi.Currency Temp;
			byte[] TempArray;
			TRegDataType Dummy = TRegDataType.rdUnknown;
            TempArray = new byte[8];
			BytesRead = GetData(Name, TempArray, 8, ref Dummy);
			Temp = Borland.Delphi.Currency.FromBytes(TempArray);
			if ((Dummy != TRegDataType.rdBinary) || (BytesRead != 8)) Borland.Vcl.Units.Registry.ReadError(Name);
			return Temp;
		}

    /// <summary>
    /// Returns the stored byte count, or 0 when the value is missing. Only binary or unknown types
    /// that fit are copied. For example, 12 stored bytes with BufSize 16 copy and return 12, while
    /// BufSize 8 raises ReadError.
    /// </summary>
    public int ReadBinaryData(string Name, byte[] Buffer, int BufSize)
    {
		int RegDataSize;
        TRegDataInfo Info = new TRegDataInfo();
		int Result;
		if (GetDataInfo(Name, ref Info))
		{
			RegDataSize = (int)Info.DataSize;
			Result = RegDataSize;
            TRegDataType AType = Info.RegData;
			if (((AType == TRegDataType.rdBinary) || (AType == TRegDataType.rdUnknown)) && (RegDataSize <= BufSize))
				{
                    GetData(Name, Buffer, (uint)RegDataSize, ref AType);
				}
				else Borland.Vcl.Units.Registry.ReadError(Name);
		}
		else
			Result = 0;
		return Result;
    }

    public bool ReadBool(string Name)
    {
        // Any nonzero stored integer reads as true.
        return ReadInteger(Name) != 0;
    }

    /// <summary>
    /// Dates, times and date-times share one 8-byte double, so this returns the full stored value.
    /// </summary>
    public Borland.Delphi.TDateTime ReadDate(string Name)
        { return ReadDateTime(Name);}

    /// <summary>
    /// The value is stored as a binary double, so it goes through ReadFloat's type and length
    /// checks.
    /// </summary>
    public Borland.Delphi.TDateTime ReadDateTime(string Name)
        { return (Borland.Delphi.TDateTime)ReadFloat(Name);}

    public double ReadFloat(string Name)
		{
			int BytesRead;
			double Temp;
			byte[] TempArray;
			TRegDataType Dummy = TRegDataType.rdUnknown;
            TempArray = new byte[8];
			BytesRead = GetData(Name, TempArray, 8, ref Dummy);
			// BitConverter decodes in the machine's byte order, the same order WriteFloat wrote.
			Temp = BitConverter.ToDouble(TempArray,0);
			if ((Dummy != TRegDataType.rdBinary) || (BytesRead != 8)) Borland.Vcl.Units.Registry.ReadError(Name);
			return Temp;
		}

    /// <summary>
    /// Only the type is checked here, not the number of bytes read. A value larger than 4 bytes
    /// makes GetData throw.
    /// </summary>
    public int ReadInteger(string Name)
		{
			int Temp;
			byte[] TempArray;
			TRegDataType Dummy = TRegDataType.rdUnknown;
            TempArray = new byte[4];
			GetData(Name, TempArray, 4, ref Dummy);
			Temp = BitConverter.ToInt32(TempArray,0);
			if  (Dummy != TRegDataType.rdInteger) Borland.Vcl.Units.Registry.ReadError(Name);
			return Temp;
		}

    /// <summary>
    /// A missing value gives -1 and an empty one gives 0, and both return "" without an error. Any
    /// non-string type raises ReadError.
    /// </summary>
    public string ReadString(string Name)
    {
		int RegDataSize;
		string Result = null;
		TRegDataType RegData = TRegDataType.rdUnknown;
		byte[] CTmp;
        byte[] WTmp;
		int Size;

		RegDataSize = GetDataSize(Name);
		if (RegDataSize > 0)
		{
          CTmp = new byte[RegDataSize];
          GetData(Name, CTmp, (uint)RegDataSize, ref RegData);
			if ((RegData == TRegDataType.rdString) || (RegData == TRegDataType.rdExpandString))
            {
                // Drops the stored terminating null. Where SystemDefaultCharSize is 2, a 6-byte
                // value keeps 4 bytes. A negative result is clamped to 0.
                Size = RegDataSize - Marshal.SystemDefaultCharSize;
                if (Size < 0) Size = 0;
                WTmp = new byte[Size];
                Array.Copy(CTmp, WTmp, Size);
	        
				Result = Borland.Delphi.Units.System.PlatformStringOf(WTmp);
            }
			else Borland.Vcl.Units.Registry.ReadError(Name);
		}
		else Result = "";
		return Result;
    }

    public Borland.Delphi.TDateTime ReadTime(string Name)
        { return ReadDateTime(Name) ;}

    /// <summary>
    /// Connects to the same root key on another machine and makes the remote handle the new
    /// RootKey. FCloseRootKey marks it as owned, so SetRootKey closes it later. Setting RootKey
    /// also closes the current key.
    /// </summary>
    public bool RegistryConnect(string UNCName)
    {
        bool Result;
        IntPtr TempKey;
        Result = Borland.Vcl.Units.Windows.RegConnectRegistry(UNCName, RootKey, out TempKey) == ERROR_SUCCESS;
        if (Result)
        {
          RootKey = TempKey;
          FCloseRootKey = true;
        }
      return Result;
    }

    /// <summary>
    /// Acts only when the old name exists and the new one does not. The data and type are read, the
    /// old value is deleted, and the data is written under the new name. A value with no data is
    /// left as it is.
    /// </summary>
    public void RenameValue(string OldName, string NewName)
    {
        int RegSize;
        TRegDataType RegData = TRegDataType.rdUnknown;
        byte []Data;
        if ((ValueExists(OldName)) && (! ValueExists(NewName)))
        {
          RegSize = GetDataSize(OldName);
          if (RegSize > 0)
          {
            Data = new byte[RegSize];
            RegSize = GetData(OldName, Data, (uint)RegSize, ref RegData);
            DeleteValue(OldName);
            PutData(NewName, Data, RegSize, RegData);
          }
      }
    }

    /// <summary>
    /// The key resolves like OpenKey's, from the current key or from RootKey.
    /// </summary>
    public bool ReplaceKey(string Key, string FileName,
              string BackUpFileName)
       
    {
        bool Relative;
        string S = Key;
        Relative = Borland.Vcl.Units.Registry.IsRelative(S);
        if (!Relative) Borland.Delphi.Units.System.DeleteString(ref S,1,1);
        return Borland.Vcl.Units.Windows.RegReplaceKey((IntPtr)GetBaseKey( Relative),S, FileName,BackUpFileName) == ERROR_SUCCESS;
    }
    
    /// <summary>
    /// Opens the key with FAccess through GetKey and restores it from the file. The handle closes
    /// in finally. Returns false when the key cannot be opened.
    /// </summary>
    public bool RestoreKey(string Key, string FileName)
    {
        bool Result = false;
        IntPtr TempKey;
        TempKey = GetKey(Key);
        if (TempKey != IntPtr.Zero)
        {
            try
            {
            	Result = Borland.Vcl.Units.Windows.RegRestoreKey(TempKey, FileName, 0) == ERROR_SUCCESS;
            }
            finally
            {
              Borland.Vcl.Units.Windows.RegCloseKey(TempKey);
            }
        }
        return Result;
    }

    /// <summary>
    /// Opens the key like RestoreKey, saves it to the file with default security, and always closes
    /// the handle.
    /// </summary>
    public bool SaveKey(string Key, string FileName)
    {
		bool Result = false;
		IntPtr TempKey;
		TempKey = GetKey(Key);
        if (TempKey != IntPtr.Zero)
        {
          try
          {
            Result = Borland.Vcl.Units.Windows.RegSaveKey(TempKey,FileName, IntPtr.Zero) == ERROR_SUCCESS;
          }
        finally
          {
            Borland.Vcl.Units.Windows.RegCloseKey(TempKey);
          }
        }
		return Result;
	}

    /// <summary>
    /// Always unloads beneath RootKey. An absolute name only loses its first character.
    /// </summary>
    public bool UnLoadKey(string Key)
    {
        string S = Key;
        if (!Borland.Vcl.Units.Registry.IsRelative(S)) Borland.Delphi.Units.System.DeleteString(ref S,1,1);

    	return Borland.Vcl.Units.Windows.RegUnLoadKey(RootKey, S) == ERROR_SUCCESS;
    }

    /// <summary>
    /// A value exists exactly when its type and size can be queried on the current key.
    /// </summary>
    public bool ValueExists(string Name)
    {
        TRegDataInfo Info = new TRegDataInfo();
        return GetDataInfo(Name, ref Info);
    }
    
    /// <summary>
    /// Stores 8 bytes as binary, the layout ReadCurrency checks for.
    /// </summary>
    public void WriteCurrency(string Name, Borland.Delphi.Currency Value)
        { PutData(Name, Borland.Delphi.Currency.ToBytes(Value), 8, TRegDataType.rdBinary); }

    public void WriteBinaryData(string Name, byte[] Buffer, int BufSize)
        { PutData(Name, Buffer, BufSize, TRegDataType.rdBinary); }
    public void WriteBool(string Name, bool Value)
        { WriteInteger(Name, Value ? (sbyte)1 : (sbyte)0); }

    public void WriteDate(string Name, Borland.Delphi.TDateTime Value)
        { WriteDateTime(Name, Value); }

    /// <summary>
    /// Dates and times are written as an 8-byte binary double, which ReadDateTime decodes.
    /// </summary>
    public void WriteDateTime(string Name, Borland.Delphi.TDateTime Value)
        { WriteFloat(Name, (double)Value); }

    public void WriteFloat(string Name, double Value)
        { PutData(Name, BitConverter.GetBytes(Value), 8, TRegDataType.rdBinary); }

    /// <summary>
    /// Stores 4 bytes in machine byte order, typed as an integer.
    /// </summary>
    public void WriteInteger(string Name, int Value)
        { PutData(Name, BitConverter.GetBytes(Value), 4, TRegDataType.rdInteger); }

    public void WriteString(string Name, string Value)
        {
            byte[] pt;
            // The terminating null is stored with the text, as ReadString expects it.
            pt = Borland.Delphi.Units.System.PlatformBytesOf(Value + "\0");
            // A null byte array is written as a zero-length value.
            PutData(Name, pt,(pt!= null)?pt.Length:0,TRegDataType.rdString);
        }
 
    /// <summary>
    /// Uses the same byte layout as WriteString but stores the expandable type. ReadString accepts
    /// both types.
    /// </summary>
    public void WriteExpandString(string Name, string Value)
        { 
           byte[] pt;
            pt = Borland.Delphi.Units.System.PlatformBytesOf(Value + "\0");
            PutData(Name, pt, (pt!= null)?pt.Length:0, TRegDataType.rdExpandString);
        }

    public void WriteTime(string Name, Borland.Delphi.TDateTime Value)
        { WriteDateTime(Name, Value); }

    /// <summary>
    /// Zero whenever no key is open.
    /// </summary>
    [Browsable(false)]
    public IntPtr CurrentKey
    {
        get { return GetCurrentKey(); }
    }

    [Browsable(false)]
    public string CurrentPath
    {
        get { return FCurrentPath; }
    }

    /// <summary>
    /// The flag lives on the handle object. When it is off, CloseKey flushes the key before closing
    /// it.
    /// </summary>
    [Browsable(false)]
    public bool LazyWrite
    {
        get { return GetLazyWrite(); }
        set { SetLazyWrite(value); }
    }

    /// <summary>
    /// Assigning a different root closes the current key, and also closes a remote root obtained
    /// through RegistryConnect.
    /// </summary>
    [Browsable(false)]
    public IntPtr RootKey
    {
        get { return FRootKey; }
        set { SetRootKey(value); }
    }

    /// <summary>
    /// Used by OpenKey, GetKey and so by KeyExists, SaveKey and RestoreKey. CreateKey ignores it.
    /// </summary>
    [Browsable(false)]
    public uint Access
    {
        get { return FAccess; }
        set { FAccess = value; }
    }


    /// <summary>
    /// Holds the open current-key handle and the lazy-write flag. Zero means no key is open.
    /// </summary>
    internal TRegKeyHandle FCurrentKey;
    internal IntPtr FRootKey;
    internal string FCurrentPath;
    /// <summary>
    /// True only after RegistryConnect, when this object owns the root handle and must close it.
    /// </summary>
    internal bool FCloseRootKey;
    internal uint FAccess;
    protected internal bool Disposed_;

    private static readonly IntPtr HKEY_CURRENT_USER = new IntPtr(unchecked((int)0x80000001));
    private const uint KEY_ALL_ACCESS = 0xF003F;
    private const uint KEY_READ = 0x20019;
    private const uint STANDARD_RIGHTS_READ = 0x20000;
    private const uint KEY_QUERY_VALUE = 0x0001;
    private const uint KEY_ENUMERATE_SUB_KEYS = 0x0008;
    private const uint KEY_WOW64_64KEY = 0x0100;
    private const uint KEY_WOW64_32KEY = 0x0200;
    private const uint REG_OPTION_NON_VOLATILE = 0;
    private const int ERROR_SUCCESS = 0;
    private const int VER_PLATFORM_WIN32_NT = 2;

    internal IntPtr GetCurrentKey()
    {
        return FCurrentKey.Handle;
    }

    internal bool GetLazyWrite()
    {
        return FCurrentKey.LazyWrite;
    }

    internal void SetLazyWrite(bool Value)
    {
        FCurrentKey.LazyWrite = Value;
    }

    /// <summary>
    /// Does nothing for the same value. An owned remote root is closed first, and the current key
    /// is closed because it was opened under the old root.
    /// </summary>
    internal void SetRootKey(IntPtr Value)
    {
        if (RootKey != Value)
        {
          if (FCloseRootKey)
          {
            Borland.Vcl.Units.Windows.RegCloseKey(RootKey);
            FCloseRootKey = false;
          }
          FRootKey = Value;
          CloseKey();
        }
    }

    /// <summary>
    /// Takes ownership of Value. The previous key is closed, with the flush rule applied, before
    /// the new handle and path are stored.
    /// </summary>
    protected internal void ChangeKey(IntPtr Value, string Path)
    {
      CloseKey();
      FCurrentKey.Handle = Value;
      FCurrentPath = Path;
    }


    /// <summary>
    /// An absolute name, or no open key, resolves from RootKey. A relative name with an open key
    /// resolves from that key.
    /// </summary>
    protected internal IntPtr /*HKEY*/ GetBaseKey(bool Relative)
    {
        if ((CurrentKey == IntPtr.Zero) || (!Relative))
            return RootKey;
        else
            return CurrentKey;
    }

    /// <summary>
    /// BufSize goes in as the buffer's capacity and comes back as the bytes written, which is the
    /// returned count. Any failure throws, including a missing value or a buffer that is too small.
    /// </summary>
    protected internal int GetData(string Name, byte[] Buffer, uint BufSize,
              ref TRegDataType RegData)
    {
        int Result;
        uint DataType;
        
        if (Borland.Vcl.Units.Windows.RegQueryValueEx(CurrentKey, Name, IntPtr.Zero,
                          out DataType, Buffer, ref BufSize) != ERROR_SUCCESS)
            throw ERegistryException.CreateFmt(ERegistryException.ERegistryExceptionMetaclass.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts),"Borland.Vcl.RTLConsts:SRegGetDataFailed"), new object[] { Name });
        Result = (int)BufSize;
        RegData = Borland.Vcl.Units.Registry.DataTypeToRegData((int)DataType);
        return Result;
    }

    /// <summary>
    /// Returns a newly opened handle with FAccess rights, or zero, which callers treat as failure.
    /// The caller must close it, and the current key is not touched.
    /// </summary>
    protected internal IntPtr GetKey(string Key)
    {
        bool Relative;
        IntPtr Temp;
        string S = Key;
		Relative = Borland.Vcl.Units.Registry.IsRelative(S);
		if (!Relative) Borland.Delphi.Units.System.DeleteString(ref S,1,1);
        Temp = IntPtr.Zero;
        Borland.Vcl.Units.Windows.RegOpenKeyEx((IntPtr)GetBaseKey( Relative), S, 0, FAccess, out Temp);
        return Temp;
   
    }

    /// <summary>
    /// Converts the type code and writes the buffer to the current key. Any failure throws.
    /// </summary>
    protected internal void PutData(string Name, byte[] Buffer,
              int BufSize, TRegDataType RegData)
    
    {
		int DataType = Borland.Vcl.Units.Registry.RegDataToDataType(RegData);
		
        if (Borland.Vcl.Units.Windows.RegSetValueEx(CurrentKey, Name, 0, (uint)DataType, Buffer,
          (uint)BufSize) != ERROR_SUCCESS)
            throw ERegistryException.CreateFmt(ERegistryException.ERegistryExceptionMetaclass.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts),"Borland.Vcl.RTLConsts:SRegSetDataFailed"), new object[] { Name });
    }

    /// <summary>
    /// Swaps in a handle without closing the old one or changing the path. Every caller restores
    /// the previous handle in a finally block.
    /// </summary>
    protected internal void SetCurrentKey(IntPtr Value)
    {
      FCurrentKey.Handle = Value;
    }
    
    /// <summary>
    /// Makes the source current to read the value and its type, then makes the destination current
    /// to write them. Each swap is undone in finally. Values with no data are skipped.
    /// </summary>
    private void DoCopyValues(IntPtr SrcKey, IntPtr DestKey, string Name)
    {
        int RegSize;
        byte[] Data;
        IntPtr OldKey;
        IntPtr SaveKey;
        TRegDataType RegData = TRegDataType.rdUnknown;
        OldKey  = CurrentKey;
        SetCurrentKey(SrcKey);
        try
        {
            RegSize = GetDataSize(Name);
            if (RegSize > 0)
            {
                Data = new byte[RegSize];
                RegSize = GetData(Name, Data, (uint)RegSize, ref RegData);
                SaveKey  = CurrentKey;
                SetCurrentKey(DestKey);
                try
                {
                PutData(Name, Data, RegSize, RegData);
                }
                finally
                {
                 SetCurrentKey(SaveKey);
                }
            }
        }
        finally
        {
          SetCurrentKey(OldKey);
        }
    }

    private void DoCopyValues(IntPtr SrcKey, IntPtr DestKey)
    {
        StringBuilder Name;
        int I;
        uint NameLen;
        IntPtr OldKey;
        TRegKeyInfo Info = new TRegKeyInfo();
        OldKey  = CurrentKey;
        SetCurrentKey(SrcKey);
        try
        {
            if (GetKeyInfo(ref Info))
			{
			  // Copies the unnamed default value first, then each enumerated value by name.
			  DoCopyValues(SrcKey, DestKey, "");
              Name = new StringBuilder((int)Info.MaxValueLen + 1);
              for (I = 0; I <=  (int)(Info.NumValues - 1); ++I)
              {
				// Reset on every pass because RegEnumValue shrinks it to the returned name's
				// length.
				NameLen = (uint)Name.Capacity;
				if (Borland.Vcl.Units.Windows.RegEnumValue(SrcKey, (uint)I, Name, ref NameLen,
                  IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero) == ERROR_SUCCESS)
                   DoCopyValues(SrcKey, DestKey, Name.ToString());
              }
			}
		}
        finally
        {
          SetCurrentKey(OldKey);
        }
    }

    /// <summary>
    /// Recreates each subkey of the source under the destination, then recursively copies its
    /// values and its own subkeys. Opened handles are closed and the current key is restored in
    /// nested finally blocks.
    /// </summary>
    private void DoCopyKey(IntPtr SrcKey, IntPtr DestKey)
    {
        int I;
        StringBuilder Buffer;

        uint BufSize;
        IntPtr OldKey;
        IntPtr DestTmpKey;
        TRegKeyInfo Info = new TRegKeyInfo();

        OldKey  = CurrentKey;
        SetCurrentKey(SrcKey);
        try
        {
          if (GetKeyInfo(ref Info))
          {
            Buffer = new StringBuilder((int)Info.MaxSubKeyLen + 1);
            for (I = 0; I <=  (int)(Info.NumSubKeys - 1); I ++)
            {
              // The length is reset from the key information on every pass, because the
              // enumeration overwrites it.
              BufSize = Info.MaxSubKeyLen + 1;
              if (Borland.Vcl.Units.Windows.RegEnumKeyEx(SrcKey, (uint)I, Buffer, ref BufSize,
                            IntPtr.Zero, null, IntPtr.Zero, IntPtr.Zero) == ERROR_SUCCESS)
              {
                IntPtr SrcTempKey;
                // The source is current here, so the relative child name opens beneath SrcKey.
                SrcTempKey = GetKey(Buffer.ToString());
                if (SrcTempKey != IntPtr.Zero)
                {
                  try
                  {
                      DestTmpKey  = CurrentKey;
                    // Makes the destination current so that CreateKey and GetKey resolve the same
                    // child name beneath DestKey.
                    SetCurrentKey(DestKey);
                    try
                    {
                        CreateKey(Buffer.ToString());
                        IntPtr DestTempKey;
                        DestTempKey = GetKey(Buffer.ToString());
                        try
                        {
                            DoCopyValues(SrcTempKey, DestTempKey);
                            DoCopyKey(SrcTempKey, DestTempKey);
                        }
                        finally
                        {
                          Borland.Vcl.Units.Windows.RegCloseKey(DestTempKey);
                        }
                    }
                    finally
                    { SetCurrentKey(DestTmpKey);
                    }
                  }
                  finally
                  {
                    Borland.Vcl.Units.Windows.RegCloseKey(SrcTempKey);
                  }
                }
              }
            }
          }
        }
        finally
        {
          SetCurrentKey(OldKey);
        }
    }
    static TRegistry()
    {
        // Makes sure the Registry unit's static setup runs before any TRegistry member is used.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);
    }
}

}
