/*
 * Builds a byte buffer of fixed capacity that appends strings or byte arrays one after another. It
 * tracks the write position in FOffset and the count written in FUsed, and CheckSpace raises
 * ERangeError when an append would pass the array's end. SetString and SetBytes replace the array
 * with one exactly as long as the new value, reset both counters and append the value, leaving the
 * buffer full. GetBytes hands out the internal array itself. The remaining class and instance
 * methods forward to TObjectHelper, and a nested metaclass builds instances through the three
 * constructors. The namespace below also declares TTimeStamp, a pair of integers named Time and
 * Date.
 */
namespace DBByteBuffer
{
    using System;
    using System.ComponentModel.Design;
    using System.Runtime.InteropServices;
    using System.Security;
    using Borland.Delphi;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using DBByteBuffer;
    
    
    #region TDBByteBuffer
    [TUnitName("DBByteBuffer")]
    public class TDBByteBuffer : IDisposable
    {
        // Fields
        private byte[] FBuffer;
        /// <summary>
        /// FOffset and FUsed grow by the same amount in each Append and are reset together, so they
        /// always hold the same value.
        /// </summary>
        private int FOffset;
        private int FUsed;
        protected internal bool Disposed_;
        
        // Methods
        private void CheckSpace(int SpaceNeeded)
        {
            byte[] Buffer = FBuffer;
            // The check measures against FUsed, the bytes already appended, so each check
            // compares the used count plus the new length with the buffer size.
            if ((int)((Buffer != null) ? Buffer.Length : 0) < (FUsed + SpaceNeeded)) {
                // Example: with a 10-byte buffer, 8 bytes used and a 3-byte value, 11 exceeds 10
                // and the append is refused.
                throw new ERangeError("CheckSpace");
            }
        }
        
        public TDBByteBuffer()
        {
        }
        
        public TDBByteBuffer(byte[] Buffer)
        {
            // Keeps a reference to the caller's array, and with both counters at 0 the first
            // append writes over it from index 0.
            FBuffer = Buffer;
        }
        
        public TDBByteBuffer(int Capacity)
        {
            // A negative capacity gives an empty buffer; otherwise a zero-filled array of Capacity
            // bytes.
            byte[] NewBuffer = new byte [(Capacity < 0) ? 0 : Capacity];
            if ((Capacity > 0) 
                        && (FBuffer != null)) {
                int CopyCount = FBuffer.Length;
                if (CopyCount > Capacity) {
                    CopyCount = Capacity;
                }
                Array.Copy(FBuffer, NewBuffer, CopyCount);
            }
            FBuffer = NewBuffer;
        }
        
        public virtual void Dispose()
        {
            if (!Disposed_) {
                // Drops the array reference and marks the buffer disposed; later calls find no
                // array.
                FBuffer = null;
                Disposed_ = true;
            }
        }
        
        public byte[] GetBytes()
        {
            // Returns the internal array, not a copy, and its length is the capacity rather than
            // the count of bytes written.
            return FBuffer;
        }
        
        public void SetString(string Value)
        {
            // The new array is as long as the string's character count, which is also the byte
            // count Append copies; a null string counts as length 0.
            int NewLength = ((Value != null) ? Value.Length : (int)0);
            byte[] NewBuffer = new byte [NewLength];
            if ((NewLength > 0) 
                        && (FBuffer != null)) {
                int CopyCount = FBuffer.Length;
                if (CopyCount > NewLength) {
                    CopyCount = NewLength;
                }
                Array.Copy(FBuffer, NewBuffer, CopyCount);
            }
            FBuffer = NewBuffer;
            FOffset = 0;
            FUsed = 0;
            // With the offset reset, Append writes from index 0 and fills the whole resized buffer.
            Append(Value);
        }
        
        public void SetBytes(byte[] Value)
        {
            int NewLength = ((Value != null) ? Value.Length : (int)0);
            byte[] NewBuffer = new byte [NewLength];
            if ((NewLength > 0) 
                        && (FBuffer != null)) {
                int CopyCount = FBuffer.Length;
                if (CopyCount > NewLength) {
                    CopyCount = NewLength;
                }
                Array.Copy(FBuffer, NewBuffer, CopyCount);
            }
            FBuffer = NewBuffer;
            FOffset = 0;
            FUsed = 0;
            // Mirrors SetString: the array is resized to the value's length, the counters are
            // reset, and the whole value is appended.
            Append(Value);
        }
        
