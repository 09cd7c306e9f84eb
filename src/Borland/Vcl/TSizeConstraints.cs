/*
 * Holds a control's minimum and maximum width and height, where 0 in a maximum imposes no upper
 * bound. All four properties are written through SetConstraints. It keeps a minimum from exceeding
 * a nonzero maximum by moving the other value, and it calls Change only when the value actually
 * differs. Change notifies the single OnChange handler. Persistence and class-reference members
 * forward to TPersistentHelper and TObjectHelper. SizeConstraintsClass is the metaclass that
 * builds an instance for a given control.
 */
using System;
using System.ComponentModel;

namespace Borland.Vcl
{
	[global::Borland.Delphi.TUnitName("Borland.Vcl.Controls")]
	public class TSizeConstraints : MarshalByRefObject, IPersistentNamed
	{
		/// <summary>
		/// Set once by the constructor and read through Control. AssignTo does not copy it.
		/// </summary>
		internal TControl FControl;
		internal TConstraintSize FMaxHeight;
		internal TConstraintSize FMaxWidth;
		internal TConstraintSize FMinHeight;
		internal TConstraintSize FMinWidth;
		internal TNotifyEvent FOnChange;
		/// <summary>
		/// Index selects the field: 0 is MaxHeight, 1 is MaxWidth, 2 is MinHeight, 3 is MinWidth.
		/// Any other index does nothing. All comparisons cast to uint.
		/// </summary>
		internal void SetConstraints(int Index, TConstraintSize Value)
		{
			switch (Index)
			{
				case 0:
				{
					if ((Value) != FMaxHeight)
					{
						FMaxHeight = Value;
						// A nonzero maximum below the minimum pulls the minimum down. For example,
						// with MinHeight 50, setting MaxHeight 30 makes MinHeight 30. Setting
						// MaxHeight 0 leaves MinHeight alone.
						if (((uint) (Value) > (uint) (0)) && ((uint) Value < (uint) FMinHeight))
						{
							FMinHeight = Value;
						}
						// Change fires once, even when both fields moved. An equal value skips it
						// entirely.
						Change();
					}
					break;
				}

				case 1:
				{
					if ((Value) != FMaxWidth)
					{
						FMaxWidth = Value;
						if (((uint) (Value) > (uint) (0)) && ((uint) Value < (uint) FMinWidth))
						{
							FMinWidth = Value;
						}
						Change();
					}
					break;
				}

				case 2:
				{
					if ((Value) != FMinHeight)
					{
						FMinHeight = Value;
						// A minimum above a nonzero maximum pushes the maximum up. For example,
						// with MaxHeight 40, setting MinHeight 60 makes MaxHeight 60. With
						// MaxHeight 0, only MinHeight changes.
						if (((uint) (FMaxHeight) > (uint) (0)) && ((uint) Value > (uint) FMaxHeight))
						{
							FMaxHeight = Value;
						}
						Change();
					}
					break;
				}

				case 3:
				{
					if ((Value) != FMinWidth)
					{
						FMinWidth = Value;
						// Widths follow the same rule as heights in case 2.
						if (((uint) (FMaxWidth) > (uint) (0)) && ((uint) Value > (uint) FMaxWidth))
						{
							FMaxWidth = Value;
						}
						Change();
					}
					break;
				}
			}
		}

		protected internal virtual void Change()
		{
			// Passes this object as the sender.
			if ((object) FOnChange != null)
				FOnChange(this);
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			// Another TSizeConstraints gets its raw fields copied. Any other destination falls
			// back to TPersistentHelper.AssignTo.
			if (Dest is TSizeConstraints)
			{
				TSizeConstraints f = Dest as TSizeConstraints;
				// Writing the fields directly bypasses the cross-adjustments in SetConstraints.
				// The destination gets exactly these four values and one Change call; FControl and
				// OnChange are not copied.
				f.FMinHeight = FMinHeight;
				f.FMaxHeight = FMaxHeight;
				f.FMinWidth = FMinWidth;
				f.FMaxWidth = FMaxWidth;
				f.Change();
			}
			else
				TPersistentHelper.AssignTo(this, Dest);
		}

		/// <summary>
		/// Explicit interface members forward to the protected virtual methods, so subclass
		/// overrides are also reached through IPersistentNamed.
		/// </summary>
		void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}

		protected internal TControl Control
		{
			get
			{
				return FControl;
			}
		}

		public TSizeConstraints(TControl Control) : base()
		{
			// Runs the persistent helper's setup before the control is stored.
			TPersistentHelper.Create(this);
			FControl = Control;
		}

		/// <summary>
		/// The getter and setter are synchronized, so reads and writes of FOnChange lock on this
		/// instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnChange()
		{
			return FOnChange;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}

