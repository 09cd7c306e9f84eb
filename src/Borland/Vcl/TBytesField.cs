/*
 * Stores a fixed-length byte value on top of TBinaryField. Its data size equals Size, so every
 * value takes exactly Size bytes of record storage. Each new instance starts with type ftBytes and
 * Size 16. The nested metaclass creates instances and names TBinaryField's metaclass as its
 * parent.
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
    
    
    #region TBytesField
    [TUnitName("Borland.Vcl.Db")]
    public class TBytesField : TBinaryField
    {
        // Methods
        protected internal override int GetDataSize()
        {
            // No length prefix is stored; TVarBytesField overrides this to reserve two extra
            // bytes.
            return Size;
        }
        
        public TBytesField(Component AOwner) : 
                base(AOwner)
        {
            SetDataType(TFieldType.ftBytes);
            Size = 16;
        }
        
        static TBytesField()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Db).TypeHandle);
        }
        
        #region MetaTBytesField
        [CLSCompliant(false), ComVisible(false)]
        public class MetaTBytesField : TBinaryField.MetaTBinaryField
        {
            // Fields
            public static new MetaTBytesField Instance;
            
            // Methods
            public MetaTBytesField()
            {
                FInstanceTypeHandle = typeof(TBytesField).TypeHandle;
                // Chains to TBinaryField's metaclass, so the inherited zero-size check in
                // CheckTypeSize also applies to this class.
                FClassParent = TBinaryField.MetaTBinaryField.Instance;
            }
            
            static MetaTBytesField()
            {
                Instance = new MetaTBytesField();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBytesField).TypeHandle);
            }
            
            public override object CreateInstance(Component AOwner)
            {
                return new TBytesField(AOwner);
            }
        }
        #endregion
    }
    #endregion
}
