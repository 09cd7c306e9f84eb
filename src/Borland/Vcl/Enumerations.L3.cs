namespace Borland.Vcl {
	public enum TUpdateKind : byte {
		ukModify = 0,
		ukInsert = 1,
		ukDelete = 2
	}
	public enum TUpdateStatus : byte {
		usUnmodified = 0,
		usModified = 1,
		usInserted = 2,
		usDeleted = 3
	}

}
