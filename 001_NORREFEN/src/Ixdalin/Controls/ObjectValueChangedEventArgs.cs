namespace NORREFEN.Ixdalin.Controls {
    /// <summary>
    /// Event argument for object value changed events
    /// </summary>
    public class ObjectValueChangedEventArgs : System.ComponentModel.CancelEventArgs {

        /// <summary>
        /// Create a new instance
        /// </summary>
        public ObjectValueChangedEventArgs(object oldValue, object newValue) {
            OldValue = oldValue;
            NewValue = newValue;
            // Physical is the default format. The three-argument overload overwrites it after
            // chaining here.
            Format = ValueObjectTypes.Physical;
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public ObjectValueChangedEventArgs(object oldValue, object newValue, ValueObjectTypes format) : this(oldValue, newValue) {
            Format = format;
        }

        /// <summary>
        /// Old value
        /// </summary>
        public object OldValue {
            get;
            set;
        }

        /// <summary>
        /// New value
        /// </summary>
        public object NewValue {
            // All three properties are publicly settable, so a handler can change the value and
            // its format together.
            get;
            set;
        }

        /// <summary>
        /// Format of value (physical by default)
        /// </summary>
        public ValueObjectTypes Format {
            get;
            set;
        }
    }
}
