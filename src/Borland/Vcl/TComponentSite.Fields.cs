using System;
using System.ComponentModel;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// The per-component state that TComponentHelper keeps in the component's Site: owner, owned
	/// children, free-notification links, state and style sets, name, design position and tag.
	/// </summary>
	public partial class TComponentSite
	{
		internal Component FComponent;
		internal Component FOwner;
		internal string FName;
		/// <summary>
		/// Owned children; null while there are none.
		/// </summary>
		internal TList FComponents;
		/// <summary>
		/// Components linked through FreeNotification; null while there are none.
		/// </summary>
		internal TList FFreeNotifies;
		internal TComponentState FComponentState;
		internal TComponentStyle FComponentStyle;
		/// <summary>
		/// Design position: Left in the high 16 bits, Top in the low 16 bits.
		/// </summary>
		internal int FDesignInfo;
		internal object FTag;

		/// <summary>
		/// Records the component the site belongs to and its owner. The owner's child list is
		/// not touched; TComponentHelper.Insert links both sides.
		/// </summary>
		public TComponentSite(Component AInstance, Component AOwner)
		{
			FComponent = AInstance;
			FOwner = AOwner;
		}

		IComponent ISite.Component { get { return get_Component(); } }

		IContainer ISite.Container { get { return get_Container(); } }

		bool ISite.DesignMode { get { return get_DesignMode(); } }

		string ISite.Name { get { return get_Name(); } set { set_Name(value); } }
	}
}
