using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;

namespace Borland.Vcl {
  [TUnitName("Borland.Vcl.Db")]
  public class TFieldDefList : TFlatList {
    /// <summary>
    /// Rebuilds the list before indexing when it is stale, so the indexes match the current field
    /// definitions.
    /// </summary>
    internal TFieldDef GetFieldDef(int Index)
    {
      if (!Updated)
      {
        Update();
      }
      return (base.get_Objects(Index) as TFieldDef);
    }

    /// <summary>
    /// The list is current only while the dataset's own FieldDefs are also updated, so any change
    /// there makes this list stale.
    /// </summary>
    protected internal override bool GetUpdated()
    {
      return ((FUpdated && base.DataSet.FieldDefs.Updated));
    }

    [ComVisible(false), CLSCompliant(false)]
    public class MetaTFieldDefList : TFlatList.MetaTFlatList {
      public static MetaTFieldDefList Instance;

      public MetaTFieldDefList()
      {
        FInstanceTypeHandle = typeof(TFieldDefList).TypeHandle;
        FClassParent = TFlatList.MetaTFlatList.FlatListClass;
      }

      public virtual object Create(TDataSet ADataSet)
      {
        return new TFieldDefList(ADataSet);
      }

      static MetaTFieldDefList()
      {
        Instance = new MetaTFieldDefList();
        RuntimeHelpers.RunClassConstructor(typeof(TFieldDefList).TypeHandle);
      }
    }

    /// <summary>
    /// An active dataset refreshes its FieldDefs first, so the flat list is rebuilt from current
    /// definitions.
    /// </summary>
    protected internal override void UpdateList()
    {
      if (base.DataSet.Active)
      {
        base.DataSet.FieldDefs.Update();
      }
      AddFieldDefs((TFieldDefList)this, "", base.DataSet.FieldDefs);
    }

    /// <summary>
    /// Returns the <see cref="P:Borland.Vcl.TFieldDefList.Item(System.Int32)">TFieldDefList.Item</see> object for the specified index.
    /// </summary>
    /// <param name="Index">[in] Integer value that specifies the index of the field definition object to retrieve.</param>
    /// <returns>
    /// The field definition object for the specified index.
    /// </returns>
    /// <seealso cref="T:Borland.Vcl.TFieldDefList">TFieldDefList Class</seealso>
    /// <seealso cref="P:Borland.Vcl.TFieldDefList.Item(System.Int32)"><b>TFieldDefList</b>.<b>Item</b> Property</seealso>
    [Browsable(false), IndexerName("FieldDefs")]
    public TFieldDef this[int Index] => GetFieldDef(Index);

    /// <summary>
    /// Returns the field definition object for the specified field name.
    /// </summary>
    /// <param name="Name">[in] String value that specifies the name of the field definition object to retrieve.</param>
    /// <returns>
    /// The field definition object for the specified field name.
    /// </returns>
    /// <seealso cref="T:Borland.Vcl.TFieldDefList">TFieldDefList Class</seealso>
    /// <seealso cref="P:Borland.Vcl.TFieldDefList.Item(System.Int32)"><b>TFieldDefList</b>.<b>Item</b> Property</seealso>
    public TFieldDef FieldByName([In] string Name)
    {
      return (FindItem(Name, true) as TFieldDef);
    }

    /// <summary>
    /// Returns the field definition object for the specified field name.
    /// </summary>
    /// <param name="Name">[in] String value that specifies the name of the field definition object to retrieve.</param>
    /// <returns>
    /// The field definition object for the specified field name, if found; otherwise, nil.
    /// </returns>
    /// <seealso cref="T:Borland.Vcl.TFieldDefList">TFieldDefList Class</seealso>
    /// <seealso cref="P:Borland.Vcl.TFieldDefList.Item(System.Int32)"><b>TFieldDefList</b>.<b>Item</b> Property</seealso>
    public TFieldDef Find([In] string Name)
    {
      return (FindItem(Name, false) as TFieldDef);
    }

    static TFieldDefList()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
    }

    /// <summary>
    /// Constructs the TFieldDefList object.
    /// </summary>
    /// <param name="ADataSet">[in] Dataset that specifies the dataset to construct the field definition list.</param>
    /// <seealso cref="T:Borland.Vcl.TFieldDefList">TFieldDefList Class</seealso>
    public TFieldDefList(TDataSet ADataSet) : base(ADataSet)
    {
    }

    /// <summary>
    /// Rebuilds the <b>TFieldDefList</b> object.
    /// </summary>
    /// <param name="Self">[in] Object of type TFieldDefList.</param>
    /// <param name="ParentName">[in] String value representing the parent field name.</param>
    /// <param name="FieldDefs">[in] TFieldDefs containing field definition objects.</param>
    /// <seealso cref="T:Borland.Vcl.TFieldDefList">TFieldDefList Class</seealso>
    private static void AddFieldDefs([In] TFieldDefList Self, [In] string ParentName, [In] TFieldDefs FieldDefs)
    {
      // Names are flattened depth first. A child of record field "A" becomes "A.B", and an array
      // "Arr" of size 2 adds "Arr[0]" and "Arr[1]", all of which share the first child definition.
      int count = FieldDefs.Count;
      for (int num = 0; num < count; num++)
      {
        TFieldDef def = FieldDefs[num];
        string key = ParentName + def.Name;
        ((TStringList) Self).AddObject(key, def);
        if (def.HasChildDefs())
        {
          if (def.DataType == TFieldType.ftArray)
          {
            // Array fields take their element definition from ChildDefs[0]. One entry is added for
            // each index from 0 to Size-1.
            TFieldDef def2 = def.ChildDefs[0];
            int size = def.Size;
            for (int num2 = 0; num2 < size; num2++)
            {
              object[] args = new object[] { key, num2 };
              string str2 = SysUtils.Format("%s[%d]", args);
              ((TStringList) Self).AddObject(str2, def2);
              // Only record (ADT) elements have sub-fields, so only these get names of the form
              // "Arr[i].Field".
              if (def2.DataType == TFieldType.ftADT)
              {
                AddFieldDefs(Self, str2 + ".", def2.ChildDefs);
              }
            }
          }
          else if ((def.Attributes & TFieldAttributes.faUnNamed) != 0)
          {
            AddFieldDefs(Self, "", def.ChildDefs);
          }
          else
          {
            AddFieldDefs(Self, ParentName + def.Name + ".", def.ChildDefs);
          }
        }
      }
    }
  }
}
