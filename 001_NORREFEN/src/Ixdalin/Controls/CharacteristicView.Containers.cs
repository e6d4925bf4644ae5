/*
 * Manages the content of a characteristic view, which shows either curves or maps.
 * ValidateContainers creates or tears down a split container for curves and a double split
 * container for maps, depending on which characteristic types the collection holds.
 * HandleCollectionChanges mirrors collection notifications into the combo box entries and raises
 * the added and removed events, and SelectCharacteristic fills the axis labels, loads the data and
 * shows the container that fits the chosen index. PanelTitleOnDoubleClick and ResizeContainer size
 * the control from grid rows, columns, headers and splitter panel ratios. SelectCharacteristic and
 * ControlVisibleChanged detach the per-control event handlers before they change containers and
 * attach them again afterwards, and the On* methods pass inner-control events on as this control's
 * events.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using System.Windows.Forms.Design;
using System.Text;
using NORREFEN.Ixdalin.WindowsFormsIntegration;
using System.Drawing.Drawing2D;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.Ixdalin.XamlControls;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using WinFormsIntegration = System.Windows.Forms.Integration;
using System.Security.Principal;
using NORREFEN.Ixdalin.Designer;

using MessageBox = System.Windows.MessageBox;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Control to show Characteristic infos which are stored in <see cref="Characteristics"/>.
    /// </summary>
    public partial class CharacteristicView : HeaderedRaceConControl, IEditingControl
    {
        /// <summary>
        /// Sums the measured text widths of the two axis labels, the wider of the two axis text
        /// labels and the combo box width. It then adds text width plus control width for each
        /// visible chart radio button. PanelTitleOnDoubleClick uses the result as the lower bound
        /// of the grid width. Each measured width is truncated to int, so 41.7 counts as 41.
        /// </summary>
        private int CalculateMinWidth()
        {
            // The Graphics object from CreateGraphics is released by the using block once
            // measuring is done.
            using (var graphics = CreateGraphics())
            {
                var labelZAxisWidth = (int)graphics.MeasureString(LabelXAxis.Text, LabelXAxis.Font).Width;
                var labelXAxisWidth = (int)graphics.MeasureString(LabelZAxis.Text, LabelZAxis.Font).Width;
                var labelUnitWidth = (int)graphics.MeasureString(LabelXAxisText.Text, LabelXAxisText.Font).Width;
                var labelYUnitWidth = (int)graphics.MeasureString(LabelYAxisText.Text, LabelYAxisText.Font).Width;
                // Only the wider of the X and Y axis text labels counts; widths of 80 and 120
                // contribute 120.
                var min = labelZAxisWidth + labelXAxisWidth + Math.Max(labelUnitWidth, labelYUnitWidth) + ComboBoxCharacteristics.Width;
                // Hidden radio buttons add nothing, and SelectCharacteristic hides both buttons
                // for curves.
                if (RadioButton2DChart.Visible)
                {
                    var radioButton2DChartWidth = (int)graphics.MeasureString(RadioButton2DChart.Text, RadioButton2DChart.Font).Width;
                    min += radioButton2DChartWidth + RadioButton2DChart.Width;
                }
                if (RadioButton3DChart.Visible)
                {
                    var radioButton3DChartWidth = (int)graphics.MeasureString(RadioButton3DChart.Text, RadioButton3DChart.Font).Width;
                    min += radioButton3DChartWidth + RadioButton3DChart.Width;
                }
                return min;
            }
        }

        /// <summary>
        /// Resizes the whole control to fit the selected characteristic. The grid is first sized to
        /// its rows, columns and headers. The chart's share is then derived from the splitter
        /// ratio, and for maps the operation and modification point panels are added. Finally Size
        /// is set. Without a selected characteristic the double click does nothing.
        /// </summary>
        private void PanelTitleOnDoubleClick(object sender, EventArgs e)
        {
            if (mSelectedCharacteristic == null)
            {
                return;
            }
            // When a designer is present, the resize is grouped in a designer transaction so it is
            // committed or cancelled as one unit. Otherwise the transaction stays null and the
            // steps run without one.
            DesignerTransaction designerTransaction = null;
            try
            {
                if (Designer != null)
                    designerTransaction = Designer.CreateTransaction("Auto Resize chart");
                // ------------------------------
                // Calculate minimal size of table
                DataGridView dataGridView = null;
                // If the grid is hidden, dataGridView stays null and no size is set at the end.
                // The double click then only opens and commits the transaction.
                if (mDataGridViewVisible)
                {
                    // A characteristic that is neither a Map nor a Curve also leaves dataGridView
                    // null, so nothing is resized.
                    if (mSelectedCharacteristic is Map)
                    {
                        dataGridView = DataGridViewMap;
                    }
                    else if (mSelectedCharacteristic is Curve)
                    {
                        dataGridView = DataGridViewCurve;
                    }
                    if (dataGridView != null)
                    {
                        // get header bound field width
                        var headerWidth = 0;
                        var headerHeight = 0;
                        // get cumulative field width
                        var rowHeight = dataGridView.RootControl.Rows.GetRowsHeight(DataGridViewElementStates.None);
                        var columnWidth = dataGridView.RootControl.Columns.GetColumnsWidth(DataGridViewElementStates.None);
                        // Row header width is only counted when the first row's header cell is
                        // displayed. Column header height is taken from the first column whenever
                        // one exists.
                        if (dataGridView.RootControl.Rows.Count > 0 && dataGridView.RootControl.Rows[0].HeaderCell != null && dataGridView.RootControl.Rows[0].HeaderCell.Displayed)
                        {
                            headerWidth = dataGridView.RootControl.Rows[0].HeaderCell.Size.Width;
                        }
                        if (dataGridView.RootControl.Columns.Count > 0 && dataGridView.RootControl.Columns[0].HeaderCell != null)
                        {
                            headerHeight = dataGridView.RootControl.Columns[0].HeaderCell.Size.Height;
                        }
                        // Width is the larger of content width plus horizontal margin plus row
                        // header, and CalculateMinWidth. For example, 300 content plus 6 margin
                        // plus 40 header against a minimum of 420 gives 420. Height is the total
                        // row height plus vertical margin plus column header height.
                        dataGridView.Size = new Size(Math.Max(columnWidth + dataGridView.Margin.Horizontal + headerWidth, CalculateMinWidth()), rowHeight + dataGridView.Margin.Vertical + headerHeight);
                    }
                }

                // Calculate minimal size of chart
                var titleHeight = 0;
                // The title panel's height only joins the final height while the title is shown.
                if (TitleVisible)
                {
                    titleHeight = PanelTitle.Height;
                }

                var minimumWidthOfChart = 0;
                // The chart extent is scaled from the grid height by the ratio of the two splitter
                // panels, each panel share truncated to two decimals. For example, panels of 300
                // and 200 in a container 505 high with a 5-pixel splitter give 0.60 and 0.40, so a
                // 200-pixel grid yields 300. The value stays 0 while the chart is hidden.
                if (mChartVisible && dataGridView != null)
                {
                    double panelComplete1 = 1;
                    double panelComplete2 = 1;
                    if (mSelectedCharacteristic is Curve)
                    {
                        panelComplete1 = Math.Truncate(CurveContainer.Panel1.Height / (double)(CurveContainer.Height - CurveContainer.SplitterWidth) * 100) / 100;
                        panelComplete2 = Math.Truncate(CurveContainer.Panel2.Height / (double)(CurveContainer.Height - CurveContainer.SplitterWidth) * 100) / 100;
                    }
                    else if (mSelectedCharacteristic is Map)
                    {
                        panelComplete1 = Math.Truncate(MapContainer.FirstSplitContainer.Panel1.Height / (double)(MapContainer.FirstSplitContainer.Height - MapContainer.FirstSplitContainer.SplitterWidth) * 100) / 100;
                        panelComplete2 = Math.Truncate(MapContainer.FirstSplitContainer.Panel2.Height / (double)(MapContainer.FirstSplitContainer.Height - MapContainer.FirstSplitContainer.SplitterWidth) * 100) / 100;
                    }
                    minimumWidthOfChart = (int)(dataGridView.Height * panelComplete1 / panelComplete2);
                }

                // Calculate size of operation point container in map
                var operationPointHeight = 0;
                // For maps, the current heights of the double splitter's third and fourth panels
                // are taken as the space of the operation point and modification point views. Each
                // height is only taken when its view exists.
                if (mSelectedCharacteristic is Map && OperationPointContainer != null)
                {
                    operationPointHeight = MapContainer.Panel3.Size.Height;
                }

                // Calculate size of modification point container in map
                var modificationPointHeight = 0;
                if (mSelectedCharacteristic is Map && ModificationPointContainer != null)
                {
                    modificationPointHeight = MapContainer.Panel4.Size.Height;
                }

                var extraSpaceForChart = operationPointHeight + modificationPointHeight;

                if (dataGridView != null)
                {
                    // Chart value plus grid height form the height of the part that holds chart
                    // and grid.
                    var minimumHeightOfChart = minimumWidthOfChart + dataGridView.Height;
                    // When point views take space, the extra space is recomputed in proportion.
                    // The first and second split container heights, each divided by the outer
                    // height minus the splitter and truncated to two decimals, scale the
                    // chart-plus-grid height. For example, 0.70 and 0.29 with a height of 500 give
                    // floor(500 * 0.29 / 0.70) = 207.
                    if (extraSpaceForChart > 0)
                    {
                        // calculate visible space of one panel of double splitter
                        // then multiply it with visible space of the other panel to get the true size of the control
                        double panelComplete1 = 1;
                        double panelComplete2 = 1;
                        if (MapContainer != null)
                        {
                            panelComplete1 = Math.Truncate(MapContainer.FirstSplitContainer.Height / (double)(MapContainer.Height - MapContainer.SplitterWidth) * 100) / 100;
                            panelComplete2 = Math.Truncate(MapContainer.SecondSplitContainer.Height / (double)(MapContainer.Height - MapContainer.SplitterWidth) * 100) / 100;
                        }
                        extraSpaceForChart = (int)Math.Floor(minimumHeightOfChart * panelComplete2 / panelComplete1);
                    }
                    // Final size is the grid width by the sum of chart-plus-grid, title, combo box
                    // and extra point space.
                    Size = new Size(dataGridView.Size.Width, minimumHeightOfChart + titleHeight + ComboBoxCharacteristics.Height + extraSpaceForChart);
                }
                if (designerTransaction != null)
                    designerTransaction.Commit();
            }
            catch
            {
                // Any exception during the resize cancels the designer transaction and is
                // swallowed. Outside a designer it is simply ignored, and any size already
                // assigned before the exception remains.
                if (designerTransaction != null)
                    designerTransaction.Cancel();
            }
        }

        /// <summary>
        /// Adjusts the control height to the grid and does nothing while the grid is hidden. The
        /// map grid is preferred whenever it exists; the curve grid is only taken otherwise, and
        /// only that branch adds 30 pixels to the height. When no chart is shown, the height then
        /// shrinks by the space the grid rows leave unused.
        /// </summary>
        private void ResizeContainer()
        {
            DataGridView dataGridView = null;
            if (mDataGridViewVisible)
            {
                if (DataGridViewMap != null)
                {
                    dataGridView = DataGridViewMap;
                }
                else if (DataGridViewCurve != null)
                {
                    dataGridView = DataGridViewCurve;
                    Size = new Size(Size.Width, Size.Height + 30);
                }
                // ------------------------------
                // shrink height
                if (mChartVisible)
                {
                    // With the chart visible, the height stays as it is, apart from a possible
                    // 30-pixel increase made above.
                    return;
                }
                if (dataGridView != null)
                {
                    var rowHeight = dataGridView.RootControl.Rows.GetRowsHeight(DataGridViewElementStates.None);
                    // The difference is grid height minus total row height minus combo box height,
                    // minus the title height when the title is shown. For example, a 400 grid, 250
                    // of rows, a 25 combo box and a 30 title leave 95, so the control shrinks by
                    // 95. A zero or negative difference keeps the size.
                    var difference = dataGridView.Size.Height - rowHeight - ComboBoxCharacteristics.Height;
                    if (TitleVisible)
                    {
                        difference -= PanelTitle.Height;
                    }
                    if (difference > 0)
                    {
                        Size = new Size(Size.Width, Size.Height - difference);
                    }
                }
            }
        }

        /// <summary>
        /// Detaches drag forwarding from whichever of the curve and map containers exist, then
        /// disposes them.
        /// </summary>
        private void DisposeContainers()
        {
            if (CurveContainer != null)
            {
                BlockDragEvents(CurveContainer);
                CurveContainer.Dispose();
            }
            if (MapContainer != null)
            {
                BlockDragEvents(MapContainer);
                MapContainer.Dispose();
            }
        }

        /// <summary>
        /// Only while a curve container exists, detaches drag and select-on-click handling from the
        /// curve chart and the curve grid and disposes both. The container itself is kept.
        /// </summary>
        private void DisposeCurveContainer()
        {
            if (CurveContainer != null)
            {
                var curve = mSelectedCharacteristic as Curve;
                if (mChartCurve != null)
                {
                    BlockDragEvents(mChartCurve);
                    StopSelectOnClick(mChartCurve);
                    mChartCurve.Dispose();
                }
                if (mDataGridViewCurve != null)
                {
                    BlockDragEvents(mDataGridViewCurve);
                    StopSelectOnClick(mDataGridViewCurve);
                    mDataGridViewCurve.Dispose();
                }
            }
        }
        /// <summary>
        /// Tears down the map's inner controls while a map container exists. The map chart, the
        /// characteristics chart and the map grid are unhooked and disposed; the map chart only has
        /// its drag handling blocked. The operation point and modification point containers are
        /// then emptied of their X and Y axis charts and taken out of the third and fourth map
        /// panels.
        /// </summary>
        private void DisposeMapContainer()
        {
            if (MapContainer != null)
            {
                var map = mSelectedCharacteristic as Map;
                if (mChartMap != null)
                {
                    BlockDragEvents(mChartMap);
                    mChartMap.Dispose();
                }
                if (mChartCharacteristics != null)
                {
                    BlockDragEvents(mChartCharacteristics);
                    StopSelectOnClick(mChartCharacteristics);
                    mChartCharacteristics.Dispose();
                }
                if (mDataGridViewMap != null)
                {
                    BlockDragEvents(mDataGridViewMap);
                    StopSelectOnClick(mDataGridViewMap);
                    mDataGridViewMap.Dispose();
                }
                // The axis charts are removed from their panels, and the point container from
                // Panel3, before the charts are disposed. The point container itself is only
                // removed and unhooked here, not disposed.
                if (OperationPointContainer != null)
                {
                    if (OperationPointContainer.Panel1 != null)
                    {
                        OperationPointContainer.Panel1.Controls.Remove(mChartXAxisOperationPoint);
                    }
                    if (OperationPointContainer.Panel2 != null)
                    {
                        OperationPointContainer.Panel2.Controls.Remove(mChartYAxisOperationPoint);
                    }
                    if (MapContainer.Panel3 != null)
                    {
                        MapContainer.Panel3.Controls.Remove(OperationPointContainer);
                    }
                    BlockDragEvents(OperationPointContainer);
                    BlockDragEvents(mChartXAxisOperationPoint);
                    BlockDragEvents(mChartYAxisOperationPoint);
                    if (mChartXAxisOperationPoint != null)
                    {
                        mChartXAxisOperationPoint.Dispose();
                    }
                    if (mChartYAxisOperationPoint != null)
                    {
                        mChartYAxisOperationPoint.Dispose();
                    }
                }
                // Same teardown for the modification point view, whose container sits in Panel4.
                if (ModificationPointContainer != null)
                {
                    if (ModificationPointContainer.Panel1 != null)
                    {
                        ModificationPointContainer.Panel1.Controls.Remove(mChartXAxisModificationPoint);
                    }
                    if (ModificationPointContainer.Panel2 != null)
                    {
                        ModificationPointContainer.Panel2.Controls.Remove(mChartYAxisModificationPoint);
                    }
                    if (MapContainer.Panel4 != null)
                    {
                        MapContainer.Panel4.Controls.Remove(ModificationPointContainer);
                    }
                    BlockDragEvents(ModificationPointContainer);
                    BlockDragEvents(mChartXAxisModificationPoint);
                    BlockDragEvents(mChartYAxisModificationPoint);
                    if (mChartXAxisModificationPoint != null)
                    {
                        mChartXAxisModificationPoint.Dispose();
                    }
                    if (mChartYAxisModificationPoint != null)
                    {
                        mChartYAxisModificationPoint.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Label text without a value: NaN makes the value part drop out, so only name and unit
        /// appear.
        /// </summary>
        protected static String GetText(String name, String unit)
        {
            return GetText(name, Double.NaN, unit);
        }

        /// <summary>
        /// Builds "name value [unit]". The value is left out when it is NaN or infinite, and a null
        /// or empty unit is shown as "-". For example, "Speed", 12.5 and an empty unit give "Speed
        /// 12.5 [-]", while NaN gives "Speed [-]". The value uses default double formatting in the
        /// current culture.
        /// </summary>
        protected static String GetText(String name, double value, String unit)
        {
            var stringBuilder = new StringBuilder(100);
            stringBuilder.Append(name);
            if (!Double.IsNaN(value) && !Double.IsInfinity(value))
            {
                stringBuilder.Append(" " + value);
            }
            stringBuilder.Append(" [");
            if (String.IsNullOrEmpty(unit))
            {
                stringBuilder.Append("-");
            }
            else
            {
                stringBuilder.Append(unit);
            }
            stringBuilder.Append("]");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the other of the two orientations.
        /// </summary>
        private static Orientation SwitchOrientation(Orientation orientation)
        {
            return orientation == Orientation.Horizontal ? Orientation.Vertical : Orientation.Horizontal;
        }

        /// <summary>
        /// Re-applies the selection at the stored index, as after the collection's items were
        /// replaced.
        /// </summary>
        internal void SelectCharacteristic()
        {
            SelectCharacteristic(mSelectedIndex);
        }

        /// <summary>
        /// Selects the characteristic at the index and updates the combo box and tooltip. A curve
        /// gets "Y:" and its X axis text, with both chart radio buttons hidden. A map gets Z, X and
        /// Y texts, with the buttons shown while the chart is visible. Then the data is loaded and
        /// only the matching container is shown. An out-of-range index, including -1, clears the
        /// selection, the tooltip and the axis texts instead.
        /// </summary>
        private void SelectCharacteristic(int index)
        {
            if (0 <= index && index < mCharacteristics.Count)
            {
                mSelectedCharacteristic = mCharacteristics[index];
                // Selecting is true only while the combo box index is set from code.
                Selecting = true;
                ComboBoxCharacteristics.SelectedIndex = index;
                Selecting = false;
                _toolTip.SetToolTip(ComboBoxCharacteristics, GetText(mSelectedCharacteristic.ChannelName, mSelectedCharacteristic.ChannelUnit));
                // ------------
                // remove event handler
                RemoveControlEventHandler();

                // These are exact type checks. An instance of a type derived from Curve or Map
                // matches neither branch, so its labels and containers are left unchanged, though
                // handlers are still reattached.
                if (mSelectedCharacteristic.GetType() == typeof(Curve))
                {
                    var curve = mSelectedCharacteristic as Curve;
                    LabelZAxis.Text = "Y:";
                    LabelXAxisText.Text = GetText(curve.XAxisName, curve.XAxisUnit);
                    LabelYAxis.Text = null;
                    LabelYAxisText.Text = null;
                    RadioButton3DChart.Visible = RadioButton2DChart.Visible = false;
                    // The chart half collapses when the curve itself hides its chart; this only
                    // happens while charts are shown at all.
                    if (mChartVisible && CurveContainer != null)
                    {
                        CurveContainer.Panel1Collapsed = !curve.ChartVisible;
                    }

                    curve.InputData();

                    if (MapContainer != null)
                    {
                        MapContainer.Visible = false;
                    }

                    if (CurveContainer != null)
                    {
                        // The curve container stays visible if its chart panel is open or the grid
                        // is shown.
                        CurveContainer.Visible = !CurveContainer.Panel1Collapsed || mDataGridViewVisible;
                    }

                    CurveContainerResize();
                }
                else if (mSelectedCharacteristic.GetType() == typeof(Map))
                {
                    var map = mSelectedCharacteristic as Map;
                    LabelZAxis.Text = "Z:";
                    LabelXAxisText.Text = GetText(map.XAxisName, map.XAxisUnit);
                    LabelYAxis.Text = "Y:";
                    LabelYAxisText.Text = GetText(map.YAxisName, map.YAxisUnit);
                    RadioButton3DChart.Visible = RadioButton2DChart.Visible = mChartVisible;

                    // The operation point is created before the map's data is loaded.
                    map.CreateOperationPoint();
                    map.InputData();

                    if (CurveContainer != null)
                    {
                        CurveContainer.Visible = false;
                    }

                    if (MapContainer != null)
                    {
                        // The map container is visible if any of chart, grid, operation point view
                        // or modification point view is enabled.
                        MapContainer.Visible = mChartVisible || mDataGridViewVisible || mChartOperationPointVisible || mChartModificationPointVisible;
                    }

                    MapContainerResize();
                }
                // ------------
                // add event handler
                AddControlEventHandler();
            }
            else
            {
                mSelectedCharacteristic = null;
                Selecting = true;
                ComboBoxCharacteristics.SelectedIndex = -1;
                Selecting = false;
                _toolTip.SetToolTip(ComboBoxCharacteristics, null);
                LabelXAxisText.Text = null;
                LabelYAxisText.Text = null;
            }
        }

        /// <summary>
        /// Removes by reference; an item not in the collection is ignored.
        /// </summary>
        private void RemoveCharacteristic(CharacteristicInfo characteristicInfo)
        {
            if (mCharacteristics.Contains(characteristicInfo))
            {
                RemoveCharacteristic(mCharacteristics.IndexOf(characteristicInfo));
            }
        }

        /// <summary>
        /// Indexes outside the collection are ignored.
        /// </summary>
        private void RemoveCharacteristic(int index)
        {
            if (0 <= index && index < mCharacteristics.Count)
                mCharacteristics.RemoveAt(index);
        }

        private void RemoveCharacteristic()
        {
            RemoveCharacteristic(mSelectedIndex);
        }

        /// <summary>
        /// Keeps the combo box in step with the characteristics collection. ValidateContainers runs
        /// first so containers match the new collection contents before entries or the selection
        /// change. Add appends an entry and selects it, and Remove raises the removed event, drops
        /// the entry, disposes the item and selects the previous entry. Replace swaps entries one
        /// for one, Move relocates entries and follows with the selection, and Reset disposes any
        /// given old items and clears the combo box.
        /// </summary>
        private void HandleCollectionChanges(NotifyCollectionChangedEventArgs e)
        {
            ValidateContainers();
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    var characteristic = item as CharacteristicInfo;
                    if (characteristic != null)
                    {
                        // Items.Add returns the new entry's index, which then becomes the
                        // selection. When several items are added at once, the last one ends up
                        // selected.
                        var index = ComboBoxCharacteristics.Items.Add(new NORREFEN.Controls.ImageComboBoxItem(GetText(characteristic.ChannelName, characteristic.ChannelUnit), characteristic.Image));
                        // ---------------
                        // trigger event
                        OnCharacteristicAdded(new CharacteristicInfoEventArgs(characteristic));
                        SelectedIndex = index;
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems)
                {
                    var characteristic = item as CharacteristicInfo;
                    if (characteristic != null)
                    {
                        // ---------------
                        // trigger event
                        OnCharacteristicRemoved(new CharacteristicInfoEventArgs(characteristic) { GroupTag = removeGroupObject });
                        // update combo box
                        ComboBoxCharacteristics.Items.RemoveAt(e.OldStartingIndex);
                        // dispose characteristic info
                        characteristic.Dispose();
                    }
                }
                // The entry before the removed one is selected, so removing index 3 selects 2.
                // Removing index 0 selects the new first entry, or -1 when the combo box is now
                // empty.
                if (e.OldStartingIndex - 1 < 0)
                {
                    mSelectedIndex = -1;
                    if (ComboBoxCharacteristics.Items.Count > 0)
                    {
                        SelectedIndex = 0;
                    }
                    else
                    {
                        SelectedIndex = -1;
                    }
                }
                else
                {
                    SelectedIndex = e.OldStartingIndex - 1;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Replace only supports equal counts of old and new items and throws
                // NotSupportedException otherwise.
                if (e.NewItems.Count != e.OldItems.Count)
                {
                    throw new NotSupportedException("Replacing characteristics is not supported if the quantity of old and new items differs.");
                }
                for (int i = 0; i < e.NewItems.Count; i++)
                {
                    // For each pair, the entry at OldStartingIndex is removed and the new one is
                    // inserted at NewStartingIndex. If an old item is not a CharacteristicInfo,
                    // its new counterpart is skipped entirely.
                    var oldCharacteristic = e.OldItems[i] as CharacteristicInfo;
                    if (oldCharacteristic != null)
                    {
                        // ---------------
                        // trigger event
                        OnCharacteristicRemoved(new CharacteristicInfoEventArgs(oldCharacteristic));
                        // update combo box
                        ComboBoxCharacteristics.Items.RemoveAt(e.OldStartingIndex);
                        // dispose characteristic info
                        oldCharacteristic.Dispose();
                        
                        var newCharacteristic = e.NewItems[i] as CharacteristicInfo;
                        if (newCharacteristic != null)
                        {
                            // replace combo box entry
                            ComboBoxCharacteristics.Items.Insert(e.NewStartingIndex, new NORREFEN.Controls.ImageComboBoxItem(GetText(newCharacteristic.ChannelName, newCharacteristic.ChannelUnit), newCharacteristic.Image));
                            // ---------------
                            // trigger event
                            OnCharacteristicAdded(new CharacteristicInfoEventArgs(newCharacteristic));                            
                        }

                    }
                }
                // The stored selection index is re-applied, so whatever item now sits at that
                // index is shown.
                SelectCharacteristic();
            }
            else if (e.Action == NotifyCollectionChangedAction.Move)
            {
                // For each moved item, the entry at OldStartingIndex is taken out and reinserted
                // at NewStartingIndex.
                foreach (var item in e.OldItems)
                {
                    var comboBoxItem = ComboBoxCharacteristics.Items[e.OldStartingIndex];
                    ComboBoxCharacteristics.Items.Remove(comboBoxItem);
                    ComboBoxCharacteristics.Items.Insert(e.NewStartingIndex, comboBoxItem);
                }
                // Issue #16422: Index of selected characteristic is not changed when moving items.
                SelectedIndex = e.NewStartingIndex;
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // When OldItems is null, nothing is disposed and no removed event is raised; only
                // the combo box is cleared and the selection reset.
                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems)
                    {
                        var characteristic = item as CharacteristicInfo;
                        if (characteristic != null)
                        {
                            // ---------------
                            // trigger event
                            OnCharacteristicRemoved(new CharacteristicInfoEventArgs(characteristic));
                            // dispose characteristic info
                            characteristic.Dispose();
                        }
                    }
                }
                ComboBoxCharacteristics.Items.Clear();
                SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Rebuilds every combo entry from Characteristics and skips null items. Entry indexes
        /// therefore only match collection indexes while the collection holds no nulls.
        /// </summary>
        private void RefreshComboBox()
        {
            ComboBoxCharacteristics.Items.Clear();
            for (int i = 0; i < Characteristics.Count; i++)
            {
                var characteristic = Characteristics[i];
                if (characteristic != null)
                {
                    ComboBoxCharacteristics.Items.Add(new NORREFEN.Controls.ImageComboBoxItem(GetText(characteristic.ChannelName, characteristic.ChannelUnit), characteristic.Image));
                }
            }
        }

        /// <summary>
        /// Shows the operation point's X value in the X axis text for a curve or a map. Other
        /// characteristic types leave the label as it is.
        /// </summary>
        internal void SetOperationPointX(double value)
        {
            var curve = mSelectedCharacteristic as Curve;
            if (curve != null)
            {
                LabelXAxisText.Text = GetText(curve.XAxisName, value, curve.XAxisUnit);
                return;
            }
            var map = mSelectedCharacteristic as Map;
            if (map != null)
            {
                LabelXAxisText.Text = GetText(map.XAxisName, value, map.XAxisUnit);
            }
        }

        /// <summary>
        /// Only maps have a Y axis text, so curves and other types are ignored here.
        /// </summary>
        internal void SetOperationPointY(double value)
        {
            var map = mSelectedCharacteristic as Map;
            if (map != null)
            {
                LabelYAxisText.Text = GetText(map.YAxisName, value, map.YAxisUnit);
            }
        }

        /// <summary>
        /// Makes the containers match the collection. A Curve in the collection creates the curve
        /// container if none exists, and a Map likewise creates the map container. When no item of
        /// a type remains, that container's splitter distances are saved, and the container is
        /// removed, unhooked and disposed, and its inner control references are cleared. Containers
        /// that already exist are left untouched.
        /// </summary>
        private void ValidateContainers()
        {
            bool hasCurves, hasMaps;
            hasCurves = hasMaps = false;
            foreach (var item in mCharacteristics)
            {
                // Exact type checks, as in SelectCharacteristic; derived types count as neither.
                if (item.GetType() == typeof(Curve))
                {
                    hasCurves = true;
                }
                else if (item.GetType() == typeof(Map))
                {
                    hasMaps = true;
                }
            }
            //--------------------------
            // check for curves
            if (hasCurves)
            {
                if (CurveContainer == null)
                {
                    CurveContainer = new NORREFEN.Controls.SplitContainerEx();
                    ForwardDragEvents(CurveContainer);
                    CurveContainer.Dock = DockStyle.Fill;
                    CurveContainer.Orientation = ViewOrientation;
                    // Collapsed panels mirror the chart and grid flags. The saved splitter
                    // distance is applied only after the container has been added and brought to
                    // front.
                    CurveContainer.Panel1Collapsed = !mChartVisible;
                    CurveContainer.Panel2Collapsed = !mDataGridViewVisible;
                    PanelContent.Controls.Add(CurveContainer);
                    CurveContainer.BringToFront();
                    CurveContainer.SplitterDistance = mSplitterDistanceCurve;
                    CurveControlVisibleChanged();
                }
            }
            else
            {
                if (CurveContainer != null)
                {
                    // The distance is kept so a container created later starts from it.
                    mSplitterDistanceCurve = CurveContainer.SplitterDistance;
                    PanelContent.Controls.Remove(CurveContainer);
                    BlockDragEvents(CurveContainer);
                    CurveContainer.Dispose();
                    CurveContainer = null;
                    mChartCurve = null;
                    mDataGridViewCurve = null;
                }
            }

            //--------------------------
            // check for maps
            if (hasMaps)
            {
                if (MapContainer == null)
                {
                    MapContainer = new NORREFEN.Controls.DoubleSplitContainer();
                    ForwardDragEvents(MapContainer);
                    MapContainer.Dock = DockStyle.Fill;
                    MapContainer.Orientation = ViewOrientation;
                    MapContainer.Panel1Collapsed = !mChartVisible;
                    MapContainer.Panel2Collapsed = !mDataGridViewVisible;
                    // The third and fourth panels follow the operation point and modification
                    // point visibility flags.
                    MapContainer.Panel3Collapsed = !mChartOperationPointVisible;
                    MapContainer.Panel4Collapsed = !mChartModificationPointVisible;
                    PanelContent.Controls.Add(MapContainer);
                    MapContainer.BringToFront();
                    // Setting the saved map splitter distances may throw
                    // InvalidOperationException, which is ignored. Distances set before the
                    // failure stay, and the remaining ones keep the container's defaults.
                    try
                    {
                        MapContainer.SplitterDistance1 = mSplitterDistanceMap1;
                        MapContainer.SplitterDistance2 = mSplitterDistanceMap2;
                        MapContainer.SplitterDistance3 = mSplitterDistanceMap3;
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    MapControlVisibleChanged();
                }
            }
            else
            {
                if (MapContainer != null)
                {
                    mSplitterDistanceMap1 = MapContainer.SplitterDistance1;
                    mSplitterDistanceMap2 = MapContainer.SplitterDistance2;
                    mSplitterDistanceMap3 = MapContainer.SplitterDistance3;
                    PanelContent.Controls.Remove(MapContainer);
                    BlockDragEvents(MapContainer);
                    MapContainer.Dispose();
                    MapContainer = null;
                    // Only the references to the map's inner controls and point containers are
                    // cleared here.
                    mChartMap = null;
                    mDataGridViewMap = null;
                    mChartCharacteristics = null;
                    OperationPointContainer = null;
                    mChartXAxisOperationPoint = null;
                    mChartYAxisOperationPoint = null;
                    ModificationPointContainer = null;
                    mChartXAxisModificationPoint = null;
                    mChartYAxisModificationPoint = null;
                }
            }
        }

        /// <summary>
        /// Applies visibility changes to both container kinds while handlers are detached. It then
        /// raises ChartVisibilityChanged, which first updates both containers' splitter distances.
        /// </summary>
        private void ControlVisibleChanged()
        {
            RemoveControlEventHandler();
            CurveControlVisibleChanged();
            MapControlVisibleChanged();
            AddControlEventHandler();
            OnChartVisibilityChanged(EventArgs.Empty);
        }

        private void AddControlEventHandler()
        {
            AddCurveEventHandler();
            AddMapEventHandler();
        }

        private void RemoveControlEventHandler()
        {
            RemoveCurveEventHandler();
            RemoveMapEventHandler();
        }

        #region Events

        /// <summary>
        /// The forwarders below re-raise inner-control events with the original sender and
        /// arguments, unless noted otherwise. Each one only fires when a handler is attached.
        /// </summary>
        private void OnAlarmCallingX(object sender, CharacteristicInfoLimitEventArgs e)
        {
            if (AlarmCallingX != null)
            {
                AlarmCallingX(sender, e);
            }
        }

        private void OnAlarmCallingY(object sender, CharacteristicInfoLimitEventArgs e)
        {
            if (AlarmCallingY != null)
            {
                AlarmCallingY(sender, e);
            }
        }

        private void OnAlarmCalling(object sender, CharacteristicInfoLimitEventArgs e)
        {
            if (AlarmCalling != null)
            {
                AlarmCalling(sender, e);
            }
        }

        private void OnConstrainLimitViolation(object sender, CharacteristicInfoLimitEventArgs e)
        {
            if (ConstrainLimitViolation != null)
            {
                ConstrainLimitViolation(sender, e);
            }
        }

        /// <summary>
        /// Unlike the other forwarders, this one passes the selected characteristic as the sender
        /// instead of the original sender.
        /// </summary>
        private void OnEditTextValidating(object sender, EditTextEventArgs e)
        {
            if (EditTextValidating != null)
            {
                EditTextValidating(mSelectedCharacteristic, e);
            }
        }

        /// <summary>
        /// Message box requests are not raised as events; they are handed on through
        /// SendMessageToContainer.
        /// </summary>
        private void OnMessageBoxEventsRaising(object sender, MessageBoxEventArgs e)
        {
            SendMessageToContainer(e);
        }

        private void OnHardLimitViolationX(object sender, CharacteristicInfoLimitEventArgs e)
        {
            if (HardLimitViolationX != null)
            {
                HardLimitViolationX(sender, e);
            }
        }

        private void OnHardLimitViolationY(object sender, CharacteristicInfoLimitEventArgs e)
        {
            if (HardLimitViolationY != null)
            {
                HardLimitViolationY(sender, e);
            }
        }

        private void OnHardLimitViolation(object sender, CharacteristicInfoLimitEventArgs e)
        {
            if (HardLimitViolation != null)
            {
                HardLimitViolation(sender, e);
            }
        }

        private void OnAxisChanging(object sender, AxisChangingEventArgs e)
        {
            if (AxisChanging != null)
            {
                AxisChanging(sender, e);
            }
        }

        private void OnModifyAxisPointWithDialog(object sender, AxisPointsEventsArgs e)
        {
            if (ModifyAxisPointWithDialog != null)
            {
                ModifyAxisPointWithDialog(sender, e);
            }
        }

        private void OnAxisChanged(object sender, AxisChangedEventArgs e)
        {
            if (AxisChanged != null)
            {
                AxisChanged(sender, e);
            }
        }

        private void OnModificationPointChanging(object sender, ModificationPointChangingEventArgs e)
        {
            if (ModificationPointChanging != null)
            {
                ModificationPointChanging(sender, e);
            }
        }

        /// <summary>
        /// For a selected map, the modification point is created from the event data before
        /// ModificationPointChanged is raised.
        /// </summary>
        private void OnModificationPointChanged(object sender, ModificationPointChangedEventArgs e)
        {
            var map = mSelectedCharacteristic as Map;
            if (map != null)
            {
                map.CreateModificationPoint(e);
            }
            if (ModificationPointChanged != null)
            {
                ModificationPointChanged(sender, e);
            }
        }

        private void OnCurveChanging(object sender, CurveValueChangingEventArgs e)
        {
            if (CurveChanging != null)
            {
                CurveChanging(sender, e);
            }
        }

        private void OnCurveChanged(object sender, CurveValueChangedEventArgs e)
        {
            if (CurveChanged != null)
            {
                CurveChanged(sender, e);
            }
        }

        private void OnMapChanging(object sender, MapValueChangingEventArgs e)
        {
            if (MapChanging != null)
            {
                MapChanging(sender, e);
            }
        }

        private void OnMapChanged(object sender, MapValueChangedEventArgs e)
        {
            if (MapChanged != null)
            {
                MapChanged(sender, e);
            }
        }

        /// <summary>
        /// The added item gets this control as its Parent before subscribers are notified, even
        /// when no one is subscribed.
        /// </summary>
        private void OnCharacteristicAdded(CharacteristicInfoEventArgs e)
        {
            e.CharacteristicInfo.Parent = this;
            if (CharacteristicAdded != null)
            {
                CharacteristicAdded(this, e);
            }
        }

        private void OnCharacteristicRemoved(CharacteristicInfoEventArgs e)
        {
            if (CharacteristicRemoved != null)
            {
                CharacteristicRemoved(this, e);
            }
        }

        private void OnSelectedIndexChanged()
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Both containers' splitter distances are updated before subscribers hear of the
        /// visibility change.
        /// </summary>
        private void OnChartVisibilityChanged(EventArgs e)
        {
            CurveContainerSplitterDistanceChanged();
            MapContainerSplitterDistanceChanged();

            if (ChartVisibilityChanged != null)
            {
                ChartVisibilityChanged(this, e);
            }
        }

        private void OnResetValue(object sender, ResetValueEventArgs e)
        {
            if (ResetValue != null)
            {
                ResetValue(sender, e);
            }
        }

        /// <summary>
        /// Focus gained or lost inside a characteristic is reported as focus of this control
        /// through the base class handlers.
        /// </summary>
        private void OnCharacteristicInfoGotFocus(object sender, EventArgs e)
        {
            base.OnGotFocus(e);
        }

        private void OnCharacteristicInfoLostFocus(object sender, EventArgs e)
        {
            base.OnLostFocus(e);
        }

        /// <summary>
        /// A null sender is passed on as null, and any other sender is replaced by this control.
        /// </summary>
        private void OnCharacteristicInfoFocusChanged(object sender, EventArgs e)
        {
            OnFocusChanged(sender == null ? null : this, e);
        }

        /// <summary>
        /// Keeps the inner control's sender. The overloads below raise ResetIncrement with this
        /// control as the sender, and the parameterless one passes new default event args.
        /// </summary>
        private void OnResetIncrement(object sender, ResetIncrementEventArgs e)
        {
            if (ResetIncrement != null)
            {
                ResetIncrement(sender, e);
            }
        }

        private void OnResetIncrement()
        {
            OnResetIncrement(new ResetIncrementEventArgs());
        }

        private void OnResetIncrement(ResetIncrementEventArgs e)
        {
            if (ResetIncrement != null)
            {
                ResetIncrement(this, e);
            }
        }

        #endregion
    }
}
