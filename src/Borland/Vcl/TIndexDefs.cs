/*
 * Keeps a typed collection of TIndexDef items owned by a dataset. Find and FindIndexForFields
 * raise a database error when nothing matches, while GetIndexForFields returns null instead.
 * Before searching, GetIndexForFields refreshes the list from the dataset through Update. Add
 * refuses a name already in the collection, then creates an item and sets its name, fields and
 * options through their property setters.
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
    
    
    #region TIndexDefs
    [TUnitName("Borland.Vcl.Db")]
    public class TIndexDefs : TDefCollection
    {
        // Methods
        internal TIndexDef GetIndexDef(int Index)
        {
            return (base[Index] as TIndexDef);
        }
        
        internal void SetIndexDef(int Index, TIndexDef Value)
        {
            base[Index] = Value;
        }
        
        public TIndexDefs(TDataSet ADataSet) : 
                base(ADataSet, ADataSet, TIndexDef.MetaTIndexDef.Instance)
        {
            // The dataset is passed to the base constructor and also stored in FDataSet.
            FDataSet = ADataSet;
        }
        
        public TIndexDef AddIndexDef()
        {
            return (this.Add() as TIndexDef);
        }

        public TIndexDef Find([In] string Name)
        {
            TIndexDef Result;
            Result = (base.Find(Name) as TIndexDef);
            if (Result == null) {
                // Raises SIndexNotFound with the requested name and the dataset as the error
                // component, so a null Result is never returned normally.
                Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SIndexNotFound"), new object[] {Name}, DataSet);
            }
            return Result;
        }
        
        public void Update()
        {
            if (DataSet != null) {
                // Does nothing without a dataset; otherwise UpdateDefs is given the dataset's
                // UpdateIndexDefs as the refresh routine.
                UpdateDefs(new TDefUpdateMethod(DataSet.UpdateIndexDefs));
            }
        }
        
        public TIndexDef FindIndexForFields([In] string Fields)
        {
            TIndexDef Result;
            Result = GetIndexForFields(Fields, false);
            if (Result == null) {
                Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SNoIndexForFields"), new object[] {Fields}, DataSet);
            }
            return Result;
        }
        
        public TIndexDef GetIndexForFields([In] string Fields, bool CaseInsensitive)
        {
            TIndexDef Result;
            int I;
            int StrLen;
            // The refresh runs on every lookup, before the search.
            Update();
            StrLen = ((Fields != null) ? Fields.Length : (int)0);
            bool Exact;
            // Makes two passes over the list: first an exact match on the whole field list, then a
            // match on a leading part of it.
            Exact = true;
            while (true) {
                for (I = 0; I <= (Count - 1); I++) {
                    Result = this[I];
                    // Descending and expression indexes are never matched; with CaseInsensitive
                    // true, only indexes carrying ixCaseInsensitive qualify.
                    if (((Result.Options & (TIndexOptions.ixDescending | TIndexOptions.ixExpression)) == 0) 
                                && (!CaseInsensitive || ((Result.Options & TIndexOptions.ixCaseInsensitive) != 0))) {
                        if (Exact) {
                            string MidBuf;
                            MidBuf = Result.Fields;
                            if (SysUtils.CompareText(Fields, MidBuf) == 0) {
                                return Result;
                            }
                        }
                        else {
                            string MidBuf;
                            // CopyString is 1-based and takes the first StrLen characters of the
                            // index's field list.
                            MidBuf = Borland.Delphi.Units.System.CopyString(Result.Fields, 1, StrLen);
                            if (SysUtils.CompareText(Fields, MidBuf) == 0) {
                                // The prefix must end at a field boundary. For Fields "Name", the
                                // index "Name;City" matches because the character after the prefix
                                // is ';', while "NameX" is rejected. An index list exactly as long
                                // as the request also qualifies.
                                if ((((Result.Fields != null) ? Result.Fields.Length : (int)0) == StrLen) 
                                            || (Result.Fields[StrLen + 1 - 1] == ';')) {
                                    return Result;
                                }
                            }
                        }
                    }
                }
                // Stops after the prefix pass and falls through to return null.
                if (!Exact) {
                    break;
                }
                Exact = false;
            }
            return null;
        }
        
        public void Add([In] string Name, [In] string Fields, TIndexOptions Options)
        {
            TIndexDef Def;
            // The duplicate-name check happens before anything is added, so a rejected name leaves
            // the collection unchanged.
            if (IndexOf(Name) >= 0) {
                Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SDuplicateIndexName"), new object[] {Name}, DataSet);
            }
            // Name, Fields and Options are set through the property setters, each of which may
            // call Changed.
            Def = AddIndexDef();
            Def.Name = Name;
            Def.Fields = Fields;
            Def.Options = Options;
        }
        
        [System.Runtime.CompilerServices.IndexerName("Items")]
        [Browsable(false)]
        public TIndexDef this[int Index]
        {
            get { return GetIndexDef(Index); }
            set { SetIndexDef(Index, value); }
        }
        
        static TIndexDefs()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Db).TypeHandle);
        }
        
        #region MetaTIndexDefs
        [CLSCompliant(false), ComVisible(false)]
        public class MetaTIndexDefs : TDefCollection.DefCollectionMetaclass
        {
            // Fields
            public static new MetaTIndexDefs Instance;
            
            // Methods
            public MetaTIndexDefs()
            {
                FInstanceTypeHandle = typeof(TIndexDefs).TypeHandle;
                FClassParent = TDefCollection.DefCollectionMetaclass.Prototype2;
            }
            
            static MetaTIndexDefs()
            {
                Instance = new MetaTIndexDefs();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIndexDefs).TypeHandle);
            }
            
            public virtual object Create(TDataSet ADataSet)
            {
                return new TIndexDefs(ADataSet);
            }
        }
        #endregion
    }
    #endregion
}
