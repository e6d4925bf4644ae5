using System;

namespace NORREFEN.Ixdalin.Controls {

    /// <summary>
    /// Event argument for modification point changed events
    /// </summary>
    public class ModificationPointChangedEventArgs : EventArgs {

        /// <summary>
        /// Create a new instance
        /// </summary>
        public ModificationPointChangedEventArgs() {
            // -1 marks a layer or coordinate the chosen constructor did not supply. The
            // two-argument form leaves all three layers at -1.
            Layer = -1;
            X = -1;
            Y = -1;
            StartLayer = -1;
            StartX = -1;
            StartY = -1;
            EndLayer = -1;
            EndX = -1;
            EndY = -1;
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public ModificationPointChangedEventArgs(int x, int y) : this() {
            int v;
            // EndX takes x first, then v and StartX. v then feeds X, so all three X values equal
            // x. Y follows the same pattern.
            StartX = v = EndX = x;
            X = v;
            StartY = v = EndY = y;
            Y = v;
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        public ModificationPointChangedEventArgs(int layer, int x, int y) : this(x, y) {
            int v;
            // Start, end and current layer all take the same value. The coordinates are already
            // set by this(x, y).
            StartLayer = v = EndLayer = layer;
            Layer = v;
        }

        /// <summary>
        /// Map Layer
        /// </summary>
        public int Layer {
            get;
            set;
        }

        /// <summary>
        /// Map X coordinate
        /// </summary>
        public int X {
            get;
            set;
        }

        /// <summary>
        /// Map Y coordinate
        /// </summary>
        public int Y {
            get;
            set;
        }


        /// <summary>
        /// Start Map Layer
        /// </summary>
        public int StartLayer {
            get;
            set;
        }

        /// <summary>
        /// Start Map X coordinate
        /// </summary>
        public int StartX {
            get;
            set;
        }

        /// <summary>
        /// Start Map Y coordinate
        /// </summary>
        public int StartY {
            get;
            set;
        }



        /// <summary>
        /// End Map Layer
        /// </summary>
        public int EndLayer {
            get;
            set;
        }

        /// <summary>
        /// End Map X coordinate
        /// </summary>
        public int EndX {
            get;
            set;
        }

        /// <summary>
        /// End Map Y coordinate
        /// </summary>
        public int EndY {
            get;
            set;
        }


        public ModificationPointChangedEventArgs Clone() {
            // The three-argument constructor first sets Start and End equal to the current point.
            // The initializer then overwrites them with this instance's Start and End values, so
            // that order must stay.
            var tmp = new ModificationPointChangedEventArgs(Layer, X, Y) {
                StartLayer = StartLayer,
                StartX = StartX,
                StartY = StartY,
                EndLayer = EndLayer,
                EndX = EndX,
                EndY = EndY
            };
            return tmp;
        }
    }
}
