/*
 * Declares the shared types of the component library: enums for component, shift, search, replace,
 * split and lifecycle settings, notify and exception callback delegates, small internal structs
 * that each bundle one to nine fields of filer, stream, action, resource or reader state, and the
 * interfaces that a component host, a persistent named object, a design collection, a designer and
 * a proxy type-info helper implement. No enum here gives explicit values, so every member takes
 * consecutive values from 0 in declaration order. The structs carry data only and declare no
 * methods.
 */
namespace Borland {
	namespace Vcl {
		/// <summary>
		/// Backed by byte, so the four members take values 0 to 3, with csTransient at 3.
		/// </summary>
		public enum ComponentStateFlags : byte {
			csInheritable,
			csCheckPropAvail,
			csSubComponent,
			csTransient
		}
		
		/// <summary>
		/// TNotifyEvent and InternalNotifyEvent share this signature but are distinct delegate
		/// types, so an instance of one cannot be assigned to a variable of the other without
		/// wrapping it in a new delegate.
		/// </summary>
		public delegate void TNotifyEvent(object Sender);
		public delegate void ExceptionEvent(System.Exception E);
		
		/// <summary>
		/// Seven members run from ssShift at 0 to ssDouble at 6, well inside the byte base type.
		/// </summary>
		public enum ShiftState : byte {
			ssShift,
			ssAlt,
			ssCtrl,
			ssLeft,
			ssRight,
			ssMiddle,
			ssDouble
		}
		
		public enum SearchMode : byte {
			mdReverseDir,
			mdUpperCase,
			mdLowerCase,
			mdLiteralChar
		}
		
		/// <summary>
		/// rfReplaceAll is 0 and rfIgnoreCase is 1.
		/// </summary>
		public enum ReplaceFlags : byte {
			rfReplaceAll,
			rfIgnoreCase
		}
		
		/// <summary>
		/// Values run from sdDelimiter at 0 to sdStrictDelimiter at 4.
		/// </summary>
		public enum SplitOptions : byte {
			sdDelimiter,
			sdQuoteChar,
			sdNameValueSeparator,
			sdLineBreak,
			sdStrictDelimiter
		}





		
		/// <summary>
		/// Twelve members occupy values 0 to 11 of the byte range, from csLoading to
		/// csNotificationSent.
		/// </summary>
		public enum ComponentLifecycle : byte {
			csLoading,
			csReading,
			csWriting,
			csDestroying,
			csDesigning,
			csAncestor,
			csUpdating,
			csFixups,
			csFreeNotification,
			csInline,
			csDesignInstance,
			csNotificationSent
		}
		
		/// <summary>
		/// LayoutKind.Auto lets the runtime order and pack fields as it chooses, so this struct and
		/// every other holder below that carries the same attribute cannot be passed to unmanaged
		/// code through the interop marshaler.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct GroupClassHolder {
			public Borland.Delphi.ClassReference AGroupClass;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ValueHolder {
			public object Value;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct InterfaceValueHolder {
			/// <summary>
			/// Intf is typed object, so any value fits there; only Value is restricted to
			/// Component.
			/// </summary>
			public object Intf;
			public System.ComponentModel.Component Value;
		}
		
		/// <summary>
		/// Being a struct with reference fields, a copy of ListPairHolder shares the same two TList
		/// objects as the original rather than duplicating the lists.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ListPairHolder {
			public TList FinishedList;
			public TList NotFinishedList;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct WriterHolder {
			public TWriter Writer;
		}
		
		/// <summary>
		/// DefineFilerScope, ReadFilerScope, WriteFilerScope and the FilerHolder variants each hold
		/// a single TFiler field, yet as distinct types one cannot be assigned to another even
		/// though their fields match.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct DefineFilerScope {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ReadFilerScope {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct WriteFilerScope {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ResultHolder {
			public string Result;
		}
		
