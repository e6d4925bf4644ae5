namespace NORREFEN.Ixdalin.Controls {
	/// <summary>
	/// Event argument for Map value changed events
	/// </summary>
	public class MapValueChangedEventArgs : CurveValueChangedEventArgs {

		/// <summary>
		/// Create a new instance
		/// </summary>
		public MapValueChangedEventArgs(int x, int y, object value) : base(x, value) {
			// LastEvent stays false and Format stays Physical, both from the base.
			Y = y;
		}

		/// <summary>
		/// Create a new instance
		/// </summary>
		public MapValueChangedEventArgs(int x, int y, object value, bool lastEvent) : base(x, value, lastEvent) {
			Y = y;
		}

		/// <summary>
		/// Create a new instance
		/// </summary>
		public MapValueChangedEventArgs(int x, int y, object value, bool lastEvent, ValueObjectTypes format) : base(x, value, lastEvent, format) {
			// The wrapping constructor chains here. It copies X, Value, LastEvent and Format from
			// the curve arguments and adds y.
			Y = y;
		}

		/// <summary>
		/// Create a new instance
		/// </summary>
		public MapValueChangedEventArgs(int y, CurveValueChangedEventArgs e) : this(e.X, y, e.Value, e.LastEvent, e.Format) { }

		/// <summary>
		/// Y-coordinate
		/// </summary>
		public int Y {
			get;
			private set;
		}
	}
}
