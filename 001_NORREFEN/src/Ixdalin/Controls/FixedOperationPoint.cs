using System;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// This class contains the x and y  value that has to be
    /// plotted and have to highlighted in the chart area
    /// </summary>
    /// <remarks>
    /// It is Serialized because when a class instance is set as designer property value instance
    /// UITypeEditor will serailize it to serialization stream.
    /// </remarks>

    [Serializable]
    public class FixedOperationPoint
    {
        #region Data Member
        //x coordinate value
        double mX;
        //y coordinate value
        double mY;

        #endregion Data Member

        #region Public Properties
        /// <summary>
        /// Getter for X- value, which has to plot in the chart area
        /// </summary>
        public double X
        {
            // Read-only after construction; a changed point needs a new instance.
            get { return mX; }
        }
        /// <summary>
        /// Getter for Y -value, which has to plot in the chart area
        /// </summary>
        public double Y
        {
            get { return mY; }
        }

        #endregion Public Properties

        #region Constructor
        /// <summary>
        /// Creates a new FixedOperationPoint object with the specified x-coordinate and y-coordinate.
        /// </summary>
        /// <param name="x">The X-value of the FixedOperationPoint to be created.</param>
        /// <param name="y">The Y-value of the FixedOperationPoint to be created.</param>
        public FixedOperationPoint(double x, double y)
            : this(x)
        {
            // Runs after the chained constructor has set X, so both coordinates are filled.
            mY = y;
        }
        /// <summary>
        /// Creates a new x-FixedOperationPoint object with the specified x-coordinate 
        /// </summary>
        /// <param name="x">The X-value of the FixedOperationPoint to be created.</param>
        public FixedOperationPoint(double x)
        {
            mX = x;
        }
        #endregion Constructor
    }
}
