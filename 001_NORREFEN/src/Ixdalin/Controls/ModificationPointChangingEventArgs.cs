namespace NORREFEN.Ixdalin.Controls {
    /// <summary>
    /// Event argument for modification point changing events
    /// </summary>
    public class ModificationPointChangingEventArgs : System.ComponentModel.CancelEventArgs {
        /// <summary>
        /// -1 marks a layer or coordinate the chosen constructor did not supply. For example, the
        /// two-argument form leaves both layers and all New values at -1.
        /// </summary>
        private ModificationPointChangingEventArgs() {
            OldLayer = -1;
            OldX = -1;
            OldY = -1;
            NewLayer = -1;
            NewX = -1;
            NewY = -1;
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public ModificationPointChangingEventArgs(int oldX, int oldY) : this() {
            OldX = oldX;
            OldY = oldY;
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public ModificationPointChangingEventArgs(int oldX, int oldY, int newX, int newY) : this(oldX, oldY) {
            NewX = newX;
            NewY = newY;
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public ModificationPointChangingEventArgs(int oldLayer, int oldX, int oldY, int newLayer, int newX, int newY) : this(oldX, oldY, newX, newY) {
            // Runs after the chained constructors have already set all four coordinates.
            OldLayer = oldLayer;
            NewLayer = newLayer;
        }

        
        /// <summary>
        /// Old Layer
        /// </summary>
        public int OldLayer {
            get;
            set;
        }

        /// <summary>
        /// Old X
        /// </summary>
        public int OldX {
            get;
            set;
        }

        /// <summary>
        /// Old Y
        /// </summary>
        public int OldY {
            get;
            set;
        }

        
        /// <summary>
        /// New Layer
        /// </summary>
        public int NewLayer {
            get;
            set;
        }

        /// <summary>
        /// New X
        /// </summary>
        public int NewX {
            get;
            set;
        }

        /// <summary>
        /// New Y
        /// </summary>
        public int NewY {
            get;
            set;
        }

        /// <summary>
        /// Copies the six layer and coordinate values but not Cancel, so a clone always starts
        /// uncancelled.
        /// </summary>
        public ModificationPointChangingEventArgs Clone() {
            return new ModificationPointChangingEventArgs(OldLayer, OldX, OldY, NewLayer, NewX, NewY);
        }
    }
}