        public void Append(string Value)
        {
            CheckSpace(((Value != null) ? Value.Length : (int)0));
            // Copies as many bytes as the string has characters from BytesOf(Value), starting at
            // the current offset.
            Array.Copy(Borland.Delphi.Units.System.BytesOf(Value), 0, FBuffer, FOffset, ((Value != null) ? Value.Length : (int)0));
            FOffset += ((Value != null) ? Value.Length : (int)0);
            FUsed += ((Value != null) ? Value.Length : (int)0);
        }
        
        /// <summary>
        /// Writes after earlier appends; a value longer than the remaining space raises
        /// ERangeError before any byte is copied.
        /// </summary>
        public void Append(byte[] Value)
        {
            CheckSpace(((Value != null) ? Value.Length : (int)0));
            Array.Copy(Value, 0, FBuffer, FOffset, ((Value != null) ? Value.Length : (int)0));
            FOffset += ((Value != null) ? Value.Length : (int)0);
            FUsed += ((Value != null) ? Value.Length : (int)0);
        }
        
        public void Free()
        {
            // Passes the instance to TObjectHelper.Free.
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(Borland.Delphi.TClass))]
        public Borland.Delphi.ClassReference ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        
        /// <summary>
        /// Class-level methods take the metaclass as Self and forward to TObjectHelper; the
        /// instance methods further down forward this object instead.
        /// </summary>
        [TMethodAttribute(4u)]
        public static string ClassName(MetaTDBByteBuffer Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        
        [TMethodAttribute(4u)]
        public static bool ClassNameIs(MetaTDBByteBuffer Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(Borland.Delphi.TClass))]
        public static Borland.Delphi.ClassReference ClassParent(MetaTDBByteBuffer Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        
        [TMethodAttribute(4u)]
        public static Type ClassInfo(MetaTDBByteBuffer Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        
        [TMethodAttribute(4u)]
        public static bool InheritsFrom(MetaTDBByteBuffer Self, Borland.Delphi.ClassReference AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        [TMethodAttribute(4u)]
        public static System.Reflection.MemberInfo MethodAddress(MetaTDBByteBuffer Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        [TMethodAttribute(4u)]
        public static string MethodName(MetaTDBByteBuffer Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        
        static TDBByteBuffer()
        {
            // Forces the Units.DBByteBuffer type initializer to run before TDBByteBuffer is first
            // used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.DBByteBuffer).TypeHandle);
        }

        #region MetaTDBByteBuffer
        [CLSCompliant(false), ComVisible(false)]
        public class MetaTDBByteBuffer : Borland.Delphi.ClassReference
        {
            // Fields
            public static MetaTDBByteBuffer Instance;
            
            // Methods
            public MetaTDBByteBuffer()
            {
                FInstanceTypeHandle = typeof(TDBByteBuffer).TypeHandle;
            }
            
            static MetaTDBByteBuffer()
            {
                // Instance is created before TDBByteBuffer's static constructor is triggered.
                Instance = new MetaTDBByteBuffer();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDBByteBuffer).TypeHandle);
            }
            
            public virtual object Create()
            {
                return new TDBByteBuffer();
            }
            
            public virtual object Create(byte[] Buffer)
            {
                return new TDBByteBuffer(Buffer);
            }
            
            public virtual object Create(int Capacity)
            {
                return new TDBByteBuffer(Capacity);
            }
        }
        #endregion
    }
    #endregion
}

namespace Borland.Vcl
{
    using System;
    using System.ComponentModel.Design;
    using System.Runtime.InteropServices;
    using System.Security;
    using Borland.Delphi;
    
    
    #region TTimeStamp
    /// <summary>
    /// Auto layout lets the runtime choose field order, so the struct has no fixed memory layout
    /// for interop.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public struct TTimeStamp
    {
        // Fields
        public int Time;
        public int Date;
        
        // Methods
		static TTimeStamp()
        {
            // Forces the Units.SysUtils type initializer to run before TTimeStamp is first used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.SysUtils).TypeHandle);
        }
    }
    #endregion
}
