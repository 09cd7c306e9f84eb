using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
	/// <summary>
	/// The Classes unit: class registration and groups, global component lookup, global property
	/// fixups, identifier/integer maps, the global name-space lock and the hooks that the
	/// application object installs.
	/// </summary>
	public sealed class Classes
	{
		/// <summary>
		/// Called with the sender when a component catches an exception it cannot handle itself;
		/// the application object installs its handler here.
		/// </summary>
		internal static InternalNotifyEvent ApplicationHandleException;

		/// <summary>
		/// Called to show an exception to the user; the application object installs it.
		/// </summary>
		internal static InternalExceptionEvent ApplicationShowException;

		/// <summary>
		/// Told about every data module that is created; the screen object installs it.
		/// </summary>
		public static DataModuleEvent AddDataModule;

		/// <summary>
		/// Told about every data module that is destroyed; the screen object installs it.
		/// </summary>
		public static DataModuleHandler RemoveDataModule;

		/// <summary>
		/// Wakes the main thread when work is queued for it; the application object installs it.
		/// </summary>
		public static TNotifyEvent WakeMainThread;

		/// <summary>
		/// Held for writing while forms and data modules are created, destroyed or streamed in, so
		/// global component names and fixups stay stable.
		/// </summary>
		public static ReaderWriterLock GlobalNameSpace;

		/// <summary>
		/// The class groups that RegisterClass and GetClass work on.
		/// </summary>
		internal static TRegGroups RegGroups;

		/// <summary>
		/// Property references to components of other roots (e.g. "Form2.Button1") that could not
		/// be resolved when they were read.
		/// </summary>
		public static TThreadList GlobalFixupList;

		/// <summary>
		/// While an inherited component is being loaded, the list of components that get Loaded
		/// once every level has been read; null otherwise.
		/// </summary>
		public static TList GlobalLoaded;

		private static TThreadList IntConstList;

		private static ArrayList FindGlobalComponentProcs;

		static Classes()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(TypInfo).TypeHandle);
			Classes.UnitInitialization();
		}

		public static void UnitInitialization()
		{
			GlobalNameSpace = new ReaderWriterLock();
			RegGroups = new TRegGroups();
			GlobalFixupList = new TThreadList();
			IntConstList = new TThreadList();
			FindGlobalComponentProcs = new ArrayList();
		}

		#region Errors

		/// <summary>
		/// Raises EReadError with Msg.
		/// </summary>
		public static void ReadError([In] string Msg)
		{
			throw new EReadError(Msg);
		}

		public static void PropValueError()
		{
			ReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SInvalidPropertyValue"));
		}

		public static void PropertyNotFound([In] string Name)
		{
			ReadError(SysUtils.Format(Borland.Delphi.Units.System.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SUnknownProperty"), new object[] { Name }));
		}

		public static void ClassNotFound([In] string ClassName)
		{
			throw ExceptionHelper.CreateFmt(EClassNotFound.MetaEClassNotFound.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SClassNotFound"), new object[] { ClassName });
		}

		#endregion

		#region Class registration

		/// <summary>
		/// Registers AClass and every ancestor up to the persistent root that is not registered
		/// yet, so streamed class names of all of them can be found.
		/// </summary>
		public static void RegisterClass([TAliasType(typeof(ClassReference))] ClassReference AClass)
		{
			ClassReference LRoot;

			LRoot = Borland.Delphi.Units.System.GetMetaClass(typeof(MarshalByRefObject).TypeHandle);
			RegGroups.Lock();
			try
			{
				while (AClass != null && !RegGroups.Registered(AClass))
				{
					RegGroups.RegisterClass(AClass);
					if (object.Equals(AClass, LRoot)) break;
					AClass = TObjectHelper.ClassParent(AClass);
				}
			}
			finally
			{
				RegGroups.Unlock();
			}
		}

		/// <summary>
		/// The registered class of that name in the active groups, or null.
		/// </summary>
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference GetClass([In] string AClassName)
		{
			RegGroups.Lock();
			try
			{
				return RegGroups.GetClass(AClassName);
			}
			finally
			{
				RegGroups.Unlock();
			}
		}

		/// <summary>
		/// Like GetClass, but an unknown name raises EClassNotFound.
		/// </summary>
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference FindClass([In] string ClassName)
		{
			ClassReference Result;

			Result = GetClass(ClassName);
			if (Result == null) ClassNotFound(ClassName);
			return Result;
		}

		/// <summary>
		/// Puts AClass and its descendants into the group of AClassGroup.
		/// </summary>
		public static void GroupDescendentsWith([TAliasType(typeof(ClassReference))] ClassReference AClass, [TAliasType(typeof(ClassReference))] ClassReference AClassGroup)
		{
			RegGroups.Lock();
			try
			{
				RegGroups.GroupWith(AClass, AClassGroup);
			}
			finally
			{
				RegGroups.Unlock();
			}
		}

		#endregion

		#region Identifier maps

		/// <summary>
		/// Looks Int up in Map; on a hit Ident gets the entry's name.
		/// </summary>
		public static bool IntToIdent(int Int, ref string Ident, [In] TIdentMapEntry[] Map)
		{
			int I;

			if (Map != null)
				for (I = 0; I < Map.Length; I++)
					if (Map[I].Value == Int)
					{
						Ident = Map[I].Name;
						return true;
					}
			return false;
		}

		/// <summary>
		/// Looks Ident up in Map, ignoring case; on a hit Int gets the entry's value.
		/// </summary>
		public static bool IdentToInt([In] string Ident, ref int Int, [In] TIdentMapEntry[] Map)
		{
			int I;

			if (Map != null)
				for (I = 0; I < Map.Length; I++)
					if (SysUtils.SameText(Map[I].Name, Ident, TLocaleOptions.loInvariantLocale))
					{
						Int = Map[I].Value;
						return true;
					}
			return false;
		}

		/// <summary>
		/// Registers the two converters that stream values of AIntegerType as identifiers.
		/// </summary>
		public static void RegisterIntegerConsts(Type AIntegerType, TIdentToInt AIdentToInt, TIntToIdent AIntToIdent)
		{
			IntConstList.Add(new TIntegerConstMap(AIntegerType, AIdentToInt, AIntToIdent));
		}

		/// <summary>
		/// The identifier-to-integer converter registered for AIntegerType, or null.
		/// </summary>
		public static TIdentToInt FindIdentToInt(Type AIntegerType)
		{
			TIntegerConstMap LMap;

			LMap = FindIntegerConstMap(AIntegerType);
			if (LMap != null) return LMap.IdentToInt;
			else return null;
		}

		/// <summary>
		/// The integer-to-identifier converter registered for AIntegerType, or null.
		/// </summary>
		public static TIntToIdent FindIntToIdent(Type AIntegerType)
		{
			TIntegerConstMap LMap;

			LMap = FindIntegerConstMap(AIntegerType);
			if (LMap != null) return LMap.IntToIdent;
			else return null;
		}

		private static TIntegerConstMap FindIntegerConstMap(Type AIntegerType)
		{
			TList LList;
			TIntegerConstMap LMap;
			int I;

			LList = IntConstList.LockList();
			try
			{
				for (I = LList.Count - 1; I >= 0; I--)
				{
					LMap = LList[I] as TIntegerConstMap;
					if (object.Equals(LMap.IntegerType, AIntegerType)) return LMap;
				}
			}
			finally
			{
				IntConstList.UnlockList();
			}
			return null;
		}

		#endregion

		#region Global components

		public static void RegisterFindGlobalComponentProc(TFindGlobalComponent AFindGlobalComponent)
		{
			lock (FindGlobalComponentProcs)
			{
				if (FindGlobalComponentProcs.IndexOf(AFindGlobalComponent) < 0) FindGlobalComponentProcs.Add(AFindGlobalComponent);
			}
		}

		/// <summary>
		/// Asks each registered lookup, in registration order, for a top-level component (form or
		/// data module) named Name; the first hit wins.
		/// </summary>
		public static Component FindGlobalComponent([In] string Name)
		{
			TFindGlobalComponent[] LProcs;
			Component Result;

			lock (FindGlobalComponentProcs)
			{
				LProcs = new TFindGlobalComponent[FindGlobalComponentProcs.Count];
				FindGlobalComponentProcs.CopyTo(LProcs, 0);
			}
			foreach (TFindGlobalComponent LProc in LProcs)
			{
				Result = LProc(Name);
				if (Result != null) return Result;
			}
			return null;
		}

		public static bool IsUniqueGlobalComponentName([In] string Name)
		{
			return FindGlobalComponent(Name) == null;
		}

		/// <summary>
		/// Follows a dotted path of component names from Root, e.g. "Panel1.Button1"; "->" also
		/// separates names, and "Owner" names the current component. Null when a name is missing.
		/// </summary>
		public static Component FindNestedComponent(Component Root, [In] string NamePath)
		{
			Component Current;
			Component Found;
			string Name;
			int P;
			int Start;
			int Len;

			if (Borland.Delphi.Units.System.CompareStrings(NamePath, "") == 0) return null;
			Current = Root;
			Len = NamePath.Length;
			P = 0;
			while (P < Len)
			{
				Start = P;
				while (P < Len && NamePath[P] != '.' && NamePath[P] != '-') P++;
				Name = NamePath.Substring(Start, P - Start);
				if (P < Len && NamePath[P] == '.') P++;
				if (P < Len && NamePath[P] == '-') P++;
				if (P < Len && NamePath[P] == '>') P++;
				Found = TComponentHelper.FindComponent(Current, Name);
				if (Found == null && SysUtils.SameText(Name, "Owner", TLocaleOptions.loInvariantLocale)) Found = Current;
				if (Found == null) return null;
				Current = Found;
			}
			return Current;
		}

		/// <summary>
		/// True when Owner is Component itself or one of its owners.
		/// </summary>
		public static bool OwnedBy(Component Component, Component Owner)
		{
			while (Component != null)
			{
				if (object.Equals(Component, Owner)) return true;
				Component = TComponentHelper.get_Owner(Component);
			}
			return false;
		}

		#endregion

		#region Fixups

		/// <summary>
		/// Resolves every global fixup whose root component now exists (or whose property was set
		/// meanwhile) and clears csFixups on the instances that have no fixups left.
		/// </summary>
		public static void GlobalFixupReferences()
		{
			TList LGlobalList;
			TList LFinishedList;
			TList LNotFinishedList;
			TPropertyFixup LFixup;
			Component LRoot;
			int I;
			int LIndex;

			if (FindGlobalComponentProcs.Count == 0) return;
			GlobalNameSpace.AcquireWriterLock(int.MaxValue);
			try
			{
				LGlobalList = GlobalFixupList.LockList();
				try
				{
					if (LGlobalList.Count > 0)
					{
						LFinishedList = new TList();
						LNotFinishedList = new TList();
						try
						{
							I = 0;
							while (I < LGlobalList.Count)
							{
								LFixup = LGlobalList[I] as TPropertyFixup;
								LRoot = FindGlobalComponent(LFixup.FRootName);
								if (LRoot != null || TypInfo.GetObjectProp(LFixup.FInstance, LFixup.FPropInfo, null) != null)
								{
									if (LRoot != null) LFixup.ResolveReference(FindNestedComponent(LRoot, LFixup.FName));
									// An instance counts as finished only while none of its other
									// fixups is still waiting.
									if (LFinishedList.IndexOf(LFixup.FInstance) < 0 && LNotFinishedList.IndexOf(LFixup.FInstance) < 0) LFinishedList.Add(LFixup.FInstance);
									LGlobalList.Delete(I);
									LFixup.Free();
								}
								else
								{
									LIndex = LFinishedList.IndexOf(LFixup.FInstance);
									if (LIndex != -1) LFinishedList.Delete(LIndex);
									if (LNotFinishedList.IndexOf(LFixup.FInstance) < 0) LNotFinishedList.Add(LFixup.FInstance);
									I++;
								}
							}
							for (I = 0; I < LFinishedList.Count; I++)
								if (LFinishedList[I] is Component)
									TComponentHelper.set_FComponentState(LFinishedList[I] as Component, TComponentHelper.get_FComponentState(LFinishedList[I] as Component) & ~TComponentState.csFixups);
						}
						finally
						{
							LNotFinishedList.Free();
							LFinishedList.Free();
						}
					}
				}
				finally
				{
					GlobalFixupList.UnlockList();
				}
			}
			finally
			{
				GlobalNameSpace.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Drops the global fixups of instances under Root (any root when null) that point into
		/// the root named RootName (any name when empty).
		/// </summary>
		public static void RemoveFixupReferences(Component Root, [In] string RootName)
		{
			TList LList;
			TPropertyFixup LFixup;
			int I;

			if (GlobalFixupList == null) return;
			LList = GlobalFixupList.LockList();
			try
			{
				for (I = LList.Count - 1; I >= 0; I--)
				{
					LFixup = LList[I] as TPropertyFixup;
					if ((Root == null || object.Equals(LFixup.FInstanceRoot, Root)) && (Borland.Delphi.Units.System.CompareStrings(RootName, "") == 0 || SysUtils.SameText(RootName, LFixup.FRootName, TLocaleOptions.loInvariantLocale)))
					{
						LList.Delete(I);
						LFixup.Free();
					}
				}
			}
			finally
			{
				GlobalFixupList.UnlockList();
			}
		}

		/// <summary>
		/// Drops every global fixup for the same instance and property as Fixup.
		/// </summary>
		internal static void RemoveGlobalFixup(TPropertyFixup Fixup)
		{
			TList LList;
			TPropertyFixup LFixup;
			int I;

			if (Fixup == null) return;
			LList = GlobalFixupList.LockList();
			try
			{
				for (I = LList.Count - 1; I >= 0; I--)
				{
					LFixup = LList[I] as TPropertyFixup;
					if (object.Equals(LFixup.FInstance, Fixup.FInstance) && object.Equals(LFixup.FPropInfo, Fixup.FPropInfo))
					{
						LList.Delete(I);
						LFixup.Free();
					}
				}
			}
			finally
			{
				GlobalFixupList.UnlockList();
			}
		}

		#endregion

		#region Inherited components

		/// <summary>
		/// Streams Instance in from the form resources of its class and of each ancestor class below
		/// RootAncestor, base class first. False when no class had a resource.
		/// </summary>
		public static bool InitInheritedComponent(Component Instance, [TAliasType(typeof(ClassReference))] ClassReference RootAncestor)
		{
			TList LSavedLoaded;
			bool Result;
			int I;

			GlobalNameSpace.AcquireWriterLock(int.MaxValue);
			try
			{
				if ((TComponentHelper.get_ComponentState(Instance) & (TComponentState.csLoading | TComponentState.csInline)) == 0)
				{
					// Components read at every level are collected and get Loaded once, after the
					// last level has been read.
					LSavedLoaded = GlobalLoaded;
					GlobalLoaded = new TList();
					try
					{
						Result = InitComponent(Instance, TObjectHelper.ClassType(Instance), RootAncestor);
						for (I = 0; I < GlobalLoaded.Count; I++)
							(Borland.Delphi.Units.System.GetClassHelper(GlobalLoaded[I] as Component, typeof(TComponentHelper)) as IComponentHost).Loaded();
					}
					finally
					{
						GlobalLoaded.Free();
						GlobalLoaded = LSavedLoaded;
					}
				}
				else
					Result = InitComponent(Instance, TObjectHelper.ClassType(Instance), RootAncestor);
			}
			finally
			{
				GlobalNameSpace.ReleaseWriterLock();
			}
			return Result;
		}

		private static bool InitComponent(Component Instance, ClassReference AClassType, ClassReference RootAncestor)
		{
			bool Result;

			if (AClassType == null || object.Equals(AClassType, RootAncestor) || object.Equals(AClassType.InstanceType(), typeof(Component))) return false;
			Result = InitComponent(Instance, TObjectHelper.ClassParent(AClassType), RootAncestor);
			return InternalReadComponentRes(AClassType, Instance) || Result;
		}

		/// <summary>
		/// Reads the manifest resource "ClassName.nfm" of the class's assembly into Instance; false
		/// when the assembly has no such resource.
		/// </summary>
		private static bool InternalReadComponentRes(ClassReference AClassType, Component Instance)
		{
			Stream LResource;
			TStream LStream;

			LResource = AClassType.InstanceType().Assembly.GetManifestResourceStream(TObjectHelper.ClassName(AClassType) + ".nfm");
			if (LResource == null) return false;
			LStream = LResource;
			try
			{
				LStream.ReadComponentRes(Instance);
			}
			finally
			{
				LStream.Free();
				LResource.Dispose();
			}
			return true;
		}

		#endregion

		#region Property comparison

		/// <summary>
		/// The ancestor can be compared against only when there is one and Root descends from the
		/// class of RootAncestor.
		/// </summary>
		public static bool AncestorIsValid(MarshalByRefObject Ancestor, Component Root, Component RootAncestor)
		{
			return Ancestor != null && RootAncestor != null && Root != null && TObjectHelper.InheritsFrom(TObjectHelper.ClassType(Root), TObjectHelper.ClassType(RootAncestor));
		}

		/// <summary>
		/// True when two collections of the same class and size stream to the same bytes.
		/// </summary>
		public static bool CollectionsEqual(TCollection C1, TCollection C2, Component Owner1, Component Owner2)
		{
			TMemoryStream S1;
			TMemoryStream S2;
			byte[] B1;
			byte[] B2;
			int I;

			if (C1 == null || C2 == null) return object.Equals(C1, C2);
			if (!object.Equals(C1.GetType(), C2.GetType())) return false;
			if (C1.Count != C2.Count) return false;
			S1 = new TMemoryStream();
			S2 = new TMemoryStream();
			try
			{
				WriteCollection(S1, C1, Owner1);
				WriteCollection(S2, C2, Owner2);
				if (S1.Size != S2.Size) return false;
				B1 = new byte[(int)S1.Size];
				B2 = new byte[(int)S2.Size];
				S1.Position = 0;
				S2.Position = 0;
				S1.ReadBuffer(B1, B1.Length);
				S2.ReadBuffer(B2, B2.Length);
				for (I = 0; I < B1.Length; I++)
					if (B1[I] != B2[I]) return false;
				return true;
			}
			finally
			{
				S2.Free();
				S1.Free();
			}
		}

		private static void WriteCollection(TStream Stream, TCollection Collection, Component Owner)
		{
			TWriter LWriter;

			LWriter = new TWriter(Stream, 1024);
			try
			{
				LWriter.Root = Owner;
				LWriter.FLookupRoot = Owner;
				LWriter.WriteCollection(Collection);
			}
			finally
			{
				LWriter.Free();
			}
		}

		/// <summary>
		/// True when the property need not be streamed: it equals the ancestor's value when there
		/// is a valid ancestor, else the declared default (ordinals), zero, empty or unassigned.
		/// </summary>
		public static bool IsDefaultPropertyValue(object Instance, MemberInfo PropInfo, TGetLookupInfoEvent OnGetLookupInfo, [Optional, DefaultParameterValue(null)] TWriter Writer, [Optional, DefaultParameterValue(null)] TFindMethodNameEvent OnFindMethodName)
		{
			MarshalByRefObject LAncestor = null;
			Component LRoot = null;
			Component LLookupRoot = null;
			Component LRootAncestor = null;
			bool LAncestorValid;
			object LObj;

			if (OnGetLookupInfo != null) OnGetLookupInfo(ref LAncestor, ref LRoot, ref LLookupRoot, ref LRootAncestor);
			LAncestorValid = AncestorIsValid(LAncestor, LRoot, LRootAncestor);
			if (!TypInfo.CanRead(PropInfo)) return true;
			if (!TypInfo.CanWrite(PropInfo))
			{
				// A read-only property counts only when it holds a subcomponent.
				if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PropInfo)) != TTypeKind.tkClass) return true;
				LObj = TypInfo.GetObjectProp(Instance, PropInfo, null);
				if (!(LObj is Component) || (TComponentHelper.get_ComponentStyle(LObj as Component) & TComponentStyle.csSubComponent) == 0) return true;
			}
			switch (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PropInfo)))
			{
				case TTypeKind.tkInteger:
				case TTypeKind.tkChar:
				case TTypeKind.tkEnumeration:
				case TTypeKind.tkSet:
				case TTypeKind.tkWChar:
					{
						int LValue = TypInfo.GetOrdProp(Instance, PropInfo);
						if (LAncestorValid) return LValue == TypInfo.GetOrdProp(LAncestor, PropInfo);
						int LDefault = TypInfo.GetOrdPropDefault(PropInfo);
						// Int32.MinValue means "no default", so such a value is always written.
						return LDefault != int.MinValue && LValue == LDefault;
					}
				case TTypeKind.tkFloat:
					{
						double LValue = TypInfo.GetFloatProp(Instance, PropInfo);
						if (LAncestorValid) return LValue == TypInfo.GetFloatProp(LAncestor, PropInfo);
						return LValue == 0;
					}
				case TTypeKind.tkString:
				case TTypeKind.tkLString:
				case TTypeKind.tkWString:
					{
						string LValue = TypInfo.GetWideStrProp(Instance, PropInfo);
						if (LAncestorValid) return Borland.Delphi.Units.System.CompareStrings(LValue, TypInfo.GetWideStrProp(LAncestor, PropInfo)) == 0;
						return Borland.Delphi.Units.System.CompareStrings(LValue, "") == 0;
					}
				case TTypeKind.tkInt64:
					{
						long LValue = TypInfo.GetInt64Prop(Instance, PropInfo);
						if (LAncestorValid) return LValue == TypInfo.GetInt64Prop(LAncestor, PropInfo);
						return LValue == 0;
					}
				case TTypeKind.tkVariant:
					{
						object LValue = TypInfo.GetVariantProp(Instance, PropInfo);
						if (LAncestorValid) return object.Equals(LValue, TypInfo.GetVariantProp(LAncestor, PropInfo));
						return LValue == null;
					}
				case TTypeKind.tkMethod:
					{
						TMethod LValue = TypInfo.GetMethodProp(Instance, PropInfo);
						if (LAncestorValid) return object.Equals(LValue.Code, TypInfo.GetMethodProp(LAncestor, PropInfo).Code);
						return (object)LValue.Code == null;
					}
				case TTypeKind.tkClass:
					return IsDefaultReference(TypInfo.GetObjectProp(Instance, PropInfo, null), LAncestorValid ? TypInfo.GetObjectProp(LAncestor, PropInfo, null) : null, LAncestorValid, LRoot, LRootAncestor, true);
				case TTypeKind.tkInterface:
					return IsDefaultReference(TypInfo.GetInterfaceProp(Instance, PropInfo), LAncestorValid ? TypInfo.GetInterfaceProp(LAncestor, PropInfo) : null, LAncestorValid, LRoot, LRootAncestor, false);
			}
			return true;
		}

		/// <summary>
		/// An object property is default when it is empty (as in the ancestor), or when it refers
		/// to the same component as the ancestor does, matched by name among the root's children.
		/// An object the instance owns (a subcomponent, a collection, a font...) is never default,
		/// so its own properties are always looked at.
		/// </summary>
		private static bool IsDefaultReference(object Value, object AncestorValue, bool AncestorValid, Component Root, Component RootAncestor, bool OwnedObjectsCount)
		{
			Component LValue;
			Component LAncestorValue;

			if (Value == null) return !AncestorValid || AncestorValue == null;
			LValue = Value as Component;
			if (LValue == null || (TComponentHelper.get_ComponentStyle(LValue) & TComponentStyle.csSubComponent) != 0) return !OwnedObjectsCount && AncestorValid && object.Equals(Value, AncestorValue);
			if (!AncestorValid) return false;
			if (object.Equals(Value, AncestorValue)) return true;
			LAncestorValue = AncestorValue as Component;
			return LAncestorValue != null && object.Equals(TComponentHelper.get_Owner(LAncestorValue), RootAncestor) && object.Equals(TComponentHelper.get_Owner(LValue), Root) && SysUtils.SameText(TComponentHelper.get_Name(LAncestorValue), TComponentHelper.get_Name(LValue), TLocaleOptions.loInvariantLocale);
		}

		#endregion

		#region Designer and threads

		/// <summary>
		/// Tells the root designer of Self, if any, that Item was inserted or removed.
		/// </summary>
		public static void NotifyDesigner(MarshalByRefObject Self, MarshalByRefObject Item, TOperation Operation)
		{
			IDesignerNotify LDesigner;

			LDesigner = (Borland.Delphi.Units.System.GetClassHelper(Self, typeof(TPersistentHelper)) as IPersistentNamed).GetRootDesigner();
			if (LDesigner != null) LDesigner.Notification(Item, Operation);
		}

		/// <summary>
		/// Two delegates are equal when both are null, or both call the same method on the same
		/// target.
		/// </summary>
		public static bool DelegatesEqual(Delegate A, Delegate B)
		{
			if ((object)A == null || (object)B == null) return (object)A == (object)B;
			return object.Equals(A.Target, B.Target) && object.Equals(A.Method, B.Method);
		}

		/// <summary>
		/// Runs the calls that worker threads queued for the main thread and says whether any ran.
		/// No thread class of this runtime queues such calls, so there is never one to run.
		/// </summary>
		public static bool CheckSynchronize([Optional, DefaultParameterValue(0)] int Timeout)
		{
			return false;
		}

		#endregion
	}
}
