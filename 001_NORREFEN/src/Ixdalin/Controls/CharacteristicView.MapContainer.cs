/*
 * Builds and maintains the map area of CharacteristicView, a container with four panels. Panel1
 * holds a 3D chart and a 2D chart stacked on top of each other, Panel2 holds a grid, and Panels 3
 * and 4 each hold a nested split container with an X-axis chart and a Y-axis chart.
 * MapControlVisibleChanged creates, configures and adds, or unhooks and disposes, these children
 * to match the view's visibility flags, then calls MapContainerResize to fit each child to its
 * panel. Resize and splitter events on the container run the same resize and raise change
 * notifications for the three SplitterDistanceMap properties. RemoveMapEventHandler detaches the
 * handlers the controls share, and AddCharacteristics replaces the characteristic list in bulk.
 */
namespace NORREFEN.Ixdalin.Controls
{
    using NORREFEN.Ixdalin.Designer;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// CharacteristicView Component
    /// </summary>
    public partial class CharacteristicView : HeaderedRaceConControl, IEditingControl
    {
        #region Methods

        /// <summary>
        /// RemoveMapEventHandler
        /// </summary>
        private void RemoveMapEventHandler()
        {
            // Every block checks its own control for null, so this can run whatever the current
            // visibility. Controls hidden by MapControlVisibleChanged are null and have nothing to
            // detach. Removing a delegate that was never added does nothing in C#, so a second
            // call is harmless.
            if (MapContainer != null)
            {
                // The container's resize and splitter handlers drive MapContainerResize and the
                // SplitterDistanceMap notifications.
                this.MapContainer.Resize -= MapContainer_Resize;

                this.MapContainer.SplitterMoving -= MapContainer_SplitterMoving;
                this.MapContainer.SplitterMoved -= MapContainer_SplitterMoved;

                // The container's DoubleSplit mouse events are routed to the same handlers that
                // the charts' inner mouse events use, so both are detached here.
                this.MapContainer.DoubleSplitMouseDown -= Chart_InnerChartMouseDown;
                this.MapContainer.DoubleSplitMouseUp -= Chart_InnerChartMouseUp;
            }

            // The grid's alarm, limit, axis, map-change and focus subscriptions all target this
            // view.
            if (this.mDataGridViewMap != null)
            {
                this.mDataGridViewMap.AlarmCallingX -= OnAlarmCallingX;
                this.mDataGridViewMap.AlarmCallingY -= OnAlarmCallingY;
                this.mDataGridViewMap.AlarmCalling -= OnAlarmCalling;
                this.mDataGridViewMap.ConstrainLimitViolation -= OnConstrainLimitViolation;
                this.mDataGridViewMap.EditTextValidating -= OnEditTextValidating;
                this.mDataGridViewMap.MessageBoxEvent -= OnMessageBoxEventsRaising;

                // Hard-limit violations come as three separate events (X, Y and plain), and each
                // is removed on its own.
                this.mDataGridViewMap.HardLimitViolationX -= OnHardLimitViolationX;
                this.mDataGridViewMap.HardLimitViolationY -= OnHardLimitViolationY;
                this.mDataGridViewMap.HardLimitViolation -= OnHardLimitViolation;

                // Axis edits from the grid go to the view's OnAxisChanging and OnAxisChanged, and
                // dialog-based axis point edits go to OnModifyAxisPointWithDialog.
                this.mDataGridViewMap.AxisChanging -= OnAxisChanging;
                this.mDataGridViewMap.AxisChanged -= OnAxisChanged;
                this.mDataGridViewMap.ModifyAxisPointWithDialog -= OnModifyAxisPointWithDialog;

                // The grid also feeds modification-point changes straight into each chart. Removal
                // matches a delegate by its target instance as well as its method, so the chart
                // must still be non-null here; once its field is cleared, this link cannot be
                // undone from this method.
                if (this.mChartMap != null)
                {
                    // Position and colour of the modification point travel as two separate events,
                    // and each needs its own removal.
                    this.mDataGridViewMap.ModificationPointChanged -= this.mChartMap.ModificationPointChangedReceive;
                    this.mDataGridViewMap.ModificationPointColorChanged -= this.mChartMap.ModificationPointColorChangedReceive;
                }

                if (this.mChartCharacteristics != null)
                {
                    this.mDataGridViewMap.ModificationPointChanged -= this.mChartCharacteristics.ModificationPointChangedReceive;
                    this.mDataGridViewMap.ModificationPointColorChanged -= this.mChartCharacteristics.ModificationPointColorChangedReceive;
                }

                // Besides the chart-to-chart links, the grid reports modification-point changes to
                // the view itself.
                this.mDataGridViewMap.ModificationPointChanged -= OnModificationPointChanged;

                // Map changes and value resets from the grid go to the same view handlers that the
                // two main charts use.
                this.mDataGridViewMap.MapChanging -= OnMapChanging;
                this.mDataGridViewMap.MapChanged -= OnMapChanged;
                this.mDataGridViewMap.ResetValue -= OnResetValue;

                ((Control)this.mDataGridViewMap).GotFocus -= OnCharacteristicInfoGotFocus;
                ((Control)this.mDataGridViewMap).LostFocus -= OnCharacteristicInfoLostFocus;
                // The cast above selects the GotFocus and LostFocus events declared on Control.
                // FocusChanged and ResetIncrement are the control's own events, removed alongside
                // them.
                this.mDataGridViewMap.FocusChanged -= OnCharacteristicInfoFocusChanged;
                this.mDataGridViewMap.ResetIncrement -= OnResetIncrement;
            }

            // This mirrors the grid block in the other direction. Grid-to-chart and chart-to-grid
            // are separate subscriptions, and each side must be removed.
            if (this.mChartMap != null)
            {
                if (this.mDataGridViewMap != null)
                {
                    // The grid's receiver is bound to the grid instance, so this line is skipped
                    // when the grid is already null.
                    this.mChartMap.ModificationPointChanged -= this.mDataGridViewMap.ModificationPointChangedReceive;
                }

                if (this.mChartCharacteristics != null)
                {
                    this.mChartMap.ModificationPointChanged -= this.mChartCharacteristics.ModificationPointChangedReceive;
                }

                // The 3D chart raises both Changing and Changed for the modification point, and
                // the view handles both.
                this.mChartMap.ModificationPointChanging -= OnModificationPointChanging;
                this.mChartMap.ModificationPointChanged -= OnModificationPointChanged;

                this.mChartMap.MapChanging -= OnMapChanging;
                this.mChartMap.MapChanged -= OnMapChanged;
                this.mChartMap.ConstrainLimitViolation -= OnConstrainLimitViolation;
                this.mChartMap.ResetValue -= OnResetValue;

                ((Control)this.mChartMap).GotFocus -= OnCharacteristicInfoGotFocus;
                ((Control)this.mChartMap).LostFocus -= OnCharacteristicInfoLostFocus;
                this.mChartMap.FocusChanged -= OnCharacteristicInfoFocusChanged;
                this.mChartMap.ResetIncrement -= OnResetIncrement;

                // The inner-chart focus and mouse events share one set of handlers across both
                // main charts and the container's DoubleSplit events.
                this.mChartMap.InnerChartFocusChanged -= Chart_InnerChartFocusChanged;
                this.mChartMap.InnerChartMouseDown -= Chart_InnerChartMouseDown;
                this.mChartMap.InnerChartMouseUp -= Chart_InnerChartMouseUp;
                this.mChartMap.ModifyAxisPointWithDialog -= OnModifyAxisPointWithDialog;
            }

            // The 2D chart gets the same set as the 3D chart, including the links back to the grid
            // and to the 3D chart.
            if (this.mChartCharacteristics != null)
            {
                if (this.mDataGridViewMap != null)
                {
                    this.mChartCharacteristics.ModificationPointChanged -= this.mDataGridViewMap.ModificationPointChangedReceive;
                }

                if (this.mChartMap != null)
                {
                    this.mChartCharacteristics.ModificationPointChanged -= this.mChartMap.ModificationPointChangedReceive;
                }

                // The 2D chart also reports modification-point Changing and Changed events to the
                // view.
                this.mChartCharacteristics.ModificationPointChanging -= OnModificationPointChanging;
                this.mChartCharacteristics.ModificationPointChanged -= OnModificationPointChanged;

                this.mChartCharacteristics.ModifyAxisPointWithDialog -= OnModifyAxisPointWithDialog;

                this.mChartCharacteristics.MapChanging -= OnMapChanging;
                this.mChartCharacteristics.MapChanged -= OnMapChanged;
                this.mChartCharacteristics.ConstrainLimitViolation -= OnConstrainLimitViolation;
                this.mChartCharacteristics.ResetValue -= OnResetValue;

                ((Control)this.mChartCharacteristics).GotFocus -= OnCharacteristicInfoGotFocus;
                ((Control)this.mChartCharacteristics).LostFocus -= OnCharacteristicInfoLostFocus;
                this.mChartCharacteristics.FocusChanged -= OnCharacteristicInfoFocusChanged;
                this.mChartCharacteristics.ResetIncrement -= OnResetIncrement;

                // These are the inner-chart handlers for the 2D chart, matching those removed from
                // the 3D chart.
                this.mChartCharacteristics.InnerChartFocusChanged -= Chart_InnerChartFocusChanged;
                this.mChartCharacteristics.InnerChartMouseDown -= Chart_InnerChartMouseDown;
                this.mChartCharacteristics.InnerChartMouseUp -= Chart_InnerChartMouseUp;
            }

            // Only focus and ResetIncrement handlers are removed from the four axis charts. Their
            // drag forwarding is undone in MapControlVisibleChanged when their container is
            // removed.
            if (this.mChartXAxisOperationPoint != null)
            {
                ((Control)this.mChartXAxisOperationPoint).GotFocus -= OnCharacteristicInfoGotFocus;
                ((Control)this.mChartXAxisOperationPoint).LostFocus -= OnCharacteristicInfoLostFocus;
                this.mChartXAxisOperationPoint.FocusChanged -= OnCharacteristicInfoFocusChanged;
                this.mChartXAxisOperationPoint.ResetIncrement -= OnResetIncrement;
            }

            if (this.mChartYAxisOperationPoint != null)
            {
                ((Control)this.mChartYAxisOperationPoint).GotFocus -= OnCharacteristicInfoGotFocus;
                ((Control)this.mChartYAxisOperationPoint).LostFocus -= OnCharacteristicInfoLostFocus;
                this.mChartYAxisOperationPoint.FocusChanged -= OnCharacteristicInfoFocusChanged;
                this.mChartYAxisOperationPoint.ResetIncrement -= OnResetIncrement;
            }

            if (this.mChartXAxisModificationPoint != null)
            {
                ((Control)this.mChartXAxisModificationPoint).GotFocus -= OnCharacteristicInfoGotFocus;
                ((Control)this.mChartXAxisModificationPoint).LostFocus -= OnCharacteristicInfoLostFocus;
                this.mChartXAxisModificationPoint.FocusChanged -= OnCharacteristicInfoFocusChanged;
                this.mChartXAxisModificationPoint.ResetIncrement -= OnResetIncrement;
            }

            if (this.mChartYAxisModificationPoint != null)
            {
                ((Control)this.mChartYAxisModificationPoint).GotFocus -= OnCharacteristicInfoGotFocus;
                ((Control)this.mChartYAxisModificationPoint).LostFocus -= OnCharacteristicInfoLostFocus;
                this.mChartYAxisModificationPoint.FocusChanged -= OnCharacteristicInfoFocusChanged;
                this.mChartYAxisModificationPoint.ResetIncrement -= OnResetIncrement;
            }
        }

