namespace NORREFEN.Ixdalin.Controls {
    /// <summary>
    /// Event argument for format changing events
    /// </summary>
    public class FormatChangingEventArgs : System.ComponentModel.CancelEventArgs {

        /// <summary>
        /// Create a new instance
        /// </summary>
        public FormatChangingEventArgs(ValueObjectTypes oldValue, ValueObjectTypes newValue) {
            // Both values stay settable. A handler can substitute NewValue instead of setting
            // Cancel.
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Old value
        /// </summary>
        public ValueObjectTypes OldValue {
            get;
            set;
        }

        /// <summary>
        /// New value
        /// </summary>
        public ValueObjectTypes NewValue {
            get;
            set;
        }
    }
}
