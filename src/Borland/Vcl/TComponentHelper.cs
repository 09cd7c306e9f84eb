/*
 * Keeps Delphi-style component bookkeeping for .NET Component objects: owner, owned list, name,
 * tag, state and style flags, packed design position and free-notification links. All of it lives
 * in a TComponentSite stored in Component.Site, which GetSiteObject creates on first use. Create
 * hooks HandleDisposed to Disposed and links the component to an owner through InsertComponent,
 * which validates, appends, binds the owner's field and broadcasts opInsert. RemoveComponent
 * undoes those steps in reverse, and HandleDisposed tears the tree down. Calls between components
 * go through GetClassHelper cast to IComponentHost, and the instance methods at the end forward to
 * the static ones with FInstance as Self.
 */
using System;
using System.Collections.Generic;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Vcl {
	/// <summary>
	/// Class helper over Component: each static method takes the target component as Self and keeps
	/// its data in that component's TComponentSite rather than in fields of its own.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	[ComVisible(false)]
	[CLSCompliant(false)]
	[TClassHelper(typeof(Component), typeof(IComponentHost))]
	public class TComponentHelper : TPersistentHelper, IComponentHost, IPersistentNamed {
		/// <summary>
		/// Reads the owned list directly, with no range check of its own. A component that owns
		/// nothing has no list at all, so that case is reported through TList.Error with the
		/// list-index message and the requested Index.
		/// </summary>
		[TMethod(32u)]
		public static Component GetComponents(Component Self, int Index) {
			TComponentSite LSite;
			
			LSite = GetSiteObject(Self);
			if (LSite.FComponents == null) TList.Error(TList.MetaTList.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SListIndexError"), Index);
			return LSite.FComponents[Index] as Component;
		}
		
		/// <summary>
		/// A null list means no owned components: Insert creates the list lazily and Remove
		/// releases it once it empties, so 0 is returned instead of reading Count.
		/// </summary>
		[TMethod(32u)]
		public static int GetComponentCount(Component Self) {
			TComponentSite LSite;
			
			LSite = GetSiteObject(Self);
			if (LSite.FComponents != null) return LSite.FComponents.Count;
			else return 0;
		}
		
		/// <summary>
		/// Position in the owner's list, or -1 when there is no owner, the owner holds no list, or
		/// IndexOf does not find Self.
		/// </summary>
		[TMethod(32u)]
		public static int GetComponentIndex(Component Self) {
			TComponentSite AOwnerSite;
			int Result;
			
			Result = -1;
			if (get_Owner(Self) != null) {
				AOwnerSite = GetSiteObject(get_Owner(Self));
				if (AOwnerSite.FComponents != null) Result = AOwnerSite.FComponents.IndexOf(Self);
			}
			return Result;
		}
		
		[TMethod(32u)]
		public static TComponentState GetComponentState(Component Self) {
			return GetSiteObject(Self).FComponentState;
		}
		
		[TMethod(32u)]
		public static TComponentStyle GetComponentStyle(Component Self) {
			return GetSiteObject(Self).FComponentStyle;
		}
		
		/// <summary>
		/// DesignInfo packs the design-time position: Left in the high 16 bits and Top in the low
		/// 16 bits. For example, Left 10 and Top 20 give (10 &lt;&lt; 16) | 20 = 655380.
		/// </summary>
		[TMethod(32u)]
		public static int GetDesignInfo(Component Self) {
			return GetSiteObject(Self).FDesignInfo;
		}
		
		[TMethod(32u)]
		public static TList GetFFreeNotifies(Component Self) {
			return GetSiteObject(Self).FFreeNotifies;
		}
		
		[TMethod(32u)]
		public static Component GetSelfOwner(Component Self) {
			return GetSiteObject(Self).FOwner;
		}
		
		/// <summary>
		/// Low-level link with no validation or notification: appends to Self's list, creating it
		/// when absent, then points the child's site at Self as owner. InsertComponent wraps this
		/// with the checks and the opInsert broadcast.
		/// </summary>
		[TMethod(32u)]
		public static void Insert(Component Self, Component AComponent) {
			TComponentSite LSite;
			TComponentSite LOtherSite;
			
			LSite = GetSiteObject(Self);
			if (LSite.FComponents == null) LSite.FComponents = new TList();
			LSite.FComponents.Add(AComponent);
			LOtherSite = GetSiteObject(AComponent);
			LOtherSite.FOwner = Self;
		}
		
		/// <summary>
		/// Replaces only the high half and keeps Top. The shift drops everything above bit 15 of
		/// the value read, so a Left of 65546 is stored the same as 10.
		/// </summary>
		[TMethod(32u)]
		public static void ReadLeft(Component Self, TReader Reader) {
			TComponentSite LSite;
			
			LSite = GetSiteObject(Self);
			LSite.FDesignInfo = LSite.FDesignInfo & 65535 | Reader.ReadInteger() << 16;
		}
		
		/// <summary>
		/// Keeps the Left half (mask -65536 = 0xFFFF0000) and stores only the low 16 bits of the
		/// value read. A Top of -1 is therefore stored as 65535.
		/// </summary>
		[TMethod(32u)]
		public static void ReadTop(Component Self, TReader Reader) {
			TComponentSite LSite;
			
			LSite = GetSiteObject(Self);
			LSite.FDesignInfo = LSite.FDesignInfo & -65536 | Reader.ReadInteger() & 65535;
		}
		
		/// <summary>
		/// Clears the child's owner and drops it from Self's list, then frees the list when it
		/// empties so that null keeps meaning "owns nothing". DestroyComponents depends on this to
		/// end its loop. Expects Self to already hold a list.
		/// </summary>
		[TMethod(32u)]
		public static void Remove(Component Self, Component AComponent) {
			TComponentSite LOtherSite;
			TComponentSite LSite;
			
			LOtherSite = GetSiteObject(AComponent);
			LOtherSite.FOwner = null;
			LSite = GetSiteObject(Self);
			LSite.FComponents.Remove(AComponent);
			if (LSite.FComponents.Count == 0) {
				LSite.FComponents.Free();
				LSite.FComponents = null;
			}
		}
		
		/// <summary>
		/// Drops one free-notification link from Self only. The list is released once empty, so
		/// get_FFreeNotifies returning null means no links remain.
		/// </summary>
		[TMethod(32u)]
		public static void RemoveNotification(Component Self, Component AComponent) {
			TComponentSite LSite;
			
			LSite = GetSiteObject(Self);
			if (LSite.FFreeNotifies != null) {
				LSite.FFreeNotifies.Remove(AComponent);
				if (LSite.FFreeNotifies.Count == 0) {
					LSite.FFreeNotifies.Free();
					LSite.FFreeNotifies = null;
				}
			}
		}
		
		[TMethod(32u)]
		public static void SetComponentStyle(Component Self, TComponentStyle Value) {
			GetSiteObject(Self).FComponentStyle = Value;
		}
		
		[TMethod(32u)]
		public static void SetComponentState(Component Self, TComponentState Value) {
			GetSiteObject(Self).FComponentState = Value;
		}
		
		/// <summary>
		/// Moves Self within its owner's list and clamps the target into range. With 3 siblings, 7
		/// becomes 2 and -4 becomes 0. Nothing happens if Self is not found in the list or is
		/// already at the target. Expects Self to have an owner.
		/// </summary>
		[TMethod(32u)]
		public static void SetComponentIndex(Component Self, int Value) {
			TList LList;
			int LIdx;
			int LMax;
			TComponentSite LSite;
			
			LSite = GetSiteObject(Self);
			LList = GetSiteObject(get_Owner(Self)).FComponents;
			LIdx = LList.IndexOf(Self);
			if (LIdx >= 0) {
				LMax = LList.Count;
				if (Value < 0) Value = 0;
				if (Value >= LMax) Value = LMax - 1;
				if (Value != LIdx) {
					LList.Delete(LIdx);
					LList.Insert(Value, Self);
				}
			}
		}
		
		[TMethod(32u)]
		public static void SetFFreeNotifies(Component Self, TList Value) {
			GetSiteObject(Self).FFreeNotifies = Value;
		}
		
		[TMethod(32u)]
		public static void SetDesignInfo(Component Self, int Value) {
			GetSiteObject(Self).FDesignInfo = Value;
		}
		
		/// <summary>
		/// Binds or clears a field on the owner whose name equals the component's current name,
		/// found through FieldAddress. Owners without such a field are left alone. SetName calls
		/// this before and after a rename so that the binding follows the name.
		/// </summary>
		[TMethod(32u)]
		public static void SetReference(Component Self, bool Enable) {
			FieldInfo LField;
			
			if (get_Owner(Self) != null) {
				LField = TObjectHelper.FieldAddress(get_Owner(Self), get_Name(Self)) as FieldInfo;
				if ((object)LField != null) {
					if (Enable) LField.SetValue(get_Owner(Self), Self);
					else LField.SetValue(get_Owner(Self), null);
				}
			}
		}
		
		[TMethod(32u)]
		public static void WriteLeft(Component Self, TWriter Writer) {
			TComponentSite LSite;
			
			LSite = GetSiteObject(Self);
			// The unsigned shift yields the high half as 0..65535, so 655380 writes Left 10, and a
			// Left stored from -1 comes back as 65535.
			Writer.WriteInteger((int)((uint)LSite.FDesignInfo >> 16));
		}
		
		[TMethod(32u)]
		public static void WriteTop(Component Self, TWriter Writer) {
			TComponentSite LSite;
			
			LSite = GetSiteObject(Self);
			// Writes the low half only: 655380 & 65535 writes Top 20.
			Writer.WriteInteger(LSite.FDesignInfo & 65535);
		}
		
		[SpecialName]
		public static TComponentState get_FComponentState(Component Self) {
			return GetComponentState(Self);
		}
		
		[SpecialName]
		public static void set_FComponentState(Component Self, TComponentState Value) {
			SetComponentState(Self, Value);
		}
		
		[SpecialName]
		public static TList get_FFreeNotifies(Component Self) {
			return GetFFreeNotifies(Self);
		}
		
		[SpecialName]
		public static void set_FFreeNotifies(Component Self, TList Value) {
			SetFFreeNotifies(Self, Value);
		}
		
		[SpecialName]
		public static TComponentStyle get_FComponentStyle(Component Self) {
			return GetComponentStyle(Self);
		}
		
		[SpecialName]
		public static void set_FComponentStyle(Component Self, TComponentStyle Value) {
			SetComponentStyle(Self, Value);
		}
		
		/// <summary>
		/// Writes the name straight into the site with no identifier check, duplicate check or
		/// field rebinding. SetName is the checked path.
		/// </summary>
		[TMethod(32u)]
		public static void ChangeName(Component Self, [In][TComponentName] string NewName) {
			GetSiteObject(Self).set_Name(NewName);
		}
		
		/// <summary>
		/// Publishes Left and Top as streamed pseudo-properties backed by DesignInfo. Each half is
		/// written only when it differs from the same half of the filer's ancestor component, or
		/// from 0 when there is no ancestor. With DesignInfo 655380 and an ancestor at Left 10 and
		/// Top 0, only Top is stored. The reader and writer procs are instance delegates, so they
		/// are bound to a helper created for Self.
		/// </summary>
		[TMethod(33u)]
		public static void DefineProperties(Component Self, TFiler Filer) {
			int LAncestorDesignInfo;
			int LDesignInfo;
			Component LAncestor;
			
			LAncestorDesignInfo = 0;
			LDesignInfo = GetSiteObject(Self).FDesignInfo;
			LAncestor = (object)Filer.Ancestor as Component;
			if (LAncestor != null) LAncestorDesignInfo = GetSiteObject(LAncestor).FDesignInfo;
			Filer.DefineProperty("Left", new TReaderProc(((TComponentHelper)Borland.Delphi.Units.System.CreateClassHelper(Self, typeof(TComponentHelper))).ReadLeft), new TWriterProc(((TComponentHelper)Borland.Delphi.Units.System.CreateClassHelper(Self, typeof(TComponentHelper))).WriteLeft), !((uint)LDesignInfo >> 16 == (uint)LAncestorDesignInfo >> 16));
			Filer.DefineProperty("Top", new TReaderProc(((TComponentHelper)Borland.Delphi.Units.System.CreateClassHelper(Self, typeof(TComponentHelper))).ReadTop), new TWriterProc(((TComponentHelper)Borland.Delphi.Units.System.CreateClassHelper(Self, typeof(TComponentHelper))).WriteTop), !((LDesignInfo & 65535) == (LAncestorDesignInfo & 65535)));
		}
		
		/// <summary>
		/// Base behaviour: enumerates no children, reports no child owner, and makes Self the
		/// parent for children.
		/// </summary>
		[TMethod(33u)]
		public static void GetChildren(Component Self, TGetChildProc Proc, Component Root) {
		}
		
		[TMethod(33u)]
		public static Component GetChildOwner(Component Self) {
			return null;
		}
		
		[TMethod(33u)]
		public static Component GetChildParent(Component Self) {
			return Self;
		}
		
		[TMethod(32u)]
		[return: TComponentName]
		public static string GetName(Component Self) {
			return GetSiteObject(Self).FName;
		}
		
		[TMethod(33u)]
		public static System.MarshalByRefObject GetOwner(Component Self) {
			return get_Owner(Self);
		}
		
		/// <summary>
		/// Installs a new TComponentSite when the component has no site. If Site holds some other
		/// ISite, a fresh unattached site is returned on each call, so values written through it
		/// are not kept between calls.
		/// </summary>
		[TMethod(32u)]
		public static TComponentSite GetSiteObject(Component Self) {
			if (Self.Site == null) Self.Site = (ISite)new TComponentSite(Self, null);
			if ((object)Self.Site is TComponentSite) return (TComponentSite)(object)Self.Site;
			else return new TComponentSite(Self, null);
		}
		
		[TMethod(32u)]
		[return: Variant]
		public static object GetTag(Component Self) {
			return GetSiteObject(Self).FTag;
		}
		
		/// <summary>
		/// Disposal handler, wired up by Create. Destroying first marks the whole owned tree with
		/// csDestroying. Each remaining free-notification peer, taken from the end, then gets
		/// opRemove; the peer's Notification calls RemoveFreeNotification, which removes the peer
		/// from this list, so the loop advances. The list also becomes null once empty, which the
		/// loop re-checks. Owned components are freed next, and only then is Self detached from its
		/// own owner.
		/// </summary>
		[TMethod(32u)]
		public static void HandleDisposed(Component Self, object Sender, EventArgs Args) {
			Destroying(Self);
			if (get_FFreeNotifies(Self) != null) while (get_FFreeNotifies(Self) != null && get_FFreeNotifies(Self).Count > 0) (Borland.Delphi.Units.System.GetClassHelper(get_FFreeNotifies(Self)[get_FFreeNotifies(Self).Count - 1] as Component, typeof(TComponentHelper)) as IComponentHost).Notification(Self, TOperation.opRemove);
			DestroyComponents(Self);
			if (get_Owner(Self) != null) RemoveComponent(get_Owner(Self), Self);
		}
		
		/// <summary>
		/// Clears csLoading and leaves every other state flag as it was.
		/// </summary>
		[TMethod(33u)]
		public static void Loaded(Component Self) {
			set_FComponentState(Self, get_FComponentState(Self) & ~TComponentState.csLoading);
		}
		
		/// <summary>
		/// On opRemove, first drops any free-notification link to the departing component in both
		/// directions. The notice is then forwarded to every owned component, last to first. After
		/// each call the index is re-clamped, because a callee may remove siblings. With 3
		/// children, if the call at index 2 removes two of them, the index drops to 1 and is
		/// clamped to 0.
		/// </summary>
		[TMethod(33u)]
		public static void Notification(Component Self, Component AComponent, TOperation Operation) {
			int LIndex;
			TComponentSite LSite;
			
			if (Operation == TOperation.opRemove) if ((object)AComponent != null) RemoveFreeNotification(Self, AComponent);
			LSite = GetSiteObject(Self);
			if (LSite.FComponents != null) {
				LIndex = LSite.FComponents.Count - 1;
				if (LIndex >= 0) {
					do {
						(Borland.Delphi.Units.System.GetClassHelper(LSite.FComponents[LIndex] as Component, typeof(TComponentHelper)) as IComponentHost).Notification(AComponent, Operation);
						LIndex--;
						if (LIndex >= LSite.FComponents.Count) LIndex = LSite.FComponents.Count - 1;
					}
					while (LIndex >= 0);
				}
			}
		}
		
		[TMethod(33u)]
		public static void PaletteCreated(Component Self) {
		}
		
		/// <summary>
		/// Streams Self's published data in through the reader. WriteState is the matching output
		/// side.
		/// </summary>
		[TMethod(33u)]
		public static void ReadState(Component Self, TReader Reader) {
			Reader.ReadData(Self);
		}
		
		/// <summary>
		/// Sets or clears csAncestor on Self and, recursively, on every owned component. Count - 1
		/// is -1 when there are no children, so the loop body is skipped.
		/// </summary>
		[TMethod(32u)]
		public static void SetAncestor(Component Self, bool Value) {
			int LIdx;
			int LCount;
			
			if (Value) set_FComponentState(Self, get_FComponentState(Self) | TComponentState.csAncestor);
			else set_FComponentState(Self, get_FComponentState(Self) & ~TComponentState.csAncestor);
			LCount = get_ComponentCount(Self) - 1;
			LIdx = 0;
			if (LCount >= LIdx) {
				LCount++;
				do {
					SetAncestor(get_Components(Self, LIdx), Value);
					LIdx = LIdx + 1;
				}
				while (!(LIdx == LCount));
			}
		}
		
		/// <summary>
		/// Same recursion as SetAncestor for csDesigning, but only when SetChildren is true.
		/// Descendants are then always updated with SetChildren true as well.
		/// </summary>
		[TMethod(32u)]
		public static void SetDesigning(Component Self, bool Value, [System.Runtime.InteropServices.DefaultParameterValue(true)] bool SetChildren) {
			int LIdx;
			int LCount;
			
			if (Value) set_FComponentState(Self, get_FComponentState(Self) | TComponentState.csDesigning);
			else set_FComponentState(Self, get_FComponentState(Self) & ~TComponentState.csDesigning);
			if (SetChildren) {
				LCount = get_ComponentCount(Self) - 1;
				LIdx = 0;
				if (LCount >= LIdx) {
					LCount++;
					do {
						SetDesigning(get_Components(Self, LIdx), Value, true);
						LIdx = LIdx + 1;
					}
					while (!(LIdx == LCount));
				}
			}
		}
		
		/// <summary>
		/// Toggles a single state flag and leaves owned components unchanged. SetDesignInstance
		/// does the same for csDesignInstance.
		/// </summary>
		[TMethod(32u)]
		public static void SetInline(Component Self, bool Value) {
			if (Value) set_FComponentState(Self, get_FComponentState(Self) | TComponentState.csInline);
			else set_FComponentState(Self, get_FComponentState(Self) & ~TComponentState.csInline);
		}
		
		[TMethod(32u)]
		public static void SetDesignInstance(Component Self, bool Value) {
			if (Value) set_FComponentState(Self, get_FComponentState(Self) | TComponentState.csDesignInstance);
			else set_FComponentState(Self, get_FComponentState(Self) & ~TComponentState.csDesignInstance);
		}
		
		/// <summary>
		/// Does nothing when the names compare equal. A non-empty name must be a valid identifier
		/// or EComponentError with SInvalidName is raised. The owner, or Self with a null component
		/// when there is no owner, then validates the rename. The owner field is unbound under the
		/// old name before ChangeName and rebound under the new one; doing this in another order
		/// would leave the field bound under the wrong name.
		/// </summary>
		[TMethod(33u)]
		public static void SetName(Component Self, [In][TComponentName] string NewName) {
			if (Borland.Delphi.Units.System.CompareStrings(get_Name(Self), NewName) != 0) {
				if (Borland.Delphi.Units.System.CompareStrings(NewName, "") != 0 && !SysUtils.IsValidIdent(NewName, false)) throw EComponentError.CreateFmt(EComponentError.MetaEComponentError.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SInvalidName"), new object[] { NewName });
				if (get_Owner(Self) != null) (Borland.Delphi.Units.System.GetClassHelper(get_Owner(Self), typeof(TComponentHelper)) as IComponentHost).ValidateRename(Self, get_Name(Self), NewName);
				else (Borland.Delphi.Units.System.GetClassHelper(Self, typeof(TComponentHelper)) as IComponentHost).ValidateRename(null, get_Name(Self), NewName);
				SetReference(Self, false);
				ChangeName(Self, NewName);
				SetReference(Self, true);
			}
		}
		
		[TMethod(33u)]
		public static void SetChildOrder(Component Self, Component Child, int Order) {
		}
		
		[TMethod(32u)]
		public static void SetTag(Component Self, [Variant] object Value) {
			GetSiteObject(Self).FTag = Value;
		}
		
		[TMethod(33u)]
		public static void Updating(Component Self) {
			set_FComponentState(Self, get_FComponentState(Self) | TComponentState.csUpdating);
		}
		
		[TMethod(33u)]
		public static void Updated(Component Self) {
			set_FComponentState(Self, get_FComponentState(Self) & ~TComponentState.csUpdating);
		}
		
		[TMethod(37u)]
		public static void UpdateRegistry(ClassReference Self, bool Register, [In]string ClassID, [In]string ProgID) {
		}
		
		/// <summary>
		/// The duplicate check applies only when a component is given, the names differ ignoring
		/// case (invariant locale), and Self owns that component. Renaming "Button1" to "button1"
		/// therefore skips it. While Self is being designed and has an owner, the same check is
		/// repeated up the owner chain.
		/// </summary>
		[TMethod(33u)]
		public static void ValidateRename(Component Self, Component AComponent, [In]string CurName, [In]string NewName) {
			if ((object)AComponent != null)
				if (!SysUtils.SameText(CurName, NewName, TLocaleOptions.loInvariantLocale))
					if (object.Equals(get_Owner(AComponent), Self))
						if (FindComponent(Self, NewName) != null) throw EComponentError.CreateFmt(EComponentError.MetaEComponentError.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SDuplicateName"), new object[] { NewName });
			if ((get_ComponentState(Self) & TComponentState.csDesigning) != 0 && get_Owner(Self) != null) (Borland.Delphi.Units.System.GetClassHelper(get_Owner(Self), typeof(TComponentHelper)) as IComponentHost).ValidateRename(AComponent, CurName, NewName);
		}
		
		/// <summary>
		/// Called on the child, with Self as the child and AComponent as the prospective owner,
		/// during InsertComponent. The owner's ValidateInsert gets the final say, and the base
		/// ValidateInsert accepts anything.
		/// </summary>
		[TMethod(33u)]
		public static void ValidateContainer(Component Self, Component AComponent) {
			(Borland.Delphi.Units.System.GetClassHelper(AComponent, typeof(TComponentHelper)) as IComponentHost).ValidateInsert(Self);
		}
		
		[TMethod(33u)]
		public static void ValidateInsert(Component Self, Component AComponent) {
		}
		
		[TMethod(33u)]
		public static void WriteState(Component Self, TWriter Writer) {
			Writer.WriteData(Self);
		}
		
		/// <summary>
		/// Replaces the whole style with csInheritable, joins the owner through the full
		/// InsertComponent path when one is given, and hooks disposal through a helper instance
		/// bound to Self.
		/// </summary>
		[TMethod(41u)]
		public static Component Create(Component Self, Component AOwner) {
			set_FComponentStyle(Self, TComponentStyle.csInheritable);
			if (AOwner != null) InsertComponent(AOwner, Self);
			Self.Disposed += new EventHandler(((TComponentHelper)Borland.Delphi.Units.System.CreateClassHelper(Self, typeof(TComponentHelper))).HandleDisposed);
			return Self;
		}
		
		/// <summary>
		/// Takes the last owned component until the list is null. The full RemoveComponent path
		/// (rename validation, opRemove broadcast, field reset) is used when the child has
		/// csFreeNotification or Self is both designing and inline; otherwise only Remove runs.
		/// Each child is freed after it is detached. The loop ends because Remove nulls the list
		/// when its last entry goes.
		/// </summary>
		[TMethod(32u)]
		public static void DestroyComponents(Component Self) {
			Component LComponent;
			TComponentSite LSite;
			
			LSite = GetSiteObject(Self);
			while (LSite.FComponents != null) {
				LComponent = LSite.FComponents.Last() as Component;
				if ((get_FComponentState(LComponent) & TComponentState.csFreeNotification) != 0 || (LSite.FComponentState & (TComponentState.csDesigning | TComponentState.csInline)) == (TComponentState.csDesigning | TComponentState.csInline)) RemoveComponent(Self, LComponent);
				else Remove(Self, LComponent);
				TObjectHelper.Free(LComponent);
			}
		}
		
		/// <summary>
		/// The csDestroying check makes repeat calls no-ops. The first call marks Self and then
		/// recurses through every owned component in list order.
		/// </summary>
		[TMethod(32u)]
		public static void Destroying(Component Self) {
			int LIdx;
			int LCount;
			TComponentSite LSite;
			
			if ((get_FComponentState(Self) & TComponentState.csDestroying) == 0) {
				set_FComponentState(Self, get_FComponentState(Self) | TComponentState.csDestroying);
				LSite = GetSiteObject(Self);
				if (LSite.FComponents != null) {
					LCount = LSite.FComponents.Count - 1;
					LIdx = 0;
					if (LCount >= LIdx) {
						LCount++;
						do {
							Destroying(LSite.FComponents[LIdx] as Component);
							LIdx = LIdx + 1;
						}
						while (!(LIdx == LCount));
					}
				}
			}
		}
		
		/// <summary>
		/// Returns whether the action accepts Self as target and executes it only in that case.
		/// UpdateAction follows the same pattern with UpdateTarget.
		/// </summary>
		[TMethod(33u)]
		public static bool ExecuteAction(Component Self, TBasicAction Action) {
			bool Result;
			
			Result = Action.HandlesTarget(Self);
			if (Result) Action.ExecuteTarget(Self);
			return Result;
		}
		
		/// <summary>
		/// An empty name returns null without searching. Otherwise this returns the first direct
		/// child, in list order, whose name matches ignoring case in the invariant locale;
		/// grandchildren are not searched.
		/// </summary>
		[TMethod(32u)]
		public static Component FindComponent(Component Self, [In]string AName) {
			int LIdx;
			TComponentSite LSite;
			Component Result;
			
			if (Borland.Delphi.Units.System.CompareStrings(AName, "") != 0) {
				LSite = GetSiteObject(Self);
				if (LSite.FComponents != null) {
					for (LIdx = 0; LIdx < LSite.FComponents.Count; LIdx++) {
						Result = LSite.FComponents[LIdx] as Component;
						if (SysUtils.SameText(get_Name(Result), AName, TLocaleOptions.loInvariantLocale)) return Result;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// A link is made only when Self has no owner or the two components have different owners.
		/// The second call sees the link already present and stops, so each side ends up listing
		/// the other exactly once. csFreeNotification is set on Self even when no link was added.
		/// </summary>
		[TMethod(32u)]
		public static void FreeNotification(Component Self, Component AComponent) {
			if (get_Owner(Self) == null || !object.Equals(get_Owner(AComponent), get_Owner(Self))) {
				if (get_FFreeNotifies(Self) == null) set_FFreeNotifies(Self, new TList());
				if (get_FFreeNotifies(Self).IndexOf(AComponent) < 0) {
					get_FFreeNotifies(Self).Add(AComponent);
					FreeNotification(AComponent, Self);
				}
			}
			set_FComponentState(Self, get_FComponentState(Self) | TComponentState.csFreeNotification);
		}
		
		/// <summary>
		/// Clears the link from both sides. Each side's list is freed if it becomes empty.
		/// </summary>
		[TMethod(32u)]
		public static void RemoveFreeNotification(Component Self, Component AComponent) {
			RemoveNotification(Self, AComponent);
			RemoveNotification(AComponent, Self);
		}
		
		[TMethod(32u)]
		public static TComponentEnumerator GetEnumerator(Component Self) {
			return new TComponentEnumerator(Self);
		}
		
		[TMethod(33u)]
		public static Component GetParentComponent(Component Self) {
			return null;
		}
		
		/// <summary>
		/// Reads the name from Self.Site directly instead of through GetSiteObject.
		/// </summary>
		[TMethod(33u)]
		public static string GetNamePath(Component Self) {
			return Self.Site.Name;
		}
		
		[TMethod(33u)]
		public static bool HasParent(Component Self) {
			return false;
		}
		
		/// <summary>
		/// Order matters here. The new owner may veto through ValidateContainer. The component is
		/// detached from any previous owner. Passing "" as the current name makes ValidateRename
		/// check the incoming name for duplicates. After Insert, the owner's field is bound,
		/// csDesigning is propagated, and opInsert is broadcast to the owner and all of its
		/// children.
		/// </summary>
		[TMethod(32u)]
		public static void InsertComponent(Component Self, Component AComponent) {
			TComponentSite LSite;
			
			(Borland.Delphi.Units.System.GetClassHelper(AComponent, typeof(TComponentHelper)) as IComponentHost).ValidateContainer(Self);
			LSite = GetSiteObject(AComponent);
			if (LSite.FOwner != null) RemoveComponent(LSite.FOwner, AComponent);
			(Borland.Delphi.Units.System.GetClassHelper(Self, typeof(TComponentHelper)) as IComponentHost).ValidateRename(AComponent, "", get_Name(AComponent));
			Insert(Self, AComponent);
			SetReference(AComponent, true);
			if ((get_ComponentState(Self) & TComponentState.csDesigning) != 0) SetDesigning(AComponent, true, true);
			(Borland.Delphi.Units.System.GetClassHelper(Self, typeof(TComponentHelper)) as IComponentHost).Notification(AComponent, TOperation.opInsert);
		}
		
		/// <summary>
		/// Reverses InsertComponent. Validating a rename to "" passes up the design-time chain when
		/// the owner is designing. The opRemove broadcast runs while the child is still in the
		/// list, so the child receives it too. Then the field is cleared and the link is dropped.
		/// </summary>
		[TMethod(32u)]
		public static void RemoveComponent(Component Self, Component AComponent) {
			(Borland.Delphi.Units.System.GetClassHelper(Self, typeof(TComponentHelper)) as IComponentHost).ValidateRename(AComponent, get_Name(AComponent), "");
			(Borland.Delphi.Units.System.GetClassHelper(Self, typeof(TComponentHelper)) as IComponentHost).Notification(AComponent, TOperation.opRemove);
			SetReference(AComponent, false);
			Remove(Self, AComponent);
		}
		
		[TMethod(33u)]
		public static void SetParentComponent(Component Self, Component Value) {
		}
		
		[TMethod(32u)]
		public static void SetSubComponent(Component Self, bool IsSubComponent) {
			if (IsSubComponent) set_FComponentStyle(Self, get_FComponentStyle(Self) | TComponentStyle.csSubComponent);
			else set_FComponentStyle(Self, get_FComponentStyle(Self) & ~TComponentStyle.csSubComponent);
		}
		
		[TMethod(33u)]
		public static bool UpdateAction(Component Self, TBasicAction Action) {
			bool Result;
			
			Result = Action.HandlesTarget(Self);
			if (Result) Action.UpdateTarget(Self);
			return Result;
		}
		
		[TMethod(32u)]
		public static bool IsImplementorOf(Component Self, [In][IInterface] object I) {
			return object.Equals(I, Self);
		}
		
		[TMethod(32u)]
		public static bool ReferenceInterface(Component Self, [In][IInterface] object I, TOperation Operation) {
			bool Result;
			
			Result = I is Component;
			if (Result) if (Operation == TOperation.opInsert) FreeNotification(I as Component, Self);
			else RemoveFreeNotification(I as Component, Self);
			return Result;
		}
		
		/// <summary>
		/// Static utilities on an explicit instance: a rename with no validation, and a parent
		/// change routed through the instance's IComponentHost so that overrides run.
		/// </summary>
		[TMethod(38u)]
		public static void ChangeComponentName(Component Instance, [In]string NewName) {
			ChangeName(Instance, NewName);
		}
		
		[TMethod(38u)]
		public static void SetComponentParent(Component Instance, Component Parent) {
			(Borland.Delphi.Units.System.GetClassHelper(Instance, typeof(TComponentHelper)) as IComponentHost).SetParentComponent(Parent);
		}
		
		/// <summary>
		/// Property accessors: each forwards to the matching Get/Set method above, so all reads and
		/// writes go through the site object.
		/// </summary>
		[SpecialName]
		public static Component get_Components(Component Self, int Index) {
			return GetComponents(Self, Index);
		}
		
		[SpecialName]
		public static int get_ComponentCount(Component Self) {
			return GetComponentCount(Self);
		}
		
		[SpecialName]
		public static int get_ComponentIndex(Component Self) {
			return GetComponentIndex(Self);
		}
		
		[SpecialName]
		public static void set_ComponentIndex(Component Self, int Value) {
			SetComponentIndex(Self, Value);
		}
		
		[SpecialName]
		public static TComponentState get_ComponentState(Component Self) {
			return GetComponentState(Self);
		}
		
		[SpecialName]
		public static TComponentStyle get_ComponentStyle(Component Self) {
			return GetComponentStyle(Self);
		}
		
		[SpecialName]
		public static int get_DesignInfo(Component Self) {
			return GetDesignInfo(Self);
		}
		
		[SpecialName]
		public static void set_DesignInfo(Component Self, int Value) {
			SetDesignInfo(Self, Value);
		}
		
		[SpecialName]
		public static Component get_Owner(Component Self) {
			return GetSelfOwner(Self);
		}
		
		[SpecialName]
		[return: TComponentName]
		public static string get_Name(Component Self) {
			return GetName(Self);
		}
		
		[SpecialName]
		public static void set_Name(Component Self, [In][TComponentName] string NewName) {
			SetName(Self, NewName);
		}
		
		/// <summary>
		/// Name is never stored as an ordinary streamed property.
		/// </summary>
		public static bool stored_Name(Component Self) {
			return false;
		}
		
		[SpecialName]
		[return: Variant]
		public static object get_Tag(Component Self) {
			return GetTag(Self);
		}
		
		[SpecialName]
		public static void set_Tag(Component Self, [Variant] object Value) {
			SetTag(Self, Value);
		}
		
		/// <summary>
		/// For the base Component metaclass, or a plain ClassReference, the object is built with
		/// its parameterless constructor and then passed to Create to get an owner and the disposal
		/// hook. Any other class is built with a constructor that takes AOwner, and Create is not
		/// called here.
		/// </summary>
		public static Component CreateComponent(ClassReference Self, Component AOwner) {
			if (object.Equals(Self, Borland.Delphi.Units.System.GetMetaClass(typeof(Component).TypeHandle)) || object.Equals(Self.GetType(), typeof(ClassReference))) return Create(Activator.CreateInstance(Self.InstanceType()) as Component, AOwner);
			else return Activator.CreateInstance(Self.InstanceType(), new object[] { AOwner }) as Component;
		}
		
		/// <summary>
		/// Instance side of the helper: each member below passes FInstance as Self to the static
		/// method of the same name, so explicit interface members and public methods share one
		/// implementation.
		/// </summary>
		[TMethod(130u)]
		void IComponentHost.set_Name([In][TComponentName] string NewName) {
			set_Name(FInstance as Component, NewName);
		}
		
		[TMethod(129u)]
		public bool ReferenceInterface([In][IInterface] object I, TOperation Operation) {
			return ReferenceInterface(FInstance as Component, I, Operation);
		}
		
		[TMethod(129u)]
		public bool IsImplementorOf([In][IInterface] object I) {
			return IsImplementorOf(FInstance as Component, I);
		}
		
		[TMethod(130u)]
		bool IComponentHost.UpdateAction(TBasicAction Action) {
			return UpdateAction(FInstance as Component, Action);
		}
		
		[TMethod(129u)]
		public void SetSubComponent(bool IsSubComponent) {
			SetSubComponent(FInstance as Component, IsSubComponent);
		}
		
		[TMethod(130u)]
		void IComponentHost.SetParentComponent(Component Value) {
			SetParentComponent(FInstance as Component, Value);
		}
		
		[TMethod(129u)]
		public void RemoveComponent(Component AComponent) {
			RemoveComponent(FInstance as Component, AComponent);
		}
		
		[TMethod(129u)]
		public void InsertComponent(Component AComponent) {
			InsertComponent(FInstance as Component, AComponent);
		}
		
		[TMethod(130u)]
		bool IComponentHost.HasParent() {
			return HasParent(FInstance as Component);
		}
		
		[TMethod(130u)]
		string IPersistentNamed.GetNamePath() {
			return GetNamePath(FInstance as Component);
		}
		
		[TMethod(130u)]
		Component IComponentHost.GetParentComponent() {
			return GetParentComponent(FInstance as Component);
		}
		
		[TMethod(129u)]
		public TComponentEnumerator GetEnumerator() {
			return GetEnumerator(FInstance as Component);
		}
		
		[TMethod(129u)]
		public void RemoveFreeNotification(Component AComponent) {
			RemoveFreeNotification(FInstance as Component, AComponent);
		}
		
		[TMethod(129u)]
		public void FreeNotification(Component AComponent) {
			FreeNotification(FInstance as Component, AComponent);
		}
		
		[TMethod(129u)]
		public Component FindComponent([In]string AName) {
			return FindComponent(FInstance as Component, AName);
		}
		
		[TMethod(130u)]
		bool IComponentHost.ExecuteAction(TBasicAction Action) {
			return ExecuteAction(FInstance as Component, Action);
		}
		
		[TMethod(129u)]
		public void Destroying() {
			Destroying(FInstance as Component);
		}
		
		[TMethod(129u)]
		public void DestroyComponents() {
			DestroyComponents(FInstance as Component);
		}
		
		[TMethod(130u)]
		void IComponentHost.WriteState(TWriter Writer) {
			WriteState(FInstance as Component, Writer);
		}
		
		[TMethod(130u)]
		void IComponentHost.ValidateInsert(Component AComponent) {
			ValidateInsert(FInstance as Component, AComponent);
		}
		
		[TMethod(130u)]
		void IComponentHost.ValidateContainer(Component AComponent) {
			ValidateContainer(FInstance as Component, AComponent);
		}
		
		[TMethod(130u)]
		void IComponentHost.ValidateRename(Component AComponent, [In]string CurName, [In]string NewName) {
			ValidateRename(FInstance as Component, AComponent, CurName, NewName);
		}
		
		[TMethod(130u)]
		void IComponentHost.Updated() {
			Updated(FInstance as Component);
		}
		
		[TMethod(130u)]
		void IComponentHost.Updating() {
			Updating(FInstance as Component);
		}
		
		[TMethod(129u)]
		public void SetTag([Variant] object Value) {
			SetTag(FInstance as Component, Value);
		}
		
		[TMethod(130u)]
		void IComponentHost.SetChildOrder(Component Child, int Order) {
			SetChildOrder(FInstance as Component, Child, Order);
		}
		
		[TMethod(130u)]
		void IComponentHost.SetName([In][TComponentName] string NewName) {
			SetName(FInstance as Component, NewName);
		}
		
		[TMethod(129u)]
		public void SetDesignInstance(bool Value) {
			SetDesignInstance(FInstance as Component, Value);
		}
		
		[TMethod(129u)]
		public void SetInline(bool Value) {
			SetInline(FInstance as Component, Value);
		}
		
		[TMethod(129u)]
		public void SetDesigning(bool Value, [System.Runtime.InteropServices.DefaultParameterValue(true)] bool SetChildren) {
			SetDesigning(FInstance as Component, Value, SetChildren);
		}
		
		[TMethod(129u)]
		public void SetAncestor(bool Value) {
			SetAncestor(FInstance as Component, Value);
		}
		
		[TMethod(130u)]
		void IComponentHost.ReadState(TReader Reader) {
			ReadState(FInstance as Component, Reader);
		}
		
		[TMethod(130u)]
		void IComponentHost.PaletteCreated() {
			PaletteCreated(FInstance as Component);
		}
		
		[TMethod(130u)]
		void IComponentHost.Notification(Component AComponent, TOperation Operation) {
			Notification(FInstance as Component, AComponent, Operation);
		}
		
		[TMethod(130u)]
		void IComponentHost.Loaded() {
			Loaded(FInstance as Component);
		}
		
		/// <summary>
		/// Bound to Component.Disposed by Create; the sender and arguments are passed on but not
		/// used by the static handler.
		/// </summary>
		[TMethod(129u)]
		public void HandleDisposed(object Sender, EventArgs Args) {
			HandleDisposed(FInstance as Component, Sender, Args);
		}
		
		[TMethod(129u)]
		[return: Variant]
		public object GetTag() {
			return GetTag(FInstance as Component);
		}
		
		/// <summary>
		/// Gives callers holding only the helper access to the same site data that all the static
		/// methods read and write.
		/// </summary>
		[TMethod(129u)]
		public TComponentSite GetSiteObject() {
			return GetSiteObject(FInstance as Component);
		}
		
		[TMethod(130u)]
		System.MarshalByRefObject IPersistentNamed.GetOwner() {
			return GetOwner(FInstance as Component);
		}
		
		[TMethod(129u)]
		[return: TComponentName]
		public string GetName() {
			return GetName(FInstance as Component);
		}
		
		[TMethod(130u)]
		Component IComponentHost.GetChildParent() {
			return GetChildParent(FInstance as Component);
		}
		
		[TMethod(130u)]
		Component IComponentHost.GetChildOwner() {
			return GetChildOwner(FInstance as Component);
		}
		
		[TMethod(130u)]
		void IComponentHost.GetChildren(TGetChildProc Proc, Component Root) {
			GetChildren(FInstance as Component, Proc, Root);
		}
		
		[TMethod(130u)]
		void IPersistentNamed.DefineProperties(TFiler Filer) {
			DefineProperties(FInstance as Component, Filer);
		}
		
		[TMethod(129u)]
		public void ChangeName([In][TComponentName] string NewName) {
			ChangeName(FInstance as Component, NewName);
		}
		
		[TMethod(129u)]
		public void WriteTop(TWriter Writer) {
			WriteTop(FInstance as Component, Writer);
		}
		
		[TMethod(129u)]
		public void WriteLeft(TWriter Writer) {
			WriteLeft(FInstance as Component, Writer);
		}
		
		[TMethod(129u)]
		public void SetReference(bool Enable) {
			SetReference(FInstance as Component, Enable);
		}
		
		[TMethod(129u)]
		public void SetDesignInfo(int Value) {
			SetDesignInfo(FInstance as Component, Value);
		}
		
		[TMethod(129u)]
		public void SetFFreeNotifies(TList Value) {
			SetFFreeNotifies(FInstance as Component, Value);
		}
		
		[TMethod(129u)]
		public void SetComponentIndex(int Value) {
			SetComponentIndex(FInstance as Component, Value);
		}
		
		[TMethod(129u)]
		public void SetComponentState(TComponentState Value) {
			SetComponentState(FInstance as Component, Value);
		}
		
		[TMethod(129u)]
		public void SetComponentStyle(TComponentStyle Value) {
			SetComponentStyle(FInstance as Component, Value);
		}
		
		[TMethod(129u)]
		public void RemoveNotification(Component AComponent) {
			RemoveNotification(FInstance as Component, AComponent);
		}
		
		[TMethod(129u)]
		public void Remove(Component AComponent) {
			Remove(FInstance as Component, AComponent);
		}
		
		[TMethod(129u)]
		public void ReadTop(TReader Reader) {
			ReadTop(FInstance as Component, Reader);
		}
		
		[TMethod(129u)]
		public void ReadLeft(TReader Reader) {
			ReadLeft(FInstance as Component, Reader);
		}
		
		[TMethod(129u)]
		public void Insert(Component AComponent) {
			Insert(FInstance as Component, AComponent);
		}
		
		[TMethod(129u)]
		public Component GetSelfOwner() {
			return GetSelfOwner(FInstance as Component);
		}
		
		[TMethod(129u)]
		public TList GetFFreeNotifies() {
			return GetFFreeNotifies(FInstance as Component);
		}
		
		[TMethod(129u)]
		public int GetDesignInfo() {
			return GetDesignInfo(FInstance as Component);
		}
		
		[TMethod(129u)]
		public TComponentStyle GetComponentStyle() {
			return GetComponentStyle(FInstance as Component);
		}
		
		[TMethod(129u)]
		public TComponentState GetComponentState() {
			return GetComponentState(FInstance as Component);
		}
		
		[TMethod(129u)]
		public int GetComponentIndex() {
			return GetComponentIndex(FInstance as Component);
		}
		
		[TMethod(129u)]
		public int GetComponentCount() {
			return GetComponentCount(FInstance as Component);
		}
		
		/// <summary>
		/// Same lookup as the static GetComponents, so a component with no owned list reports a
		/// list-index error for any Index.
		/// </summary>
		[TMethod(129u)]
		public Component GetComponents(int Index) {
			return GetComponents(FInstance as Component, Index);
		}
	}
}