		/// <summary>
		/// Only one handler is held. Add replaces any earlier handler, and remove clears the slot
		/// only if the given handler is the one stored.
		/// </summary>
		[Browsable(false)]
		public event TNotifyEvent OnChange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnChange(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (FOnChange == value)
					set_OnChange(null);
			}
		}

		/// <summary>
		/// Each of the four properties reads its field directly and writes through SetConstraints
		/// with its index. The default of 0 means unconstrained.
		/// </summary>
		[DefaultValue(0), Browsable(true)]
		public TConstraintSize MaxHeight
		{
			get
			{
				return FMaxHeight;
			}
			set
			{
				SetConstraints(0, value);
			}
		}

		[DefaultValue(0), Browsable(true)]
		public TConstraintSize MaxWidth
		{
			get
			{
				return FMaxWidth;
			}
			set
			{
				SetConstraints(1, value);
			}
		}

		[DefaultValue(0), Browsable(true)]
		public TConstraintSize MinHeight
		{
			get
			{
				return FMinHeight;
			}
			set
			{
				SetConstraints(2, value);
			}
		}

		[DefaultValue(0), Browsable(true)]
		public TConstraintSize MinWidth
		{
			get
			{
				return FMinWidth;
			}
			set
			{
				SetConstraints(3, value);
			}
		}

		/// <summary>
		/// Filing, ownership, naming and designer lookups all delegate to TPersistentHelper with
		/// this instance.
		/// </summary>
		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties(this, Filer);
		}

		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			DefineProperties(Filer);
		}

		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TPersistentHelper.GetOwner(this);
		}

		MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return GetOwner();
		}

		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		public virtual string GetNamePath()
		{
			return TPersistentHelper.GetNamePath(this);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		/// <summary>
		/// Free and the class-reference members delegate to TObjectHelper. The static members take
		/// the metaclass as Self.
		/// </summary>
		public void Free()
		{
			global::Borland.Delphi.TObjectHelper.Free(this);
		}

		[return: global::Borland.Delphi.TAliasType(typeof(global::Borland.Delphi.ClassReference))]
		public global::Borland.Delphi.ClassReference ClassType()
		{
			return global::Borland.Delphi.TObjectHelper.ClassType(this);
		}

		[global::Borland.Delphi.TMethod((uint) (4))]
		public static string ClassName(global::Borland.Vcl.TSizeConstraints.SizeConstraintsClass Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassName(Self);
		}

		[global::Borland.Delphi.TMethod((uint) (4))]
		public static bool ClassNameIs(global::Borland.Vcl.TSizeConstraints.SizeConstraintsClass Self, [global::System.Runtime.InteropServices.In]  string Name)
		{
			return global::Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}

		[global::Borland.Delphi.TMethod((uint) (4))]
		[return: global::Borland.Delphi.TAliasType(typeof(global::Borland.Delphi.ClassReference))]
		public static global::Borland.Delphi.ClassReference ClassParent(global::Borland.Vcl.TSizeConstraints.SizeConstraintsClass Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassParent(Self);
		}

		[global::Borland.Delphi.TMethod((uint) (4))]
		public static System.Type ClassInfo(global::Borland.Vcl.TSizeConstraints.SizeConstraintsClass Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}

		[global::Borland.Delphi.TMethod((uint) (4))]
		public static bool InheritsFrom(global::Borland.Vcl.TSizeConstraints.SizeConstraintsClass Self, global::Borland.Delphi.ClassReference AClass)
		{
			return global::Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}

		[global::Borland.Delphi.TMethod((uint) (4))]
		public static System.Reflection.MemberInfo MethodAddress(global::Borland.Vcl.TSizeConstraints.SizeConstraintsClass Self, [global::System.Runtime.InteropServices.In]  string AName)
		{
			return global::Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}

		[global::Borland.Delphi.TMethod((uint) (4))]
		public static string MethodName(global::Borland.Vcl.TSizeConstraints.SizeConstraintsClass Self, System.Reflection.MemberInfo ACode)
		{
			return global::Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([global::System.Runtime.InteropServices.In]  string AName)
		{
			return global::Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			global::Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Runs the Controls unit's class constructor before this type is used.
		/// </summary>
		static TSizeConstraints()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Controls).TypeHandle);
		}

		/// <summary>
		/// Metaclass for TSizeConstraints. Its static constructor creates Instance, then forces
		/// TSizeConstraints' own static constructor to run. CreateInstance builds a new object
		/// bound to the given control.
		/// </summary>
		[global::System.CLSCompliant(false), global::System.Runtime.InteropServices.ComVisible(false)]
		public class SizeConstraintsClass : global::Borland.Delphi.ClassReference
		{
			public static global::Borland.Vcl.TSizeConstraints.SizeConstraintsClass Instance;
			public SizeConstraintsClass() : base()
			{
				FInstanceTypeHandle = typeof(global::Borland.Vcl.TSizeConstraints).TypeHandle;
			}

			static SizeConstraintsClass()
			{
				Instance = new global::Borland.Vcl.TSizeConstraints.SizeConstraintsClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.TSizeConstraints).TypeHandle);
			}

			public virtual object CreateInstance(global::Borland.Vcl.TControl Control)
			{
				return new global::Borland.Vcl.TSizeConstraints(Control);
			}
		}
	}
}
