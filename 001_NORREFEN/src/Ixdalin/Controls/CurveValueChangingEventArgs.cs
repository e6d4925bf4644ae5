using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls {
	/// <summary>
	/// Event argument for curve value changing events
	/// </summary>
	public class CurveValueChangingEventArgs : System.ComponentModel.CancelEventArgs {

		/// <summary>
		/// Create a new instance
		/// </summary>
		public CurveValueChangingEventArgs(int x, object oldValue, object newValue, UserPermissionHelper helper) {
			X = x;
			OldValue = oldValue;
			NewValue = newValue;
			// Physical is the default format. The format overload replaces it after chaining here.
			Format = ValueObjectTypes.Physical;
			PermissionHelper = helper;
		}

		/// <summary>
		/// Create a new instance
		/// </summary>
		public CurveValueChangingEventArgs(int x, object oldValue, object newValue, ValueObjectTypes format) : this(x, oldValue, newValue, new UserPermissionHelper()) {
			// This overload does not take a helper from the caller. It always creates a new
			// UserPermissionHelper.
			Format = format;
		}

		/// <summary>
		/// Old value
		/// </summary>
		public object OldValue {
			get;
			private set;
		}

		/// <summary>
		/// New value
		/// </summary>
		public object NewValue {
			// Settable, so a handler can replace the value about to be applied. OldValue, X and
			// Format are fixed once constructed.
			get;
			set;
		}

		/// <summary>
		/// X-coordinate
		/// </summary>
		public int X {
			get;
			private set;
		}

		/// <summary>
		/// Format of value (physical by default)
		/// </summary>
		public ValueObjectTypes Format {
			get;
			private set;
		}

		public UserPermissionHelper PermissionHelper {
			get;
			private set;
		}

	}
}
