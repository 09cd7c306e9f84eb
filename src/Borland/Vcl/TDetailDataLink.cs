using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
    /// <summary>This specifies a data-link that knows the dataset which describes the detail records</summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TDetailDataLink : TDataLink
    {
        [CLSCompliant(false), ComVisible(false)]
        public class TDetailDataLinkMeta : TDataLink.MetaTDataLink
        {
            public static TDetailDataLinkMeta Instance = null;
            public TDetailDataLinkMeta()
            {
                FInstanceTypeHandle = typeof(TDetailDataLink).TypeHandle;
                // The class parent is TDataLink's metaclass, which links this metaclass into the parent
                // chain.
                FClassParent = DataLinkClass;
            }
            static TDetailDataLinkMeta()
            {
                Instance = new TDetailDataLinkMeta();
                RuntimeHelpers.RunClassConstructor(typeof(TDetailDataLink).TypeHandle);
            }
            public override object CreateInstance() => new TDetailDataLink();
        }
        /// <summary>
        /// The base link has no detail dataset, so this returns null. Subclasses override it to
        /// supply one.
        /// </summary>
        protected internal virtual TDataSet GetDetailDataSet() => null;
        /// <summary>The dataset that holds the detail records</summary>
        [Browsable(false)]
        public TDataSet DetailDataSet => GetDetailDataSet();

        /// <summary>
        /// The Db unit is initialised before this link type is used.
        /// </summary>
        static TDetailDataLink() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
    }
}
