using System;
using System.Collections.Generic;
using System.Drawing;

namespace NORREFEN.Ixdalin.Controls {

    /// <summary>
    /// Event argument for reset events
    /// </summary>
    public class ResetValueEventArgs : EventArgs {
        private List<Point> mPoints = new List<Point>();

        public ResetValueEventArgs() {
        }

        public ResetValueEventArgs(Point point) : this() {
            mPoints.Add(point);
        }

        public ResetValueEventArgs(int x, int y) : this(new Point(x, y)) {
        }

        public ResetValueEventArgs(IEnumerable<Point> points) : this() {
            // AddRange throws ArgumentNullException if points is null. Duplicate points are kept
            // as given.
            mPoints.AddRange(points);
        }

        /// <summary>
        /// The X, Y coordinates of the map points that will be reset to the default values
        /// </summary>
        public IList<Point> Points {
            // Returns the internal list itself, so a handler can add or remove points that will be
            // reset.
            get {
                return mPoints;
            }
        }
    }
}
