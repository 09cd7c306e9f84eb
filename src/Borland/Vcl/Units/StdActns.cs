/*
 * Builds the two-entry bke table, runs the class constructors of the units this one depends on,
 * and then calls Initialize, which is empty here.
 */
namespace Borland.Vcl.Units
{
    using Borland.Delphi;
    using Borland.Vcl;
    
    
    /// <summary>
    /// Represents the Borland.Vcl.Units.StdActns class.
    /// </summary>
    public sealed class StdActns
    {
        
        /// <summary>
        /// Two entries, 1 then 0, set once by the static constructor.
        /// </summary>
        internal static readonly ushort[] bke;
        
        /// <summary>
        /// Order is the bke table, then the listed units' class constructors, and finally
        /// Initialize.
        /// </summary>
        static StdActns()
        {
            // While this constructor is already running on the current thread, the runtime returns
            // from this call without entering it again.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdActns).TypeHandle);
            Borland.Vcl.Units.StdActns.bke = new ushort[] {
                    1,
                    0};
            // Running these first ensures the static state of Dialogs, Forms and the other listed
            // units exists before this unit finishes starting up.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ShlObj).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ActnList).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StdCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Dialogs).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ImgList).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ShellAPI).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StrUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
            Initialize();
        }
        
        /// <summary>
        /// Empty; it gives the static constructor a final step to call.
        /// </summary>
        public static void Initialize()
        {
        }
        
        /// <summary>
        /// Nested holder with a single private static field typed THintAction.
        /// </summary>
        private static class StdActnsTypeRefs
        {
            
            private static THintAction THintAction;
        }
    }
}
