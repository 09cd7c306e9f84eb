using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// OnExecute / OnUpdate of an action list: Handled set to true stops further handling.
	/// </summary>
	public delegate void TActionEvent(TBasicAction Action, ref bool Handled);

	/// <summary>
	/// Whether the actions of a list run: asSuspended stops them, asSuspendedEnabled also enables
	/// every action while suspended.
	/// </summary>
	public enum TActionListState : byte
	{
		asNormal,
		asSuspended,
		asSuspendedEnabled
	}

	/// <summary>
	/// Walks the actions of an action list in list order.
	/// </summary>
	public class TActionListEnumerator
	{
		internal int FIndex;
		internal TCustomActionList FActionList;

		public TActionListEnumerator(TCustomActionList AActionList)
		{
			FIndex = -1;
			FActionList = AActionList;
		}

		public TContainedAction GetCurrent()
		{
			return FActionList[FIndex];
		}

		public bool MoveNext()
		{
			bool Result = FIndex < FActionList.ActionCount - 1;
			if (Result)
				FIndex = FIndex + 1;
			return Result;
		}

		public TContainedAction Current
		{
			get { return GetCurrent(); }
		}
	}
}
