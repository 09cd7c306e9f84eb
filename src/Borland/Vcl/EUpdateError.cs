/*
 * Represents a failed database update as an exception. Besides the message passed to its base, it
 * carries a context string, an error code, the previous error code and the exception that caused
 * it. The constructor stores these values and read-only properties expose them. Dispose releases
 * the wrapped exception once per instance. A nested metaclass holds a singleton Instance and
 * builds new instances through Create with the same five arguments.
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
    
    
    #region EUpdateError
    [TUnitName("Borland.Vcl.Db")]
    public class EUpdateError : EDatabaseError, IDisposable
    {
        // Fields
        internal int FErrorCode;
        internal int FPreviousError;
        internal string FContext;
        internal Exception FOriginalException;
        /// <summary>
        /// Guards Dispose so the wrapped exception goes through FreeAndNil at most once, however
        /// many times Dispose is called.
        /// </summary>
        protected internal bool Disposed_;
        
        // Methods
        public EUpdateError(string NativeError, string Context, int ErrCode, int PrevError, Exception E) : 
                base(NativeError)
        {
            FContext = Context;
            FErrorCode = ErrCode;
            FPreviousError = PrevError;
            FOriginalException = E;
        }
        
        public virtual void Dispose()
        {
            if (!Disposed_) {
                {
                    // FreeAndNil takes an object by ref, so the exception goes through an
                    // object-typed local, and the field is then reloaded from whatever the call
                    // left in that local.
                    object Original = FOriginalException;
                    SysUtils.FreeAndNil(ref Original);
                    FOriginalException = Original as Exception;
                }
                Disposed_ = true;
            }
        }

        [Browsable(false)]
        public string Context
        {
            get { return FContext; }
        }
        
        [Browsable(false)]
        public int ErrorCode
        {
            get { return FErrorCode; }
        }
        
        [Browsable(false)]
        public int PreviousError
        {
            get { return FPreviousError; }
        }
        
        [Browsable(false)]
        public Exception OriginalException
        {
            get { return FOriginalException; }
        }
        
        static EUpdateError()
        {
            // Forces the Units.Db type initializer to run before EUpdateError is first used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Db).TypeHandle);
        }
        
        #region MetaEUpdateError
        [CLSCompliant(false), ComVisible(false)]
        public class MetaEUpdateError : EDatabaseError.Meta
        {
            // Fields
            public static new MetaEUpdateError Instance;
            
            // Methods
            public MetaEUpdateError()
            {
                FInstanceTypeHandle = typeof(EUpdateError).TypeHandle;
                // Links this metaclass to EDatabaseError's metaclass as its class parent.
                FClassParent = EDatabaseError.Meta.Instance;
            }
            
            static MetaEUpdateError()
            {
                // Instance is assigned before EUpdateError's static constructor is triggered.
                Instance = new MetaEUpdateError();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EUpdateError).TypeHandle);
            }
            
            public virtual object Create(string NativeError, string Context, int ErrCode, int PrevError, Exception E)
            {
                return new EUpdateError(NativeError, Context, ErrCode, PrevError, E);
            }
        }
        #endregion
    }
    #endregion
}
