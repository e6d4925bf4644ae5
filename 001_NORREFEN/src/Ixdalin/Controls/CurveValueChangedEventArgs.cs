using System;

namespace NORREFEN.Ixdalin.Controls {

	/// <summary>
	/// Event argument for curve value changed events
	/// </summary>
	public class CurveValueChangedEventArgs : EventArgs {

		/// <summary>
		/// Create a new instance
		/// </summary>
		public CurveValueChangedEventArgs(int x, object value) {
			// Unlike the changing arguments, this cannot be cancelled, and every property is fixed
			// at construction.
			X = x;
			Value = value;
			Format = ValueObjectTypes.Physical;
		}

		/// <summary>
		/// Create a new instance
		/// </summary>
		public CurveValueChangedEventArgs(int x, object value, bool lastEvent) : this(x, value) {
			// LastEvent stays false unless passed, so the two-argument form reports an update as
			// not the last.
			LastEvent = lastEvent;
		}

		/// <summary>
		/// Create a new instance
		/// </summary>
		public CurveValueChangedEventArgs(int x, object value, bool lastEvent, ValueObjectTypes format) : this(x, value, lastEvent) {
			Format = format;
		}


		/// <summary>
		/// The new value
		/// </summary>
		public object Value {
			get;
			private set;
		}

		/// <summary>
		/// The X-coordinate
		/// </summary>
		public int X {
			get;
			private set;
		}

		/// <summary>
		/// True if this is the last update
		/// </summary>
		public bool LastEvent {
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

	}
}
