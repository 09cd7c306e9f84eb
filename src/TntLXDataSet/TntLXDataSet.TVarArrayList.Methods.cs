/*
 * A TList whose items are object arrays, one per row, read and written through the Items indexer.
 * SetFieldCount resizes one row's array to a given column count.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using TntSysUtils;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace TntLXDataSet
{
  [TUnitName("TntLXDataSet")]
  public partial class TVarArrayList : TList
  {
    static TVarArrayList() => RuntimeHelpers.RunClassConstructor(typeof(global::TntLXDataSet.Units.TntLXDataSet).TypeHandle);

    /// <summary>
    /// The as cast returns null for any item that is not an object[].
    /// </summary>
    internal object[] Get(int Index) => base.Get(Index) as object[];
    internal void Put(int Index, [In] object[] Value) => base.Put(Index, Value);

    [IndexerName("Items"), Browsable(false)]
    public new object[] this[int Index]
    {
      get => Get(Index);
      [param: In]
      set => Put(Index, value);
    }

    /// <summary>
    /// The row is replaced by a new array of ColCount slots that keeps the first min(old length,
    /// ColCount) values. A 5-value row resized to 3 keeps 3 values, a null row gives all-null
    /// slots, and a negative count gives an empty array.
    /// </summary>
    public void SetFieldCount(int Index, int ColCount)
    {
      object[] T = this[Index];
      var V = T;
      T = new object[ColCount < 0 ? 0 : ColCount];
      if (ColCount > 0 && V != null)
      {
        int I = Math.Min(V.Length, ColCount);
        if (I > 0) Array.Copy(V, T, I);
      }

      this[Index] = T;
    }
  }
}
