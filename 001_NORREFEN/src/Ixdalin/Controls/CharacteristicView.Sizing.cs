/*
 * Sizes and lays out the child panes of a view that shows either a curve or a map as charts plus a
 * data grid. SetInitialSize and GetPreferredSize both take the preferred size of the grid for the
 * selected characteristic and the visibility flags of each pane, then divide the container height
 * among the visible panes. BeginUpdate, EndUpdate and OnDesignerChanged pass the same call to
 * every child chart and grid that exists. Drag entry and drop only recognise CharacteristicInfo
 * data, and Ctrl+Shift+L fixes the operation point of the selected characteristic.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls
{
    public partial class CharacteristicView : HeaderedRaceConControl, IEditingControl
    {
        #region Public Methods

        /// <summary>
        /// Applies the size, then places the splitters. Below PreferredSize height, the visible
        /// panes share the container height equally; otherwise the grid keeps its preferred height
        /// and the charts share the rest. An InvalidOperationException anywhere in the layout is
        /// swallowed, so the size stays applied but splitters may be only partly set. When the
        /// selection is neither a Curve nor a Map, only Size changes.
        /// </summary>
        public void SetInitialSize(Size size)
        {
            // Size is applied before any splitter is computed; all the arithmetic below reads
            // container Height and Width afterwards.
            this.Size = size;

            try
            {
                Curve curve = this.mSelectedCharacteristic as Curve;
                Map map = this.mSelectedCharacteristic as Map;
                if (curve != null || map != null)
                {
                    // Stays 0x0 when the matching grid is null, so the grid-based arithmetic below
                    // treats the grid as having no height and no width.
                    Size preferedGridSize = Size.Empty;
                    if (curve != null)
                    {
                        if (this.mDataGridViewCurve != null)
                        {
                            // Size.Empty as the proposed size asks the grid for its unconstrained
                            // preferred size.
                            preferedGridSize = this.mDataGridViewCurve.GetPreferredSize(Size.Empty);
                        }
                    }
                    else if (map != null)
                    {
                        if (this.mDataGridViewMap != null)
                        {
                            preferedGridSize = this.mDataGridViewMap.GetPreferredSize(Size.Empty);
                        }
                    }

                    // PreferredSize goes through the GetPreferredSize override below: title,
                    // header, border, 100 pixels per chart, the full grid height and splitters.
                    var defaultPreferedSize = this.PreferredSize;
                    // Too little height for the preferred layout: panes get equal shares instead
                    // of the grid getting its full height.
                    if (size.Height < defaultPreferedSize.Height)
                    {
                        if (curve != null)
                        {
                            // The curve container has at most two panes, the chart and the grid.
                            int chartNb = 0;
                            if (this.mChartVisible)
                            {
                                chartNb++;
                            }

                            if (this.mDataGridViewVisible)
                            {
                                chartNb++;
                            }

                            // With a single visible pane there is no splitter to place.
                            if (chartNb >= 2)
                            {
                                // Example: container height 300 with both panes visible gives 150
                                // for the upper pane, raised to Panel1MinSize if that is larger.
                                int height = this.CurveContainer.Height / chartNb;
                                if (height < this.CurveContainer.Panel1MinSize)
                                {
                                    height = this.CurveContainer.Panel1MinSize;
                                }

                                this.CurveContainer.SplitterDistance = height;
                            }
                        }
                        else if (map != null)
                        {
                            // The map container can show up to four panes: chart, grid,
                            // operation-point chart and modification-point chart.
                            int chartNb = 0;
                            if (this.mChartVisible)
                            {
                                chartNb++;
                            }

                            if (this.mDataGridViewVisible)
                            {
                                chartNb++;
                            }

                            if (this.mChartOperationPointVisible)
                            {
                                chartNb++;
                            }

                            if (this.mChartModificationPointVisible)
                            {
                                chartNb++;
                            }

                            if (chartNb >= 2)
                            {
                                // Example: container height 400 with all four panes visible gives
                                // 100 per pane.
                                int height = this.MapContainer.Height / chartNb;
                                if (height < this.MapContainer.Panel1MinSize)
                                {
                                    height = this.MapContainer.Panel1MinSize;
                                }

                                // i starts at 1 to count the operation-point pane itself and grows
                                // by one per visible pane above it. With chart and grid visible it
                                // reaches 3, so height 100 gives SplitterDistance3 = 300, the
                                // lower edge of the operation-point pane.
                                int i = 1;
                                // SplitterDistance2 is the lower edge of the chart-plus-grid
                                // block: one share for each of the two that is visible, e.g. 200
                                // for both at height 100.
                                if (this.mChartVisible || this.mDataGridViewVisible)
                                {
                                    int distance = 0;
                                    if (this.mChartVisible)
                                    {
                                        distance += height;
                                        i++;
                                    }

                                    if (this.mDataGridViewVisible)
                                    {
                                        distance += height;
                                        i++;
                                    }

                                    this.MapContainer.SplitterDistance2 = distance;
                                }

                                if (this.mChartVisible)
                                {
                                    // SplitterDistance1 separates the chart from the grid and is
                                    // only set while the chart shows.
                                    this.MapContainer.SplitterDistance1 = height;
                                }

                                if (this.mChartOperationPointVisible)
                                {
                                    this.MapContainer.SplitterDistance3 = height * i;
                                    i++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Enough height: the grid gets its preferred height and the charts take
                        // what remains.
                        if (curve != null)
                        {
                            // A container narrower than the grid brings a horizontal scroll bar,
                            // so its height is added to keep every row in view.
                            if (this.CurveContainer.Width < preferedGridSize.Width)
                            {
                                preferedGridSize.Height += SystemInformation.HorizontalScrollBarHeight;
                            }

                            // Example: container height 500, splitter width 4 and grid height 200
                            // leave 296 for the chart pane, raised to Panel1MinSize if that is
                            // larger.
                            int height = this.CurveContainer.Height - this.CurveContainer.SplitterWidth - preferedGridSize.Height;
                            if (height < this.CurveContainer.Panel1MinSize)
                            {
                                height = this.CurveContainer.Panel1MinSize;
                            }

                            this.CurveContainer.SplitterDistance = height;
                        }
                        else if (map != null)
                        {
                            if (this.MapContainer.Width < preferedGridSize.Width)
                            {
                                preferedGridSize.Height += SystemInformation.HorizontalScrollBarHeight;
                            }

                            // Counts every visible pane; one splitter lies between each adjacent
                            // pair, hence splitterNb is one less.
                            int chartNbMax = 0;
                            if (this.mChartVisible)
                            {
                                chartNbMax++;
                            }

                            if (this.mDataGridViewVisible)
                            {
                                chartNbMax++;
                            }

                            if (this.mChartOperationPointVisible)
                            {
                                chartNbMax++;
                            }

                            if (this.mChartModificationPointVisible)
                            {
                                chartNbMax++;
                            }

                            int splitterNb = chartNbMax - 1;
                            // chartNb counts only the chart panes, which divide the space left
                            // after the grid and all splitters.
                            int chartNb = chartNbMax;
                            if (this.mDataGridViewVisible)
                            {
                                chartNb--;
                            }

                            // Example: container 600, grid 150, splitter 4 and all four panes
                            // visible give 600 - 150 - 12 = 438, divided by 3 charts into 146
                            // each. With fewer than two charts the whole remainder goes to one
                            // chart.
                            int height = this.MapContainer.Height - preferedGridSize.Height - this.MapContainer.SplitterWidth * splitterNb;
                            if (chartNb >= 2)
                            {
                                height /= chartNb;
                            }

                            // distance tracks the running lower edge of the placed panes and is
                            // reused for SplitterDistance3 below.
                            int distance = 0;
                            if (this.mChartVisible || this.mDataGridViewVisible)
                            {
                                if (this.mChartVisible)
                                {
                                    distance += height;
                                }

                                if (this.mDataGridViewVisible)
                                {
                                    distance += preferedGridSize.Height;
                                }

                                // A splitter lies between chart and grid only when both show; with
                                // the example numbers SplitterDistance2 becomes 146 + 150 + 4 =
                                // 300.
                                if (this.mChartVisible && this.mDataGridViewVisible)
                                {
                                    distance += this.MapContainer.SplitterWidth;
                                }

                                this.MapContainer.SplitterDistance2 = distance;
                            }

                            if (this.mChartVisible)
                            {
                                this.MapContainer.SplitterDistance1 = height;
                            }

                            if (this.mChartOperationPointVisible)
                            {
                                // Adds the operation-point chart and the splitter above it: 300 +
                                // 146 + 4 = 450 in the example.
                                distance += height + this.MapContainer.SplitterWidth;
                                this.MapContainer.SplitterDistance3 = distance;
                            }
                        }
                    }

                    // Runs after all splitter distances are set, for whichever container matches
                    // the selection.
                    if (curve != null)
                    {
                        this.CurveContainerResize();
                    }
                    else if (map != null)
                    {
                        this.MapContainerResize();
                    }

                    if (this.mDataGridViewVisible)
                    {
                        if (curve != null)
                        {
                            if (this.CurveContainer.Width > defaultPreferedSize.Width)
                            {
                                int dataGridViewWidth = this.CurveContainer.Width - 1;
                                if (this.mDataGridViewCurve.Height < preferedGridSize.Height)
                                {
                                    // there is a vertical scroll bar and we need to remove its width
                                    dataGridViewWidth -= SystemInformation.VerticalScrollBarWidth;
                                }
                            }
                            else
                            {
                                // Container no wider than the default preferred width: columns are
                                // fitted to their content.
                                this.mDataGridViewCurve.AutoResizeColumns();
                            }
                        }
                        else if (map != null)
                        {
                            if (this.MapContainer.Width > defaultPreferedSize.Width)
                            {
                                int dataGridViewWidth = this.MapContainer.Width - 1;
                                if (this.mDataGridViewMap.Height < preferedGridSize.Height)
                                {
                                    // there is a vertical scroll bar and we need to remove its width
                                    dataGridViewWidth -= SystemInformation.VerticalScrollBarWidth;
                                }

                                if (this.mDataGridViewMap.RowHeadersVisible)
                                {
                                    // there is a row headers and we need to remove its width
                                    dataGridViewWidth -= this.mDataGridViewMap.RowHeadersWidth;
                                }
                            }
                            else
                            {
                                // Same narrow-container case for the map grid.
                                this.mDataGridViewMap.AutoResizeColumns();
                            }
                        }
                    }
                }
            }
            catch (System.InvalidOperationException)
            { }
        }

        /// <summary>
        /// Calls the base first, then BeginUpdate on each of the nine child charts and grids; each
        /// is checked for null because not every child has to exist.
        /// </summary>
        public override void BeginUpdate()
        {
            base.BeginUpdate();

            if (mChartCurve != null)
            {
                this.mChartCurve.BeginUpdate();
            }

            if (this.mDataGridViewCurve != null)
            {
                this.mDataGridViewCurve.BeginUpdate();
            }

            if (mChartMap != null)
            {
                this.mChartMap.BeginUpdate();
            }

            if (this.mDataGridViewMap != null)
            {
                this.mDataGridViewMap.BeginUpdate();
            }

            if (this.mChartCharacteristics != null)
            {
                this.mChartCharacteristics.BeginUpdate();
            }

            if (this.mChartXAxisOperationPoint != null)
            {
                this.mChartXAxisOperationPoint.BeginUpdate();
            }

            if (this.mChartYAxisOperationPoint != null)
            {
                this.mChartYAxisOperationPoint.BeginUpdate();
            }

            if (this.mChartXAxisModificationPoint != null)
            {
                this.mChartXAxisModificationPoint.BeginUpdate();
            }

            if (this.mChartYAxisModificationPoint != null)
            {
                this.mChartYAxisModificationPoint.BeginUpdate();
            }
        }

        /// <summary>
        /// Mirrors BeginUpdate over the same nine children in the same order, base first.
        /// </summary>
        public override void EndUpdate()
        {
            base.EndUpdate();

            if (this.mChartCurve != null)
            {
                this.mChartCurve.EndUpdate();
            }

            if (this.mDataGridViewCurve != null)
            {
                this.mDataGridViewCurve.EndUpdate();
            }

            if (this.mChartMap != null)
            {
                this.mChartMap.EndUpdate();
            }

            if (this.mDataGridViewMap != null)
            {
                this.mDataGridViewMap.EndUpdate();
            }

            if (this.mChartCharacteristics != null)
            {
                this.mChartCharacteristics.EndUpdate();
            }

            if (this.mChartXAxisOperationPoint != null)
            {
                this.mChartXAxisOperationPoint.EndUpdate();
            }

            if (this.mChartYAxisOperationPoint != null)
            {
                this.mChartYAxisOperationPoint.EndUpdate();
            }

            if (this.mChartXAxisModificationPoint != null)
            {
                this.mChartXAxisModificationPoint.EndUpdate();
            }

            if (this.mChartYAxisModificationPoint != null)
            {
                this.mChartYAxisModificationPoint.EndUpdate();
            }
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Lets the base handle the change, then hands the new design surface to each existing
        /// child chart and grid so they all use the same designer as this control.
        /// </summary>
        protected override void OnDesignerChanged(IDesignSurface oldDesigner, IDesignSurface newDesigner)
        {
            base.OnDesignerChanged(oldDesigner, newDesigner);

            if (this.mChartCurve != null)
            {
                this.mChartCurve.Designer = newDesigner;
            }

            if (this.mDataGridViewCurve != null)
            {
                this.mDataGridViewCurve.Designer = newDesigner;
            }

            if (this.mChartMap != null)
            {
                this.mChartMap.Designer = newDesigner;
            }

            if (this.mDataGridViewMap != null)
            {
                this.mDataGridViewMap.Designer = newDesigner;
            }

            if (this.mChartCharacteristics != null)
            {
                this.mChartCharacteristics.Designer = newDesigner;
            }

            if (this.mChartXAxisOperationPoint != null)
            {
                this.mChartXAxisOperationPoint.Designer = newDesigner;
            }

            if (this.mChartYAxisOperationPoint != null)
            {
                this.mChartYAxisOperationPoint.Designer = newDesigner;
            }

            if (this.mChartXAxisModificationPoint != null)
            {
                this.mChartXAxisModificationPoint.Designer = newDesigner;
            }

            if (this.mChartYAxisModificationPoint != null)
            {
                this.mChartYAxisModificationPoint.Designer = newDesigner;
            }
        }

        /// <summary>
        /// Shows Copy only when the data holds a CharacteristicInfo under its full type name,
        /// otherwise None. The effect is set before the base call, which raises the DragEnter
        /// event, so handlers see it.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            string characteristicTypeName = typeof(CharacteristicInfo).FullName;
            CharacteristicInfo supplierSource = null;
            if (drgevent.Data.GetDataPresent(characteristicTypeName))
            {
                // autoConvert false takes only data stored under exactly this format; the as-cast
                // gives null for any other object, which leads to None.
                supplierSource = drgevent.Data.GetData(characteristicTypeName, false) as CharacteristicInfo;
            }

            if (supplierSource != null)
            {
                drgevent.Effect = DragDropEffects.Copy;
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }

            base.OnDragEnter(drgevent);
        }

        /// <summary>
        /// Reads the dropped CharacteristicInfo the same way as OnDragEnter.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            string characteristicTypeName = typeof(CharacteristicInfo).FullName;
            CharacteristicInfo source = null;
            if (drgevent.Data.GetDataPresent(characteristicTypeName))
            {
                source = drgevent.Data.GetData(characteristicTypeName, false) as CharacteristicInfo;
            }

            // When mCharacteristics already holds a channel with the same name, compared without
            // case, the drag data is marked DragResult.Drag_Failed; the drop still goes on to the
            // base handler.
            if (source != null
                && this.mCharacteristics.Any(x => x.ChannelName.Equals(source.ChannelName, StringComparison.OrdinalIgnoreCase)))
            {
                drgevent.Data.SetData(DragResult.Drag_Failed);
            }

            // The control is disabled during base handling and re-enabled in finally, so an
            // exception in a drop handler still leaves it enabled; focus is then taken back unless
            // it is already inside the control.
            try
            {
                this.Enabled = false;
                base.OnDragDrop(drgevent);
            }
            finally
            {
                this.Enabled = true;
                if (!this.ContainsFocus)
                {
                    this.Focus();
                }
            }
        }

        /// <summary>
        /// Ctrl+Shift+L with a selected characteristic calls FixOperationPoint and returns true so
        /// the key goes no further; everything else goes to the base.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Each modifier is tested by its own bit, so extra modifiers such as Alt still match.
            if ((keyData & Keys.Control) == Keys.Control
                && (keyData & Keys.Shift) == Keys.Shift
                && (keyData & Keys.KeyCode) == Keys.L
                && this.mSelectedCharacteristic != null)
            {
                this.mSelectedCharacteristic.FixOperationPoint();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Width comes from the grid's preferred width plus border; height from title, header,
        /// border, 100 pixels per visible chart, the grid's preferred height and one splitter width
        /// between each pair of visible panes. Falls back to the base result when the selection is
        /// neither Curve nor Map, or when a dimension comes out 0.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Curve curve = this.mSelectedCharacteristic as Curve;
            Map map = this.mSelectedCharacteristic as Map;
            if (curve != null || map != null)
            {
                Size preferedGridSize = Size.Empty;
                if (curve != null)
                {
                    if (this.mDataGridViewCurve != null)
                    {
                        preferedGridSize = this.mDataGridViewCurve.GetPreferredSize(proposedSize);
                    }
                }
                else if (map != null)
                {
                    if (this.mDataGridViewMap != null)
                    {
                        preferedGridSize = this.mDataGridViewMap.GetPreferredSize(proposedSize);
                    }
                }

                int w = preferedGridSize.Width;
                // No grid width known: the DefaultSize width is used as is, without the border.
                if (w == 0)
                {
                    w = DefaultSize.Width;
                }
                else if (this.BorderStyle == BorderStyle.FixedSingle)
                {
                    // The border adds 1 pixel per side for FixedSingle and 2 per side for Fixed3D.
                    w += 2;
                }
                else if (this.BorderStyle == BorderStyle.Fixed3D)
                {
                    w += 4;
                }

                if (map is Map && this.MapContainer.Visible)
                {
                    if (this.mChartOperationPointVisible || this.mChartModificationPointVisible)
                    {
                        // A map showing an operation-point or modification-point chart is given a
                        // width of at least 450.
                        w = Math.Max(w, 450);
                    }
                }

                int h = this.PanelTitle.Height + this.Header.Height;
                if (this.BorderStyle == BorderStyle.FixedSingle)
                {
                    h += 2;
                }
                else if (this.BorderStyle == BorderStyle.Fixed3D)
                {
                    h += 4;
                }

                if (curve is Curve && this.CurveContainer.Visible)
                {
                    // splitters starts at -1 so n visible panes add n - 1 splitter widths; with no
                    // pane visible it stays -1 and one splitter width is subtracted.
                    int splitters = -1;
                    // The curve chart is counted by its collapsed state rather than by
                    // mChartVisible.
                    if (!this.CurveContainer.Panel1Collapsed)
                    {
                        h += 100;
                        splitters++;
                    }

                    if (this.mDataGridViewVisible)
                    {
                        h += preferedGridSize.Height;
                        splitters++;
                    }

                    h += this.CurveContainer.SplitterWidth * splitters;
                }
                else if (map != null && this.MapContainer.Visible)
                {
                    // Example: title 20, header 30, no border, all four panes, grid 150 and
                    // splitter 4 give 50 + 300 + 150 + 12 = 512.
                    int splitters = -1;
                    if (this.mChartVisible)
                    {
                        h += 100;
                        splitters++;
                    }

                    if (this.mDataGridViewVisible)
                    {
                        h += preferedGridSize.Height;
                        splitters++;
                    }

                    if (this.mChartOperationPointVisible)
                    {
                        h += 100;
                        splitters++;
                    }

                    if (this.mChartModificationPointVisible)
                    {
                        h += 100;
                        splitters++;
                    }

                    h += this.MapContainer.SplitterWidth * splitters;
                }

                // A zero width or height falls through to the base implementation.
                if (w != 0 && h != 0)
                {
                    return new Size(w, h);
                }
            }

            return base.GetPreferredSize(proposedSize);
        }

        #endregion
    }
}
