namespace NORREFEN.Ixdalin.Controls {
    /// <summary>
    /// Event argument for limit violation events
    /// </summary>
    public class CharacteristicInfoLimitEventArgs : LimitEventArgs {

        /// <summary>
        /// Create a new instance
        /// </summary>
        public CharacteristicInfoLimitEventArgs(double value) : base(value) { }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public CharacteristicInfoLimitEventArgs(double value, bool highViolation, double constraintValue) : base(value, highViolation, constraintValue) { }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public CharacteristicInfoLimitEventArgs(double value, bool highViolation, int x, double constraintValue) : this(value, highViolation, constraintValue) {
            // The shorter constructors leave X and Y at 0. The longer ones chain through this one,
            // so X is set before Y.
            X = x;
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public CharacteristicInfoLimitEventArgs(double value, bool highViolation, int x, int y, double constraintValue) : this(value, highViolation, x, constraintValue) {
            Y = y;
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public CharacteristicInfoLimitEventArgs(double value, bool highViolation, int x, int y, double constraintValue, ViolationType type) : this(value, highViolation, x, y, constraintValue) {
            // Only this overload changes ViolatedType. Every other constructor keeps the Hard
            // default from the base class.
            ViolatedType = type;
        }

        /// <summary>
        /// X-coordinate
        /// </summary>
        public int X {
            get;
            set;
        }

        /// <summary>
        /// Y-coordinate
        /// </summary>
        public int Y {
            get;
            set;
        }

    }
}
