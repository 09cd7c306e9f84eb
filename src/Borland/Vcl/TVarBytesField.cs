/*
 * Stores a variable-length byte value. Record storage is Size plus two bytes, and FActualSize
 * tracks how many bytes the last value held. Writing an array whose length equals DataSize stores
 * it directly: as a managed value when the dataset is managed, otherwise through a temporary
 * unmanaged copy. Arrays of other lengths go to the inherited SetAsByteArray. Reading returns the
 * managed data as is, or copies the record bytes into a new array cut to the tracked length.
 */
namespace Borland.Vcl
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Runtime.InteropServices;
    using System.Security;
    using Borland.Delphi;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    
    
    #region TVarBytesField
    [TUnitName("Borland.Vcl.Db")]
    public class TVarBytesField : TBytesField
    {
        // Fields
        internal int FActualSize;
        
        // Methods
        protected internal override int GetDataSize()
        {
            // Example: with Size 16, DataSize is 18.
            return (Size + 2);
        }
        
        protected internal override void SetAsByteArray([In] byte[] Value)
        {
            FActualSize = ((Value == null) ? 0 : Value.Length);
            // Only an array exactly DataSize long takes this path; with Size 16 that is 18 bytes.
            if (FActualSize == DataSize) {
                // The choice here depends on the dataset's IsManaged, whereas GetAsByteArray tests
                // the field's own IsManaged.
                if (DataSet.IsManaged) {
                    SetData(Value, true);
                }
                else {
                    IntPtr TempBuf;
                    // The unmanaged buffer holds exactly DataSize bytes and is freed in the
                    // finally block even if SetData throws.
                    TempBuf = Marshal.AllocHGlobal(DataSize);
                    try {
                        Marshal.Copy(Value, 0, TempBuf, DataSize);
                        SetData(TempBuf, true);
                    }
                    finally {
                        Marshal.FreeHGlobal(TempBuf);
                    }
                }
            }
            else {
                base.SetAsByteArray(Value);
            }
        }

        protected internal override byte[] GetAsByteArray()
        {
            byte[] Result;
            Result = default(byte[]);
            if (IsManaged) {
                object Data;
                GetData(out Data, true);
                Result = Data as byte[];
            }
            else {
                IntPtr TempBuf;
                TempBuf = Marshal.AllocHGlobal(DataSize);
                try {
                    // A false from GetData yields an empty array, not null.
                    if (!GetData(TempBuf, false)) {
                        Result = new byte [0];
                    }
                    else {
                        if (FActualSize == -1) {
                            FActualSize = DataSize;
                        }
                        // The length is FActualSize capped at DataSize. With FActualSize 5 and
                        // DataSize 18, 5 bytes are copied, and any negative size still present
                        // gives an empty array.
                        Result = new byte [(FActualSize < 0) ? 0 : Math.Min(FActualSize, DataSize)];
                        Marshal.Copy(TempBuf, Result, 0, Result.Length);
                    }
                }
                finally {
                    Marshal.FreeHGlobal(TempBuf);
                }
            }
            return Result;
        }
        
        public TVarBytesField(Component AOwner) : 
                base(AOwner)
        {
            SetDataType(TFieldType.ftVarBytes);
            Size = 16;
            // Starts at -1 so the first read before any write returns the full DataSize bytes.
            FActualSize = -1;
        }
        
        static TVarBytesField()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Db).TypeHandle);
        }
        
        #region MetaTVarBytesField
        [CLSCompliant(false), ComVisible(false)]
        public class MetaTVarBytesField : TBytesField.MetaTBytesField
        {
            // Fields
            public static new MetaTVarBytesField Instance;
            
            // Methods
            public MetaTVarBytesField()
            {
                FInstanceTypeHandle = typeof(TVarBytesField).TypeHandle;
                FClassParent = TBytesField.MetaTBytesField.Instance;
            }
            
            static MetaTVarBytesField()
            {
                Instance = new MetaTVarBytesField();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVarBytesField).TypeHandle);
            }
            
            public override object CreateInstance(Component AOwner)
            {
                return new TVarBytesField(AOwner);
            }
        }
        #endregion
    }
    #endregion
}
