/*
 * Holds a field value as raw bytes. It copies a fixed number of bytes between record buffers and
 * turns its bytes into a string for reading. Written strings are converted to bytes, padded or cut
 * to Size, and then stored. Its variant value is the byte array, and only variant arrays are
 * accepted when writing one. Assigning Text always fails. The nested metaclass rejects a declared
 * size of zero and creates new instances.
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
    
    
    #region TBinaryField
    [TUnitName("Borland.Vcl.Db")]
    public class TBinaryField : TField
    {
        // Methods
        protected internal override void CopyData(IntPtr Source, IntPtr Dest)
        {
            int I;
            // Copies exactly DataSize bytes one at a time; when DataSize is 0, LastIndex is -1 and
            // nothing is copied.
            int LastIndex = (DataSize - 1);
            for (I = 0; I <= LastIndex; I++) {
                Marshal.WriteByte(Dest, I, Marshal.ReadByte(Source, I));
            }
        }

        protected internal override string GetAsString()
        {
            string Result;
            byte[] Buffer;
            Buffer = GetAsByteArray();
            // A null array and an empty array both produce an empty string.
            if (((Buffer != null) ? Buffer.Length : 0) == 0) {
                Result = "";
            }
            else {
                Result = Borland.Delphi.Units.System.StringOf(Buffer);
            }
            return Result;
        }

        protected internal override void GetText(ref string Text, bool DisplayText)
        {
            // Calls TField's GetAsString directly rather than the override above, so the displayed
            // and edit text come from the inherited conversion.
            Text = base.GetAsString();
        }

        [return: Variant]
        protected internal override object GetAsVariant()
        {
            object Result;
            Result = GetAsByteArray();
            return Result;
        }
        
        protected internal override void SetAsString([In] string Value)
        {
            // An empty string clears the field instead of storing a zero-length array.
            if (Borland.Delphi.Units.System.CompareStrings(Value, "") == 0) {
                Clear();
            }
            else {
                byte[] Bytes;
                Bytes = Borland.Delphi.Units.System.BytesOf(Value);
                // Fits the bytes to Size. With Size 16, a 20-byte value keeps its first 16 bytes,
                // and a 10-byte value is copied into a 16-byte array whose last 6 bytes stay zero.
                // A negative Size yields an empty array.
                if (((Bytes != null) ? Bytes.Length : 0) != Size) {
                    int NewSize = Size;
                    byte[] Resized = new byte [(NewSize < 0) ? 0 : NewSize];
                    if ((NewSize > 0) 
                                && (Bytes != null)) {
                        int CopyCount = Bytes.Length;
                        if (CopyCount > NewSize) {
                            CopyCount = NewSize;
                        }
                        Array.Copy(Bytes, Resized, CopyCount);
                    }
                    Bytes = Resized;
                }
                SetAsByteArray(Bytes);
            }
        }
        
        protected internal override void SetText([In] string Value)
        {
            // Every assignment to Text raises the error built by AccessError.
            throw AccessError("Text");
        }

        protected internal override void SetVarValue([In] [Variant] object Value)
        {
            // Non-array variants raise a database error whose message names the field through
            // DisplayName.
            if (Borland.Vcl.Units.Variants.VarIsArray(Value)) {
                SetAsByteArray(Value as byte[]);
            }
            else {
                Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidVarByteArray"), new object[] {DisplayName}, null);
            }
        }
        
        public TBinaryField(Component AOwner) : 
                base(AOwner)
        {
        }
        
        /// <summary>
        /// Redeclares Size only to make it browsable with a default of 16; both accessors pass
        /// straight to the inherited property.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(16)]
        public new int Size
        {
            get { return base.Size; }
            set { base.Size = value; }
        }
        
        static TBinaryField()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Db).TypeHandle);
        }
        
        #region MetaTBinaryField
        [CLSCompliant(false), ComVisible(false)]
        public class MetaTBinaryField : TField.TFieldClass
        {
            // Fields
            public static new MetaTBinaryField Instance;
            
            // Methods
            public MetaTBinaryField()
            {
                FInstanceTypeHandle = typeof(TBinaryField).TypeHandle;
                FClassParent = TField.TFieldClass.ClassRef;
            }
            
            static MetaTBinaryField()
            {
                Instance = new MetaTBinaryField();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBinaryField).TypeHandle);
            }
            
            protected internal override void CheckTypeSize(int Value)
            {
                // Only a size of exactly zero is rejected here.
                if (Value == 0) {
                    Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
                }
            }
            
            public override object CreateInstance(Component AOwner)
            {
                return new TBinaryField(AOwner);
            }
        }
        #endregion
    }
    #endregion
}
