/*
 * Carries a single integer, fixed at construction, to event handlers; subclasses may override
 * Value.
 */
using System;

namespace NORREFEN.Ixdalin.Controls {

    public class Int32EventArgs : EventArgs {
        private int mValue;

        public Int32EventArgs(int value) {
            mValue = value;
        }

        public virtual int Value {
            get {
                return mValue;
            }
        }

        /// <summary>
        /// Formats 5 as {Value=5}.
        /// </summary>
        public override string ToString() {
            return "{Value=" + mValue + "}";
        }
    }
}
