using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls {
    /// <summary>
    /// Event argument for shortcut value changing events
    /// </summary>
    public class ShortCutChangingEventArgs : System.ComponentModel.CancelEventArgs {

        /// <summary>
        /// Create a new instance
        /// </summary>
        public ShortCutChangingEventArgs(Shortcut oldValue, Shortcut newValue) {
            // Both values stay settable. A handler can substitute NewValue instead of setting
            // Cancel.
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Old value
        /// </summary>
        public Shortcut OldValue {
            get;
            set;
        }

        /// <summary>
        /// New value
        /// </summary>
        public Shortcut NewValue {
            get;
            set;
        }
    }
}
