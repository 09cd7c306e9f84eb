namespace Borland.Vcl {
	using System.ComponentModel;
	using System.Reflection;
	using Borland.Delphi;

	/// <summary>
	/// Where TStream.Seek counts its offset from. The ordinals match System.IO.SeekOrigin
	/// (Begin, Current, End), so a value can be cast straight across.
	/// </summary>
	public enum TSeekOrigin : byte {
		soBeginning = 0,
		soCurrent = 1,
		soEnd = 2
	};

	/// <summary>
	/// Flags of a streamed component header. A writer stores them in the low nibble of one prefix
	/// byte whose high nibble is 0xF, and writes no prefix at all when the set is empty.
	/// ffInherited: the component comes from the ancestor; ffChildPos: its creation order follows
	/// as an integer; ffInline: it is a frame embedded in its owner.
	/// </summary>
	[System.Serializable()]
	[System.Flags()]
	public enum TFilerFlags : byte {
		ffNone = 0,
		ffInherited = 0x1,
		ffChildPos = 0x2,
		ffInline = 0x4
	};

	/// <summary>Reads the value of a property defined with TFiler.DefineProperty.</summary>
	public delegate void TReaderProc(TReader Reader);

	/// <summary>
	/// Reads or writes the data of a binary property defined with TFiler.DefineBinaryProperty. The
	/// stream holds just that property's bytes.
	/// </summary>
	public delegate void TStreamProc(TStream Stream);

	/// <summary>Called by TReader.ReadComponents for each component read.</summary>
	public delegate void TReadComponentsProc(Component Component);

	/// <summary>
	/// Lets the handler supply the method named MethodName. Error comes in true when the root
	/// class has no such method; the handler sets Address and clears Error to accept it.
	/// </summary>
	public delegate void TFindMethodEvent(TReader Reader, string MethodName, ref MemberInfo Address, ref bool Error);

	/// <summary>
	/// Like TFindMethodEvent, but the handler can also pick the object the method is bound to.
	/// </summary>
	public delegate void TFindMethodInstanceEvent(TReader Reader, string MethodName, ref TMethod AMethod, ref bool Error);

	/// <summary>Lets the handler change the name given to a component being read.</summary>
	public delegate void TSetNameEvent(TReader Reader, Component Component, ref string Name);

	/// <summary>Lets the handler change the name of a referenced component before it is looked up.</summary>
	public delegate void TReferenceNameEvent(TReader Reader, ref string Name);

	/// <summary>
	/// Called when an inherited component is missing from the ancestor; the handler may supply it
	/// in Component.
	/// </summary>
	public delegate void TAncestorNotFoundEvent(TReader Reader, string ComponentName, [TAliasType(typeof(ClassReference))] ClassReference ComponentClass, ref Component Component);

	/// <summary>
	/// Called on a read error; setting Handled lets reading go on instead of raising.
	/// </summary>
	public delegate void TReaderError(TReader Reader, string Message, ref bool Handled);

	/// <summary>Lets the handler supply the class for a class name found in the stream.</summary>
	public delegate void TFindComponentClassEvent(TReader Reader, string ClassName, [TAliasType(typeof(ClassReference))] ref ClassReference ComponentClass);

	/// <summary>
	/// Lets the handler create the component itself; leaving Component null lets the reader create
	/// it.
	/// </summary>
	public delegate void TCreateComponentEvent(TReader Reader, [TAliasType(typeof(ClassReference))] ClassReference ComponentClass, ref Component Component);

	/// <summary>Lets the handler resolve a component reference that was not found by name.</summary>
	public delegate void TFindComponentInstanceEvent(TReader Reader, string Name, ref object Instance);

	/// <summary>
	/// Lets the handler supply the ancestor of a component being written, and the root ancestor.
	/// </summary>
	public delegate void TFindAncestorEvent(TWriter Writer, Component Component, string Name, ref Component Ancestor, ref Component RootAncestor);

	/// <summary>
	/// Lets the handler give the name a method pointer is written under; an empty name falls back
	/// to the method's name on the lookup root.
	/// </summary>
	public delegate void TFindMethodNameEvent(TWriter Writer, TMethod AMethod, ref string MethodName);

} // Borland.Vcl
