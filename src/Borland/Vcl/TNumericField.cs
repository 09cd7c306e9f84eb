/*
 * Gives numeric fields their shared display settings: format strings for showing and for editing
 * the value, right-justified alignment, and a helper that reports a value outside a range. Both
 * format setters compare the new string with the stored one and call PropertyChanged only when
 * they differ, so assigning an equal format signals no change. The nested metaclass builds new
 * instances with an owner.
 */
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
    /// <summary>Numeric field information, see also TField</summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TNumericField : TField
    {
        /// <summary>Format string for displaying numbers.</summary>
        internal string FDisplayFormat = null;

        /// <summary>Format string for displaying numbers in edit control</summary>
        internal string FEditFormat = null;

        /// <summary>
        /// Loads the SFieldRangeError resource string and hands it to DatabaseErrorFmt with the
        /// value, the field's DisplayName, the minimum and the maximum as format arguments, in that
        /// order.
        /// </summary>
        protected internal void RangeError([Extended] double Value, [Extended] double Min, [Extended] double Max) => Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldRangeError"), new object[]
        {
            Value,
            DisplayName,
            Min,
            Max
        }, null);

        protected internal void SetDisplayFormat([In] string Value)
        {
            // A zero result means the formats are equal, so nothing is stored and no change is
            // signalled.
            if (Borland.Delphi.Units.System.CompareStrings(FDisplayFormat, Value) != 0)
            {
                FDisplayFormat = Value;
                PropertyChanged(false);
            }
        }

        protected internal void SetEditFormat([In] string Value)
        {
            if (Borland.Delphi.Units.System.CompareStrings(FEditFormat, Value) != 0)
            {
                FEditFormat = Value;
                PropertyChanged(false);
            }
        }

        /// <summary>
        /// Each numeric field starts right-justified; this assignment goes through the inherited
        /// Alignment property.
        /// </summary>
        public TNumericField(Component AOwner) : base(AOwner) => Alignment = TAlignment.taRightJustify;

        /// <summary>Alignment justification for the field</summary>
        /// <remarks>Defaults to right, please see TAlignment.</remarks>
        [Browsable(true)]
        [DefaultValue((short)1)]
        public new TAlignment Alignment
        {
            // Redeclared only to carry its own attributes; reading and writing go straight to the
            // inherited property.
            get => base.Alignment;
            set => base.Alignment = value;
        }

        /// <summary>Format string for DisplayText and GetAsString.</summary>
        [Browsable(true)]
        public string DisplayFormat
        {
            get => FDisplayFormat;
            [param: In]
            set => SetDisplayFormat(value);
        }

        /// <summary>Format to use while editing the field.</summary>
        [Browsable(true)]
        public string EditFormat
        {
            get => FEditFormat;
            [param: In]
            set => SetEditFormat(value);
        }

        static TNumericField() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);

        [CLSCompliant(false), ComVisible(false)]
        public class TNumericFieldMeta : TField.TFieldClass
        {
            public static TNumericFieldMeta Instance = null;

            public TNumericFieldMeta()
            {
                FInstanceTypeHandle = typeof(TNumericField).TypeHandle;
                // Links this metaclass into the parent chain under TField's class reference.
                FClassParent = TField.TFieldClass.ClassRef;
            }

            static TNumericFieldMeta()
            {
                Instance = new TNumericFieldMeta();
                RuntimeHelpers.RunClassConstructor(typeof(TNumericField).TypeHandle);
            }

            /// <summary>
            /// Creates an instance of this exact class, passing the owner on to its constructor.
            /// </summary>
            public override object CreateInstance(Component AOwner) => new TNumericField(AOwner);
        }
    }
}
