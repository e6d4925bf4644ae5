namespace NORREFEN.Ixdalin.Controls {
    /// <summary>
    /// Event argument for double value changed events
    /// </summary>
    public class DoubleValueChangedEventArgs : System.ComponentModel.CancelEventArgs {

        /// <summary>
        /// Create a new instance
        /// </summary>
        public DoubleValueChangedEventArgs(double oldValue, double newValue) {
            // Derives from CancelEventArgs, so a handler can set Cancel or replace NewValue.
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Old value
        /// </summary>
        public double OldValue {
            get;
            set;
        }

        /// <summary>
        /// New value
        /// </summary>
        public double NewValue {
            get;
            set;
        }
    }
}
