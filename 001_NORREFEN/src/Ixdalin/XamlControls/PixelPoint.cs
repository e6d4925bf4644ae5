/*
 * Stores an integer X together with start, end, minimum and maximum points, all set to the
 * constructor's point.
 */
using System.Windows;

namespace NORREFEN.Ixdalin.XamlControls
{
	class PixelPoint
	{
		int mPixelX;
		Point mStartPoint;
		Point mEndPoint;
		Point mMinPoint;
		Point mMaxPoint;

		public int PixelX 
		{
			get { return mPixelX; }
			set { mPixelX = value; }
		}

		public Point StartPoint
		{
			get { return mStartPoint; }
			set { mStartPoint = value; }
		}

		public Point EndPoint
		{
			get { return mEndPoint; }
			set { mEndPoint = value; }
		}

		public Point MinPoint
		{
			get { return mMinPoint; }
			set { mMinPoint = value; }
		}

		public Point MaxPoint
		{
			get { return mMaxPoint; }
			set { mMaxPoint = value; }
		}

        public PixelPoint(Point p)
        {
			// The cast truncates toward zero, so 12.7 gives 12 and -0.5 gives 0.
			mPixelX = (int)p.X;
            mStartPoint = p;
			mEndPoint = p;
			mMinPoint = p;
			mMaxPoint = p;
		}
	}
}
