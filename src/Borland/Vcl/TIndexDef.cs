/*
 * Describes one index in a TIndexDefs collection: its name, field list or expression, descending
 * and case-insensitive field lists, source, options and grouping level. Fields and Expression
 * share one stored string, FFieldExpression. The ixExpression option decides which of the two
 * properties reports that string, while the other reads as empty. Most setters store a value only
 * when it differs and then call Changed(false). Assign copies every property from another
 * TIndexDef between BeginUpdate and EndUpdate on the owning collection.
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
    
    
    #region TIndexDef
    [TUnitName("Borland.Vcl.Db")]
    public partial class TIndexDef : TNamedItem
    {
        // Fields
        internal string FSource;
        /// <summary>
        /// Holds either a field list or an expression text; which one depends on ixExpression in
        /// FOptions.
        /// </summary>
        internal string FFieldExpression;
        internal string FDescFields;
        internal string FCaseInsFields;
        internal TIndexOptions FOptions;
        internal int FGroupingLevel;
        
        // Methods
        internal string GetExpression()
        {
            // Example: with ixExpression set and "A+B" stored, Expression returns "A+B" and Fields
            // returns "".
            if ((Options & TIndexOptions.ixExpression) != 0) {
                return FFieldExpression;
            }
            else {
                return "";
            }
        }
        
        internal string GetFields()
        {
            if ((Options & TIndexOptions.ixExpression) != 0) {
                return "";
            }
            else {
                return FFieldExpression;
            }
        }
        
        internal void SetCaseInsFields([In] string Value)
        {
            // CompareStrings returns 0 for equal strings, so assigning the current value sends no
            // Changed notification.
            if (Borland.Delphi.Units.System.CompareStrings(Value, FCaseInsFields) != 0) {
                FCaseInsFields = Value;
                Changed(false);
            }
        }
        
        internal void SetDescFields([In] string Value)
        {
            if (Borland.Delphi.Units.System.CompareStrings(Value, FDescFields) != 0) {
                FDescFields = Value;
                Changed(false);
            }
        }
        
        /// <summary>
        /// A non-empty expression turns ixExpression on; the text itself is kept in the same slot
        /// as the field list.
        /// </summary>
        internal void SetExpression([In] string Value)
        {
            // An empty value leaves Options untouched, so an ixExpression flag set earlier stays
            // on while the shared text is still overwritten.
            if (Borland.Delphi.Units.System.CompareStrings(Value, "") != 0) {
                Options = Options | TIndexOptions.ixExpression;
            }
            SetFields(Value);
        }
        
        internal void SetFields([In] string Value)
        {
            // Unlike the other setters there is no equality check, so each call stores the value
            // and calls Changed.
            FFieldExpression = Value;
            Changed(false);
        }
        
        internal void SetOptions(TIndexOptions Value)
        {
            if (Value != FOptions) {
                FOptions = Value;
                Changed(false);
            }
        }
        
        internal void SetSource([In] string Value)
        {
            if (Borland.Delphi.Units.System.CompareStrings(Value, FSource) != 0) {
                FSource = Value;
                Changed(false);
            }
        }
        
        protected internal override string GetDisplayName()
        {
            string DisplayName;
            DisplayName = base.GetDisplayName();
            // An unnamed index with ixPrimary is shown as "<Primary>"; a named primary index keeps
            // its name.
            if ((Borland.Delphi.Units.System.CompareStrings(DisplayName, "") == 0) 
                        && ((FOptions & TIndexOptions.ixPrimary) != 0)) {
                DisplayName = "<Primary>";
            }
            return DisplayName;
        }
        
        public TIndexDef(TIndexDefs Owner, [In] string Name, [In] string Fields, TIndexOptions Options) : 
                base(Owner)
        {
            // Assigns fields directly instead of through the setters, so construction raises no
            // Changed notification.
            FName = Name;
            FFieldExpression = Fields;
            FOptions = Options;
        }
        
        public override void Assign(System.MarshalByRefObject ASource)
        {
            if (ASource is TIndexDef) {
                if (Collection != null) {
                    // Brackets the run of property copies so their Changed calls fall within one
                    // update; the finally block makes EndUpdate run even if a setter throws.
                    Collection.BeginUpdate();
                }
                try {
                    {
                        TIndexDef SourceDef = ASource as TIndexDef;
                        // Options is copied first so the ixExpression flag comes from the source
                        // before any text property is written.
                        Options = SourceDef.Options;
                        Name = SourceDef.Name;
                        Source = SourceDef.Source;
                        Expression = SourceDef.Expression;
                        Fields = SourceDef.Fields;
                        GroupingLevel = SourceDef.GroupingLevel;
                        DescFields = SourceDef.DescFields;
                        CaseInsFields = SourceDef.CaseInsFields;
                    }
                }
                finally {
                    if (Collection != null) {
                        Collection.EndUpdate();
                    }
                }
            }
            else {
                base.Assign(ASource);
            }
        }
        
        [Browsable(false)]
        public string FieldExpression
        {
            // Returns the shared slot as stored, whatever ixExpression says.
            get { return FFieldExpression; }
        }
        
        [Browsable(true)]
        public string CaseInsFields
        {
            get { return FCaseInsFields; }
            set { SetCaseInsFields(value); }
        }
        
        [Browsable(true)]
        public string DescFields
        {
            get { return FDescFields; }
            set { SetDescFields(value); }
        }
        
        [Browsable(true)]
        public string Expression
        {
            get { return GetExpression(); }
            set { SetExpression(value); }
        }
        
        [Browsable(true)]
        public string Fields
        {
            get { return GetFields(); }
            set { SetFields(value); }
        }
        
        [Browsable(true)]
        [DefaultValue((short)0)]
        public TIndexOptions Options
        {
            get { return FOptions; }
            set { SetOptions(value); }
        }
        
        [Browsable(true)]
        public string Source
        {
            get { return FSource; }
            set { SetSource(value); }
        }
        
        [DefaultValue(0)]
        [Browsable(true)]
        public int GroupingLevel
        {
            get { return FGroupingLevel; }
            // A plain assignment with no Changed call, unlike the other settable properties.
            set { FGroupingLevel = value; }
        }
        
        static TIndexDef()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Db).TypeHandle);
        }
        
        public TIndexDef(TCollection Collection) : 
                base(Collection)
        {
        }
        
        #region MetaTIndexDef
        [CLSCompliant(false), ComVisible(false)]
        public class MetaTIndexDef : TNamedItem.NamedItemMetaclass
        {
            // Fields
            public static new MetaTIndexDef Instance;
            
            // Methods
            public MetaTIndexDef()
            {
                FInstanceTypeHandle = typeof(TIndexDef).TypeHandle;
                // Links to the named-item metaclass prototype as the class parent.
                FClassParent = TNamedItem.NamedItemMetaclass.Prototype;
            }
            
            static MetaTIndexDef()
            {
                Instance = new MetaTIndexDef();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIndexDef).TypeHandle);
            }
            
            public virtual object Create(TIndexDefs Owner, [In] string Name, [In] string Fields, TIndexOptions Options)
            {
                // Builds a fully specified definition through the four-argument constructor, while
                // the overload below builds an empty item for a collection.
                return new TIndexDef(Owner, Name, Fields, Options);
            }
            
            public override object Create(TCollection Collection)
            {
                return new TIndexDef(Collection);
            }
        }
        #endregion
    }
    #endregion
}
