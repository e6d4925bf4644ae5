namespace NORREFEN.Ixdalin.Controls {
    /// <summary>
    /// Event argument for limit violation events
    /// </summary>
    public class LimitEventArgs : System.ComponentModel.CancelEventArgs {
        /// <summary>
        /// Defaults to Hard. The initializer runs before any constructor body, so the overload that
        /// takes a type overwrites it. Cancel comes from CancelEventArgs and starts false.
        /// </summary>
        public ViolationType ViolatedType {
            get;
            set;
        } = ViolationType.Hard;

        /// <summary>
        /// Create a new instance
        /// </summary>
        public LimitEventArgs(double value) {
            // The single-argument form leaves HighViolation false and ConstraintValue 0. A handler
            // then sees the same thing as a low violation against a limit of 0.
            Value = value;
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public LimitEventArgs(double value, bool highViolation) : this(value) {
            HighViolation = highViolation;
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public LimitEventArgs(double value, bool highViolation, double constraintValue) : this(value, highViolation) {
            ConstraintValue = constraintValue;
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public LimitEventArgs(double value, bool highViolation, double constraintValue, ViolationType type) : this(value, highViolation, constraintValue) {
            ViolatedType = type;
        }

        /// <summary>
        /// The user defined value
        /// </summary>
        public double Value {
            get;
            set;
        }

        /// <summary>
        /// True if this is a violation of the high limit
        /// </summary>
        public bool HighViolation {
            get;
            set;
        }
        /// <summary>
        /// The violated constraint
        /// </summary>
        public double ConstraintValue {
            get;
            set;
        }

    }
}
