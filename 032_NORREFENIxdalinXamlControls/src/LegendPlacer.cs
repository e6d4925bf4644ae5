/*
 * Places text labels on a WPF Canvas and records each label's box so later labels can be checked
 * against it. Each label is measured at unbounded size, then shifted by the chosen alignment.
 * AddOptional drops a label that overlaps any recorded box and returns null. Add wraps the text in
 * a Border, keeps it inside the container, and moves it away from the first Border's box only. The
 * constructor clears the canvas's children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
namespace NORREFEN.Ixdalin.XamlControls
{
    public enum ContentAlignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public sealed class LegendPlacer : IDisposable
	{
		Canvas LegendContainer;
		/// <summary>
		/// Box of the first label placed by Add; later Add calls move away only from this box.
		/// </summary>
		Rect AddMainRect = Rect.Empty;
        /// <summary>
        /// Boxes of placed labels from both methods; AddOptional tests against all of them.
        /// </summary>
        List<Rect> UsedRectangles = new List<Rect>();

        public LegendPlacer(Canvas legendContainer)
        {
            LegendContainer = legendContainer;
            LegendContainer.Children.Clear();
        }

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				LegendContainer = null;
			}
		}

		/// <summary>
		/// Treats rect.Location as the anchor and returns the top-left corner that puts the anchor
		/// at the chosen edge or center. Example: width 40 with Center moves X from 100 to 80.
		/// </summary>
		static Point Align(Rect rect, AlignmentX alignmentX, AlignmentY alignmentY)
		{
			Point point = rect.Location;
			switch (alignmentX)
			{
				case AlignmentX.Center:
					point.X -= rect.Width / 2;
					break;
				case AlignmentX.Right:
					point.X -= rect.Width;
					break;
			}
			switch (alignmentY)
			{
				case AlignmentY.Center:
					point.Y -= rect.Height / 2;
					break;
				case AlignmentY.Bottom:
					point.Y -= rect.Height;
					break;
			}
			return point;
		}

        public TextBlock AddOptional(string text, Point point, AlignmentX alignmentX = AlignmentX.Center, AlignmentY alignmentY = AlignmentY.Center)
        {
            var textBox = new TextBlock { Text = text };
            LegendContainer.Children.Add(textBox);
            // The infinite size gives the text's natural size, and Arrange fills the RenderSize
            // used for the box.
            textBox.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Rect rect = new Rect(textBox.DesiredSize);
            textBox.Arrange(rect);
            Rect newRect = new Rect(point, textBox.RenderSize);
            newRect.Location = Align(newRect, alignmentX, alignmentY);
            // A rejected label is removed again, so a null result leaves the canvas unchanged.
            foreach (Rect usedRect in UsedRectangles)
            {
                if (newRect.IntersectsWith(usedRect))
                {
                    LegendContainer.Children.Remove(textBox);
                    return null;
                }
            }
            UsedRectangles.Add(newRect);
            textBox.SetValue(Canvas.LeftProperty, newRect.X);
            textBox.SetValue(Canvas.TopProperty, newRect.Y);
            return textBox;
        }

		public Border Add(string text, Point point, AlignmentX alignmentX = AlignmentX.Center, AlignmentY alignmentY = AlignmentY.Center)
		{
			var border = new Border { BorderThickness = new Thickness(2), CornerRadius = new CornerRadius(2), Padding = new Thickness(4) };
			var textBox = new TextBlock { Text = text };
			border.Child = textBox;
			LegendContainer.Children.Add(border);
			border.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			Rect rect = new Rect(border.DesiredSize);
			border.Arrange(rect);
			Rect newRect = new Rect(point, border.RenderSize);
			newRect.Location = Align(newRect, alignmentX, alignmentY);

			// If the canvas has zero ActualWidth, the right-edge clamp sets X to minus the label
			// width.
			Rect containerRect = new Rect(0, 0, LegendContainer.ActualWidth, LegendContainer.ActualHeight);
			if (newRect.X < 0)
				newRect.X = 0;
			if (newRect.Right >= containerRect.Width)
				newRect.X = containerRect.Width - newRect.Width;
			if (newRect.Y < 0)
				newRect.Y = 0;
			if (newRect.Bottom >= containerRect.Height)
				newRect.Y = containerRect.Height - newRect.Height;
			if (AddMainRect.IsEmpty)
				AddMainRect = newRect;
			else
			{
				Rect intersect = Rect.Intersect(AddMainRect, newRect);
				if (!intersect.IsEmpty)
				{
					// Pushes along the axis with the smaller overlap. Example: main X 100..200,
					// new 180..240, overlap 20 wide: X 180 ≥ 100, so the label moves to 200..260.
					if (intersect.Width < intersect.Height)
					{
						if (newRect.X < AddMainRect.X)
						{
							newRect.Offset(-intersect.Width, 0);
							if (newRect.X < 0)
								newRect.Offset(newRect.Width * 2, 0);
						}
						else
						{
							newRect.Offset(intersect.Width, 0);
							if (newRect.Right > containerRect.Width)
								newRect.Offset(-newRect.Width * 2, 0);
						}
					}
					else
					{
						if (newRect.Y < AddMainRect.Y)
						{
							newRect.Offset(0, -intersect.Height);
							if (newRect.Y < 0)
								newRect.Offset(0, newRect.Height * 2);
						}
						else
						{
							newRect.Offset(0, intersect.Height);
							if (newRect.Bottom > containerRect.Height)
								newRect.Offset(0, -newRect.Height * 2);
						}
					}
				}
			}

			// The box is recorded even when it still overlaps.
			UsedRectangles.Add(newRect);
			border.SetValue(Canvas.LeftProperty, newRect.X);
			border.SetValue(Canvas.TopProperty, newRect.Y);
			return border;
		}

		/// <summary>
		/// Only releases the canvas reference, so any later Add call throws.
		/// </summary>
		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

	}
}
