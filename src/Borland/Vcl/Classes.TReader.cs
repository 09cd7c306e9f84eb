/*
 * Reads the binary component stream format produced by TWriter and rebuilds components, their
 * published properties, child components and collections from it. Every read passes through a
 * private byte buffer refilled from FStream, so FBufPos and FBufCount must stay in step with the
 * stream. Value readers peek a one-byte TValueType tag (NextValue), then consume it and its
 * payload. Property values that name other components are queued as fixups and resolved only after
 * the whole tree is read; components are then sent Loaded. Reading can start from
 * ReadRootComponent, ReadComponents or ReadComponent, and the OnError handler can choose to
 * swallow many failures.
 */
#pragma warning disable 1591

namespace Borland.Vcl {
using System;
using Borland.Delphi;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using Borland.Vcl;

/// <summary>
/// Deserializer for component streams; pairs with TWriter, which writes the same tagged value
/// layout that these methods consume.
/// </summary>
[Borland.Delphi.TUnitName("Borland.Vcl.Classes")]
public class TReader : TFiler, System.IDisposable
{
	/// <summary>
	/// Owner given to components created while reading; ReadDataInner swaps it per child level and
	/// restores it afterwards.
	/// </summary>
	internal System.ComponentModel.Component FOwner;
	[Browsable(false)]
	public System.ComponentModel.Component Owner {
		get {
			return FOwner;
		}
		set {
			FOwner = value;
		}
	}

	/// <summary>
	/// Parent handed to new components via SetParentComponent; ReadComponent and ReadDataInner save
	/// and restore it around each nested level.
	/// </summary>
	internal System.ComponentModel.Component FParent;
	[Browsable(false)]
	public System.ComponentModel.Component Parent {
		get {
			return FParent;
		}
		set {
			FParent = value;
		}
	}

