using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls {
	/// <summary>
	/// Event argument for Map value changing events
	/// </summary>
	public class MapValueChangingEventArgs : CurveValueChangingEventArgs {

		/// <summary>
		/// Create a new instance
		/// </summary>
		public MapValueChangingEventArgs(int x, int y, object oldValue, object newValue, UserPermissionHelper helper) : base(x, oldValue, newValue, helper) {
			Y = y;
		}

		/// <summary>
		/// Create a new instance
		/// </summary>
		public MapValueChangingEventArgs(int x, int y, object oldValue, object newValue, ValueObjectTypes format) : base(x, oldValue, newValue, format) {
			// The wrapping constructor chains here. It takes Format from the curve arguments but
			// not PermissionHelper or Cancel; the base creates a new helper.
			Y = y;
		}

		/// <summary>
		/// Create a new instance
		/// </summary>
		public MapValueChangingEventArgs(int y, CurveValueChangingEventArgs e) : this(e.X, y, e.OldValue, e.NewValue, e.Format) { }

		/// <summary>
		/// Y-coordinate
		/// </summary>
		public int Y {
			get;
			private set;
		}
	}
}
