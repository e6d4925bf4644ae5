/*
 * Draws and edits the cells of a value grid that has X and Y axis header cells. OnCellPainting
 * paints every cell itself: the corner, the axis headers with numeric or display labels, and the
 * data cells with wrap-mode color stripes, spectrum background colors and change arrows drawn
 * through PaintChangeIndicator. OnPaint then sets the selection colors and draws operation-point
 * markers on top. Editing runs in a fixed order: OnCellBeginEdit stores the cell text in
 * ValueAtBeginEdit, then OnCellEndEdit parses the new text, raises changing events for the edited
 * cell and the rest of the selection, and clears that field. Combo box editors get handlers in
 * OnEditingControlShowing that are removed again on lost focus or Escape, and each selection
 * change is forwarded as a modification point and triggers a repaint.
 */
using NORREFEN.Ixdalin.Designer;
using NORREFEN.Controls;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinTabControl;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    public partial class DataGridView : HeaderedRaceConControl, ISupportDynamicActionList, IStateFlashing
    {
        /// <summary>
        /// Custom painter for every cell of the root grid, chosen by index sign. Both indices
        /// negative is the top-left corner, a negative column is a row header showing a Y axis
        /// value, a negative row is a column header showing an X axis value, and both non-negative
        /// is a data cell. Each branch draws the built-in parts it needs and then its own text or
        /// overlays. Because e.Handled is set at the end, the grid paints nothing beyond what these
        /// branches draw.
        /// </summary>
        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0 && e.RowIndex < 0) //top-left-corner
            {
                // Parts are painted one at a time and ContentForeground is left out, so the grid's
                // own header text is not drawn underneath the string drawn below.
                e.Paint(e.CellBounds, DataGridViewPaintParts.Background);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ContentBackground);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ErrorIcon);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Focus);
                e.Paint(e.CellBounds, DataGridViewPaintParts.SelectionBackground);

                using (SolidBrush solidBrush = new SolidBrush(e.CellStyle.ForeColor))
                {
                    using (StringFormat stringformat = ContentAlignmentToStringAlignment(e.CellStyle.Alignment))
                    {
                        // Text precedence: an explicit display string wins, then the numeric
                        // corner value unless it is NaN, then the formatted value the grid
                        // supplies; if all three are absent the corner stays blank.
                        if (mTopLeftHeaderCellDisplayValue != null)
                        {
                            e.Graphics.DrawString(mTopLeftHeaderCellDisplayValue, e.CellStyle.Font, solidBrush, e.CellBounds, stringformat);
                        }
                        else if (!double.IsNaN(mTopLeftHeaderCellValue))
                        {
                            // The number is turned into text with the control's CultureInfo, so
                            // decimal separators follow that culture rather than the thread's.
                            e.Graphics.DrawString(mTopLeftHeaderCellValue.ToString(CultureInfo), e.CellStyle.Font, solidBrush, e.CellBounds, stringformat);
                        }
                        else if (e.FormattedValue != null)
                        {
                            e.Graphics.DrawString(e.FormattedValue.ToString(), e.CellStyle.Font, solidBrush, e.CellBounds, stringformat);
                        }
                    }
                }
            }
            else if (e.ColumnIndex < 0) //y-Axis-values
            {
                // Wrap-mode stripes apply only when CellWrapMode is on and this row's flag exists
                // and is true; rows beyond a shorter flag array get the normal background.
                if (CellWrapMode && (mShowYAxisCellWrapModeColors != null) && (e.RowIndex < mShowYAxisCellWrapModeColors.Length) && mShowYAxisCellWrapModeColors[e.RowIndex])
                {
                    bool isSelected = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;
                    // The selected state is passed through so a selected header keeps its
                    // selection background. The stripes below are skipped for it, which keeps the
                    // selection visible.
                    e.PaintBackground(e.ClipBounds, isSelected);

                    if (!isSelected && (mCellWrapModeColors != null))
                    {
                        // Stripe height uses integer division: a 20-pixel cell with 3 colors gives
                        // 6-pixel stripes at offsets 0, 6 and 12, covering 18 pixels, and the last
                        // 2 pixels keep the background painted above.
                        int height = e.CellBounds.Height / mCellWrapModeColors.Length;
                        for (int i = 0; i < mCellWrapModeColors.Length; ++i)
                        {
                            using (Brush brush = new SolidBrush(mCellWrapModeColors[i]))
                            {
                                e.Graphics.FillRectangle(brush, new Rectangle(e.CellBounds.X, e.CellBounds.Y + (height * i), e.CellBounds.Width, height));
                            }
                        }
                    }
                }
                else
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Background);
                }
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
                if (mRowHeaderArrowVisible)
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.ContentBackground);
                }
                e.Paint(e.CellBounds, DataGridViewPaintParts.ErrorIcon);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Focus);
                e.Paint(e.CellBounds, DataGridViewPaintParts.SelectionBackground);

                using (SolidBrush solidBrush = new SolidBrush(e.CellStyle.ForeColor))
                {
                    using (StringFormat stringformat = ContentAlignmentToStringAlignment(e.CellStyle.Alignment))
                    {
                        // The row's display string wins. Otherwise the numeric Y value is drawn if
                        // the array reaches this row, and the grid's formatted value is the last
                        // fallback.
                        if ((mYAxisDisplayValue != null) && (e.RowIndex < mYAxisDisplayValue.Length) && (mYAxisDisplayValue[e.RowIndex] != null))
                        {
                            e.Graphics.DrawString(mYAxisDisplayValue[e.RowIndex], e.CellStyle.Font, solidBrush, e.CellBounds, stringformat);
                        }
                        else if ((mYAxisValue != null) && (e.RowIndex < mYAxisValue.Length))
                        {
                            // A negative decimal-places setting means the culture's default number
                            // text. Otherwise a fixed-point format is built: 2 gives "F2", so
                            // 3.14159 is drawn as 3.14 with the culture's decimal separator.
                            if (mYAxisDecimalPlaces < 0)
                            {
                                e.Graphics.DrawString(mYAxisValue[e.RowIndex].ToString(CultureInfo), e.CellStyle.Font, solidBrush, e.CellBounds, stringformat);
                            }
                            else
                            {
                                e.Graphics.DrawString(mYAxisValue[e.RowIndex].ToString("F" + mYAxisDecimalPlaces.ToString(), CultureInfo), e.CellStyle.Font, solidBrush, e.CellBounds, stringformat);
                            }
                        }
                        else if (e.FormattedValue != null)
                        {
                            e.Graphics.DrawString(e.FormattedValue.ToString(), e.CellStyle.Font, solidBrush, e.CellBounds, stringformat);
                        }
                    }
                }
                // Change arrows are drawn after the text so they sit on top of it. They need
                // mShowChanges and an indicator entry for this row, and None draws nothing.
                if (mShowChanges && (mYAxisReferenceIndicators != null) && (e.RowIndex < mYAxisReferenceIndicators.Length))
                {
                    ReferenceIndicator referenceIndicator = mYAxisReferenceIndicators[e.RowIndex];
                    if (referenceIndicator != ReferenceIndicator.None)
                    {
                        // The arrow's side comes from the cell's horizontal alignment passed
                        // through Helper.InvertHorizontalAlignment. Only ReferenceIndicator.Up
                        // points upwards; every other non-None value is drawn pointing down.
                        PaintChangeIndicator(e.Graphics, e.CellBounds, Helper.InvertHorizontalAlignment(Helper.ToHorizontalAlignment(e.CellStyle.Alignment)), referenceIndicator == ReferenceIndicator.Up);
                    }
                }
            }
            else if (e.RowIndex < 0) //x-Axis-values
            {
                // Same stripe logic as the row headers, keyed by column index into the X-axis flag
                // array.
                if (CellWrapMode && (mShowXAxisCellWrapModeColors != null) && (e.ColumnIndex < mShowXAxisCellWrapModeColors.Length) && mShowXAxisCellWrapModeColors[e.ColumnIndex])
                {
                    bool isSelected = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;
                    e.PaintBackground(e.ClipBounds, isSelected);

                    if (!isSelected && (mCellWrapModeColors != null))
                    {
                        int height = e.CellBounds.Height / mCellWrapModeColors.Length;
                        for (int i = 0; i < mCellWrapModeColors.Length; ++i)
                        {
                            using (Brush brush = new SolidBrush(mCellWrapModeColors[i]))
                            {
                                e.Graphics.FillRectangle(brush, new Rectangle(e.CellBounds.X, e.CellBounds.Y + (height * i), e.CellBounds.Width, height));
                            }
                        }
                    }
                }
                else
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Background);
                }
                // Unlike the row-header branch, ContentBackground is always painted for column
                // headers.
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ContentBackground);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ErrorIcon);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Focus);
                e.Paint(e.CellBounds, DataGridViewPaintParts.SelectionBackground);

                using (SolidBrush solidBrush = new SolidBrush(e.CellStyle.ForeColor))
                {
                    using (StringFormat stringformat = ContentAlignmentToStringAlignment(e.CellStyle.Alignment))
                    {
                        // Same precedence as the Y axis: the per-column display string, then the
                        // numeric X value formatted with mXAxisDecimalPlaces (negative means
                        // culture default), then the grid's formatted value.
                        if ((mXAxisDisplayValue != null) && (e.ColumnIndex < mXAxisDisplayValue.Length) && (mXAxisDisplayValue[e.ColumnIndex] != null))
                        {
                            e.Graphics.DrawString(mXAxisDisplayValue[e.ColumnIndex], e.CellStyle.Font, solidBrush, e.CellBounds, stringformat);
                        }
                        else if ((mXAxisValue != null) && (e.ColumnIndex < mXAxisValue.Length))
                        {
                            if (mXAxisDecimalPlaces < 0)
                            {
                                e.Graphics.DrawString(mXAxisValue[e.ColumnIndex].ToString(CultureInfo), e.CellStyle.Font, solidBrush, e.CellBounds, stringformat);
                            }
                            else
                            {
                                e.Graphics.DrawString(mXAxisValue[e.ColumnIndex].ToString("F" + mXAxisDecimalPlaces.ToString(), CultureInfo), e.CellStyle.Font, solidBrush, e.CellBounds, stringformat);
                            }
                        }
                        else if (e.FormattedValue != null)
                        {
                            e.Graphics.DrawString(e.FormattedValue.ToString(), e.CellStyle.Font, solidBrush, e.CellBounds, stringformat);
                        }
                    }
                }
                if (mShowChanges && (mXAxisReferenceIndicators != null) && (e.ColumnIndex < mXAxisReferenceIndicators.Length))
                {
                    ReferenceIndicator referenceIndicator = mXAxisReferenceIndicators[e.ColumnIndex];
                    if (referenceIndicator != ReferenceIndicator.None)
                    {
                        PaintChangeIndicator(e.Graphics, e.CellBounds, Helper.InvertHorizontalAlignment(Helper.ToHorizontalAlignment(e.CellStyle.Alignment)), referenceIndicator == ReferenceIndicator.Up);
                    }
                }
            }
            else if ((e.ColumnIndex >= 0) && (e.RowIndex >= 0))
            {
                // In wrap mode the color spectrum is not applied. A data cell gets stripes only if
                // it lies inside the two-dimensional flag array, indexed [column, row], and its
                // flag is true.
                if (CellWrapMode && (mShowCellWrapModeColors != null))
                {
                    if ((e.ColumnIndex < mShowCellWrapModeColors.GetLength(0)) && (e.RowIndex < mShowCellWrapModeColors.GetLength(1)) && mShowCellWrapModeColors[e.ColumnIndex, e.RowIndex])
                    {
                        bool isSelected = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;
                        e.PaintBackground(e.ClipBounds, isSelected);

                        if (!isSelected && (mCellWrapModeColors != null))
                        {
                            int height = e.CellBounds.Height / mCellWrapModeColors.Length;
                            for (int i = 0; i < mCellWrapModeColors.Length; ++i)
                            {
                                using (Brush brush = new SolidBrush(mCellWrapModeColors[i]))
                                {
                                    e.Graphics.FillRectangle(brush, new Rectangle(e.CellBounds.X, e.CellBounds.Y + (height * i), e.CellBounds.Width, height));
                                }
                            }
                        }
                        // Background is left out of this call because it was already painted above
                        // with the selection state and stripes. ContentForeground is included so
                        // the cell's own text lands on top of the stripes.
                        e.Paint(e.CellBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon | DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground);
                    }
                    else
                    {
                        // Unflagged cells, and cells outside the flag array, get the grid's full
                        // default painting.
                        e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                    }
                }
                else
                {
                    // Spectrum coloring needs a spectrum, a value matrix that covers the cell, and
                    // a LimitBuffer entry of Limits.No; cells in any other limit state keep the
                    // back color from their style.
                    if (mShowColorSpectrum && (mColorSpectrum != null) && (mValue != null) && (e.ColumnIndex < mValue.GetLength(0)) && (e.RowIndex < mValue.GetLength(1)) && (LimitBuffer[e.ColumnIndex, e.RowIndex] == Limits.No))
                    {
                        // InterpolateColor places the cell value between ValueMinimum and
                        // ValueMaximum on the spectrum; an empty color result leaves the style's
                        // back color unchanged.
                        Color interpolatedColor = InterpolateColor(mColorSpectrum, ValueMinimum, ValueMaximum, mValue[e.ColumnIndex, e.RowIndex]);
                        if (interpolatedColor != Color.Empty)
                        {
                            // The back color is changed on the event's cell style before Paint, so
                            // the All call below fills the background with it.
                            e.CellStyle.BackColor = interpolatedColor;
                        }
                    }
                    e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                }

                // Data-cell change arrows use the [column, row] indicator matrix, with the same
                // bounds checks and arrow rules as the header cells.
                if (mShowChanges && (mReferenceIndicators != null) && (e.ColumnIndex < mReferenceIndicators.GetLength(0)) && (e.RowIndex < mReferenceIndicators.GetLength(1)))
                {
                    ReferenceIndicator referenceIndicator = mReferenceIndicators[e.ColumnIndex, e.RowIndex];
                    if (referenceIndicator != ReferenceIndicator.None)
                    {
                        PaintChangeIndicator(e.Graphics, e.CellBounds, Helper.InvertHorizontalAlignment(Helper.ToHorizontalAlignment(e.CellStyle.Alignment)), referenceIndicator == ReferenceIndicator.Up);
                    }
                }
            }
            else
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
            }

            // Marking the event handled stops the grid's own painting for every cell, so each
            // branch above must draw all the parts it needs itself.
            e.Handled = true;
        }

        /// <summary>
        /// Fills the arrow shape returned by Helper.GetFixedReferenceIndicator for the given
        /// rectangle and side, in the up color or the down color.
        /// </summary>
        private void PaintChangeIndicator(Graphics g, Rectangle rectangle, HorizontalAlignment alignment, bool pointsUpwards)
        {
            GraphicsPath path = Helper.GetFixedReferenceIndicator(rectangle, alignment, pointsUpwards);

            Color color = mArrowDownColor;
            if (pointsUpwards)
            {
                color = mArrowUpColor;
            }

            // The caller's smoothing mode is saved and restored because the Graphics object is
            // shared with the rest of the paint pass; only the arrow is anti-aliased and later
            // drawing is unchanged.
            SmoothingMode mode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush solidBrush = new SolidBrush(color))
            {
                g.FillPath(solidBrush, path);
            }
            g.SmoothingMode = mode;
        }

        /// <summary>
        /// Overlay paint handler. It first picks the selection colors from the focus state. Then,
        /// when mOperationPoint is set, it draws the fixed operation points and the current
        /// operation point, either in place or as an edge triangle chosen by
        /// OperationPointOutDirection. Pixel positions come from ValueToPoint, which turns an X/Y
        /// axis value pair into a Point.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            // Highlight is used while the grid or its inner chart has focus, a cell or header is
            // being edited, or a message is active. Otherwise selections use the paler
            // LightSteelBlue, so an inactive grid still shows its selection.
            if (mRootControl.Focused || InnerChartFocussed || mRootControl.IsCurrentCellInEditMode || mRootControl.IsHeaderEditing || IsMessageActive)
            {
                mRootControl.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
                mRootControl.RowHeadersDefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
                mRootControl.ColumnHeadersDefaultCellStyle.SelectionBackColor = SystemColors.Highlight;

                // Subscribers receive the matching marker color, DarkBlue when active and
                // LightSteelBlue when not, passed as the sender with null arguments.
                ModificationPointColorChanged?.Invoke(Color.DarkBlue, null);
            }
            else
            {
                mRootControl.DefaultCellStyle.SelectionBackColor = Color.LightSteelBlue;
                mRootControl.RowHeadersDefaultCellStyle.SelectionBackColor = Color.LightSteelBlue;
                mRootControl.ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.LightSteelBlue;

                ModificationPointColorChanged?.Invoke(Color.LightSteelBlue, null);
            }
            if (mOperationPoint)
            {
                // Fixed operation points are filled circles of mOperationPointRadius centered on
                // each converted point. For example, radius 4 centered at (100, 50) fills the 8x8
                // box whose corner is at (96, 46).
                if ((mFixedOperationPoints.Count > 0) && (mOperationPointRadius > 0))
                {
                    using (SolidBrush solidBrush = new SolidBrush(mOperationPointFixedColor))
                    {
                        foreach (var point in mFixedOperationPoints)
                        {
                            Point vPoint = ValueToPoint(point.X, point.Y);
                            Rectangle fixedOperationRect = new Rectangle(vPoint.X - mOperationPointRadius, vPoint.Y - mOperationPointRadius, mOperationPointRadius * 2, mOperationPointRadius * 2);
                            e.Graphics.FillEllipse(solidBrush, fixedOperationRect);
                        }
                    }
                }
                // With no out direction the current point is drawn in place; any direction flag
                // switches to the triangle markers in the else branch.
                if (OperationPointOutDirection == AnchorStyles.None)
                {
                    if ((mOperationPointStyle == OperationPointStyles.Area) && (mOperationPointThickness > 0))
                    {
                        // Area style outlines every cell from mOperationPointStart to
                        // mOperationPointEnd, both ends inclusive, in column-then-row order.
                        int halfThickness = mOperationPointThickness / 2;

                        for (int x = mOperationPointStart.X; x <= mOperationPointEnd.X; ++x)
                        {
                            // A column past the last one ends the whole scan, and a row past the
                            // last one ends the scan of the current column. A range larger than
                            // the grid is therefore clipped instead of asking for rectangles of
                            // missing cells.
                            if (x >= mRootControl.Columns.Count)
                            {
                                break;
                            }

                            for (int y = mOperationPointStart.Y; y <= mOperationPointEnd.Y; ++y)
                            {
                                if (y >= mRootControl.Rows.Count)
                                {
                                    break;
                                }

                                // The cell rectangle is inset by half the pen width because a pen
                                // is centered on its path. With thickness 4 and a cell at (100,
                                // 50) sized 60x20, the outline is drawn at (102, 52) with size
                                // 56x16.
                                Rectangle rectangle = mRootControl.GetCellDisplayRectangle(x, y, false);

                                using (Pen operationPointBrush = new Pen(mOperationPointColor, mOperationPointThickness))
                                {
                                    e.Graphics.DrawRectangle(operationPointBrush, rectangle.X + halfThickness, rectangle.Y + halfThickness, rectangle.Width - 2 - halfThickness, rectangle.Height - 2 - halfThickness);
                                }
                            }
                        }
                    }
                    else if ((mOperationPointStyle != OperationPointStyles.Area) && (mOperationPointRadius > 0))
                    {
                        Point point = ValueToPoint(mXAxisOperationPoint, mYAxisOperationPoint);
                        // PointAndReticle passes both of the following tests, so it draws the dot
                        // first and then the crosshair over it.
                        if ((mOperationPointStyle == OperationPointStyles.Point) || (mOperationPointStyle == OperationPointStyles.PointAndReticle))
                        {
                            Rectangle rectangle = new Rectangle(point.X - mOperationPointRadius, point.Y - mOperationPointRadius, mOperationPointRadius * 2, mOperationPointRadius * 2);
                            using (SolidBrush solidBrush = new SolidBrush(mOperationPointColor))
                            {
                                e.Graphics.FillEllipse(solidBrush, rectangle);
                            }
                        }
                        if ((mOperationPointStyle == OperationPointStyles.Reticle) || (mOperationPointStyle == OperationPointStyles.PointAndReticle))
                        {
                            // The reticle is a vertical line at point.X and a horizontal line at
                            // point.Y, both drawn with mOperationPointThickness and bounded by the
                            // clip rectangle values.
                            using (Pen pen = new Pen(mOperationPointColor, mOperationPointThickness))
                            {
                                e.Graphics.DrawLine(pen, point.X, e.ClipRectangle.Y, point.X, e.ClipRectangle.Height);
                                e.Graphics.DrawLine(pen, e.ClipRectangle.X, point.Y, e.ClipRectangle.Width, point.Y);
                            }
                        }
                    }
                }
                else
                {
                    // The marker position comes from the same value-to-point conversion.
                    // smallRadius is half the radius by integer division, so radius 5 gives 2.
                    Point operationPoint = ValueToPoint(mXAxisOperationPoint, mYAxisOperationPoint);
                    using (Brush brush = new SolidBrush(mOperationPointColor))
                    {
                        int smallRadius = mOperationPointRadius / 2;
                        // Corner pairs are tested before single sides, so Top|Left draws a corner
                        // marker and never a separate left or top arrow. When three sides are
                        // flagged, the first matching pair wins, in the order top-left, top-right,
                        // bottom-right, bottom-left.
                        if ((OperationPointOutDirection & (AnchorStyles.Top | AnchorStyles.Left)) == (AnchorStyles.Top | AnchorStyles.Left))
                        {
                            using (GraphicsPath path = new GraphicsPath())
                            {
                                // Right triangle with its right angle at the point and legs of
                                // radius plus smallRadius running right and down; radius 8 gives
                                // 12-pixel legs.
                                path.AddLines(new Point[] {
                                    new Point(operationPoint.X, operationPoint.Y),
                                    new Point(operationPoint.X + mOperationPointRadius + smallRadius, operationPoint.Y),
                                    new Point(operationPoint.X, operationPoint.Y + mOperationPointRadius + smallRadius)
                                });
                                e.Graphics.FillPath(brush, path);
                            }
                        }
                        else if ((OperationPointOutDirection & (AnchorStyles.Top | AnchorStyles.Right)) == (AnchorStyles.Top | AnchorStyles.Right))
                        {
                            using (GraphicsPath path = new GraphicsPath())
                            {
                                // Mirror of the top-left marker: the legs run left and down from
                                // the point.
                                path.AddLines(new Point[] {
                                    new Point(operationPoint.X, operationPoint.Y),
                                    new Point(operationPoint.X - mOperationPointRadius - smallRadius, operationPoint.Y),
                                    new Point(operationPoint.X, operationPoint.Y + mOperationPointRadius + smallRadius)
                                });
                                e.Graphics.FillPath(brush, path);
                            }
                        }
                        else if ((OperationPointOutDirection & (AnchorStyles.Bottom | AnchorStyles.Right)) == (AnchorStyles.Bottom | AnchorStyles.Right))
                        {
                            using (GraphicsPath path = new GraphicsPath())
                            {
                                // The legs run left and up from the point.
                                path.AddLines(new Point[] {
                                    new Point(operationPoint.X, operationPoint.Y),
                                    new Point(operationPoint.X - mOperationPointRadius - smallRadius, operationPoint.Y),
                                    new Point(operationPoint.X, operationPoint.Y - mOperationPointRadius - smallRadius)
                                });
                                e.Graphics.FillPath(brush, path);
                            }
                        }
                        else if ((OperationPointOutDirection & (AnchorStyles.Bottom | AnchorStyles.Left)) == (AnchorStyles.Bottom | AnchorStyles.Left))
                        {
                            using (GraphicsPath path = new GraphicsPath())
                            {
                                // The legs run right and up from the point.
                                path.AddLines(new Point[] {
                                    new Point(operationPoint.X, operationPoint.Y),
                                    new Point(operationPoint.X + mOperationPointRadius + smallRadius, operationPoint.Y),
                                    new Point(operationPoint.X, operationPoint.Y - mOperationPointRadius - smallRadius)
                                });
                                e.Graphics.FillPath(brush, path);
                            }
                        }
                        else
                        {
                            // Only a single side flag or an opposing pair reaches this branch,
                            // because any horizontal-plus-vertical pair matched a corner above.
                            // Left wins over Right and Top over Bottom, so one triangle is drawn.
                            if ((OperationPointOutDirection & AnchorStyles.Left) == AnchorStyles.Left)
                            {
                                using (GraphicsPath path = new GraphicsPath())
                                {
                                    // Isosceles triangle with its tip at the point and its base
                                    // radius pixels to the right, reaching radius above and below,
                                    // so it points left.
                                    path.AddLines(new Point[] {
                                        new Point(operationPoint.X, operationPoint.Y),
                                        new Point(operationPoint.X + mOperationPointRadius, operationPoint.Y - mOperationPointRadius),
                                        new Point(operationPoint.X + mOperationPointRadius, operationPoint.Y + mOperationPointRadius),
                                    });
                                    e.Graphics.FillPath(brush, path);
                                }
                            }
                            else if ((OperationPointOutDirection & AnchorStyles.Right) == AnchorStyles.Right)
                            {
                                using (GraphicsPath path = new GraphicsPath())
                                {
                                    // Tip at the point with the base radius pixels to the left, so
                                    // the triangle points right.
                                    path.AddLines(new Point[] {
                                        new Point(operationPoint.X, operationPoint.Y),
                                        new Point(operationPoint.X - mOperationPointRadius, operationPoint.Y - mOperationPointRadius),
                                        new Point(operationPoint.X - mOperationPointRadius, operationPoint.Y + mOperationPointRadius),
                                    });
                                    e.Graphics.FillPath(brush, path);
                                }
                            }
                            if ((OperationPointOutDirection & AnchorStyles.Top) == AnchorStyles.Top)
                            {
                                using (GraphicsPath path = new GraphicsPath())
                                {
                                    // Tip at the point with the base radius pixels below, so the
                                    // triangle points up.
                                    path.AddLines(new Point[] {
                                        new Point(operationPoint.X, operationPoint.Y),
                                        new Point(operationPoint.X - mOperationPointRadius, operationPoint.Y + mOperationPointRadius),
                                        new Point(operationPoint.X + mOperationPointRadius, operationPoint.Y + mOperationPointRadius),
                                    });
                                    e.Graphics.FillPath(brush, path);
                                }
                            }
                            else if ((OperationPointOutDirection & AnchorStyles.Bottom) == AnchorStyles.Bottom)
                            {
                                using (GraphicsPath path = new GraphicsPath())
                                {
                                    // Tip at the point with the base radius pixels above, so the
                                    // triangle points down.
                                    path.AddLines(new Point[] {
                                        new Point(operationPoint.X, operationPoint.Y),
                                        new Point(operationPoint.X - mOperationPointRadius, operationPoint.Y - mOperationPointRadius),
                                        new Point(operationPoint.X + mOperationPointRadius, operationPoint.Y - mOperationPointRadius),
                                    });
                                    e.Graphics.FillPath(brush, path);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the cell's text before editing so OnCellEndEdit can compare against it and
        /// restore it. A cell whose value is null leaves ValueAtBeginEdit untouched, and if it is
        /// null then, the end-edit handler does nothing.
        /// </summary>
        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (mRootControl.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
            {
                // The value is kept as text, so the later comparisons and the restore in SetValue
                // work on strings.
                ValueAtBeginEdit = mRootControl.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            }
        }

        /// <summary>
        /// Turns a finished edit into changing events. It acts only when OnCellBeginEdit stored
        /// ValueAtBeginEdit, and every exit path clears that field so the next edit starts fresh.
        /// </summary>
        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (ValueAtBeginEdit != null)
            {
                // LastEvent is set before each FireChangingEvent call; with a single selected
                // cell, this cell's event is also the last one.
                LastEvent = mRootControl.SelectedCells.Count == 1;
                DataGridViewCell cell = mRootControl.Rows[e.RowIndex].Cells[e.ColumnIndex];
                object value = cell.Value;

                if (value == ValueAtBeginEdit)
                {
                    ValueAtBeginEdit = null;
                    return;
                }

                UserPermissionHelper userPermissionHelper;

                try
                {
                    // When VerbalValue is null the cell is treated as numeric. Its text is parsed
                    // with NumberStyles.Any in the control's CultureInfo and reformatted by
                    // GetNumberText. That text replaces the raw value only if it differs from the
                    // begin-edit text, and ParseEditText then converts the result with mFormat.
                    if (VerbalValue == null)
                    {
                        string originalFormattedValue = GetNumberText(double.Parse(cell.Value.ToString(), NumberStyles.Any, CultureInfo));
                        if (!ValueAtBeginEdit.Equals(originalFormattedValue))
                        {
                            value = originalFormattedValue;
                        }

                        value = ParseEditText(value, mFormat, ValueRequestTypes.Fncvalues);
                    }
                }
                catch
                {
                    SetValue(e.ColumnIndex, e.RowIndex, ValueAtBeginEdit);
                    ValueAtBeginEdit = null;
                    return;
                }

                userPermissionHelper = new UserPermissionHelper();
                // A true result from FireChangingEvent writes the old text back into the edited
                // cell, and the other selected cells then receive no event.
                if (FireChangingEvent(e.ColumnIndex, e.RowIndex, ValueAtBeginEdit, value, mFormat, userPermissionHelper))
                {
                    SetValue(e.ColumnIndex, e.RowIndex, ValueAtBeginEdit);
                }
                else if (mRootControl.SelectedCells.Count > 1)
                {
                    // With several cells selected, the same new value is sent for every other
                    // selected cell. Each event carries that cell's current value as the old
                    // value, and all share one UserPermissionHelper; the cells are not written
                    // here.
                    int i = 1;
                    DataGridViewCell current = mRootControl.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    foreach (DataGridViewCell selectedCell in mRootControl.SelectedCells)
                    {
                        // i counts the events already sent, starting at 1 for the edited cell, so
                        // LastEvent turns true on the final other cell. With 3 selected cells, the
                        // first other cell sees i = 1 (false) and the second sees i = 2 (true).
                        LastEvent = i == mRootControl.SelectedCells.Count - 1;
                        if (selectedCell != current)
                        {
                            FireChangingEvent(selectedCell.ColumnIndex, selectedCell.RowIndex, mRootControl.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex].Value, value, mFormat, userPermissionHelper);
                            ++i;
                        }
                    }
                }

                ValueAtBeginEdit = null;
            }
        }

        /// <summary>
        /// Switches the grid's selection mode as the mouse enters a header, so a following click
        /// selects whole columns or rows; entering a data cell keeps the current mode. The top-left
        /// corner has a negative row index and therefore selects column-header mode.
        /// </summary>
        private void OnCellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                SwitchSelectionMode(DataGridViewSelectionMode.ColumnHeaderSelect);
                return;
            }

            if (e.ColumnIndex < 0)
            {
                SwitchSelectionMode(DataGridViewSelectionMode.RowHeaderSelect);
            }
        }

        private void OnColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only an editable or linked X axis reacts. The axis-changing event carries the
            // column's current value as both old and new value, together with XAxisFormat.
            if ((mXAxisState == AxisStates.Editable) || (mXAxisState == AxisStates.Linked))
            {
                OnAxisChanging(new AxisChangingEventArgs(AxisTypes.X, e.ColumnIndex, mXAxisValue[e.ColumnIndex], mXAxisValue[e.ColumnIndex], XAxisFormat));
            }
        }

        /// <summary>
        /// Copies the chosen item's text into the current cell at once; if the drop-down is still
        /// open, the edit is also ended so the value is committed.
        /// </summary>
        private void ComboBox_SelectionChangedCommitted(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb == null)
            {
                return;
            }

            mRootControl.CurrentCell.Value = cb.Text;

            if (cb.DroppedDown)
            {
                mRootControl.EndEdit();
            }
        }

        /// <summary>
        /// Detaches the handlers added in OnEditingControlShowing. Removing an equal delegate
        /// cancels the earlier subscription, so the handlers are not subscribed twice when an
        /// editing control is shown again.
        /// </summary>
        private void ComboBox_LostFocus(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb == null)
            {
                return;
            }

            cb.SelectionChangeCommitted -= new EventHandler(ComboBox_SelectionChangedCommitted);
            cb.KeyDown -= new KeyEventHandler(ComboBox_KeyDown);
            cb.LostFocus -= new EventHandler(ComboBox_LostFocus);
        }

        /// <summary>
        /// Configures the editing control each time the grid shows one: numeric editors receive the
        /// increment, decimal places and format, and combo boxes get their event handlers wired.
        /// </summary>
        private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridViewNumericBoxEditingControl NumControl = e.Control as DataGridViewNumericBoxEditingControl;
            if (NumControl != null)
            {
                // Sets the increment, decimal places and format to use.
                NumControl.Increment = mIncrement;
                if (mDecimalPlaces < 0)
                {
                    NumControl.DecimalPlaces = 17; // seems like numeric editingcontrol does not support -1 so we will set it to double precision
                }
                else
                {
                    NumControl.DecimalPlaces = mDecimalPlaces;
                }

                NumControl.Format = mFormat;
            }

            ComboBox comboBox = e.Control as ComboBox;
            if (comboBox != null)
            {
                // add event handlers
                comboBox.Enter += new EventHandler(ComboBox_Enter);
                // These three subscriptions are undone by ComboBox_LostFocus or by Escape in
                // ComboBox_KeyDown.
                comboBox.SelectionChangeCommitted += new EventHandler(ComboBox_SelectionChangedCommitted);
                comboBox.KeyDown += new KeyEventHandler(ComboBox_KeyDown);
                comboBox.LostFocus += new EventHandler(ComboBox_LostFocus);
            }
        }

        private void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                // Escape puts the cell's stored value back into the combo box, cancels and ends
                // the edit, then detaches the same handlers as ComboBox_LostFocus.
                if (e.KeyCode == Keys.Escape)
                {
                    comboBox.Text = mRootControl.CurrentCell.Value.ToString();
                    mRootControl.CancelEdit();
                    mRootControl.EndEdit();
                    comboBox.SelectionChangeCommitted -= new EventHandler(ComboBox_SelectionChangedCommitted);
                    comboBox.KeyDown -= new KeyEventHandler(ComboBox_KeyDown);
                    comboBox.LostFocus -= new EventHandler(ComboBox_LostFocus);
                }
            }
        }

        private void OnRowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Y-axis counterpart of the column-header double-click: an editable or linked axis
            // raises the event with the row index and the row's current value as both old and new
            // value.
            if ((mYAxisState == AxisStates.Editable) || (mYAxisState == AxisStates.Linked))
            {
                OnAxisChanging(new AxisChangingEventArgs(AxisTypes.Y, e.RowIndex, mYAxisValue[e.RowIndex], mYAxisValue[e.RowIndex], YAxisFormat));
            }
        }

        /// <summary>
        /// Forwards the new selection range to ModificationPointChanged subscribers unless
        /// ReceivingModificationPoint is set, so a selection applied from an incoming modification
        /// point is not reported back. The grid is always invalidated so it repaints with the new
        /// selection.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (!ReceivingModificationPoint && (ModificationPointChanged != null))
            {
                ModificationPointChanged(this, GetSelectionRange());
            }
            mRootControl.Invalidate();
        }
    }
}