		/// <summary>
		/// A default-initialised BindingFlag has Binding false.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct BindingFlag {
			public bool Binding;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct InstancePropPath {
			public System.MarshalByRefObject AInstance;
			public string PropPath;
		}

		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct RenameValueHolder {
			public string OldName;
			public string Value;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct FilerHolder {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct AncestorInstanceHolder {
			public System.ComponentModel.Component Instance;
			public Borland.Delphi.ClassReference RootAncestor;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct InstancePropInfo {
			public System.MarshalByRefObject Instance;
			public System.Reflection.MemberInfo PropInfo;
		}
		
		/// <summary>
		/// A default ResourceLookup has all three fields null, including ResourceAssembly.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ResourceLookup {
			public string BaseName;
			public System.Reflection.Assembly ResourceAssembly;
			public string ResName;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct AncestorHolder {
			public TDataModule Ancestor;
		}


		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct StringHolder {
			public string S;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct FilerContextHolder {
			public TFiler Filer;
		}
		
		/// <summary>
		/// ActionUpdateState and ActionExecuteState have the same single TBasicAction field but are
		/// separate types.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ActionUpdateState {
			public TBasicAction Action;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ActionExecuteState {
			public TBasicAction Action;
		}











		
		/// <summary>
		/// Same signatures as TNotifyEvent and ExceptionEvent, but these internal copies are
		/// visible only inside this assembly.
		/// </summary>
		internal delegate void InternalNotifyEvent(object Sender);
		internal delegate void InternalExceptionEvent(System.Exception E);

		
		/// <summary>
		/// SubComponents is an array reference, so copying this struct shares the array and its
		/// elements rather than cloning them.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ComponentReaderState {
			public string CompName;
			public System.ComponentModel.Component[] SubComponents;
			public TFilerFlags Flags;
			public System.ComponentModel.Component Component;
			public string CompClass;
			public System.ComponentModel.Component Result;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct FilerHolderA {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct FilerHolderB {
			public TFiler Filer;
		}




		
		/// <summary>
		/// AncestorValid is false in a zero-initialised instance, with the three reference fields
		/// null.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct PropertyAncestorState {
			public System.Reflection.MemberInfo PropInfo;
			public System.Type PropType;
			public System.MarshalByRefObject Instance;
			public bool AncestorValid;
		}


		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct StreamReadState {
			public TStream Stream;
		}

		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct StreamWriteState {
			public TStream Stream;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct FilerHolderC {
			public TFiler Filer;
		}
		
		/// <summary>
		/// The largest holder, with nine fields including a writer, the OnFindMethodName callback
		/// and several component roots; a default instance has every reference null and
		/// AncestorValid false.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ReaderLookupState {
			public object Instance;
			public System.Reflection.MemberInfo PropInfo;
			public bool AncestorValid;
			public System.MarshalByRefObject Ancestor;
			public System.ComponentModel.Component RootAncestor;
			public System.ComponentModel.Component Root;
			public TFindMethodNameEvent OnFindMethodName;
			public TWriter Writer;
			public System.ComponentModel.Component LookupRoot;
		}
		
		/// <summary>
		/// ComVisible(false) hides the interface from COM clients, and CLSCompliant(false) marks it
		/// as outside the Common Language Specification, so languages limited to CLS features need
		/// not support it.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public interface IComponentHost {
			/// <summary>
			/// Both set_Name and SetName are declared with the same parameter and attributes, so an
			/// implementer must supply each one separately; In on a string parameter only sets its
			/// marshaling direction.
			/// </summary>
			void set_Name([System.Runtime.InteropServices.In()] [TComponentName()] string NewName);
			bool UpdateAction(TBasicAction Action);
			void SetParentComponent(System.ComponentModel.Component Value);
			bool HasParent();
			System.ComponentModel.Component GetParentComponent();
			bool ExecuteAction(TBasicAction Action);
			void WriteState(TWriter Writer);
			void ValidateInsert(System.ComponentModel.Component AComponent);
			void ValidateContainer(System.ComponentModel.Component AComponent);
			void ValidateRename(System.ComponentModel.Component AComponent, [System.Runtime.InteropServices.In()] string CurName, [System.Runtime.InteropServices.In()] string NewName);
			void Updated();
			void Updating();
			void SetChildOrder(System.ComponentModel.Component Child, int Order);
			void SetName([System.Runtime.InteropServices.In()] [TComponentName()] string NewName);
			void ReadState(TReader Reader);
			void PaletteCreated();
			void Notification(System.ComponentModel.Component AComponent, TOperation Operation);
			void Loaded();
			System.ComponentModel.Component GetChildParent();
			System.ComponentModel.Component GetChildOwner();
			/// <summary>
			/// GetChildren receives a TGetChildProc callback together with a Root component.
			/// </summary>
			void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root);
		}
		
		/// <summary>
		/// Carries the same COM and CLS markings as IComponentHost.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public interface IPersistentNamed {
			void AssignTo(System.MarshalByRefObject Dest);
			void DefineProperties(TFiler Filer);
			void Assign(System.MarshalByRefObject Source);
			/// <summary>
			/// Returns the IDesignerNotify interface declared below.
			/// </summary>
			IDesignerNotify GetRootDesigner();
			string GetNamePath();
			System.MarshalByRefObject GetOwner();
		}
		
		public delegate void DataModuleEvent(TDataModule DataModule);
		public delegate void DataModuleHandler(TDataModule DataModule);

		
		/// <summary>
		/// The Guid attribute fixes the interface identifier that COM interop uses for this type,
		/// so changing it breaks any binding made against the old identifier.
		/// </summary>
		[System.Runtime.InteropServices.Guid("1FB62321-44A7-11D0-9E93-0020AF3D82DA")]
		public interface IChangeNotifier {
			void Changed();
		}



		
		/// <summary>
		/// GetItemAttr takes both an attribute index and an item index, while GetAttr takes only
		/// the attribute index.
		/// </summary>
		public interface IDesignCollection {
			int GetAttrCount();
			string GetAttr(int Index);
			string GetItemAttr(int Index, int ItemIndex);
		}
		
		public interface IDesignCollectionItem {
			System.MarshalByRefObject GetOwner();
		}

		
		/// <summary>
		/// Extends IServiceProvider, so implementers must also provide GetService, and like
		/// IChangeNotifier it carries its own fixed Guid.
		/// </summary>
		[System.Runtime.InteropServices.Guid("B971E807-E3A6-11D1-AAB1-00C04FB16FBC")]
		public interface IDesignerNotify : System.IServiceProvider {
			void Modified();
			void Notification(System.MarshalByRefObject AnObject, TOperation Operation);
		}











		
		/// <summary>
		/// GetMethodProp and GetUnitName return a bool and deliver their value through an out
		/// parameter, which C# requires them to assign on every return path.
		/// </summary>
		public interface IProxyTypInfoSupport {
			bool GetMethodProp(object AInstance, System.Reflection.MemberInfo APropInfo, out Borland.Delphi.TMethod AMethod);
			bool SetMethodProp(object AInstance, System.Reflection.MemberInfo APropInfo, [System.Runtime.InteropServices.In()] Borland.Delphi.TMethod AMethod);
			bool GetUnitName(System.Type ATypeInfo, out string AUnitName);
		}
	}
}