        /// <summary>
        /// Any splitter movement is reported as a pending change to all three SplitterDistanceMap
        /// values, because the handler does not work out which splitter moved. Nothing is raised
        /// while Updating is true; MapContainerSplitterDistanceChanged checks the same flag for the
        /// matching Changed notifications.
        /// </summary>
        private void MapContainer_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            if (!this.Updating)
            {
                this.OnPropertyChanging("SplitterDistanceMap1");
                this.OnPropertyChanging("SplitterDistanceMap2");
                this.OnPropertyChanging("SplitterDistanceMap3");
            }
        }

        /// <summary>
        /// The children are resized to the new panel sizes first, then the splitter distances are
        /// announced as changed, so listeners see a laid-out control.
        /// </summary>
        private void MapContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            MapContainerResize();
            MapContainerSplitterDistanceChanged();
        }

        /// <summary>
        /// A resize of the container itself only refits the children and raises no property
        /// notifications.
        /// </summary>
        private void MapContainer_Resize(object sender, EventArgs e)
        {
            this.MapContainerResize();
        }

        /// <summary>
        /// Raises the Changed half of the pair started in MapContainer_SplitterMoving, again for
        /// all three names and again suppressed while Updating.
        /// </summary>
        private void MapContainerSplitterDistanceChanged()
        {
            if (!this.Updating)
            {
                this.OnPropertyChanged("SplitterDistanceMap1");
                this.OnPropertyChanged("SplitterDistanceMap2");
                this.OnPropertyChanged("SplitterDistanceMap3");
            }
        }

        /// <summary>
        /// Copies panel sizes onto the children, which are not docked here. Both main charts take
        /// Panel1's size because they overlap there; z-order decides which one is seen. Each nested
        /// container is sized to its outer panel before its own panels are read, so its children
        /// get the new inner sizes. The axis charts are not null-checked. MapControlVisibleChanged
        /// always creates both charts with their container and clears all three together.
        /// </summary>
        private void MapContainerResize()
        {
            if (this.MapContainer != null)
            {
                if (this.mChartMap != null) this.mChartMap.Size = this.MapContainer.Panel1.Size;
                if (this.mChartCharacteristics != null) this.mChartCharacteristics.Size = this.MapContainer.Panel1.Size;
                if (this.mDataGridViewMap != null) this.mDataGridViewMap.Size = this.MapContainer.Panel2.Size;
                if (this.OperationPointContainer != null)
                {
                    this.OperationPointContainer.Size = this.MapContainer.Panel3.Size;
                    this.mChartXAxisOperationPoint.Size = this.OperationPointContainer.Panel1.Size;
                    this.mChartYAxisOperationPoint.Size = this.OperationPointContainer.Panel2.Size;
                }
                if (this.ModificationPointContainer != null)
                {
                    this.ModificationPointContainer.Size = this.MapContainer.Panel4.Size;
                    this.mChartXAxisModificationPoint.Size = this.ModificationPointContainer.Panel1.Size;
                    this.mChartYAxisModificationPoint.Size = this.ModificationPointContainer.Panel2.Size;
                }
            }
        }

        /// <summary>
        /// Matches the child controls to four flags: chart, grid, operation point and modification
        /// point. A visible section with a missing control creates it, forwards its drag events,
        /// copies the view's cached style fields onto it, lets the selected Map fill it and adds it
        /// to its panel. A hidden section unhooks the control, disposes it and clears its field.
        /// Controls that already exist are left as they are, so repeated calls with unchanged flags
        /// create nothing new.
        /// </summary>
        private void MapControlVisibleChanged()
        {
            if (this.MapContainer != null)
            {
                // The as-cast yields null when the selected characteristic is not a Map. Controls
                // are then still created, but no data is pushed into them and the container's
                // Visible is left unchanged.
                Map map = this.mSelectedCharacteristic as Map;

                // The 3D chart and the 2D chart are created and destroyed together, since both
                // live in Panel1.
                if (this.mChartVisible)
                {
                    if (this.mChartMap == null)
                    {
                        // New charts take their axis order, colours, flip, wireframe and legend
                        // settings from the view's fields, so a chart recreated after hiding shows
                        // the current configuration.
                        this.mChartMap = new Chart3D();
                        ForwardDragEvents(this.mChartMap);
                        this.StartSelectOnClick(this.mChartMap);
                        this.mChartMap.Designer = this.Designer;
                        this.mChartMap.BorderStyle = System.Windows.Forms.BorderStyle.None;
                        this.mChartMap.TitleVisible = false;
                        this.mChartMap.XAxisOrder = this.mChartXAxisOrder;
                        this.mChartMap.YAxisOrder = this.mChartYAxisOrder;
                        this.mChartMap.SwapAxis = this.mChartSwapAxis;
                        this.mChartMap.XAxisColor = this.mChartMapXAxisColor;
                        this.mChartMap.YAxisColor = this.mChartMapYAxisColor;
                        this.mChartMap.ZAxisColor = this.mChartMapZAxisColor;
                        this.mChartMap.ColorSpectrum = this.ColorSpectrum;
                        this.mChartMap.FlipAxis = this.mChartMapFlipAxis;
                        this.mChartMap.FlipAxisAnimations = this.mChartMapFlipAxisAnimations;
                        this.mChartMap.ShowSurfaceBrushAtAxis = this.mChartMapShowSurfaceBrushAtAxis;
                        this.mChartMap.Wireframe = this.mChartMapWireframe;
                        this.mChartMap.WireframeThickness = this.mChartMapWireframeThickness;
                        this.mChartMap.LegendVisible = this.mChartMapLegendVisible;
                        this.mChartMap.LegendAlignment = this.mChartMapLegendAlignment;

                        // The Map is asked to input chart data only after mChartMap is assigned
                        // and configured.
                        if (map != null)
                        {
                            map.InputDataChart();
                        }

                        // The chart is added to Panel1 without a Dock setting; its size comes from
                        // MapContainerResize at the end of this method.
                        this.MapContainer.Panel1.Controls.Add(this.mChartMap);
                    }

                    if (this.mChartCharacteristics == null)
                    {
                        this.mChartCharacteristics = new Chart2D();
                        ForwardDragEvents(this.mChartCharacteristics);
                        this.StartSelectOnClick(this.mChartCharacteristics);
                        this.mChartCharacteristics.Designer = this.Designer;
                        this.mChartCharacteristics.BorderStyle = System.Windows.Forms.BorderStyle.None;
                        this.mChartCharacteristics.TitleVisible = false;
                        this.mChartCharacteristics.XAxisOrder = this.mChartXAxisOrder;
                        this.mChartCharacteristics.XAxisBrush = this.mChartCharacteristicsXAxisBrush;
                        this.mChartCharacteristics.YAxisBrush = this.mChartCharacteristicsYAxisBrush;
                        this.mChartCharacteristics.ScopeBackground = this.mChartCharacteristicsScopeBackground;
                        this.mChartCharacteristics.ScopeGridBrush = this.mChartCharacteristicsScopeGridBrush;
                        this.mChartCharacteristics.ScopeGridOpacity = this.mChartCharacteristicsScopeGridOpacity;
                        this.mChartCharacteristics.ScopeGridThickness = this.mChartCharacteristicsScopeGridThickness;

                        // This is the same pattern as the 3D chart, with
                        // InputDataChartCharacteristics for the 2D chart.
                        if (map != null)
                        {
                            map.InputDataChartCharacteristics();
                        }

                        this.MapContainer.Panel1.Controls.Add(this.mChartCharacteristics);
                    }

                    // This runs on every call, even when both charts already existed, so changing
                    // mChartCharacteristicsVisible and calling again switches which chart is in
                    // front. For example, true brings the 2D chart forward over the 3D chart in
                    // the shared Panel1.
                    if (this.mChartCharacteristicsVisible)
                    {
                        this.mChartCharacteristics.BringToFront();
                    }
                    else
                    {
                        this.mChartMap.BringToFront();
                    }
                }
                else
                {
                    // The setup is undone in reverse: drag forwarding is blocked and
                    // select-on-click stopped before Dispose. Clearing the field lets the next
                    // visible call build a fresh chart.
                    if (this.mChartMap != null)
                    {
                        BlockDragEvents(this.mChartMap);
                        this.StopSelectOnClick(this.mChartMap);
                        this.mChartMap.Dispose();
                        this.mChartMap = null;
                    }

                    if (this.mChartCharacteristics != null)
                    {
                        BlockDragEvents(this.mChartCharacteristics);
                        this.StopSelectOnClick(this.mChartCharacteristics);
                        this.mChartCharacteristics.Dispose();
                        this.mChartCharacteristics = null;
                    }
                }

                // Panel1 is collapsed exactly when charts are hidden, so no empty panel remains.
                this.MapContainer.Panel1Collapsed = !this.mChartVisible;

                if (this.mDataGridViewVisible)
                {
                    if (this.mDataGridViewMap == null)
                    {
                        // The grid is configured from the view's grid fields, including
                        // operation-point style, colours, thickness and radius, before the Map
                        // fills it.
                        this.mDataGridViewMap = new DataGridView();
                        ForwardDragEvents(this.mDataGridViewMap);
                        this.StartSelectOnClick(this.mDataGridViewMap);
                        this.mDataGridViewMap.Designer = this.Designer;
                        this.mDataGridViewMap.BorderStyle = System.Windows.Forms.BorderStyle.None;
                        this.mDataGridViewMap.TitleVisible = false;
                        this.mDataGridViewMap.ColorSpectrum = this.mColorSpectrum;
                        this.mDataGridViewMap.ShowColorSpectrum = this.mDataGridViewShowColorSpectrum;
                        this.mDataGridViewMap.AutoScrollToOperationPoint = this.mDataGridViewAutoScrollToOperationPoint;
                        this.mDataGridViewMap.OperationPointStyle = this.mDataGridViewOperationPointStyle;
                        this.mDataGridViewMap.OperationPointHopping = this.mDataGridViewOperationPointHopping;
                        this.mDataGridViewMap.OperationPointColor = this.mDataGridViewOperationPointColor;
                        this.mDataGridViewMap.OperationPointFixedColor = this.mDataGridViewOperationPointFixedColor;
                        this.mDataGridViewMap.OperationPointThickness = this.mDataGridViewOperationPointThickness;
                        this.mDataGridViewMap.OperationPointRadius = this.mDataGridViewOperationPointRadius;
                        this.mDataGridViewMap.ShowChanges = this.mDataGridViewShowChanges;
                        this.mDataGridViewMap.AllowResetToReference = this.mDataGridViewAllowResetToReference;

                        if (map != null)
                        {
                            map.InputDataDataGridView();
                        }

                        this.MapContainer.Panel2.Controls.Add(this.mDataGridViewMap);
                    }
                }
                else
                {
                    // Hiding the grid unhooks, disposes and clears it, like the charts, so it is
                    // rebuilt on the next visible call.
                    if (this.mDataGridViewMap != null)
                    {
                        BlockDragEvents(this.mDataGridViewMap);
                        this.StopSelectOnClick(this.mDataGridViewMap);
                        this.mDataGridViewMap.Dispose();
                        this.mDataGridViewMap = null;
                    }
                }

                this.MapContainer.Panel2Collapsed = !this.mDataGridViewVisible;

                // The operation-point section is a nested SplitContainer holding one chart for
                // each axis.
                if (this.mChartOperationPointVisible)
                {
                    if (this.OperationPointContainer == null)
                    {
                        // The nested split follows the view's orientation through
                        // SwitchOrientation. Its splitter is placed at 75 pixels and fixed, so the
                        // user cannot drag it.
                        this.OperationPointContainer = new SplitContainer();
                        ForwardDragEvents(this.OperationPointContainer);
                        this.OperationPointContainer.Orientation = SwitchOrientation(this.ViewOrientation);
                        this.OperationPointContainer.SplitterDistance = 75;
                        this.OperationPointContainer.IsSplitterFixed = true;
                        // The container is added to Panel3 before its charts are created, and each
                        // chart is then added to one of its two panels.
                        this.MapContainer.Panel3.Controls.Add(this.OperationPointContainer);

                        if (this.mChartXAxisOperationPoint == null)
                        {
                            this.mChartXAxisOperationPoint = new Chart2D();
                            ForwardDragEvents(this.mChartXAxisOperationPoint);
                            this.mChartXAxisOperationPoint.Designer = this.Designer;
                            this.mChartXAxisOperationPoint.BorderStyle = System.Windows.Forms.BorderStyle.None;
                            // The axis charts are display-only: they are read-only and the
                            // modification point is disabled.
                            this.mChartXAxisOperationPoint.IsReadOnly = true;
                            this.mChartXAxisOperationPoint.TitleVisible = false;
                            this.mChartXAxisOperationPoint.ModificationPointEnabled = false;
                            // Colours and descriptions pair up by index. Entry 0 (green) is
                            // labelled Operation Point, entry 1 Left Neighbor and entry 2 Right
                            // Neighbor.
                            this.mChartXAxisOperationPoint.ValueBrushes = new Color[] { Color.Green, Color.SaddleBrown, Color.DarkOrange };
                            this.mChartXAxisOperationPoint.ValueDescriptions = new string[] { "Operation Point", "Left Neighbor", "Right Neighbor" };
                            // The X chart's horizontal axis takes its order from the map's X axis.
                            this.mChartXAxisOperationPoint.XAxisOrder = this.mChartXAxisOrder;
                            this.mChartXAxisOperationPoint.XAxisBrush = this.mChartXAxisOperationPointXAxisBrush;
                            this.mChartXAxisOperationPoint.YAxisBrush = this.mChartXAxisOperationPointYAxisBrush;
                            this.mChartXAxisOperationPoint.ScopeBackground = this.mChartXAxisOperationPointScopeBackground;
                            this.mChartXAxisOperationPoint.ScopeGridBrush = this.mChartXAxisOperationPointScopeGridBrush;
                            this.mChartXAxisOperationPoint.ScopeGridOpacity = this.mChartXAxisOperationPointScopeGridOpacity;
                            this.mChartXAxisOperationPoint.ScopeGridThickness = this.mChartXAxisOperationPointScopeGridThickness;

                            if (map != null)
                            {
                                map.InputDataChartXOperationPoint();
                            }

                            this.OperationPointContainer.Panel1.Controls.Add(this.mChartXAxisOperationPoint);
                        }

                        if (this.mChartYAxisOperationPoint == null)
                        {
                            this.mChartYAxisOperationPoint = new Chart2D();
                            ForwardDragEvents(this.mChartYAxisOperationPoint);
                            this.mChartYAxisOperationPoint.Designer = this.Designer;
                            this.mChartYAxisOperationPoint.BorderStyle = System.Windows.Forms.BorderStyle.None;
                            this.mChartYAxisOperationPoint.IsReadOnly = true;
                            this.mChartYAxisOperationPoint.TitleVisible = false;
                            this.mChartYAxisOperationPoint.ModificationPointEnabled = false;
                            // The Y chart uses the same layout as the X chart, with blue instead
                            // of green for entry 0.
                            this.mChartYAxisOperationPoint.ValueBrushes = new Color[] { Color.Blue, Color.SaddleBrown, Color.DarkOrange };
                            this.mChartYAxisOperationPoint.ValueDescriptions = new string[] { "Operation Point", "Left Neighbor", "Right Neighbor" };
                            // The Y chart's own XAxisOrder is taken from the map's Y-axis order,
                            // because that axis is the horizontal axis in this chart.
                            this.mChartYAxisOperationPoint.XAxisOrder = this.mChartYAxisOrder;
                            this.mChartYAxisOperationPoint.XAxisBrush = this.mChartYAxisOperationPointXAxisBrush;
                            this.mChartYAxisOperationPoint.YAxisBrush = this.mChartYAxisOperationPointYAxisBrush;
                            this.mChartYAxisOperationPoint.ScopeBackground = this.mChartYAxisOperationPointScopeBackground;
                            this.mChartYAxisOperationPoint.ScopeGridBrush = this.mChartYAxisOperationPointScopeGridBrush;
                            this.mChartYAxisOperationPoint.ScopeGridOpacity = this.mChartYAxisOperationPointScopeGridOpacity;
                            this.mChartYAxisOperationPoint.ScopeGridThickness = this.mChartYAxisOperationPointScopeGridThickness;

                            if (map != null)
                            {
                                map.InputDataChartYOperationPoint();
                            }

                            this.OperationPointContainer.Panel2.Controls.Add(this.mChartYAxisOperationPoint);
                        }
                    }
                }
                else
                {
                    // Disposing a WinForms control also disposes the controls it contains, so the
                    // two axis charts are disposed through their container and only need their
                    // fields cleared. StopSelectOnClick is not called because these charts were
                    // never given StartSelectOnClick.
                    if (this.OperationPointContainer != null)
                    {
                        this.MapContainer.Panel3.Controls.Remove(this.OperationPointContainer);
                        BlockDragEvents(this.OperationPointContainer);
                        BlockDragEvents(this.mChartXAxisOperationPoint);
                        BlockDragEvents(this.mChartYAxisOperationPoint);
                        this.OperationPointContainer.Dispose();
                        this.OperationPointContainer = null;
                        this.mChartXAxisOperationPoint = null;
                        this.mChartYAxisOperationPoint = null;
                    }
                }

                // Panel3 is collapsed whenever the operation-point charts are hidden.
                this.MapContainer.Panel3Collapsed = !this.mChartOperationPointVisible;

                // The modification-point section mirrors the operation-point section in Panel4,
                // with its own style fields and InputData methods.
                if (this.mChartModificationPointVisible)
                {
                    if (this.ModificationPointContainer == null)
                    {
                        this.ModificationPointContainer = new SplitContainer();
                        ForwardDragEvents(this.ModificationPointContainer);
                        this.ModificationPointContainer.Orientation = SwitchOrientation(this.ViewOrientation);
                        this.ModificationPointContainer.SplitterDistance = 75;
                        this.ModificationPointContainer.IsSplitterFixed = true;
                        this.MapContainer.Panel4.Controls.Add(this.ModificationPointContainer);

                        if (this.mChartXAxisModificationPoint == null)
                        {
                            this.mChartXAxisModificationPoint = new Chart2D();
                            ForwardDragEvents(this.mChartXAxisModificationPoint);
                            this.mChartXAxisModificationPoint.Designer = this.Designer;
                            this.mChartXAxisModificationPoint.BorderStyle = System.Windows.Forms.BorderStyle.None;
                            this.mChartXAxisModificationPoint.IsReadOnly = true;
                            this.mChartXAxisModificationPoint.TitleVisible = false;
                            this.mChartXAxisModificationPoint.ModificationPointEnabled = false;
                            this.mChartXAxisModificationPoint.ValueBrushes = new Color[] { Color.Green, Color.SaddleBrown, Color.DarkOrange };
                            // The label for entry 0 reads Modification Point; the neighbour labels
                            // and colours match the operation-point charts.
                            this.mChartXAxisModificationPoint.ValueDescriptions = new string[] { "Modification Point", "Left Neighbor", "Right Neighbor" };
                            this.mChartXAxisModificationPoint.XAxisOrder = this.mChartXAxisOrder;
                            this.mChartXAxisModificationPoint.XAxisBrush = this.mChartXAxisModificationPointXAxisBrush;
                            this.mChartXAxisModificationPoint.YAxisBrush = this.mChartXAxisModificationPointYAxisBrush;
                            this.mChartXAxisModificationPoint.ScopeBackground = this.mChartXAxisModificationPointScopeBackground;
                            this.mChartXAxisModificationPoint.ScopeGridBrush = this.mChartXAxisModificationPointScopeGridBrush;
                            this.mChartXAxisModificationPoint.ScopeGridOpacity = this.mChartXAxisModificationPointScopeGridOpacity;
                            this.mChartXAxisModificationPoint.ScopeGridThickness = this.mChartXAxisModificationPointScopeGridThickness;

                            if (map != null)
                            {
                                map.InputDataChartXModificationPoint();
                            }

                            this.ModificationPointContainer.Panel1.Controls.Add(this.mChartXAxisModificationPoint);
                        }

                        if (this.mChartYAxisModificationPoint == null)
                        {
                            this.mChartYAxisModificationPoint = new Chart2D();
                            ForwardDragEvents(this.mChartYAxisModificationPoint);
                            this.mChartYAxisModificationPoint.Designer = this.Designer;
                            this.mChartYAxisModificationPoint.BorderStyle = System.Windows.Forms.BorderStyle.None;
                            this.mChartYAxisModificationPoint.IsReadOnly = true;
                            this.mChartYAxisModificationPoint.TitleVisible = false;
                            this.mChartYAxisModificationPoint.ModificationPointEnabled = false;
                            this.mChartYAxisModificationPoint.ValueBrushes = new Color[] { Color.Blue, Color.SaddleBrown, Color.DarkOrange };
                            this.mChartYAxisModificationPoint.ValueDescriptions = new string[] { "Modification Point", "Left Neighbor", "Right Neighbor" };
                            // As in the operation-point pair, the Y chart's horizontal axis uses
                            // the map's Y-axis order.
                            this.mChartYAxisModificationPoint.XAxisOrder = this.mChartYAxisOrder;
                            this.mChartYAxisModificationPoint.XAxisBrush = this.mChartYAxisModificationPointXAxisBrush;
                            this.mChartYAxisModificationPoint.YAxisBrush = this.mChartYAxisModificationPointYAxisBrush;
                            this.mChartYAxisModificationPoint.ScopeBackground = this.mChartYAxisModificationPointScopeBackground;
                            this.mChartYAxisModificationPoint.ScopeGridBrush = this.mChartYAxisModificationPointScopeGridBrush;
                            this.mChartYAxisModificationPoint.ScopeGridOpacity = this.mChartYAxisModificationPointScopeGridOpacity;
                            this.mChartYAxisModificationPoint.ScopeGridThickness = this.mChartYAxisModificationPointScopeGridThickness;

                            if (map != null)
                            {
                                map.InputDataChartYModificationPoint();
                            }

                            this.ModificationPointContainer.Panel2.Controls.Add(this.mChartYAxisModificationPoint);
                        }
                    }
                }
                else
                {
                    // Removal matches the operation-point case: the container is taken out of
                    // Panel4, drag is blocked on all three, and disposal of the container also
                    // disposes its two charts.
                    if (this.ModificationPointContainer != null)
                    {
                        this.MapContainer.Panel4.Controls.Remove(this.ModificationPointContainer);
                        BlockDragEvents(this.ModificationPointContainer);
                        BlockDragEvents(this.mChartXAxisModificationPoint);
                        BlockDragEvents(this.mChartYAxisModificationPoint);
                        this.ModificationPointContainer.Dispose();
                        this.ModificationPointContainer = null;
                        this.mChartXAxisModificationPoint = null;
                        this.mChartYAxisModificationPoint = null;
                    }
                }

                // Panel4 is collapsed whenever the modification-point charts are hidden.
                this.MapContainer.Panel4Collapsed = !this.mChartModificationPointVisible;

                // The container's Visible is set only when a Map is selected. It stays visible if
                // at least one of the four sections is on; with all four flags false, it is
                // hidden.
                if (map != null)
                {
                    this.MapContainer.Visible = this.mChartVisible || this.mDataGridViewVisible || this.mChartOperationPointVisible || this.mChartModificationPointVisible;
                }

                // The resize runs last, so every control created in this call is sized to its
                // panel right away.
                this.MapContainerResize();
            }
        }

        /// <summary>
        /// AddCharacteristics
        /// </summary>
        /// <param name="characteristics">characteristics</param>
        public void AddCharacteristics(Collection<CharacteristicInfo> characteristics)
        {
            // A null collection returns at once and raises no Changing or Changed notification.
            if (characteristics == null)
            {
                return;
            }

            // Changing is raised before the list is touched, and Changed is raised only after
            // everything below has run.
            this.OnPropertyChanging("Characteristics");

            // The collection-changed handler is detached during Clear and the Adds, so the bulk
            // load does not fire it once per item. It is attached again only after the view has
            // been refreshed.
            this.mCharacteristics.CollectionChanged -= mCharacteristics_CollectionChanged;
            this.mCharacteristics.Clear();

            foreach (CharacteristicInfo characteristic in characteristics)
            {
                // Null entries are skipped. For input [a, null, b], two items are stored and two
                // CharacteristicAdded events are raised.
                if (characteristic != null)
                {
                    this.mCharacteristics.Add(characteristic);
                    // One CharacteristicAdded event is raised per stored item, in input order, in
                    // place of the detached collection-changed handler.
                    this.OnCharacteristicAdded(new NORREFEN.Ixdalin.Controls.CharacteristicInfoEventArgs(characteristic));
                }
            }

            // The combo box, the containers and the selection are refreshed in that order after
            // the whole list is in place, so each step sees the full new set.
            this.RefreshComboBox();
            this.ValidateContainers();
            this.SelectCharacteristic();

            this.mCharacteristics.CollectionChanged += mCharacteristics_CollectionChanged;

            this.OnPropertyChanged("Characteristics");
        }

        #endregion

    }
}
