namespace NORREFEN.Ixdalin.Controls {
    /// <summary>
    /// Event argument for string value changed events
    /// </summary>
    public class StringValueChangedEventArgs : System.ComponentModel.CancelEventArgs {

        /// <summary>
        /// Create a new instance
        /// </summary>
        public StringValueChangedEventArgs(string oldValue, string newValue) {
            // Either value may be null; nothing here checks. A handler can replace NewValue or set
            // Cancel.
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Old value
        /// </summary>
        public string OldValue {
            get;
            set;
        }

        /// <summary>
        /// New value
        /// </summary>
        public string NewValue {
            get;
            set;
        }
    }
}
