/*
 * Keeps a list of object arrays, one per row, and resizes a row's array in place.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;

namespace TntLXVarArrayDataSet {

[TUnitName("TntLXVarArrayDataSet")]
public class TVarArrayList : Borland.Vcl.TList {
	internal new object[] Get(int Index) {
		return base.Get(Index) as object[];
	}

	internal void Put(int Index, object[] Value) {
		base.Put(Index, Value);
	}

	[IndexerName("Items")]
	[Browsable(false)]
	public new object[] this[int Index] {
		get { return Get(Index); }
		set { Put(Index, value); }
	}

	/// <summary>
	/// Replaces the row with a new array of ColCount slots, or an empty one if ColCount is
	/// negative, copying leading values: 5 values resized to 3 keep the first 3, and new slots are
	/// null.
	/// </summary>
	public void SetFieldCount(int Index, int ColCount) {
		object[] VA = this[Index];
		object[] NextVA = VA;
		int NewCount = ColCount;
		if (ColCount < 0) NewCount = 0;
		VA = new object[NewCount];
		if ((ColCount > 0) && (NextVA != null)) {
			int I = NextVA.Length;
			if (I > ColCount) I = ColCount;
			if (I > 0) System.Array.Copy(NextVA, VA, I);
		}
		this[Index] = VA;
	}
}
}