	/// <summary>
	/// Pending TPropertyFixup entries for component and interface references; null when no read is
	/// in progress, in which case ReadData creates its own list.
	/// </summary>
	internal TList FFixups = null;
	/// <summary>
	/// Components that will receive Loaded once reading finishes; ReadComponent requires it to be
	/// non-null, so BeginReferences or ReadRootComponent must set it first.
	/// </summary>
	internal TList FLoaded = null;
	/// <summary>
	/// Builds a component of the given class, preferring a constructor that takes the owner
	/// component. Failing that, it uses a parameterless constructor and inserts the result into
	/// Owner by hand. When neither constructor exists it reports through Error and returns null,
	/// whatever the handler decides.
	/// </summary>
	internal System.ComponentModel.Component CreateComponentFromType([TAliasType(typeof(ClassReference))] ClassReference ComponentClass, System.ComponentModel.Component Owner)
	{
		System.ComponentModel.Component result = default(System.ComponentModel.Component);
		System.Reflection.ConstructorInfo C = default(System.Reflection.ConstructorInfo);
		System.Type [] TypesArray1 = default (System.Type[]);
		TypesArray1 = new Type[1];
		TypesArray1[0] = typeof(System.ComponentModel.Component);
		object [] ParamsArray2 = default (object[]);
		// Looks for a public constructor whose single parameter is typed Component.
		C = TObjectHelper.ClassInfo(ComponentClass).GetConstructor(TypesArray1);
		if (C != null) {
			ParamsArray2 = new object[1];
			ParamsArray2[0] = Owner;
			result = C.Invoke(ParamsArray2) as System.ComponentModel.Component;
		} else {
			TypesArray1 = new Type[0];
			C = TObjectHelper.ClassInfo(ComponentClass).GetConstructor(TypesArray1);
			if (C != null) {
				ParamsArray2 = new object[0];
				result = C.Invoke(ParamsArray2) as System.ComponentModel.Component;
			// A parameterless constructor does not know its owner, so ownership is set up
			// explicitly here; with a null Owner the component stays unowned.
			if (Owner != null)
				TComponentHelper.InsertComponent(Owner, result);
		} else
		{
			Error(Borland.Delphi.Units.System.LoadTypeResString(typeof(Units.RTLConsts), "Borland.Vcl.RTLConsts:SNoConstructorFound"));
			result = null;
		}
		}
		return result;
	}
	/// <summary>
	/// Handler slots for the events below; each holds at most one delegate, since the add accessors
	/// replace rather than combine.
	/// </summary>
	internal TFindMethodEvent FOnFindMethod = null;
	internal TFindMethodInstanceEvent FOnFindMethodInstance = null;
	internal TSetNameEvent FOnSetName = null;
	internal TReferenceNameEvent FOnReferenceName = null;
	internal TAncestorNotFoundEvent FOnAncestorNotFound = null;
	internal TReaderError FOnError = null;
	internal TFindComponentClassEvent FOnFindComponentClass = null;
	internal TCreateComponentEvent FOnCreateComponent = null;
	internal TFindComponentInstanceEvent FOnFindComponentInstance = null;
	/// <summary>
	/// Resolves each queued fixup against the components now loaded. The name first passes through
	/// ReferenceName (and so OnReferenceName), then is searched under the fixup's instance root,
	/// then offered to OnFindComponentInstance. The local fixup list is released in all cases, even
	/// when a resolve throws.
	/// </summary>
	internal void DoFixupReferences()
	{
		if (FFixups != null)
		{
			try
			{
				for (int I = 0; I <= FFixups.Count - 1; ++I)
				{
					TPropertyFixup Fixup = default(TPropertyFixup);
					Fixup = FFixups[I] as TPropertyFixup;
					string Name = null;
					Name = Fixup.FName;
					ReferenceName(ref Name);
					object Instance = null;
					Instance = Units.Classes.FindNestedComponent(Fixup.FInstanceRoot, Name);
					if ((Instance == null) && (FOnFindComponentInstance != null))
						FOnFindComponentInstance(this, Name, ref Instance);
					// Drops any global copy first, so the same fixup is never tracked twice.
					Units.Classes.RemoveGlobalFixup(FFixups[I] as TPropertyFixup);
					// A still-unresolved reference that agrees to become global is moved to the
					// global fixup list and its slot cleared, so it now belongs to that list.
					// Otherwise it is resolved here, possibly to null.
					if ((Instance == null) && Fixup.MakeGlobalReference())
					{
						Units.Classes.GlobalFixupList.Add(FFixups[I]);
						FFixups[I] = null;
					}
					else
						Fixup.ResolveReference(Instance);
				}
			}
			finally
			{
				FreeFixups();
			}
		}
	}
	/// <summary>
	/// Guarantees that at least NumBytes unread bytes sit in FBuffer from FBufPos onward, refilling
	/// and growing the buffer if needed. Example: with 3 bytes left and NumBytes 10, the 3 bytes
	/// are kept at the front and the rest of the buffer is filled from the stream. If the stream
	/// still cannot supply enough bytes, EReadError is thrown.
	/// </summary>
	internal void EnsureAtLeast(int NumBytes)
	{
		int AvailBytes = 0;
		AvailBytes = FBufCount - FBufPos;
		if (AvailBytes < NumBytes)
		{
			ReadBuffer(AvailBytes, true);
			// A request larger than the whole buffer (for example a long string) requires a bigger
			// array. The bytes already buffered are copied over, and the new space is filled
			// without moving them.
			if ((FBuffer != null ? FBuffer.Length : 0) < NumBytes)
			{
				byte[] NewBuffer = new byte[NumBytes];
				if (FBuffer != null)
					Array.Copy(FBuffer, NewBuffer, FBuffer.Length);
				FBuffer = NewBuffer;
				ReadBuffer(FBufCount, false);
			}
			if ((FBufCount - FBufPos) < NumBytes)
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}
	}
	/// <summary>
	/// Frees every queued fixup and the list itself, then sets the field to null so ReadData will
	/// know to create a fresh list next time.
	/// </summary>
	internal void FreeFixups()
	{
		if (FFixups != null)
		{
			for (int I = 0; I <= FFixups.Count - 1; ++I)
				(FFixups[I] as TPropertyFixup).Free();
			FFixups.Free();
			FFixups = null;
		}
	}
	/// <summary>
	/// Maps a class name to a class reference by first scanning the public fields of Instance's
	/// class for a field whose type name ends with AClassName. If the first such field's type is
	/// not a MarshalByRefObject, null is returned without trying the registries. Only when no field
	/// matches does it fall back to FFinder or the global class registry.
	/// </summary>
	[return: TAliasType(typeof(ClassReference))]
	internal ClassReference GetFieldClass(object Instance, [In] string AClassName)
	{
		System.Reflection.FieldInfo [] Fields = null;
		Fields = TObjectHelper.ClassInfo(Borland.Delphi.Units.System.GetMetaClassOf(Instance)).GetFields();
		System.Reflection.FieldInfo field = default(System.Reflection.FieldInfo);
		int i = 0;
		while (((i <= ((Fields != null ? Fields.Length : 0) - 1)) && (!AClassNameIsPart(AClassName, Fields[i].FieldType.Name)))) {
			
			i++;
		}
		field = (i <= ((Fields != null ? Fields.Length : 0) - 1)) ? Fields[i] : null;
		if (field != null)
		{
			if (typeof(System.MarshalByRefObject).IsAssignableFrom(field.FieldType))
				return Borland.Delphi.Units.System.GetMetaClass(field.FieldType.TypeHandle);
			else
				return null;
		}
		else
		{
			if (FFinder != null)
				return FFinder.GetClass(AClassName);
			else
				return Units.Classes.GetClass(AClassName);
		}
	}
	/// <summary>
	/// Logical read position, which is the stream position minus the bytes buffered but not yet
	/// consumed. Example: stream at 4096 with FBufCount 4096 and FBufPos 100 gives 100.
	/// </summary>
	internal int GetPosition()
	{
		return (int)(FStream.Position - (FBufCount - FBufPos));
	}
	/// <summary>
	/// Refills FBuffer from the stream while keeping Keeping bytes at its front; MoveBuffer first
	/// copies the last Keeping bytes of the array to the start. FBufPos is reset to 0 and FBufCount
	/// counts the kept plus new bytes. A read that returns no bytes means the stream is exhausted,
	/// and raises EReadError.
	/// </summary>
	internal void ReadBuffer(int Keeping = 0, bool MoveBuffer = true)
	{
		if (MoveBuffer && (Keeping > 0))
			Array.Copy(FBuffer, (FBuffer != null ? FBuffer.Length : 0) - Keeping, FBuffer, 0, Keeping);
		FBufCount = FStream.Read(ref FBuffer, Keeping, (FBuffer != null ? FBuffer.Length : 0) - Keeping);
		if (FBufCount == 0)
			throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		FBufCount += Keeping;
		FBufPos = 0;
	}
	/// <summary>
	/// Looks up an inherited component by name in FLookupRoot, then asks OnAncestorNotFound. If
	/// both fail, raises EReadError quoting the name, so a successful call never returns null.
	/// </summary>
	protected internal virtual System.ComponentModel.Component FindAncestorComponent([In] string Name, [TAliasType(typeof(ClassReference))] ClassReference ComponentClass)
	{
		System.ComponentModel.Component result = default(System.ComponentModel.Component);
		string tmpName = null;
		tmpName = Name;
		result = null;
		if (FLookupRoot != null)
			result = TComponentHelper.FindComponent(FLookupRoot, tmpName);
		if (result == null)
		{
			if (FOnAncestorNotFound != null)
				FOnAncestorNotFound(this, tmpName, ComponentClass, ref result);
			if (result == null)
				throw EStreamError.CreateFmt(EReadError.MetaEReadError.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Units.RTLConsts), "Borland.Vcl.RTLConsts:SAncestorNotFound"), new object [] {tmpName});
		}
		return result;
	}
	/// <summary>
	/// Reading goes through GetPosition so buffered bytes are accounted for; assigning seeks and
	/// discards the buffer.
	/// </summary>
	[Browsable(false)]
	public int Position {
		get {
			return GetPosition();
		}
		set {
			SetPosition(value);
		}
	}

	/// <summary>
	/// The accessor methods are synchronized on this reader instance, so a get and a set of the
	/// same handler do not interleave.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TReaderError get_OnError()
	{
		return FOnError;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnError(TReaderError Value)
	{
		FOnError = Value;
	}
	/// <summary>
	/// Each event in this class follows the same pattern: add replaces the stored handler instead
	/// of combining, and remove clears it only when passed the exact delegate currently stored.
	/// </summary>
	[Browsable(false)]
	public event TReaderError OnError
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			set_OnError(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			if (get_OnError() == value)
				set_OnError(null);
		}
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TFindMethodEvent get_OnFindMethod()
	{
		return FOnFindMethod;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnFindMethod(TFindMethodEvent Value)
	{
		FOnFindMethod = Value;
	}
	[Browsable(false)]
	public event TFindMethodEvent OnFindMethod
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			set_OnFindMethod(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			if (get_OnFindMethod() == value)
				set_OnFindMethod(null);
		}
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TFindMethodInstanceEvent get_OnFindMethodInstance()
	{
		return FOnFindMethodInstance;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnFindMethodInstance(TFindMethodInstanceEvent Value)
	{
		FOnFindMethodInstance = Value;
	}
	[Browsable(false)]
	public event TFindMethodInstanceEvent OnFindMethodInstance
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			set_OnFindMethodInstance(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			if (get_OnFindMethodInstance() == value)
				set_OnFindMethodInstance(null);
		}
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TSetNameEvent get_OnSetName()
	{
		return FOnSetName;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnSetName(TSetNameEvent Value)
	{
		FOnSetName = Value;
	}
	[Browsable(false)]
	public event TSetNameEvent OnSetName
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			set_OnSetName(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			if (get_OnSetName() == value)
				set_OnSetName(null);
		}
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TReferenceNameEvent get_OnReferenceName()
	{
		return FOnReferenceName;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnReferenceName(TReferenceNameEvent Value)
	{
		FOnReferenceName = Value;
	}
	[Browsable(false)]
	public event TReferenceNameEvent OnReferenceName
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			set_OnReferenceName(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			if (get_OnReferenceName() == value)
				set_OnReferenceName(null);
		}
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TAncestorNotFoundEvent get_OnAncestorNotFound()
	{
		return FOnAncestorNotFound;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnAncestorNotFound(TAncestorNotFoundEvent Value)
	{
		FOnAncestorNotFound = Value;
	}
	[Browsable(false)]
	public event TAncestorNotFoundEvent OnAncestorNotFound
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			set_OnAncestorNotFound(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			if (get_OnAncestorNotFound() == value)
				set_OnAncestorNotFound(null);
		}
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TCreateComponentEvent get_OnCreateComponent()
	{
		return FOnCreateComponent;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnCreateComponent(TCreateComponentEvent Value)
	{
		FOnCreateComponent = Value;
	}
	[Browsable(false)]
	public event TCreateComponentEvent OnCreateComponent
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			set_OnCreateComponent(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			if (get_OnCreateComponent() == value)
				set_OnCreateComponent(null);
		}
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TFindComponentClassEvent get_OnFindComponentClass()
	{
		return FOnFindComponentClass;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnFindComponentClass(TFindComponentClassEvent Value)
	{
		FOnFindComponentClass = Value;
	}
	[Browsable(false)]
	public event TFindComponentClassEvent OnFindComponentClass
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			set_OnFindComponentClass(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			if (get_OnFindComponentClass() == value)
				set_OnFindComponentClass(null);
		}
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TFindComponentInstanceEvent get_OnFindComponentInstance()
	{
		return FOnFindComponentInstance;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnFindComponentInstance(TFindComponentInstanceEvent Value)
	{
		FOnFindComponentInstance = Value;
	}
	[Browsable(false)]
	public event TFindComponentInstanceEvent OnFindComponentInstance
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			set_OnFindComponentInstance(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			if (get_OnFindComponentInstance() == value)
				set_OnFindComponentInstance(null);
		}
	}
	/// <summary>
	/// Finds the class to instantiate for a streamed class name: fields of Root first, then fields
	/// of FLookupRoot when it differs from Root. OnFindComponentClass may then replace the result.
	/// Anything null or not derived from Component ends in ClassNotFound.
	/// </summary>
	[return: TAliasType(typeof(ClassReference))]
	internal ClassReference FindComponentClass([In] string ClassName)
	{
		ClassReference result = default(ClassReference);
		result = GetFieldClass(Root, ClassName);
		if ((result == null) && (FLookupRoot != null) && (!object.Equals(FLookupRoot, Root)))
			result = GetFieldClass(FLookupRoot, ClassName);
		if (FOnFindComponentClass != null)
			FOnFindComponentClass(this, ClassName, ref result);
		if ((result == null) || (!TObjectHelper.InheritsFrom(result, Borland.Delphi.Units.System.GetMetaClass(typeof(System.ComponentModel.Component).TypeHandle))))
			Units.Classes.ClassNotFound(ClassName);
		return result;
	}
	/// <summary>
	/// Name of the property currently being read (the last segment of a dotted path).
	/// DefineProperty and DefineBinaryProperty compare against it and set it to empty once they
	/// consume the value.
	/// </summary>
	internal string FPropName;
	protected internal string PropName {
		get {
			return FPropName;
		}
	}

	/// <summary>
	/// Class finder created per read from the root's class and freed in a finally block;
	/// GetFieldClass uses it before the global registry.
	/// </summary>
	internal TClassFinder FFinder = null;
	/// <summary>
	/// Tells ReadProperty's outer handler whether an exception may be passed to OnError instead of
	/// propagating. It is cleared while custom DefineProperties code runs.
	/// </summary>
	internal bool FCanHandleExcepts = (false);
	protected internal bool CanHandleExceptions {
		get {
			return FCanHandleExcepts;
		}
	}

	/// <summary>
	/// Reports a problem to OnError and returns its verdict. True means "ignore and continue"; with
	/// no handler it returns false and callers rethrow.
	/// </summary>
	protected internal virtual bool Error([In] string Message)
	{
		bool result = false;
		if (FOnError != null)
			FOnError(this, Message, ref result);
		return result;
	}
	/// <summary>
	/// Resolves a method by name on Root's class. Handled starts true only when the method was not
	/// found; OnFindMethod may supply a method and clear Handled. If Handled is still true
	/// afterwards, PropValueError is raised.
	/// </summary>
	protected internal virtual MemberInfo FindMethod(System.ComponentModel.Component Root, [In] string MethodName)
	{
		MemberInfo result = TObjectHelper.MethodAddress(Borland.Delphi.Units.System.GetMetaClassOf(Root), MethodName);
		bool Handled = (result == null);
		if (FOnFindMethod != null)
			FOnFindMethod(this, MethodName, ref result, ref Handled);
		if (Handled)
			Units.Classes.PropValueError();
		return result;
	}
	/// <summary>
	/// Produces a method pointer (Code plus Data object) for an event property. With an
	/// OnFindMethodInstance handler, the pointer is prefilled from Root and the handler may
	/// redirect it. If no handler exists, or the handler leaves Handled true, the lookup falls back
	/// to FindMethod on Root, which can raise.
	/// </summary>
	protected internal virtual TMethod FindMethodInstance(System.ComponentModel.Component Root, [In] string MethodName)
	{
		TMethod result = default(TMethod);
		bool Handled = default(bool);
		if (FOnFindMethodInstance != null)
		{
			result.Code = TObjectHelper.MethodAddress(Borland.Delphi.Units.System.GetMetaClassOf(Root), MethodName);
			result.Data = Root;
			Handled = result.Code == null;
			FOnFindMethodInstance(this, MethodName, ref result, ref Handled);
		}
		else
			Handled = true;
		if (Handled)
		{
			result.Data = Root;
			result.Code = FindMethod(Root, MethodName);
		}
		return result;
	}
	/// <summary>
	/// Lets OnSetName rename the component before the name is applied through its component helper.
	/// </summary>
	protected internal virtual void SetName(System.ComponentModel.Component Component, ref string Name)
	{
		if (FOnSetName != null)
			FOnSetName(this, Component, ref Name);
		(Borland.Delphi.Units.System.GetClassHelper(Component, typeof(TComponentHelper)) as IComponentHost).set_Name(Name);
	}
	/// <summary>
	/// Reads one property record: a name, which may be a dotted path, followed by its value. Each
	/// path segment except the last must be an object-valued published property, and is walked
	/// into. The last segment is set either as a published property or through the instance's
	/// DefineProperties callbacks. Errors are wrapped with the instance name and path, and then may
	/// be swallowed by OnError.
	/// </summary>
	protected internal void ReadProperty(System.MarshalByRefObject AInstance)
	{
		try
		{
			string PropPath = null;
			PropPath = ReadStr();
			try
			{
				int I = 0, J = 0;
				System.MarshalByRefObject Instance = default (System.MarshalByRefObject);
				MemberInfo PropInfo = default (MemberInfo);
				I = 1;
				Instance = AInstance;
				FCanHandleExcepts = true;
				for(J = PropPath==null ? 0 : PropPath.Length; ; I = I+1) 
				{
					int Start = I;
					while ((I <= J) && (PropPath[I-1] != '.'))
						I++;
					FPropName = Borland.Delphi.Units.System.CopyString(PropPath, Start, I - Start);
					if (I > J)
						break;
					PropInfo = Units.TypInfo.GetPropInfo(TObjectHelper.ClassType(Instance), FPropName, default(TTypeKinds));
					if (PropInfo == null)
						PropertyError(FPropName);
					object Obj = null;
					if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PropInfo)) == TTypeKind.tkClass)
						Obj = Units.TypInfo.GetObjectProp(Instance, PropInfo, null);
					// An intermediate segment that is not a MarshalByRefObject cannot be walked
					// into. Its value is skipped so the stream stays aligned, and then a read
					// error is raised.
					if (!(Obj is System.MarshalByRefObject))
					{
						SkipValue();
						Units.Classes.ReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Units.RTLConsts), "Borland.Vcl.RTLConsts:SInvalidPropertyPath"));
					}
					Instance = Obj as System.MarshalByRefObject;
				}
				PropInfo = Units.TypInfo.GetPropInfo(TObjectHelper.ClassType(Instance), FPropName, default(TTypeKinds));
				if (PropInfo != null)
				{
					ReadPropValue(Instance, PropInfo);
				}
				else
				{
					// Handlers are disabled while DefineProperties runs; DefineBinaryProperty
					// re-enables them just before user read code. A matching DefineProperty call
					// empties FPropName, so a name that is still present means nobody consumed the
					// value.
					FCanHandleExcepts = false;
					(Borland.Delphi.Units.System.GetClassHelper(Instance, typeof(TPersistentHelper)) as IPersistentNamed).DefineProperties(this);
					FCanHandleExcepts = true;
					if (!string.IsNullOrEmpty(FPropName))
						PropertyError(FPropName);
				}
			}
			catch (Exception E)
			{
				// Wraps any failure as EReadError naming the component (or its class name when
				// unnamed), the path and the original message.
				System.Exception E1 = E;
				string s = "";
				if (AInstance is System.ComponentModel.Component)
					s = TComponentHelper.get_Name(AInstance as System.ComponentModel.Component);
				if (string.IsNullOrEmpty(s))
					s = TObjectHelper.ClassName(Borland.Delphi.Units.System.GetMetaClassOf(AInstance));
				throw EStreamError.CreateFmt(EReadError.MetaEReadError.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Units.RTLConsts), "Borland.Vcl.RTLConsts:SPropertyException"), new object [] {s, Units.TypInfo.DotSep, PropPath, E1.Message});
			}
		}
		catch (Exception e_2)
		{
			System.Exception E = e_2;
			// Rethrows unless exception handling is enabled and OnError returns true; in that case
			// the property is dropped and reading continues.
			if ((!FCanHandleExcepts) || (!Error(E.Message)))
				throw;
		}
	}
	/// <summary>
	/// Reads a component body: its property list up to the null terminator, then its child
	/// components up to a second terminator. Children are created under the parent and owner the
	/// instance supplies; Root stands in for a null owner. The previous Parent and Owner come back
	/// even if reading fails.
	/// </summary>
	internal void ReadDataInner(System.ComponentModel.Component Instance)
	{
		while (!EndOfList())
			ReadProperty(Instance);
		ReadListEnd();
		System.ComponentModel.Component SaveParent = Parent;
		System.ComponentModel.Component SaveOwner = Owner;
		Parent = (Borland.Delphi.Units.System.GetClassHelper(Instance, typeof(TComponentHelper)) as IComponentHost).GetChildParent();
		try
		{
			Owner = (Borland.Delphi.Units.System.GetClassHelper(Instance, typeof(TComponentHelper)) as IComponentHost).GetChildOwner();
			if (Owner == null)
				Owner = Root;
			while (!EndOfList())
				ReadComponent(null);
			ReadListEnd();
		}
		finally
		{
			Parent = SaveParent;
			Owner = SaveOwner;
		}
	}
	/// <summary>
	/// Reads one streamed value into a published property, choosing the reader by the property's
	/// type kind. Read-only properties are rejected unless they hold a component flagged
	/// csSubComponent.
	/// </summary>
	protected internal void ReadPropValue(System.MarshalByRefObject Instance, MemberInfo PropInfo)
	{
		if (!Units.TypInfo.CanWrite(PropInfo))
			if ((TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PropInfo)) != TTypeKind.tkClass) || !(Units.TypInfo.GetObjectProp(Instance, PropInfo, null) is System.ComponentModel.Component) || (TComponentHelper.get_ComponentStyle(Units.TypInfo.GetObjectProp(Instance, PropInfo, null) as System.ComponentModel.Component) & TComponentStyle.csSubComponent) == 0)
				Units.Classes.ReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadOnlyProperty"));
		Type PropType = TPropInfoHelper.PropType(PropInfo);
		switch (TTypeInfoHelper.Kind(PropType))
		{
			case TTypeKind.tkInteger:
			{
				// Integer properties may be streamed as identifiers (for example color names);
				// SetIdentProp maps them through the registered IdentToInt converter.
				if (NextValue() == TValueType.vaIdent)
					SetIdentProp(Instance, PropInfo, ReadIdent());
				else
					Units.TypInfo.SetOrdProp(Instance, PropInfo, ReadInteger());
				break;
			}
			case TTypeKind.tkChar:
			{
				Units.TypInfo.SetOrdProp(Instance, PropInfo, (byte)ReadAnsiChar());
				break;
			}
			case TTypeKind.tkWChar:
			{
				Units.TypInfo.SetOrdProp(Instance, PropInfo, ReadWideChar());
				break;
			}
			case TTypeKind.tkEnumeration:
			{
				Units.TypInfo.SetEnumProp(Instance, PropInfo, ReadIdent());
				break;
			}
			case TTypeKind.tkFloat:
			{
				Units.TypInfo.SetFloatProp(Instance, PropInfo, ReadFloat());
				break;
			}
			case TTypeKind.tkLString:
			{
				AnsiString Value = default(AnsiString);
				Value.Data = Borland.Delphi.Units.System.StringToBytes(ReadString());
				Units.TypInfo.SetAnsiStrProp(Instance, PropInfo, Value);
				break;
			}
			case TTypeKind.tkString:
			case TTypeKind.tkWString:
			{
				Units.TypInfo.SetWideStrProp(Instance, PropInfo, ReadWideString());
				break;
			}
			case TTypeKind.tkSet:
			{
				Units.TypInfo.SetSetProp(Instance, PropInfo, ReadSetAsText(PropType));
				break;
			}
			case TTypeKind.tkClass:
			{
				switch (NextValue())
				{
					case TValueType.vaNil:
					{
						ReadValue();
						Units.TypInfo.SetObjectProp(Instance, PropInfo, null, true);
						break;
					}
					case TValueType.vaCollection:
					{
						ReadValue();
						ReadCollection(Units.TypInfo.GetObjectProp(Instance, PropInfo, null) as TCollection);
						break;
					}
					// Any other tag is read as an identifier naming a component. It is queued in
					// FFixups rather than resolved now, because the target may appear later in the
					// stream; FFixups must therefore exist.
					default:
					{
						FFixups.Add(new TPropertyFixup(Instance, Root, PropInfo, "", ReadIdent()));
						break;
					}
				}
				break;
			}
			case TTypeKind.tkMethod:
			{
				if (NextValue() == TValueType.vaNil)
				{
					ReadValue();
					Units.TypInfo.SetMethodProp(Instance, PropInfo, TMethod.Empty());
					break;
				}
				// A method pointer whose Code comes back null leaves the event property unchanged
				// rather than clearing it.
				TMethod Method = FindMethodInstance(Root, ReadIdent());
				if (Method.Code != null)
					Units.TypInfo.SetMethodProp(Instance, PropInfo, Method);
				break;
			}
			case TTypeKind.tkVariant:
			{
				Units.TypInfo.SetVariantProp(Instance, PropInfo, ReadVariant());
				break;
			}
			case TTypeKind.tkInt64:
			{
				Units.TypInfo.SetInt64Prop(Instance, PropInfo, ReadInt64());
				break;
			}
			case TTypeKind.tkInterface:
			{
				if (NextValue() == TValueType.vaNil)
				{
					ReadValue();
					object Intf = null;
					Units.TypInfo.SetInterfaceProp(Instance, PropInfo, Intf);
				}
				else
					FFixups.Add(new TPropertyFixup(Instance, Root, PropInfo, "", ReadIdent()));
				break;
			}
			case TTypeKind.tkUnknown:
			{
				break;
			}
		}
	}
	/// <summary>
	/// Gives OnReferenceName a chance to rewrite a component name before fixups search for it.
	/// </summary>
	protected internal virtual void ReferenceName(ref string Name)
	{
		if (FOnReferenceName != null)
			FOnReferenceName(this, ref Name);
	}
	/// <summary>
	/// Skips the pending value before reporting, so if the error is swallowed the stream is already
	/// at the next property.
	/// </summary>
	protected internal void PropertyError([In] string Name)
	{
		SkipValue();
		Units.Classes.PropertyNotFound(Name);
	}
	/// <summary>
	/// Top-level callers arrive with no fixup list and get one for the duration: read, resolve
	/// fixups, then free the list even on failure. Nested calls inside an existing read reuse the
	/// outer list, leaving resolution to the outermost caller.
	/// </summary>
	protected internal void ReadData(System.ComponentModel.Component Instance)
	{
		if (FFixups == null)
		{
			FFixups = new TList();
			try
			{
				ReadDataInner(Instance);
				DoFixupReferences();
			}
			finally
			{
				FreeFixups();
			}
		}
		else
			ReadDataInner(Instance);
	}
	/// <summary>
	/// Turns the set's element names into its numeric value via GetSetValue.
	/// </summary>
	protected internal int ReadSet(Type SetType)
	{
		return Convert.ToInt32(Units.TypInfo.GetSetValue(SetType, ReadSetAsText(SetType)));
	}
	/// <summary>
	/// Reads a vaSet value: element names, each a short string, ending with an empty string.
	/// Returns them space-separated with a leading space. Example: "fsBold", "fsItalic", "" gives "
	/// fsBold fsItalic". On any failure the rest of the set body is skipped before rethrowing.
	/// </summary>
	protected internal string ReadSetAsText(Type SetType)
	{
		string result = "";
		try
		{
			TValueType Sep = default(TValueType);
			Sep = ReadValue();
			if (Sep != TValueType.vaSet)
				Units.Classes.PropValueError();
			string S = null;
			result = "";
			do
			{
				S = ReadStr();
				if (S != "")
					result = result + " " + S;
			} while (!(S == ""));
		}
		catch
		{
			SkipSetBody();
			throw;
		}
		return result;
	}
	/// <summary>
	/// Buffer size and stream are handled by TFiler; the buffer is refilled on demand by
	/// EnsureAtLeast and Read.
	/// </summary>
	public TReader(TStream Stream, int BufSize) : base(Stream, BufSize)
	{
	}
	/// <summary>
	/// Set by Dispose so the stream is repositioned only once.
	/// </summary>
	protected internal bool Disposed_ = false;
	/// <summary>
	/// Seeks to an absolute offset and empties the buffer; the next read refills from the new
	/// position.
	/// </summary>
	protected internal void SetPosition(int Value)
	{
		FStream.Seek(Value, TSeekOrigin.soBeginning);
		FBufPos = 0;
		FBufCount = 0;
	}
	/// <summary>
	/// Consumes Count bytes, reading them in chunks no larger than the size of a pointer, through
	/// the buffered Read so position bookkeeping stays correct.
	/// </summary>
	protected internal unsafe void SkipBytes(int Count)
	{
		byte[] Buffer = new byte[256];
		do
		{
			if (Count > sizeof(System.IntPtr))
			{
				Read(ref Buffer, sizeof(System.IntPtr));
				Count -= sizeof(System.IntPtr);
			}
			else
			{
				Read(ref Buffer, Count);
				Count = 0;
			}
		} while (Count > 0);
	}
	/// <summary>
	/// A set body ends with an empty string, so strings are read until one is empty.
	/// </summary>
	protected internal void SkipSetBody()
	{
		while (ReadStr() != "")
		{}
	}
	/// <summary>
	/// A property record is a short-string name followed by one tagged value.
	/// </summary>
	protected internal void SkipProperty()
	{
		ReadStr();
		SkipValue();
	}
	/// <summary>
	/// Skips a whole component, recursing into child components. SkipHeader is false when prefix,
	/// class and name have already been read, as in HandleComponentError.
	/// </summary>
	protected internal void SkipComponent(bool SkipHeader)
	{
		TFilerFlags aFlags = default(TFilerFlags);
		int aLocalChildPos = default(int);
		if (SkipHeader)
		{
			ReadPrefix(ref aFlags, ref aLocalChildPos);
			ReadStr();
			ReadStr();
		}
		while (!EndOfList())
			SkipProperty();
		ReadListEnd();
		while (!EndOfList())
			SkipComponent(true);
		ReadListEnd();
	}
	/// <summary>
	/// Moves the stream back by the number of unread buffered bytes, so it is left just after the
	/// last byte this reader consumed. Example: FBufCount 4096 and FBufPos 100 seek back 3996
	/// bytes.
	/// </summary>
	public virtual void Dispose()
	{
		if (!Disposed_)
		{
			FStream.Seek(FBufPos - FBufCount, TSeekOrigin.soCurrent);
			Disposed_ = true;
		}
	}
	/// <summary>
	/// Starts a multi-component read with fresh loaded and fixup lists; EndReferences must follow
	/// to free them.
	/// </summary>
	public void BeginReferences()
	{
		FLoaded = new TList();
		FFixups = new TList();
	}
	/// <summary>
	/// Consumes one tag and checks it. On mismatch it steps back onto the tag, skips the whole
	/// value so the stream stays aligned, and raises PropValueError.
	/// </summary>
	public void CheckValue(TValueType Value)
	{
		if (ReadValue() != Value)
		{
			FBufPos--;
			SkipValue();
			Units.Classes.PropValueError();
		}
	}
	/// <summary>
	/// Called from DefineProperties for each custom property. Only the one whose name matches
	/// FPropName (case-insensitive, invariant locale) reads its data, and clearing FPropName tells
	/// ReadProperty the value was consumed.
	/// </summary>
	public override void DefineProperty([In] string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData)
	{
		if (Units.SysUtils.SameText(Name, FPropName, TLocaleOptions.loInvariantLocale) && (ReadData != null))
		{
			ReadData(this);
			FPropName = "";
		}
	}
	/// <summary>
	/// Binary counterpart of DefineProperty: expects a vaBinary tag, a 4-byte length and that many
	/// bytes. It copies them into a memory stream passed to the read callback and frees the stream
	/// afterwards.
	/// </summary>
	public override void DefineBinaryProperty([In] string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
	{
		if (Units.SysUtils.SameText(Name, FPropName, TLocaleOptions.loInvariantLocale) && (ReadData != null))
		{
			if (ReadValue() != TValueType.vaBinary)
			{
				FBufPos--;
				SkipValue();
				FCanHandleExcepts = true;
				Units.Classes.PropValueError();
			}
			TMemoryStream MemStream = new TMemoryStream();
			try
			{
				int Count = 0;
				Read(ref Count, 4);
				MemStream.SetSize((long)Count);
				byte[] Memory = MemStream.Memory;
				Read(ref Memory, Count);
				FCanHandleExcepts = true;
				ReadData(MemStream);
			}
			finally
			{
				MemStream.Free();
			}
			FPropName = "";
		}
	}
	/// <summary>
	/// Peeks whether the next tag is vaNull, the list terminator, without consuming it. Stepping
	/// FBufPos back is valid because ReadValue has just consumed that byte from the current buffer.
	/// </summary>
	public bool EndOfList()
	{
		bool result = ReadValue() == TValueType.vaNull;
		FBufPos--;
		return result;
	}
	/// <summary>
	/// Pairs with BeginReferences, releasing the fixup and loaded lists.
	/// </summary>
	public void EndReferences()
	{
		FreeFixups();
		FLoaded.Free();
		FLoaded = null;
	}
	/// <summary>
	/// Resolves this reader's fixups, then global ones, and only then calls Loaded on each
	/// collected component, so Loaded sees resolved references.
	/// </summary>
	public void FixupReferences()
	{
		DoFixupReferences();
		Units.Classes.GlobalFixupReferences();
		for (int I = 0; I <= FLoaded.Count - 1; ++I)
			(Borland.Delphi.Units.System.GetClassHelper(FLoaded[I] as System.ComponentModel.Component, typeof(TComponentHelper)) as IComponentHost).Loaded();
	}
	/// <summary>
	/// Puts the stream at the logical position and throws away read-ahead bytes.
	/// </summary>
	public override void FlushBuffer()
	{
		FStream.Position = Position;
		FBufPos = 0;
		FBufCount = 0;
	}
	/// <summary>
	/// Returns the next tag without consuming it; most value readers use this to pick an encoding
	/// before reading.
	/// </summary>
	public TValueType NextValue()
	{
		TValueType result = ReadValue();
		FBufPos--;
		return result;
	}
	/// <summary>
	/// Copies Count bytes into Buffer at Offset, draining the internal buffer and refilling it
	/// whenever it is empty. Running out of stream raises EReadError from ReadBuffer.
	/// </summary>
	public void Read(ref byte[] Buffer, int Offset, int Count)
	{
		while (Count > 0)
		{
			int Available = FBufCount - FBufPos;
			if (Available <= 0)
			{
				ReadBuffer(0, true);
				Available = FBufCount;
			}
			if (Available > Count)
				Available = Count;
			Array.Copy(FBuffer, FBufPos, Buffer, Offset, Available);
			Count -= Available;
			Offset += Available;
			FBufPos += Available;
		}
	}
	public void Read(ref byte[] Buffer, int Count)
	{
		Read(ref Buffer, 0, Count);
	}
	/// <summary>
	/// The numeric overloads below decode little-endian values directly from FBuffer after
	/// EnsureAtLeast. Each advances by Count even when Count is larger than the type, so extra
	/// bytes are skipped.
	/// </summary>
	public void Read(ref byte Buffer, int Count = 1)
	{
		Buffer = 0;
		EnsureAtLeast(Count);
		if (Count >= 1)
			Buffer = FBuffer[FBufPos];
		FBufPos += Count;
	}
	/// <summary>
	/// Count 1 reads a single byte as a character; two bytes are combined low byte first.
	/// </summary>
	public void Read(ref char Buffer, int Count = 2)
	{
		Buffer = '\0';
		EnsureAtLeast(Count);
		if (Count == 1)
			Buffer = (char)FBuffer[FBufPos];
		else if (Count >= 2)
			Buffer = (char)(FBuffer[FBufPos] | FBuffer[FBufPos + 1] << 8);
		FBufPos += Count;
	}
	public void Read(ref Borland.Delphi.AnsiChar Buffer, int Count = 1)
	{
		Buffer = default(Borland.Delphi.AnsiChar);
		EnsureAtLeast(Count);
		if (Count >= 1)
			Buffer = (Borland.Delphi.AnsiChar)FBuffer[FBufPos];
		FBufPos += Count;
	}
	public void Read(ref sbyte Buffer, int Count = 1)
	{
		Buffer = 0;
		EnsureAtLeast(Count);
		if (Count > 0)
		{
			Buffer = (sbyte)FBuffer[FBufPos];
			if (Count > 1)
				Buffer = (sbyte)(Buffer | (sbyte)(FBuffer[FBufPos + 1] << 8));
		}
		FBufPos += Count;
	}
	public void Read(ref short Buffer, int Count = 2)
	{
		Buffer = 0;
		EnsureAtLeast(Count);
		if (Count > 0)
		{
			Buffer = FBuffer[FBufPos];
			if (Count > 1)
				Buffer = (short)(Buffer | FBuffer[FBufPos + 1] << 8);
		}
		FBufPos += Count;
	}
	public void Read(ref ushort Buffer, int Count = 2)
	{
		Buffer = 0;
		EnsureAtLeast(Count);
		if (Count > 0)
		{
			Buffer = FBuffer[FBufPos];
			if (Count > 1)
				Buffer = (ushort)(Buffer | FBuffer[FBufPos + 1] << 8);
		}
		FBufPos += Count;
	}
	/// <summary>
	/// Example: bytes 34 12 00 00 give 0x1234. Only the first four bytes count toward the value,
	/// whatever Count is.
	/// </summary>
	public void Read(ref int Buffer, int Count = 4)
	{
		Buffer = 0;
		EnsureAtLeast(Count);
		for (int I = 0; (I < Count) && (I < 4); ++I)
			Buffer = Buffer | FBuffer[FBufPos + I] << (8 * I);
		FBufPos += Count;
	}
	public void Read(ref uint Buffer, int Count = 4)
	{
		Buffer = 0u;
		EnsureAtLeast(Count);
		for (int I = 0; (I < Count) && (I < 4); ++I)
			Buffer = Buffer | (uint)FBuffer[FBufPos + I] << (8 * I);
		FBufPos += Count;
	}
	public void Read(ref long Buffer, int Count = 8)
	{
		Buffer = 0L;
		EnsureAtLeast(Count);
		for (int I = 0; (I < Count) && (I < 8); ++I)
			Buffer = Buffer | (long)FBuffer[FBufPos + I] << (8 * I);
		FBufPos += Count;
	}
	public void Read(ref ulong Buffer, int Count = 8)
	{
		Buffer = 0ul;
		EnsureAtLeast(Count);
		for (int I = 0; (I < Count) && (I < 8); ++I)
			Buffer = Buffer | (ulong)FBuffer[FBufPos + I] << (8 * I);
		FBufPos += Count;
	}
	public void Read(ref float Buffer, int Count = 4)
	{
		Buffer = 0f;
		EnsureAtLeast(Count);
		if (Count >= 4)
			Buffer = BitConverter.ToSingle(FBuffer, FBufPos);
		FBufPos += Count;
	}
	/// <summary>
	/// Count 10 decodes an 80-bit extended value; 8 bytes a double; 4 to 7 bytes a single. Any
	/// extra bytes are skipped.
	/// </summary>
	public void Read(ref double Buffer, int Count = 8)
	{
		byte[] Bytes = new byte[10];
		Buffer = 0d;
		EnsureAtLeast(Count);
		if (Count >= 10)
		{
			Read(ref Bytes, 10);
			Buffer = Borland.Delphi.Units.System.ExtendedAsBytesToDouble(Bytes);
			// The nested Read has already consumed 10 bytes, so only the remainder is added here.
			FBufPos += Count - 10;
		}
		else
		{
			if (Count >= 8)
				Buffer = BitConverter.ToDouble(FBuffer, FBufPos);
			else if (Count >= 4)
				Buffer = BitConverter.ToSingle(FBuffer, FBufPos);
			FBufPos += Count;
		}
	}
	/// <summary>
	/// Consumes one tag byte; any tag other than vaTrue, vaFalse included, yields false.
	/// </summary>
	public bool ReadBoolean()
	{
		return ReadValue() == TValueType.vaTrue;
	}
	public char ReadChar()
	{
		return ReadWideChar();
	}
	/// <summary>
	/// The character is streamed as a string; more than one character raises PropValueError.
	/// </summary>
	public Borland.Delphi.AnsiChar ReadAnsiChar()
	{
		string S = ReadString();
		if ((S != null ? S.Length : 0) > 1)
			Units.Classes.PropValueError();
		return (Borland.Delphi.AnsiChar)(byte)S[0];
	}
	public char ReadWideChar()
	{
		string S = ReadString();
		if ((S != null ? S.Length : 0) > 1)
			Units.Classes.PropValueError();
		return S[0];
	}
	/// <summary>
	/// Reads a vaCollection body into an existing collection inside BeginUpdate/EndUpdate. The
	/// collection is cleared only when at least one item follows, so an empty streamed list leaves
	/// current items in place. Each item may begin with an integer, which is read and discarded,
	/// then a property list.
	/// </summary>
	public void ReadCollection(TCollection Collection)
	{
		Collection.BeginUpdate();
		try
		{
			if (!EndOfList())
				Collection.Clear();
			while (!EndOfList())
			{
				TValueType ValueType = NextValue();
				if ((ValueType == TValueType.vaInt8) || (ValueType == TValueType.vaInt16) || (ValueType == TValueType.vaInt32))
					ReadInteger();
				System.MarshalByRefObject Item = Collection.Add();
				ReadListBegin();
				while (!EndOfList())
					ReadProperty(Item);
				ReadListEnd();
			}
			ReadListEnd();
		}
		finally
		{
			Collection.EndUpdate();
		}
	}
	/// <summary>
	/// Reads one component record: prefix flags, class name and name, then the body via the
	/// component's ReadState. If Component is null, an inherited record finds the existing ancestor
	/// component and any other record creates a new one. A null result means an error was swallowed
	/// and the record skipped. Parent and FLookupRoot are restored afterwards in every case.
	/// </summary>
	public System.ComponentModel.Component ReadComponent(System.ComponentModel.Component Component)
	{
		TFilerFlags Flags = default(TFilerFlags);
		int ChildPos = 0;
		ReadPrefix(ref Flags, ref ChildPos);
		string CompClass = ReadStr();
		string CompName = ReadStr();
		System.ComponentModel.Component[] SubComponents = null;
		System.ComponentModel.Component result = null;
		System.ComponentModel.Component OldParent = Parent;
		System.ComponentModel.Component OldLookupRoot = FLookupRoot;
		try
		{
			result = Component;
			if (result == null)
			{
				if ((Flags & TFilerFlags.ffInherited) != 0)
					FindInheritedComponent(Flags, Component, CompClass, CompName, ref result);
				else
					CreateNewComponent(Flags, Component, CompClass, ref result);
			}
			if (result != null)
			{
				try
				{
					AddSubComponents(ref SubComponents, result);
					// csLoading is set on the component and its subcomponents before naming and
					// reading, so they know they are being streamed.
					TComponentHelper.set_FComponentState(result, TComponentHelper.get_FComponentState(result) | TComponentState.csLoading);
					SetSubComponentState(SubComponents, TComponentState.csLoading, true);
					if ((Flags & TFilerFlags.ffInherited) == 0)
						SetComponentName(Flags, Component, ref CompName, ref result);
					// Naming can fail and be swallowed by OnError, in which case the record has
					// already been skipped and nothing is returned.
					if (result == null)
						return null;
					// An inline component (for example an embedded frame) becomes the lookup root,
					// so inherited children inside it are found in it.
					if ((TComponentHelper.get_ComponentState(result) & TComponentState.csInline) != 0)
						FLookupRoot = result;
					TComponentHelper.set_FComponentState(result, TComponentHelper.get_FComponentState(result) | TComponentState.csReading);
					SetSubComponentState(SubComponents, TComponentState.csReading, true);
					(Borland.Delphi.Units.System.GetClassHelper(result, typeof(TComponentHelper)) as IComponentHost).ReadState(this);
					TComponentHelper.set_FComponentState(result, TComponentHelper.get_FComponentState(result) & ~TComponentState.csReading);
					SetSubComponentState(SubComponents, TComponentState.csReading, false);
					if ((Flags & TFilerFlags.ffChildPos) != 0)
						(Borland.Delphi.Units.System.GetClassHelper(Parent, typeof(TComponentHelper)) as IComponentHost).SetChildOrder(result, ChildPos);
					// Inherited and inline components may already be in FLoaded from an earlier
					// read, so they are added only once; plain new components are always added.
					if (((Flags & TFilerFlags.ffInherited) != 0) || ((TComponentHelper.get_ComponentState(result) & TComponentState.csInline) != 0))
					{
						if (FLoaded.IndexOf(result) < 0)
						{
							AddSubComponentsToLoaded(SubComponents);
							FLoaded.Add(result);
						}
					}
					else
					{
						AddSubComponentsToLoaded(SubComponents);
						FLoaded.Add(result);
					}
				}
				catch
				{
					// Only components created by this call are freed on failure; passed-in or
					// inherited ones belong to someone else.
					if (IsNewComponent(Flags, Component))
						TObjectHelper.Free(result);
					throw;
				}
			}
		}
		finally
		{
			Parent = OldParent;
			FLookupRoot = OldLookupRoot;
		}
		return result;
	}
	/// <summary>
	/// Reads a sequence of top-level components, each with its own signature, owned by AOwner and
	/// parented to AParent. Proc is called with each. Fixups are resolved and Loaded sent after the
	/// list terminator, and the finder and reference lists are freed even on failure.
	/// </summary>
	public void ReadComponents(System.ComponentModel.Component AOwner, System.ComponentModel.Component AParent, TReadComponentsProc Proc)
	{
		Root = AOwner;
		Owner = AOwner;
		Parent = AParent;
		BeginReferences();
		try
		{
			FFinder = new TClassFinder(TObjectHelper.ClassType(AOwner), true);
			try
			{
				while (!EndOfList())
				{
					ReadSignature();
					System.ComponentModel.Component Component = ReadComponent(null);
					if (Proc != null)
						Proc(Component);
				}
				ReadListEnd();
				FixupReferences();
			}
			finally
			{
				object Finder = FFinder;
				Units.SysUtils.FreeAndNil(ref Finder);
				FFinder = Finder as TClassFinder;
			}
		}
		finally
		{
			EndReferences();
		}
	}
	/// <summary>
	/// Accepts an 80-bit extended value, and otherwise falls back through ReadDouble, ReadSingle,
	/// ReadInt64 and ReadInteger, so any numeric tag is accepted. Example: a vaInt8 value of 5
	/// yields 5.0.
	/// </summary>
	[return: Borland.Delphi.Extended]
	public double ReadFloat()
	{
		if (NextValue() == TValueType.vaExtended)
		{
			ReadValue();
			byte[] Bytes = new byte[10];
			Read(ref Bytes, 10);
			return Borland.Delphi.Units.System.ExtendedAsBytesToDouble(Bytes);
		}
		else
			return ReadDouble();
	}
	/// <summary>
	/// Falls back to ReadInt64 for integer tags, converting the result to float.
	/// </summary>
	public float ReadSingle()
	{
		float result = 0f;
		if (NextValue() == TValueType.vaSingle)
		{
			ReadValue();
			Read(ref result, 4);
		}
		else
			result = ReadInt64();
		return result;
	}
	public double ReadDouble()
	{
		double result = 0d;
		if (NextValue() == TValueType.vaDouble)
		{
			ReadValue();
			Read(ref result, 8);
		}
		else
			result = ReadSingle();
		return result;
	}
	/// <summary>
	/// vaCurrency stores an 8-byte OLE Automation currency integer (value times 10000). Other tags
	/// are read as floats and converted.
	/// </summary>
	public Borland.Delphi.Currency ReadCurrency()
	{
		long Value = 0L;
		if (NextValue() == TValueType.vaCurrency)
		{
			ReadValue();
			Read(ref Value, 8);
			return Borland.Delphi.Currency.FromOACurrency(Value);
		}
		else
			return (Borland.Delphi.Currency)ReadFloat();
	}
	/// <summary>
	/// vaDate stores an OLE Automation date as an 8-byte double; other tags are read as floats.
	/// </summary>
	public Borland.Delphi.TDateTime ReadDate()
	{
		double Value = 0d;
		if (NextValue() == TValueType.vaDate)
		{
			ReadValue();
			Read(ref Value, 8);
			return Borland.Delphi.TDateTime.FromOADate(Value);
		}
		else
			return (Borland.Delphi.TDateTime)ReadFloat();
	}
	/// <summary>
	/// Identifiers are short strings; the literal tags False, True, nil and Null come back as those
	/// words, so callers can treat them as names.
	/// </summary>
	public string ReadIdent()
	{
		string result = null;
		switch (ReadValue())
		{
			case TValueType.vaIdent:
				result = ReadStr();
				break;
			case TValueType.vaFalse:
				result = "False";
				break;
			case TValueType.vaTrue:
				result = "True";
				break;
			case TValueType.vaNil:
				result = "nil";
				break;
			case TValueType.vaNull:
				result = "Null";
				break;
			default:
				Units.Classes.PropValueError();
				break;
		}
		return result;
	}
	/// <summary>
	/// Reads a vaInt8, vaInt16 or vaInt32 value, sign-extending the smaller sizes. Example: vaInt8
	/// with byte FF gives -1.
	/// </summary>
	public int ReadInteger()
	{
		int result = 0;
		switch (ReadValue())
		{
			case TValueType.vaInt8:
				EnsureAtLeast(1);
				result = (sbyte)FBuffer[FBufPos];
				FBufPos++;
				break;
			case TValueType.vaInt16:
				EnsureAtLeast(2);
				result = BitConverter.ToInt16(FBuffer, FBufPos);
				FBufPos += 2;
				break;
			case TValueType.vaInt32:
				EnsureAtLeast(4);
				result = BitConverter.ToInt32(FBuffer, FBufPos);
				FBufPos += 4;
				break;
			default:
				Units.Classes.PropValueError();
				result = 0;
				break;
		}
		return result;
	}
	/// <summary>
	/// vaInt64 reads eight bytes; anything else is read as a smaller integer.
	/// </summary>
	public long ReadInt64()
	{
		long result = 0L;
		if (NextValue() == TValueType.vaInt64)
		{
			ReadValue();
			Read(ref result, 8);
		}
		else
			result = ReadInteger();
		return result;
	}
	public void ReadListBegin()
	{
		CheckValue(TValueType.vaList);
	}
	public void ReadListEnd()
	{
		CheckValue(TValueType.vaNull);
	}
	/// <summary>
	/// A tag byte whose high nibble is all ones is a flags prefix rather than a value. Its low
	/// nibble becomes TFilerFlags, and with ffChildPos an integer child position follows. Without a
	/// prefix nothing is consumed and Flags is empty.
	/// </summary>
	public virtual void ReadPrefix(ref TFilerFlags Flags, ref int AChildPos)
	{
		Flags = default(TFilerFlags);
		if (((byte)NextValue() & 0xF0) == 0xF0)
		{
			Flags = (TFilerFlags)(byte)Borland.Delphi.Units.System.ConvertSmallSet((uint)((byte)ReadValue() & 0x0F), 1, 0, 1, 0);
			if ((Flags & TFilerFlags.ffChildPos) != 0)
				AChildPos = ReadInteger();
		}
	}
	/// <summary>
	/// Reads a complete stream into Root, or into a new root created from the streamed class name
	/// when Root is null. The global name-space writer lock is held throughout. On failure any
	/// fixups referring to Root are removed and a root created here is freed before rethrowing.
	/// </summary>
	public System.ComponentModel.Component ReadRootComponent(System.ComponentModel.Component Root)
	{
		ReadSignature();
		System.ComponentModel.Component result = null;
		TFilerFlags Flags = default(TFilerFlags);
		int I = 0;
		TList GlobalLoaded = null;
		System.Threading.LockCookie Cookie = Units.Classes.GlobalNameSpace.UpgradeToWriterLock(int.MaxValue);
		try
		{
			try
			{
				ReadPrefix(ref Flags, ref I);
				// Without a root, the streamed class name is looked up in the global registry and
				// the streamed name applied directly.
				if (Root == null)
				{
					result = CreateComponentFromType(Units.Classes.FindClass(ReadStr()), null);
					(Borland.Delphi.Units.System.GetClassHelper(result, typeof(TComponentHelper)) as IComponentHost).set_Name(ReadStr());
				}
				else
				{
					result = Root;
					ReadStr();
					// At design time the streamed name is discarded and the root keeps its own; at
					// run time the name is made globally unique.
					if ((TComponentHelper.get_ComponentState(result) & TComponentState.csDesigning) != 0)
						ReadStr();
					else
					{
						TComponentHelper.set_FComponentState(result, TComponentHelper.get_ComponentState(result) | TComponentState.csLoading | TComponentState.csReading);
						(Borland.Delphi.Units.System.GetClassHelper(result, typeof(TComponentHelper)) as IComponentHost).set_Name(FindUniqueName(ReadStr()));
					}
				}
				FRoot = result;
				FFinder = new TClassFinder(TObjectHelper.ClassType(result), true);
				try
				{
					FLookupRoot = result;
					// When a shared global loaded list exists, components are added to it and
					// Loaded is left to the owner of that list; otherwise this method creates,
					// notifies and frees its own list.
					GlobalLoaded = Units.Classes.GlobalLoaded;
					if (GlobalLoaded != null)
						FLoaded = GlobalLoaded;
					else
						FLoaded = new TList();
					try
					{
						if (FLoaded.IndexOf(FRoot) < 0)
							FLoaded.Add(FRoot);
						FOwner = FRoot;
						TComponentHelper.set_FComponentState(FRoot, TComponentHelper.get_ComponentState(FRoot) | TComponentState.csLoading | TComponentState.csReading);
						(Borland.Delphi.Units.System.GetClassHelper(FRoot, typeof(TComponentHelper)) as IComponentHost).ReadState(this);
						TComponentHelper.set_FComponentState(FRoot, TComponentHelper.get_ComponentState(FRoot) & ~TComponentState.csReading);
						if (GlobalLoaded == null)
						{
							for (I = 0; I <= FLoaded.Count - 1; ++I)
								(Borland.Delphi.Units.System.GetClassHelper(FLoaded[I] as System.ComponentModel.Component, typeof(TComponentHelper)) as IComponentHost).Loaded();
						}
					}
					finally
					{
						if (GlobalLoaded == null)
							FLoaded.Free();
						FLoaded = null;
					}
				}
				finally
				{
					object Finder = FFinder;
					Units.SysUtils.FreeAndNil(ref Finder);
					FFinder = Finder as TClassFinder;
				}
				// Global fixups are retried until they succeed or OnError declines to ignore the
				// failure.
				while (true)
				{
					try
					{
						Units.Classes.GlobalFixupReferences();
						break;
					}
					catch (Exception E)
					{
						if (!Error(E.Message))
							throw;
					}
				}
			}
			catch
			{
				Units.Classes.RemoveFixupReferences(Root, "");
				if (Root == null)
					TObjectHelper.Free(result);
				throw;
			}
		}
		finally
		{
			Units.Classes.GlobalNameSpace.DowngradeFromWriterLock(ref Cookie);
		}
		return result;
	}
	/// <summary>
	/// Checks that the stream opens with the fixed 4-byte signature value; anything else is
	/// reported as an invalid image.
	/// </summary>
	public void ReadSignature()
	{
		int Signature = 0;
		Read(ref Signature, 4);
		if (Signature != 809914452)
			Units.Classes.ReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Units.RTLConsts), "Borland.Vcl.RTLConsts:SInvalidImage"));
	}
	/// <summary>
	/// Short string: a 1-byte length followed by that many ANSI bytes, so at most 255 characters,
	/// with no tag byte.
	/// </summary>
	public string ReadStr()
	{
		string result = null;
		byte Len = 0;
		Read(ref Len, 1);
		EnsureAtLeast(Len);
		result = Borland.Delphi.Units.System.AnsiEncoding.GetString(FBuffer, FBufPos, (int)Len);
		FBufPos += Len;
		return result;
	}
	/// <summary>
	/// Reads a tagged string. Wide and UTF-8 tags are handed to ReadWideString; vaString has a
	/// 1-byte length and vaLString a 4-byte one. The two readers delegate to each other only for
	/// tags the other handles, so they cannot recurse endlessly.
	/// </summary>
	public string ReadString()
	{
		string result = null;
		TValueType ValueType = NextValue();
		if ((ValueType == TValueType.vaWString) || (ValueType == TValueType.vaUTF8String))
			result = ReadWideString();
		else
		{
			int Len = 0;
			switch (ReadValue())
			{
				case TValueType.vaString:
					Read(ref Len, 1);
					break;
				case TValueType.vaLString:
					Read(ref Len, 4);
					break;
				default:
					Units.Classes.PropValueError();
					break;
			}
			EnsureAtLeast(Len);
			result = Borland.Delphi.Units.System.AnsiEncoding.GetString(FBuffer, FBufPos, Len);
			FBufPos += Len;
		}
		return result;
	}
	/// <summary>
	/// vaWString holds a count of UTF-16 code units, two little-endian bytes each; vaUTF8String
	/// holds a byte count. Example: count 2 reads four bytes.
	/// </summary>
	public string ReadWideString()
	{
		string result = null;
		TValueType ValueType = NextValue();
		if ((ValueType == TValueType.vaString) || (ValueType == TValueType.vaLString))
			result = ReadString();
		else
		{
			int Len = 0;
			switch (ReadValue())
			{
				case TValueType.vaWString:
				{
					Read(ref Len, 4);
					EnsureAtLeast(Len << 1);
					System.Text.StringBuilder Builder = new System.Text.StringBuilder();
					for (int I = 0; I <= Len - 1; ++I)
					{
						int Index = FBufPos + (I << 1);
						Builder.Append((char)(FBuffer[Index] | FBuffer[Index + 1] << 8));
					}
					result = Builder.ToString();
					FBufPos += Len << 1;
					break;
				}
				case TValueType.vaUTF8String:
				{
					Read(ref Len, 4);
					EnsureAtLeast(Len);
					result = System.Text.Encoding.UTF8.GetString(FBuffer, FBufPos, Len);
					FBufPos += Len;
					break;
				}
				default:
					Units.Classes.PropValueError();
					break;
			}
		}
		return result;
	}
	/// <summary>
	/// Consumes one tag byte; every value in the format begins with one.
	/// </summary>
	public TValueType ReadValue()
	{
		EnsureAtLeast(1);
		TValueType result = (TValueType)FBuffer[FBufPos];
		FBufPos++;
		return result;
	}
	/// <summary>
	/// Converts the next tagged value into a variant. vaNull yields the Null variant and vaNil
	/// leaves the result null; tags with no variant form, such as identifiers and lists, raise
	/// EReadError.
	/// </summary>
	[return: Variant]
	public object ReadVariant()
	{
		object result = null;
		switch (NextValue())
		{
			case TValueType.vaNull:
			case TValueType.vaNil:
				if (ReadValue() != TValueType.vaNil)
					result = Units.Variants.Null();
				break;
			case TValueType.vaInt8:
				// Int8 is stored as a signed byte and keeps its sign here, so -1 reads as -1.
				result = VariantHelper.op_Implicit((short)ReadInteger());
				break;
			case TValueType.vaInt16:
				result = VariantHelper.op_Implicit((short)ReadInteger());
				break;
			case TValueType.vaInt32:
				result = VariantHelper.op_Implicit(ReadInteger());
				break;
			case TValueType.vaExtended:
				result = VariantHelper.op_Implicit(ReadFloat());
				break;
			case TValueType.vaString:
			case TValueType.vaLString:
				result = VariantHelper.op_Implicit(ReadString());
				break;
			case TValueType.vaFalse:
			case TValueType.vaTrue:
				result = VariantHelper.op_Implicit(ReadBoolean());
				break;
			case TValueType.vaSingle:
				result = VariantHelper.op_Implicit(ReadSingle());
				break;
			case TValueType.vaCurrency:
				result = VariantHelper.op_Implicit(ReadCurrency());
				break;
			case TValueType.vaDate:
				result = VariantHelper.op_Implicit(ReadDate());
				break;
			case TValueType.vaWString:
			case TValueType.vaUTF8String:
				result = VariantHelper.op_Implicit(ReadWideString());
				break;
			case TValueType.vaInt64:
				result = VariantHelper.op_Implicit(ReadInt64());
				break;
			case TValueType.vaDouble:
				result = VariantHelper.op_Implicit(ReadDouble());
				break;
			default:
				throw new EReadError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Units.RTLConsts), "Borland.Vcl.RTLConsts:SReadError"));
		}
		return result;
	}
	/// <summary>
	/// Copies one value, tag included, to Writer without interpreting it, recursing into lists and
	/// collections. Length-prefixed data is copied raw, with one byte per unit for binary, long and
	/// UTF-8 strings and two for wide strings. Tags not listed are neither read nor written.
	/// </summary>
	public void CopyValue(TWriter Writer)
	{
		switch (NextValue())
		{
			case TValueType.vaNull:
			case TValueType.vaFalse:
			case TValueType.vaTrue:
			case TValueType.vaNil:
				Writer.WriteValue(ReadValue());
				break;
			case TValueType.vaList:
			case TValueType.vaCollection:
				CopyList(Writer);
				break;
			case TValueType.vaInt8:
			case TValueType.vaInt16:
			case TValueType.vaInt32:
				Writer.WriteInteger(ReadInteger());
				break;
			case TValueType.vaExtended:
				Writer.WriteFloat(ReadFloat());
				break;
			case TValueType.vaString:
				Writer.WriteString(ReadString());
				break;
			case TValueType.vaIdent:
				Writer.WriteIdent(ReadIdent());
				break;
			case TValueType.vaBinary:
			case TValueType.vaLString:
			case TValueType.vaUTF8String:
				CopyBinary(Writer, 1);
				break;
			case TValueType.vaWString:
				CopyBinary(Writer, 2);
				break;
			case TValueType.vaSet:
				CopySetBody(Writer);
				break;
			case TValueType.vaSingle:
				Writer.WriteSingle(ReadSingle());
				break;
			case TValueType.vaCurrency:
				Writer.WriteCurrency(ReadCurrency());
				break;
			case TValueType.vaDate:
				Writer.WriteDate(ReadDate());
				break;
			case TValueType.vaInt64:
				Writer.WriteInt64(ReadInt64());
				break;
			case TValueType.vaDouble:
				Writer.WriteDouble(ReadDouble());
				break;
		}
	}
	/// <summary>
	/// Consumes one whole value of any tag, using the payload size each encoding implies, so
	/// callers can ignore values while staying aligned.
	/// </summary>
	public void SkipValue()
	{
		switch (ReadValue())
		{
			case TValueType.vaList:
				SkipList();
				break;
			case TValueType.vaInt8:
				SkipBytes(1);
				break;
			case TValueType.vaInt16:
				SkipBytes(2);
				break;
			case TValueType.vaInt32:
				SkipBytes(4);
				break;
			case TValueType.vaExtended:
				SkipBytes(10);
				break;
			case TValueType.vaString:
			case TValueType.vaIdent:
				ReadStr();
				break;
			case TValueType.vaBinary:
				SkipBinary(1);
				break;
			case TValueType.vaSet:
				SkipSetBody();
				break;
			case TValueType.vaLString:
				SkipBinary(1);
				break;
			case TValueType.vaCollection:
				SkipCollection();
				break;
			case TValueType.vaSingle:
				SkipBytes(4);
				break;
			case TValueType.vaCurrency:
				SkipBytes(8);
				break;
			case TValueType.vaDate:
				SkipBytes(8);
				break;
			case TValueType.vaWString:
				SkipBinary(2);
				break;
			case TValueType.vaInt64:
				SkipBytes(8);
				break;
			case TValueType.vaUTF8String:
				SkipBinary(1);
				break;
			case TValueType.vaDouble:
				SkipBytes(8);
				break;
			case TValueType.vaNull:
				break;
		}
	}
	/// <summary>
	/// True when AClassName equals TypeName or is a suffix of it directly preceded by a dot.
	/// Example: "Button" against "TButton" fails because the preceding character is 'T'.
	/// </summary>
	private static bool AClassNameIsPart([In] string AClassName, [In] string TypeName)
	{
		int ClassLen = AClassName != null ? AClassName.Length : 0;
		int TypeLen = TypeName != null ? TypeName.Length : 0;
		if ((ClassLen > TypeLen) || ((ClassLen < TypeLen) && (TypeName[TypeLen - ClassLen - 1] != '.')))
			return false;
		for (int I = 0; I <= ClassLen - 1; ++I)
		{
			if (AClassName[I] != TypeName[TypeLen - ClassLen + I])
				return false;
		}
		return true;
	}
	private void AddSubComponentsToLoaded(System.ComponentModel.Component[] SubComponents)
	{
		for (int I = 0; I <= (SubComponents != null ? SubComponents.Length : 0) - 1; ++I)
			FLoaded.Add(SubComponents[I]);
	}
	/// <summary>
	/// Collects the owned components flagged csSubComponent, growing the array by one for each
	/// match; it stays null when there are none.
	/// </summary>
	private static void AddSubComponents(ref System.ComponentModel.Component[] SubComponents, System.ComponentModel.Component Component)
	{
		for (int I = 0; I <= TComponentHelper.get_ComponentCount(Component) - 1; ++I)
		{
			if ((TComponentHelper.get_FComponentStyle(TComponentHelper.get_Components(Component, I)) & TComponentStyle.csSubComponent) != 0)
			{
				int Count = SubComponents != null ? SubComponents.Length : 0;
				System.ComponentModel.Component[] NewList = new System.ComponentModel.Component[Count + 1];
				if (Count > 0)
					Array.Copy(SubComponents, NewList, Count);
				SubComponents = NewList;
				SubComponents[Count] = TComponentHelper.get_Components(Component, I);
			}
		}
	}
	/// <summary>
	/// Adds or removes State on every subcomponent so they track the loading and reading state of
	/// their owner.
	/// </summary>
	private static void SetSubComponentState(System.ComponentModel.Component[] SubComponents, TComponentState State, bool Add = true)
	{
		for (int I = 0; I <= (SubComponents != null ? SubComponents.Length : 0) - 1; ++I)
		{
			if (Add)
				TComponentHelper.set_FComponentState(SubComponents[I], TComponentHelper.get_FComponentState(SubComponents[I]) | State);
			else
				TComponentHelper.set_FComponentState(SubComponents[I], TComponentHelper.get_FComponentState(SubComponents[I]) & ~State);
		}
	}
	/// <summary>
	/// A component counts as new only when the record is not inherited and no instance was passed
	/// in.
	/// </summary>
	private static bool IsNewComponent(TFilerFlags Flags, System.ComponentModel.Component Component)
	{
		return ((Flags & TFilerFlags.ffInherited) == 0) && (Component == null);
	}
	/// <summary>
	/// Shared recovery for component errors: frees a newly created component, nulls Result and
	/// skips the rest of the record. The header has already been read. Returns OnError's verdict on
	/// whether to continue.
	/// </summary>
	private bool HandleComponentError(TFilerFlags Flags, System.ComponentModel.Component Component, ref System.ComponentModel.Component Result, Exception E)
	{
		if (IsNewComponent(Flags, Component))
			TObjectHelper.Free(Result);
		Result = null;
		SkipComponent(false);
		return Error(E.Message);
	}
	/// <summary>
	/// OnCreateComponent may supply the instance; otherwise it is constructed with Owner. An
	/// ffInline record also marks it csInline.
	/// </summary>
	private void CreateNewComponent(TFilerFlags Flags, System.ComponentModel.Component Component, string CompClass, ref System.ComponentModel.Component Result)
	{
		try
		{
			ClassReference ComponentClass = FindComponentClass(CompClass);
			Result = null;
			if (FOnCreateComponent != null)
				FOnCreateComponent(this, ComponentClass, ref Result);
			if (Result == null)
			{
				try
				{
					Result = CreateComponentFromType(ComponentClass, Owner);
					if ((Flags & TFilerFlags.ffInline) != 0)
						TComponentHelper.set_FComponentState(Result, TComponentHelper.get_FComponentState(Result) | TComponentState.csLoading | TComponentState.csInline);
				}
				catch
				{
					Result = null;
					throw;
				}
			}
			TComponentHelper.set_FComponentState(Result, TComponentHelper.get_FComponentState(Result) | TComponentState.csLoading);
		}
		catch (Exception E)
		{
			if (!HandleComponentError(Flags, Component, ref Result, E))
				throw;
		}
	}
	/// <summary>
	/// The parent is set before naming because naming may depend on it. At design time, a component
	/// whose name resolves globally to itself is marked inline.
	/// </summary>
	private void SetComponentName(TFilerFlags Flags, System.ComponentModel.Component Component, ref string CompName, ref System.ComponentModel.Component Result)
	{
		try
		{
			(Borland.Delphi.Units.System.GetClassHelper(Result, typeof(TComponentHelper)) as IComponentHost).SetParentComponent(Parent);
			SetName(Result, ref CompName);
			if (((TComponentHelper.get_ComponentState(Result) & TComponentState.csDesigning) != 0) && object.Equals(Units.Classes.FindGlobalComponent(CompName), Result))
				TComponentHelper.set_FComponentState(Result, TComponentHelper.get_FComponentState(Result) | TComponentState.csInline);
		}
		catch (Exception E)
		{
			if (!HandleComponentError(Flags, Component, ref Result, E))
				throw;
		}
	}
	/// <summary>
	/// The ancestor component supplies its own parent; Root is used when it has none.
	/// </summary>
	private void FindInheritedComponent(TFilerFlags Flags, System.ComponentModel.Component Component, string CompClass, string CompName, ref System.ComponentModel.Component Result)
	{
		try
		{
			Result = FindAncestorComponent(CompName, FindComponentClass(CompClass));
			Parent = (Borland.Delphi.Units.System.GetClassHelper(Result, typeof(TComponentHelper)) as IComponentHost).GetParentComponent();
			if (Parent == null)
				Parent = Root;
		}
		catch (Exception E)
		{
			if (!HandleComponentError(Flags, Component, ref Result, E))
				throw;
		}
	}
	/// <summary>
	/// Converts an identifier to an integer with the converter registered for the property type;
	/// without one, or if conversion fails, PropValueError is raised.
	/// </summary>
	private static void SetIdentProp(System.MarshalByRefObject Instance, MemberInfo PropInfo, [In] string Ident)
	{
		TIdentToInt IdentToInt = Units.Classes.FindIdentToInt(TPropInfoHelper.PropType(PropInfo));
		int Value = 0;
		if ((IdentToInt != null) && IdentToInt(Ident, ref Value))
			Units.TypInfo.SetOrdProp(Instance, PropInfo, Value);
		else
			Units.Classes.PropValueError();
	}
	/// <summary>
	/// Returns Name if it is a unique global component name, and otherwise Name_1, Name_2 and so on
	/// until one is free.
	/// </summary>
	private static string FindUniqueName([In] string Name)
	{
		int I = 0;
		string result = Name;
		while (!Units.Classes.IsUniqueGlobalComponentName(result))
		{
			I++;
			result = Units.SysUtils.Format("%s_%d", new object[] {Name, I});
		}
		return result;
	}
	private void SkipList()
	{
		while (!EndOfList())
			SkipValue();
		ReadListEnd();
	}
	/// <summary>
	/// A 4-byte count followed by Count units of BytesPerUnit bytes each.
	/// </summary>
	private void SkipBinary(int BytesPerUnit)
	{
		int Count = 0;
		Read(ref Count, 4);
		SkipBytes(Count * BytesPerUnit);
	}
	/// <summary>
	/// Mirrors ReadCollection: the optional integer prefix, then the one-byte list tag, then the
	/// item's properties.
	/// </summary>
	private void SkipCollection()
	{
		while (!EndOfList())
		{
			TValueType ValueType = NextValue();
			if ((ValueType == TValueType.vaInt8) || (ValueType == TValueType.vaInt16) || (ValueType == TValueType.vaInt32))
				SkipValue();
			SkipBytes(1);
			while (!EndOfList())
				SkipProperty();
			ReadListEnd();
		}
		ReadListEnd();
	}
	/// <summary>
	/// The terminating empty string is written as well, so the copy stays a valid set body.
	/// </summary>
	private void CopySetBody(TWriter Writer)
	{
		Writer.WriteValue(ReadValue());
		string S = null;
		do
		{
			S = ReadStr();
			Writer.WriteStr(S);
		} while (S != "");
	}
	private void CopyList(TWriter Writer)
	{
		Writer.WriteValue(ReadValue());
		while (!EndOfList())
			CopyValue(Writer);
		ReadListEnd();
		Writer.WriteListEnd();
	}
	/// <summary>
	/// Copies Count bytes in pointer-sized chunks, then writes the remainder.
	/// </summary>
	private unsafe void CopyBytes(TWriter Writer, int Count)
	{
		byte[] Buffer = new byte[8192];
		while (Count > sizeof(System.IntPtr))
		{
			Read(ref Buffer, sizeof(System.IntPtr));
			Writer.Write(Buffer, sizeof(System.IntPtr));
			Count -= sizeof(System.IntPtr);
		}
		if (Count > 0)
		{
			Read(ref Buffer, Count);
			Writer.Write(Buffer, Count);
		}
	}
	/// <summary>
	/// The count is written as read, and only the payload length is scaled by unit size.
	/// </summary>
	private void CopyBinary(TWriter Writer, int BytesPerUnit)
	{
		Writer.WriteValue(ReadValue());
		int Count = 0;
		Read(ref Count, 4);
		Writer.Write(Count, 4);
		CopyBytes(Writer, Count * BytesPerUnit);
	}
	/// <summary>
	/// Metaclass object standing in for the TReader class, linked to TFiler's metaclass as its
	/// parent.
	/// </summary>
	[ComVisible(false)]
	[CLSCompliant(false)]
	public class MetaTReader : TFiler.MetaTFiler 
	{
		/// <summary>
		/// Shared instance used wherever the TReader class itself is referenced.
		/// </summary>
		public static TReader.MetaTReader Instance = new TReader.MetaTReader();
				
		public MetaTReader() : base()
		{
		FInstanceTypeHandle = typeof(TReader).TypeHandle;
		FClassParent = TFiler.MetaTFiler.Instance;
		}
			
	/// <summary>
	/// Virtual factory so code holding a metaclass can create a reader without naming the type.
	/// </summary>
	public virtual object CreateReader(TStream Stream, int BufSize)
	{
		return new TReader(Stream, BufSize);
	}
	};

}

}
