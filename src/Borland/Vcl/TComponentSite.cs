/*
 * Gives a VCL component a .NET site that also acts as its container. Container and DesignMode read
 * FOwner and FComponentState, while Add and Remove pass the work to TComponentHelper with
 * FComponent as the owner, and Components copies FComponents into a new collection. Each explicit
 * interface member forwards to the protected internal method of the same name, and the Delphi
 * TObject-style members forward to TObjectHelper. The static constructors run the Classes unit's
 * initialisation and then this type's before either type is used, and __MetaType creates sites
 * through Create.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	
	[TUnitName(@"Borland.Vcl.Classes")]
	public partial class TComponentSite : global::System.IDisposable, global::System.ComponentModel.ISite, global::System.IServiceProvider, global::System.ComponentModel.IContainer
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		internal global::System.ComponentModel.IContainer get_Container()
		{
			// The site counts as a container only when FOwner exists and FOwner's own Site also
			// implements IContainer; a missing owner, a null Site or a Site that is not a
			// container all yield null.
			if ((FOwner != null) && (FOwner.Site is global::System.ComponentModel.IContainer))
				return (global::System.ComponentModel.IContainer)(FOwner.Site);
			else
				return null;
		}
		
		/// <summary>
		/// True when the csDesigning bit is set in FComponentState, whatever other state bits are
		/// set.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		internal Boolean  get_DesignMode() { return (TComponentState.csDesigning & FComponentState) != 0; }
		
		/// <summary>
		/// Does nothing, so disposing the site through IDisposable releases nothing and leaves
		/// FComponent and its children as they were.
		/// </summary>
		protected internal void  Dispose()
		{
		}
		
		void global::System.IDisposable.Dispose() { this.Dispose(); }
		
		
		[global::System.Runtime.CompilerServices.SpecialName]
		protected internal global::System.ComponentModel.IComponent  get_Component() { return FComponent; }
		
		[global::System.Runtime.CompilerServices.SpecialName]
		protected internal String  get_Name() { return FName; }
		
		[global::System.Runtime.CompilerServices.SpecialName]
		protected internal void  set_Name(String  Value) { FName = Value; }
		
		
		/// <summary>
		/// Every service type gets null, so anything asking this site for a service finds none.
		/// </summary>
		protected internal Object GetService(global::System.Type serviceType) { return null; }
		
		Object global::System.IServiceProvider.GetService(global::System.Type serviceType) { return this.GetService(serviceType); }
		
		
		/// <summary>
		/// Inserts Component under FComponent through TComponentHelper; both are cast with 'as', so
		/// an argument that is not a Component reaches the helper as null.
		/// </summary>
		protected internal void  Add(global::System.ComponentModel.IComponent Component) { TComponentHelper.InsertComponent(FComponent as global::System.ComponentModel.Component, Component as global::System.ComponentModel.Component); }
		
		void global::System.ComponentModel.IContainer.Add(global::System.ComponentModel.IComponent Component) { this.Add((global::System.ComponentModel.IComponent)Component); }
		
		
		/// <summary>
		/// The name is set through the component's IComponentHost class helper before the
		/// one-argument Add inserts it, so the component already carries Name when it is inserted.
		/// </summary>
		protected internal void  Add(global::System.ComponentModel.IComponent Component, String  Name)
		{
			var c_ = Component as global::System.ComponentModel.Component;
			(Borland.Delphi.Units.System.GetClassHelper(c_, typeof(TComponentHelper)) as IComponentHost).set_Name(Name);
			Add((global::System.ComponentModel.IComponent)Component);
		}
		
		void global::System.ComponentModel.IContainer.Add(global::System.ComponentModel.IComponent Component, String Name) { this.Add((global::System.ComponentModel.IComponent)Component, Name); }
		
		
		/// <summary>
		/// Mirrors Add: TComponentHelper takes Component out of FComponent's children, with the
		/// same 'as' casts.
		/// </summary>
		protected internal void  Remove(global::System.ComponentModel.IComponent Component) { TComponentHelper.RemoveComponent(FComponent as global::System.ComponentModel.Component, Component as global::System.ComponentModel.Component); }
		
		void global::System.ComponentModel.IContainer.Remove(global::System.ComponentModel.IComponent Component) { this.Remove((global::System.ComponentModel.IComponent)Component); }
		
		
		global::System.ComponentModel.ComponentCollection global::System.ComponentModel.IContainer.Components
		{
			get
			{
				// Builds a fresh array on each read, so the returned collection is a snapshot that
				// later inserts or removes do not change; a null FComponents gives an empty
				// collection.
				var count_ = FComponents != null ? FComponents.Count : 0;
				global::System.ComponentModel.IComponent[] result_ = new global::System.ComponentModel.IComponent[count_ < 0 ? 0 : count_];
				for (Int32 i_ = 0; i_ < count_; i_++)
					result_[i_] = (global::System.ComponentModel.IComponent)(FComponents[i_]);
				return new global::System.ComponentModel.ComponentCollection(result_);
			}
		}
		
		public void Free() { global::Borland.Delphi.TObjectHelper.Free(this); }
		
		[return: TAliasType(typeof(global::Borland.Delphi.ClassReference))]
		public global::Borland.Delphi.ClassReference ClassType() { return global::Borland.Delphi.TObjectHelper.ClassType(this); }
		
		/// <summary>
		/// 4u is MethodKind.StaticMethod, marking this and the following class methods as taking
		/// the metaclass Self rather than an instance.
		/// </summary>
		[TMethodAttribute(4u)]
		public static String ClassName(TComponentSite.__MetaType Self) { return global::Borland.Delphi.TObjectHelper.ClassName(Self); }
		
		[TMethodAttribute(4u)]
		public static Boolean ClassNameIs(TComponentSite.__MetaType Self, [In] String Name) { return global::Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name); }
		
		[TMethodAttribute(4u)]
		[return: TAliasType(typeof(global::Borland.Delphi.ClassReference))]
		public static global::Borland.Delphi.ClassReference ClassParent(TComponentSite.__MetaType Self) { return global::Borland.Delphi.TObjectHelper.ClassParent(Self); }
		
		[TMethodAttribute(4u)]
		public static global::System.Type ClassInfo(TComponentSite.__MetaType Self) { return global::Borland.Delphi.TObjectHelper.ClassInfo(Self); }
		
		[TMethodAttribute(4u)]
		public static Boolean InheritsFrom(TComponentSite.__MetaType Self, global::Borland.Delphi.ClassReference AClass) { return global::Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass); }
		
		[TMethodAttribute(4u)]
		public static global::System.Reflection.MemberInfo MethodAddress(TComponentSite.__MetaType Self, [In] String AName) { return global::Borland.Delphi.TObjectHelper.MethodAddress(Self, AName); }
		
		[TMethodAttribute(4u)]
		public static String MethodName(TComponentSite.__MetaType Self, global::System.Reflection.MemberInfo ACode) { return global::Borland.Delphi.TObjectHelper.MethodName(Self, ACode); }
		
		public Object FieldAddress([In] String AName) { return global::Borland.Delphi.TObjectHelper.FieldAddress(this, AName); }
		
		public void Dispatch(ref Object Message) { global::Borland.Delphi.TObjectHelper.Dispatch(this, ref Message); }
		
		/// <summary>
		/// Runs the Borland.Vcl.Units.Classes class constructor first, so that unit is initialised
		/// before any TComponentSite member is used.
		/// </summary>
		static TComponentSite() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Classes).TypeHandle); }
		
		[global::System.Runtime.InteropServices.ComVisible(false)]
		[global::System.CLSCompliant(false)]
		public class __MetaType : global::Borland.Delphi.ClassReference
		{
			public static readonly __MetaType __MetaTypeInstance = new __MetaType();
			/// <summary>
			/// Forces TComponentSite's static constructor, and so the Classes unit's, to run before
			/// the metaclass is used.
			/// </summary>
			static __MetaType() {global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.TComponentSite).TypeHandle);}
			
			/// <summary>
			/// Ties this metaclass to TComponentSite through FInstanceTypeHandle.
			/// </summary>
			public __MetaType() { FInstanceTypeHandle = typeof(global::Borland.Vcl.TComponentSite).TypeHandle; }
			
			/// <summary>
			/// Builds a site with the (AInstance, AOwner) constructor for callers that only hold
			/// the metaclass.
			/// </summary>
			public virtual Object Create(global::System.ComponentModel.Component AInstance, global::System.ComponentModel.Component AOwner)
			{
				return new TComponentSite(AInstance, AOwner);
			}
		}
	}
} // Borland.Vcl
