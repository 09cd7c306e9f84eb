using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// The application's mouse settings (Controls.Mouse). BeginDrag without arguments uses
	/// DragImmediate and DragThreshold: by default a drag starts at once, and a delayed drag
	/// waits for a move of 5 pixels.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TMouse : IDisposable
	{
		internal bool FDragImmediate;
		internal int FDragThreshold;
		protected internal bool Disposed_;

		public TMouse()
		{
			FDragImmediate = true;
			FDragThreshold = 5;
		}

		public virtual void Dispose()
		{
			Disposed_ = true;
			GC.SuppressFinalize(this);
		}

		public void Free() => TObjectHelper.Free(this);

		public bool DragImmediate { get { return FDragImmediate; } set { FDragImmediate = value; } }

		public int DragThreshold { get { return FDragThreshold; } set { FDragThreshold = value; } }

		/// <summary>
		/// Called on WM_SETTINGCHANGE with the changed setting. DragImmediate and DragThreshold
		/// belong to the application, not to the system, so no system setting changes them.
		/// </summary>
		public void SettingChanged(int Setting)
		{
		}
	}
}
