/*
 * Defines ERangeError as an ArithmeticException with the usual parameterless, message and
 * inner-exception constructors, plus a nested factory whose Create overloads mirror them.
 */
namespace Borland.Delphi
{
    using System;
       
    
    [Borland.Delphi.TUnitName("Borland.Delphi.System")]
    public class ERangeError : ArithmeticException
    {
        public ERangeError() { }
        public ERangeError(String message) : base(message) { }
        public ERangeError(String message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// The factory stores ERangeError's type handle in FInstanceTypeHandle and keeps one shared
        /// Instance, built by its static constructor, so callers can create the exception through
        /// the factory instead of calling new.
        /// </summary>
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class RangeErrorFactory : ClassReference
        {public virtual Object Create(){return new ERangeError();}public virtual Object Create(String message){return new ERangeError(message);}public virtual Object Create(String message, Exception innerException){return new ERangeError(message, innerException);}public static ERangeError.RangeErrorFactory Instance ;public RangeErrorFactory() {this.FInstanceTypeHandle = typeof(ERangeError).TypeHandle;}static  RangeErrorFactory(){Instance=new RangeErrorFactory();}
        }
    }
}
