/*
 * Maps points between a data range and a pixel area: Convert scales a value into pixel coordinates
 * with Y flipped so larger values sit higher, and Reconvert applies the inverse formula.
 */
using System;

namespace NORREFEN.Ixdalin.XamlControls
{
    internal static class DataPoint
    {
        public static System.Windows.Point Convert(System.Windows.Point point, double minimumX, double maximumX, double minimumY, double maximumY, double pixelsX, double pixelsY)
        {
            // Calculate overdrive pixels + 1.
            pixelsX -= 1;
            // Positions run from 0 to pixels minus one, so with X 0..10, Y 0..4 on 101×51 pixels
            // the point (5, 2) lands at (50, 25).
            pixelsY -= 1;
            // Calculate resulting point.
            System.Windows.Point result = new System.Windows.Point();
            // An empty range would divide by zero, so the coordinate is pinned to 0.
            if ((minimumX == 0 && maximumX == 0) || (minimumX == maximumX))
            {
                result.X = 0;
            }
            else
            {
                result.X = pixelsX * ((point.X - minimumX) / (maximumX - minimumX));
            }
            if ((minimumY == 0 && maximumY == 0) || (minimumY == maximumY))
            {
                result.Y = 0;
            }
            else
            {
                // Note that we're turning around the Y-axis here!
                result.Y = pixelsY * (1 - (point.Y - minimumY) / (maximumY - minimumY));
            }
            return result;
        }

        public static System.Windows.Point Reconvert(System.Windows.Point convertedPoint, double minimumX, double maximumX, double minimumY, double maximumY, double pixelsX, double pixelsY)
        {
            // Calculate overdrive pixels + 1.
            pixelsX -= 1;
            // The same reduction makes this the inverse of Convert: (50, 25) traces back to (5, 2)
            // with the ranges above.
            pixelsY -= 1;
            return new System.Windows.Point()
            {
                X = (maximumX - minimumX) * (convertedPoint.X / pixelsX) + minimumX,
                Y = (maximumY - minimumY) * (1 - convertedPoint.Y / pixelsY) + minimumY
            };
        }
    }
}
