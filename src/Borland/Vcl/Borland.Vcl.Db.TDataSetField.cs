/*
 * Represents a field whose value is a whole nested dataset, tying a child TDataSet to a field of
 * its parent dataset. The child is created lazily through the parent's CreateNestedDataSet the
 * first time NestedDataSet, GetFields or GetCanModify asks for it, except while the parent is
 * being read. AssignNestedDataSet swaps the child in and out of the parent's NestedDataSets list
 * and repoints FFields at the child's fields. Bind opens and closes the child together with the
 * field, and Assign copies rows from another such field one record at a time.
 */
#pragma warning disable 109
namespace Borland.Vcl
{
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Borland.Delphi.TUnitName("Borland.Vcl.Db")]
    public class TDataSetField : TObjectField
    {
        [CLSCompliant(false), ComVisible(false)]
        public class TDataSetFieldClass : TObjectField.TObjectFieldClass
        {
            public static TDataSetField.TDataSetFieldClass Instance = new TDataSetField.TDataSetFieldClass();
            public TDataSetFieldClass()
            {
                this.FInstanceTypeHandle = typeof(TDataSetField).TypeHandle;
                this.FClassParent = TObjectField.TObjectFieldClass.Instance;
            }

            public override object CreateInstance(System.ComponentModel.Component AOwner)
            {
                return new TDataSetField(AOwner);
            }

            static TDataSetFieldClass()
            {
                RuntimeHelpers.RunClassConstructor(typeof(TDataSetField).TypeHandle);
            }
        }

        /// <summary>
        /// Freed in Dispose.
        /// </summary>
        internal TDataSet FOwnedDataSet;
        /// <summary>
        /// Cached child dataset; null until created by GetNestedDataSet or set through
        /// AssignNestedDataSet.
        /// </summary>
        internal TDataSet FNestedDataSet;
        internal bool FIncludeObjectField;

        internal TDataSet GetNestedDataSet()
        {
            if (FNestedDataSet == null)
            {
                // While the parent dataset has csReading set, nothing is created and null is
                // returned, so callers such as GetCanModify must cope with null.
                if ((TComponentHelper.get_ComponentState(DataSet) & TComponentState.csReading) == 0)
                    FNestedDataSet = DataSet.CreateNestedDataSet(this);
            }

            return FNestedDataSet;
        }

        internal void AssignNestedDataSet(TDataSet Value)
        {
            // The old child is closed, its back reference to this field cleared, and it is taken
            // out of the parent's list, all before the new one is attached.
            if (FNestedDataSet != null)
            {
                FNestedDataSet.Close();
                FNestedDataSet.FDataSetField = null;
                if (DataSet != null)
                    DataSet.NestedDataSets.Remove(FNestedDataSet);
            }

            if (Value != null)
            {
                DataSet.NestedDataSets.Add(Value);
                // With a child attached, the field's subfields are the child's Fields; with null
                // they fall back to FOwnedFields.
                FFields = Value.Fields;
            }
            else
                FFields = FOwnedFields;
            FNestedDataSet = Value;
        }

        internal void SetIncludeObjectField(bool Value)
        {
            // The child's CheckInactive runs before the flag changes, so the flag is stored only
            // once that check returns.
            if (FNestedDataSet != null)
                FNestedDataSet.CheckInactive();
            FIncludeObjectField = Value;
        }

        protected internal override void Bind(bool Binding)
        {
            base.Bind(Binding);
            if (FNestedDataSet != null)
            {
                if (Binding)
                {
                    // Only an inactive child is opened; a child already in any other state is left
                    // as it is.
                    if (FNestedDataSet.State == TDataSetState.dsInactive)
                        FNestedDataSet.Open();
                }
                else
                    FNestedDataSet.Close();
            }

        }

        protected internal override bool GetCanModify()
        {
            int f;
            // Reading NestedDataSet may create the child. Modification needs base permission, an
            // existing child and an active child; for example, base true with a closed child gives
            // false.
            if (!base.GetCanModify() || NestedDataSet == null || !FNestedDataSet.Active)
                f = 0;
            else
                f = 1;
            return f != 0;
        }

        protected internal override string GetClassDesc()
        {
            string r = "(%s)";
            string f, l;
            object[] p = new object[1];
            // The type name is looked up by DataType (ftDataSet after construction) and wrapped in
            // parentheses, so a name N gives "(N)".
            p[0] = Borland.Vcl.Units.Db.FieldTypeNames[(int) DataType];
            f = Borland.Vcl.Units.SysUtils.Format(r, p);
            // When the field is not null the text is upper-cased, or becomes empty if
            // CompareStrings reports it equal to null.
            if (!IsNull)
            {
                if (Borland.Delphi.Units.System.CompareStrings(f, null) != 0)
                    l = f.ToUpper();
                else
                    l = "";
                f = l;
            }

            return f;
        }

        protected internal override TFields GetFields()
        {
            // Triggers lazy creation of the child so that base.GetFields runs after the child, if
            // any, exists.
            if (FNestedDataSet == null)
                GetNestedDataSet();
            return base.GetFields();
        }

        public TDataSetField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            SetDataType(TFieldType.ftDataSet);
        }

        public override void Dispose()
        {
            if (!Disposed_)
            {
                AssignNestedDataSet(null);
                // FreeAndNil takes an object by ref, so the field goes through a local and is
                // written back, ending as null.
                object f = FOwnedDataSet ;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref f);
                FOwnedDataSet = f as TDataSet;
                base.Dispose();
                Disposed_ = true;
            }

        }

        public override void Assign(System.MarshalByRefObject Source)
        {
            if (Source is TDataSetField)
            {
                int f;
                TField l;
                int p;
                // Both nested datasets must exist, otherwise nothing is copied.
                TDataSet r = ((TDataSetField) Source).NestedDataSet;
                if (r == null || NestedDataSet == null)
                    return ;
                r.First();
                while (!r.Eof)
                {
                    NestedDataSet.Append();
                    int s = 0;
                    // Visits every destination field index: with 3 fields p starts at 2, becomes
                    // 3, and f takes 0, 1 and 2. Source fields are found by the destination
                    // field's name; a null lookup leaves that field as Append set it.
                    p = NestedDataSet.Fields.Count - 1;
                    f = s;
                    if (p >= f)
                    {
                        p += 1;
                        do
                        {
                            l = r.FieldByName(NestedDataSet.Fields[f].FieldName);
                            if (l != null)
                                NestedDataSet.Fields[f].Assign(l);
                            f += 1;
                        }
                        while (!(f == p));
                    }

                    NestedDataSet.Post();
                    // Each source record yields one appended and posted destination record, and
                    // the source ends positioned at Eof.
                    r.Next();
                }

            }
            else
                base.Assign(Source);
        }

        [Browsable(false)]
        public TDataSet NestedDataSet
        {
            get
            {
                return GetNestedDataSet();
            }

        }

        [Browsable(true), DefaultValue((short) 0)]
        public bool IncludeObjectField
        {
            get
            {
                return FIncludeObjectField;
            }

            set
            {
                SetIncludeObjectField(value);
            }

        }

        static TDataSetField()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
    }
}
