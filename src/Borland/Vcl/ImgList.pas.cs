/*
 * Links one listener to an image list: it holds a single handler and the image list as Sender, and
 * Change calls that handler with Sender as the argument. Dispose unregisters the link from Sender
 * when one is set, so a disposed link stops receiving notices. Sender is a plain settable
 * property, and Dispose works only while it still points at the list the link was registered with.
 * The remaining members forward to TObjectHelper or provide the class reference.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	/// <summary>
	/// One link serves one listener; the action list keeps its own link and swaps it between image
	/// lists through RegisterChanges and UnRegisterChanges.
	/// </summary>
	[TUnitName("Borland.Vcl.ImgList")]
	public class TChangeLink : IDisposable
	{
		internal TCustomImageList FSender;
		internal TNotifyEvent FOnChange;
		protected internal bool Disposed_;

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				// Without a Sender there is nothing to unregister, and the link is simply marked
				// disposed.
				if (Sender != null)
					Sender.UnRegisterChanges(this);
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Passes Sender, the image list, rather than the link itself, so a listener can tell which
		/// list changed. Nothing is called when no handler is set.
		/// </summary>
		public virtual void Change()
		{
			if (get_OnChange() != null)
				get_OnChange()(Sender);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnChange()
		{
			return FOnChange;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}

		/// <summary>
		/// Holds one handler: add replaces it, and remove clears it only for the same delegate.
		/// </summary>
		[Browsable(false)]
		public event TNotifyEvent OnChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnChange(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnChange == value) set_OnChange(null); }
		}

		[Browsable(false)]
		public TCustomImageList Sender
		{
			get { return FSender; }
			set { FSender = value; }
		}
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		[TMethod(4u)]
		public static string ClassName(MetaTChangeLink Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(MetaTChangeLink Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(MetaTChangeLink Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static System.Type ClassInfo(MetaTChangeLink Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(MetaTChangeLink Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(MetaTChangeLink Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(MetaTChangeLink Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		static TChangeLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ImgList).TypeHandle);
		}

		public TChangeLink()
		{
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTChangeLink : ClassReference
		{
			public static MetaTChangeLink Instance;

			public MetaTChangeLink()
			{
				FInstanceTypeHandle = typeof(TChangeLink).TypeHandle;
			}

			/// <summary>
			/// Creates Instance first, then forces TChangeLink's static constructor to run, which
			/// in turn runs the unit's class constructor.
			/// </summary>
			static MetaTChangeLink()
			{
				Instance = new MetaTChangeLink();
				RuntimeHelpers.RunClassConstructor(typeof(TChangeLink).TypeHandle);
			}

			public virtual object Create()
			{
				return new TChangeLink();
			}
		}
	}
}
