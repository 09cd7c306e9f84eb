/*
 * Defines an action that can belong to an action list: it keeps its position and category in that
 * list and routes execute and update requests through the list, the application and the base
 * action in turn. Joining or leaving a list always goes through the list's RemoveAction and
 * AddAction, whether the list is assigned directly, set while reading from a stream, or dropped on
 * dispose. The nested factory builds instances for an owner and chains this class's metaclass to
 * the one for TBasicAction.
 */
using Borland.Delphi;
using System;
using System.Runtime.InteropServices;
using Borland.Vcl.Units;
using System.ComponentModel;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.ActnList")]
	public partial class TContainedAction : TBasicAction
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class ContainedActionFactory : TBasicAction.MetaTBasicAction
		{
			public static ContainedActionFactory Instance = new ContainedActionFactory();
			
			public ContainedActionFactory(): base()
			{
				// Records the type this factory builds and links it to the parent class's
				// metaclass.
				FInstanceTypeHandle = typeof(TContainedAction).TypeHandle;
				FClassParent = TBasicAction.MetaTBasicAction.Instance;
			}
			
			static ContainedActionFactory()
			{
				// Forces TContainedAction's static constructor to run, so its class grouping is
				// registered before the factory is used.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TContainedAction).TypeHandle);
			}
			
			public override object Create(Component AOwner) => new TContainedAction(AOwner);
		}
		
		static TContainedAction()
		{
			// Runs the unit's initialization first, then groups this class and its descendants
			// with the control class.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ActnList).TypeHandle);
			Classes.GroupDescendentsWith(ContainedActionFactory.Instance, TControl.ControlClass.Instance);
		}
		
		internal string FCategory;
		internal TCustomActionList FActionList;
		
		[Browsable(false)]
		public TCustomActionList ActionList
		{
			get => FActionList;
			set => SetActionList(value);
		}
		
		/// <summary>
		/// The index is the action's position in its list's action collection. It is -1 when the
		/// action has no list or is not found in it.
		/// </summary>
		internal int GetIndex()
		{
			if (ActionList != null)
			  return ActionList.FActions.IndexOf(this);
			else
			  return -1;
		}
		
		public int get_Index() => GetIndex();
		
		public void set_Index(int Value) => SetIndex(Value);
		
		/// <summary>
		/// The index is never written when streaming.
		/// </summary>
		public bool stored_Index() => false;
		
		internal bool IsCategoryStored() => true;
		
		public string get_Category() => FCategory;
		
		internal void SetCategory([In] string Value)
		{
			// Only a changed value is stored, and only then is the owning list, if there is one,
			// notified through Change.
			if (Borland.Delphi.Units.System.CompareStrings(Value, get_Category()) != 0)
			{
				FCategory = Value;
				if (ActionList != null)
				  ActionList.Change();
			}
		}
		
		public void set_Category([In] string Value) => SetCategory(Value);
		
		public bool stored_Category() => IsCategoryStored();
		
		protected internal override void ReadState(TReader Reader)
		{
			base.ReadState(Reader);
			// Links the action to the list it is read inside, because SetParentComponent ignores
			// calls while loading.
			if (Reader.Parent is TCustomActionList)
			{
				ActionList = Reader.Parent as TCustomActionList;
			}
		}
		
		internal void SetIndex(int Value)
		{
			int oldIndex = GetIndex();
			// Does nothing when the action is not in a list.
			if (oldIndex >= 0)
			{
				int count = ActionList.FActions.Count;
				// Clamps the value to 0..count-1: with 5 actions, 9 becomes 4 and -2 becomes 0.
				// The action is then removed and reinserted at that position.
				if (Value < 0)
				  Value = 0;
				if (Value >= count)
				  Value = count - 1;
				if (Value != oldIndex)
				{
					ActionList.FActions.Delete(oldIndex);
					ActionList.FActions.Insert(Value, this);
				}
			}
		}
		
		internal void SetActionList(TCustomActionList AActionList)
		{
			// The action leaves the old list before joining the new one. Assigning null only
			// removes it, and assigning the current list does nothing.
			if (!object.Equals(AActionList, ActionList))
			{
				if (ActionList != null)
				  ActionList.RemoveAction(this);
				if (AActionList != null)
				  AActionList.AddAction(this);
			}
		}
		
		protected internal override void Change() => base.Change();
		
		public override void Dispose()
		{
			// Guards against a second dispose, and takes the action out of its list before the
			// base cleanup.
			if (!Disposed_)
			{
				if (ActionList != null)
				  ActionList.RemoveAction(this);
				base.Dispose();
				Disposed_ = true;
			}
		}
		
		public override bool Execute()
		{
			int result;
			// Asks the list, then the application, then the base action, stopping at the first
			// that handles the request. If none does, the application dispatches it, with true
			// selecting execute rather than update.
			if ((ActionList == null || !ActionList.ExecuteAction(this)) && !Forms.Application.ExecuteAction(this) && !base.Execute())
			  result = 0;
			else
			  result = 1;
			var Result = result != 0;
			if (!Result && Forms.Application != null)
			  Result = Forms.Application.DispatchAction(true, this, false);
			return Result;
		}
		
		[System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window=System.Security.Permissions.UIPermissionWindow.AllWindows)]
		public override Component GetParentComponent()
		{
			Component result;
			// An action in a list reports that list as its parent; otherwise the base class
			// decides.
			if (ActionList != null)
			  result = ActionList;
			else
			  result = base.GetParentComponent();
			return result;
		}
		
		public override bool HasParent()
		{
			bool result;
			if (ActionList != null)
			  result = true;
			else
			  result = base.HasParent();
			return result;
		}
		
		public override void SetParentComponent(Component AParent)
		{
			// Ignored while loading, and for parents that are not action lists.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && AParent is TCustomActionList)
			  ActionList = AParent as TCustomActionList;
		}
		
		public override bool Update()
		{
			int result;
			// Follows the same chain as Execute but uses the update handlers, and dispatches with
			// false.
			if ((ActionList == null || !ActionList.UpdateAction(this)) && !Forms.Application.UpdateAction(this) && !base.Update())
			  result = 0;
			else
			  result = 1;
			var Result = result != 0;
			if (!Result && Forms.Application != null)
			  Result = Forms.Application.DispatchAction(false, this, false);
			return Result;
		}
		
		public TContainedAction(Component AOwner): base(AOwner)
		{
		}
	}
}
