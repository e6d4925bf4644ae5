/*
 * Connects the curve and map editing parts of the characteristic view to the view and to each
 * other. The split container, chart and grid raise events, and the view handles them. The curve
 * part also builds or disposes its chart and grid when their visibility flags change, and keeps
 * both sized to the container's panels. Grid and charts pass modification point changes to each
 * other's receive methods, so moving the point in one moves it in the others. Handlers are
 * attached only to children that exist when the wiring method runs, and removal only reaches the
 * children the fields hold at that moment.
 */
using System;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;
using NORREFEN.Controls;

namespace NORREFEN.Ixdalin.Controls
{
	public partial class CharacteristicView : HeaderedRaceConControl, IEditingControl
	{
		#region Methods for CurveContainer

		/// <summary>
		/// Adds the Eventhandler for CharakteristicView - Curve.
		/// </summary>
		private void AddCurveEventHandler()
		{
			// Each child is checked on its own, so the method works with any mix of missing
			// controls. A chart or grid created after this call gets no handlers from it.
			if (CurveContainer != null)
			{
				CurveContainer.Resize += CurveContainer_Resize;
				CurveContainer.SplitterMoving += CurveContainer_SplitterMoving;
				CurveContainer.SplitterMoved += CurveContainer_SplitterMoved;
				// Mouse presses on the container itself go to the same handlers as the chart's
				// inner mouse events, so both end up in ElementHostMouseDown/Up.
				CurveContainer.MouseDown += Chart_InnerChartMouseDown;
				CurveContainer.MouseUp += Chart_InnerChartMouseUp;
			}
			if (mDataGridViewCurve != null)
			{
				mDataGridViewCurve.AlarmCallingX += OnAlarmCallingX;
				mDataGridViewCurve.AlarmCalling += OnAlarmCalling;
				mDataGridViewCurve.HardLimitViolationX += OnHardLimitViolationX;
				mDataGridViewCurve.ConstrainLimitViolation += OnConstrainLimitViolation;
				mDataGridViewCurve.EditTextValidating += OnEditTextValidating;

				mDataGridViewCurve.MessageBoxEvent += OnMessageBoxEventsRaising;
				mDataGridViewCurve.HardLimitViolation += OnHardLimitViolation;

				mDataGridViewCurve.AxisChanging += OnAxisChanging;
				mDataGridViewCurve.AxisChanged += OnAxisChanged;

				mDataGridViewCurve.ModifyAxisPointWithDialog += OnModifyAxisPointWithDialog;
				// The link from grid to chart needs both controls. The chart receives both the
				// point and its color from the grid.
				if (mChartCurve != null)
				{
					mDataGridViewCurve.ModificationPointChanged += mChartCurve.ModificationPointChangedReceive;
					mDataGridViewCurve.ModificationPointColorChanged += mChartCurve.ModificationPointColorChangedReceive;
				}
				// The view's own handler is subscribed after the chart's receive method, so on a
				// change the chart is updated before the view reacts. Delegates run in the order
				// they were subscribed.
				mDataGridViewCurve.ModificationPointChanged += OnModificationPointChanged;

				mDataGridViewCurve.CurveChanging += OnCurveChanging;
				mDataGridViewCurve.CurveChanged += OnCurveChanged;

				mDataGridViewCurve.ResetValue += OnResetValue;

				// Focus events from grid and chart all go to the same three view handlers, so the
				// view sees one focus state whichever child has it.
				mDataGridViewCurve.GotFocus += OnCharacteristicInfoGotFocus;
				mDataGridViewCurve.LostFocus += OnCharacteristicInfoLostFocus;
				mDataGridViewCurve.FocusChanged += OnCharacteristicInfoFocusChanged;
				mDataGridViewCurve.ResetIncrement += OnResetIncrement;
			}
			if (mChartCurve != null)
			{
				// This is the reverse link, chart to grid. Only the point goes this way; the grid
				// has no color receive wired from the chart.
				if (mDataGridViewCurve != null)
				{
					mChartCurve.ModificationPointChanged += mDataGridViewCurve.ModificationPointChangedReceive;
				}
				mChartCurve.ModificationPointChanging += OnModificationPointChanging;
				mChartCurve.ModificationPointChanged += OnModificationPointChanged;
				mChartCurve.ModifyAxisPointWithDialog += OnModifyAxisPointWithDialog;

				mChartCurve.CurveChanging += OnCurveChanging;
				mChartCurve.CurveChanged += OnCurveChanged;

				mChartCurve.ConstrainLimitViolation += OnConstrainLimitViolation;

				mChartCurve.ResetValue += OnResetValue;

				mChartCurve.GotFocus += OnCharacteristicInfoGotFocus;
				mChartCurve.LostFocus += OnCharacteristicInfoLostFocus;
				mChartCurve.FocusChanged += OnCharacteristicInfoFocusChanged;
				mChartCurve.ResetIncrement += OnResetIncrement;

				mChartCurve.InnerChartFocusChanged += Chart_InnerChartFocusChanged;
				mChartCurve.InnerChartMouseDown += this.Chart_InnerChartMouseDown;
				mChartCurve.InnerChartMouseUp += this.Chart_InnerChartMouseUp;
			}
		}

		/// <summary>
		/// Removes the Eventhandler for CharacteristicView - Curve.
		/// </summary>
		private void RemoveCurveEventHandler()
		{
			// Undoes AddCurveEventHandler one subscription at a time. A removal uses the instance
			// the field holds now, so it must run while the fields still point to the controls the
			// handlers were added to. Otherwise the old subscriptions stay in place.
			if (CurveContainer != null)
			{
				CurveContainer.Resize -= CurveContainer_Resize;
				CurveContainer.SplitterMoving -= CurveContainer_SplitterMoving;
				CurveContainer.SplitterMoved -= CurveContainer_SplitterMoved;
				CurveContainer.MouseDown -= Chart_InnerChartMouseDown;
				CurveContainer.MouseUp -= Chart_InnerChartMouseUp;
			}
			if (mDataGridViewCurve != null)
			{
				mDataGridViewCurve.AlarmCallingX -= OnAlarmCallingX;
				mDataGridViewCurve.AlarmCalling -= OnAlarmCalling;
				mDataGridViewCurve.HardLimitViolationX -= OnHardLimitViolationX;
				mDataGridViewCurve.ConstrainLimitViolation -= OnConstrainLimitViolation;
				mDataGridViewCurve.EditTextValidating -= OnEditTextValidating;

				mDataGridViewCurve.MessageBoxEvent -= OnMessageBoxEventsRaising;
				mDataGridViewCurve.HardLimitViolation -= OnHardLimitViolation;

				mDataGridViewCurve.AxisChanging -= OnAxisChanging;
				mDataGridViewCurve.AxisChanged -= OnAxisChanged;

				mDataGridViewCurve.ModifyAxisPointWithDialog -= OnModifyAxisPointWithDialog;
				// The cross links are removed under the same condition under which they were
				// added. If one side is already gone, its link cannot be removed through this
				// field.
				if (mChartCurve != null)
				{
					mDataGridViewCurve.ModificationPointChanged -= mChartCurve.ModificationPointChangedReceive;
					mDataGridViewCurve.ModificationPointColorChanged -= mChartCurve.ModificationPointColorChangedReceive;
				}
				mDataGridViewCurve.ModificationPointChanged -= OnModificationPointChanged;

				mDataGridViewCurve.CurveChanging -= OnCurveChanging;
				mDataGridViewCurve.CurveChanged -= OnCurveChanged;

				mDataGridViewCurve.ResetValue -= OnResetValue;

				mDataGridViewCurve.GotFocus -= OnCharacteristicInfoGotFocus;
				mDataGridViewCurve.LostFocus -= OnCharacteristicInfoLostFocus;
				mDataGridViewCurve.FocusChanged -= OnCharacteristicInfoFocusChanged;
				mDataGridViewCurve.ResetIncrement -= OnResetIncrement;
			}
			if (mChartCurve != null)
			{
				if (mDataGridViewCurve != null)
				{
					mChartCurve.ModificationPointChanged -= mDataGridViewCurve.ModificationPointChangedReceive;
				}
				mChartCurve.ModificationPointChanging -= OnModificationPointChanging;
				mChartCurve.ModificationPointChanged -= OnModificationPointChanged;
				mChartCurve.ModifyAxisPointWithDialog -= OnModifyAxisPointWithDialog;

				mChartCurve.CurveChanging -= OnCurveChanging;
				mChartCurve.CurveChanged -= OnCurveChanged;

				mChartCurve.ConstrainLimitViolation -= OnConstrainLimitViolation;

				mChartCurve.ResetValue -= OnResetValue;

				mChartCurve.GotFocus -= OnCharacteristicInfoGotFocus;
				mChartCurve.LostFocus -= OnCharacteristicInfoLostFocus;
				mChartCurve.FocusChanged -= OnCharacteristicInfoFocusChanged;
				mChartCurve.ResetIncrement -= OnResetIncrement;

				mChartCurve.InnerChartFocusChanged -= Chart_InnerChartFocusChanged;
				mChartCurve.InnerChartMouseDown -= this.Chart_InnerChartMouseDown;
				mChartCurve.InnerChartMouseUp -= this.Chart_InnerChartMouseUp;
			}
		}

		/// <summary>
		/// Raises PropertyChanging at the start of a drag and PropertyChanged once it ends. Both
		/// are suppressed while Updating is set.
		/// </summary>
		private void CurveContainer_SplitterMoving(object sender, SplitterCancelEventArgs e)
		{
			if (!Updating) OnPropertyChanging("SplitterDistanceCurve");
		}

		private void CurveContainer_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// Children are resized before the change is reported, so listeners see sizes that
			// match the new splitter distance.
			CurveContainerResize();
			CurveContainerSplitterDistanceChanged();
		}

		private void CurveContainer_Resize(object sender, System.EventArgs e)
		{
			// A plain resize only refits the children and reports no splitter distance change.
			CurveContainerResize();
		}

		private void CurveContainerSplitterDistanceChanged()
		{
			// Updating suppresses the notification, so programmatic changes made while it is set
			// are not reported as property changes.
			if (!Updating) OnPropertyChanged("SplitterDistanceCurve");
		}

		private void CurveContainerResize()
		{
			// The children are sized to their panels explicitly: the chart fills Panel1 and the
			// grid fills Panel2. With no container, nothing is resized.
			if (this.CurveContainer != null)
			{
				if (this.mChartCurve != null)
					this.mChartCurve.Size = this.CurveContainer.Panel1.Size;
				if (this.mDataGridViewCurve != null)
					this.mDataGridViewCurve.Size = this.CurveContainer.Panel2.Size;
			}
		}

		private void CurveControlVisibleChanged()
		{
			// Creates, keeps or disposes the chart and grid to match mChartVisible and
			// mDataGridViewVisible. An existing control is kept as it is, so repeated calls do not
			// recreate it.
			if (CurveContainer != null)
			{
				// The cast gives null when the selected characteristic is not a Curve. Controls
				// are still created then, but get no data.
				Curve curve = mSelectedCharacteristic as Curve;

				#region Chart

				if (mChartVisible)
				{
					// A new chart takes its look from the view's stored style fields only at
					// creation. Later changes to those fields are not applied in this method.
					if (mChartCurve == null)
					{
						// Chart2D anlegen
						mChartCurve = new Chart2D();
						// These calls pair with BlockDragEvents and StopSelectOnClick in the
						// dispose branch below.
						ForwardDragEvents(mChartCurve);
						StartSelectOnClick(mChartCurve);
						mChartCurve.Designer = Designer;

						mChartCurve.BorderStyle = BorderStyle.None;
						mChartCurve.TitleVisible = false;
						mChartCurve.XAxisOrder = mChartXAxisOrder;

						mChartCurve.EllipseFill = mChartCurveEllipseFill;
						mChartCurve.EllipseSize = mChartCurveEllipseSize;
						mChartCurve.EllipseStroke = mChartCurveEllipseStroke;
						mChartCurve.EllipseThickness = mChartCurveEllipseThickness;
						mChartCurve.ValueBrushes = mChartCurveValueBrushes;
						mChartCurve.ValueThickness = mChartCurveValueThickness;
						mChartCurve.XAxisBrush = mChartCurveXAxisBrush;
						mChartCurve.YAxisBrush = mChartCurveYAxisBrush;
						mChartCurve.ScopeBackground = mChartCurveScopeBackground;
						mChartCurve.ScopeGridBrush = mChartCurveScopeGridBrush;
						mChartCurve.ScopeGridOpacity = mChartCurveScopeGridOpacity;
						mChartCurve.ScopeGridThickness = mChartCurveScopeGridThickness;
						if (curve != null)
						{
							// The chart is filled from the curve before it goes into the panel.
							curve.InputDataChart();
						}
						CurveContainer.Panel1.Controls.Add(mChartCurve);
					}
				}
				else
				{
					if (mChartCurve != null)
					{
						// Chart2D ausschalten
						BlockDragEvents(mChartCurve);
						// Drag forwarding and click selection are unhooked before Dispose. The
						// field is then set to null, so a later visible call builds a fresh chart.
						StopSelectOnClick(mChartCurve);
						mChartCurve.Dispose();
						mChartCurve = null;
					}
				}

				// Chart wird nur eingeblendet wenn der Wert TRUE ist.
				// Der interne Wert mChartVisible wird normal gestzt. 
				bool chartVisible = curve != null && !curve.ChartVisible ? curve.ChartVisible : mChartVisible;
				// The curve can only veto the chart: if a curve exists and its ChartVisible is
				// false, the panel collapses even when mChartVisible is true and the chart exists.
				// With no curve, mChartVisible alone decides.
				CurveContainer.Panel1Collapsed = !chartVisible;

				#endregion // Chart

				#region DataGridView

				// The grid branch follows the chart branch. Here the panel's collapse depends only
				// on mDataGridViewVisible; the curve has no say.
				if (mDataGridViewVisible)
				{
					if (mDataGridViewCurve == null)
					{
						// DataGridView anlegen
						mDataGridViewCurve = new DataGridView();
						ForwardDragEvents(mDataGridViewCurve);
						StartSelectOnClick(mDataGridViewCurve);
						mDataGridViewCurve.Designer = Designer;

						mDataGridViewCurve.BorderStyle = BorderStyle.None;
						mDataGridViewCurve.TitleVisible = false;

						// A new grid copies the view's stored color spectrum, operation point and
						// change display settings once, at creation.
						mDataGridViewCurve.ColorSpectrum = mColorSpectrum;
						mDataGridViewCurve.ShowColorSpectrum = mDataGridViewShowColorSpectrum;
						mDataGridViewCurve.AutoScrollToOperationPoint = mDataGridViewAutoScrollToOperationPoint;
						mDataGridViewCurve.OperationPointStyle = mDataGridViewOperationPointStyle;
						mDataGridViewCurve.OperationPointHopping = mDataGridViewOperationPointHopping;
						mDataGridViewCurve.OperationPointColor = mDataGridViewOperationPointColor;
						mDataGridViewCurve.OperationPointFixedColor = mDataGridViewOperationPointFixedColor;
						mDataGridViewCurve.OperationPointThickness = mDataGridViewOperationPointThickness;
						mDataGridViewCurve.OperationPointRadius = mDataGridViewOperationPointRadius;

						mDataGridViewCurve.ShowChanges = mDataGridViewShowChanges;
						mDataGridViewCurve.AllowResetToReference = mDataGridViewAllowResetToReference;

						if (curve != null)
						{
							// The grid is filled from the curve, as the chart is above.
							curve.InputDataDataGridView();
						}
						CurveContainer.Panel2.Controls.Add(mDataGridViewCurve);
					}
				}
				else
				{
					if (mDataGridViewCurve != null)
					{
						// DataGridView ausschalten
						BlockDragEvents(mDataGridViewCurve);
						// Unhooked and disposed in the same order as the chart. The null field
						// lets the grid be built again later.
						StopSelectOnClick(mDataGridViewCurve);
						mDataGridViewCurve.Dispose();
						mDataGridViewCurve = null;
					}
				}

				// Both panels may be collapsed at once. Container visibility below handles that
				// case when a curve is selected.
				CurveContainer.Panel2Collapsed = !mDataGridViewVisible;

				#endregion // DataGridView

				// Container visibility changes only when a Curve is selected. With both parts
				// hidden it is hidden entirely. With no curve it keeps its last Visible value.
				if (curve != null)
				{
					CurveContainer.Visible = chartVisible || mDataGridViewVisible;
				}
				// Resizing last lets the children take the panel sizes left after the collapse
				// changes.
				CurveContainerResize();
			}
		}

		private void Chart_InnerChartMouseDown(object sender, MouseEventArgs e)
		{
			// Mouse downs from the container, the curve chart and the map charts are all handled
			// the same way here.
			ElementHostMouseDown(sender, e);
		}

		private void Chart_InnerChartMouseUp(object sender, MouseEventArgs e)
		{
			// The mouse up counterpart, shared by the same sources.
			ElementHostMouseUp(sender, e);
		}

		private void Chart_InnerChartFocusChanged(object sender, EventArgs e)
		{
			// The sender is unboxed as the focus flag, not taken as the control that raised the
			// event. A sender that is not a boxed bool throws InvalidCastException.
			bool focussed = (bool)sender;
			// Both grids get the flag, whichever chart raised it, so a grid knows a chart has
			// focus. A missing grid is skipped.
			if (mDataGridViewMap != null) mDataGridViewMap.InnerChartFocussed = focussed;
			if (mDataGridViewCurve != null) mDataGridViewCurve.InnerChartFocussed = focussed;
		}

		#endregion // Methods for CurveContainer

		#region Methods for MapContainer

		/// <summary>
		/// Adds the Eventhandler for CharacteristicView - Map.
		/// </summary>
		private void AddMapEventHandler()
		{
			// Works like AddCurveEventHandler for the map part. The grid, map chart and
			// characteristics chart each send modification point changes to the other two when
			// they exist. The four axis point controls get only focus and reset increment
			// handlers.
			if (MapContainer != null)
			{
				// Wrapping in a new EventHandler subscribes the same method as the method group
				// form used on the other lines.
				MapContainer.Resize += new System.EventHandler(MapContainer_Resize);
				MapContainer.SplitterMoving += MapContainer_SplitterMoving;
				MapContainer.SplitterMoved += MapContainer_SplitterMoved;
				// The map container raises its own DoubleSplit mouse events, which feed the same
				// mouse handlers as the charts.
				MapContainer.DoubleSplitMouseDown += Chart_InnerChartMouseDown;
				MapContainer.DoubleSplitMouseUp += Chart_InnerChartMouseUp;
			}
			// Casting to object compares the reference to null directly, bypassing any == operator
			// the type may define.
			if ((object)mDataGridViewMap != null)
			{
				mDataGridViewMap.AlarmCallingX += OnAlarmCallingX;
				// The map grid also raises Y axis alarm and hard limit events; the curve grid has
				// none.
				mDataGridViewMap.AlarmCallingY += OnAlarmCallingY;
				mDataGridViewMap.AlarmCalling += OnAlarmCalling;
				mDataGridViewMap.HardLimitViolationX += OnHardLimitViolationX;
				mDataGridViewMap.ConstrainLimitViolation += OnConstrainLimitViolation;
				mDataGridViewMap.EditTextValidating += OnEditTextValidating;

				mDataGridViewMap.MessageBoxEvent += OnMessageBoxEventsRaising;
				mDataGridViewMap.HardLimitViolationY += OnHardLimitViolationY;
				mDataGridViewMap.HardLimitViolation += OnHardLimitViolation;

				mDataGridViewMap.AxisChanging += OnAxisChanging;
				mDataGridViewMap.AxisChanged += OnAxisChanged;

				mDataGridViewMap.ModifyAxisPointWithDialog += OnModifyAxisPointWithDialog;
				if (mChartMap != null)
				{
					mDataGridViewMap.ModificationPointChanged += mChartMap.ModificationPointChangedReceive;
					mDataGridViewMap.ModificationPointColorChanged += mChartMap.ModificationPointColorChangedReceive;
				}
				// The grid sends both the point and its color to each chart that exists.
				if (mChartCharacteristics != null)
				{
					mDataGridViewMap.ModificationPointChanged += mChartCharacteristics.ModificationPointChangedReceive;
					mDataGridViewMap.ModificationPointColorChanged += mChartCharacteristics.ModificationPointColorChangedReceive;
				}
				mDataGridViewMap.ModificationPointChanged += OnModificationPointChanged;

				mDataGridViewMap.MapChanging += OnMapChanging;
				mDataGridViewMap.MapChanged += OnMapChanged;

				mDataGridViewMap.ResetValue += OnResetValue;

				mDataGridViewMap.GotFocus += OnCharacteristicInfoGotFocus;
				mDataGridViewMap.LostFocus += OnCharacteristicInfoLostFocus;
				mDataGridViewMap.FocusChanged += OnCharacteristicInfoFocusChanged;
				mDataGridViewMap.ResetIncrement += OnResetIncrement;
			}
			if ((object)mChartMap != null)
			{
				// The map chart sends only point changes to the grid and the characteristics
				// chart, not colors.
				if ((object)mDataGridViewMap != null)
				{
					mChartMap.ModificationPointChanged += mDataGridViewMap.ModificationPointChangedReceive;
				}
				if ((object)mChartCharacteristics != null)
				{
					mChartMap.ModificationPointChanged += mChartCharacteristics.ModificationPointChangedReceive;
				}
				mChartMap.ModificationPointChanging += OnModificationPointChanging;
				mChartMap.ModificationPointChanged += OnModificationPointChanged;

				// Map edits made in the chart reach the same MapChanging/MapChanged handlers as
				// grid edits.
				mChartMap.MapChanging += OnMapChanging;
				mChartMap.MapChanged += OnMapChanged;

				mChartMap.ConstrainLimitViolation += OnConstrainLimitViolation;

				mChartMap.ResetValue += OnResetValue;

				mChartMap.GotFocus += OnCharacteristicInfoGotFocus;
				mChartMap.LostFocus += OnCharacteristicInfoLostFocus;
				mChartMap.FocusChanged += OnCharacteristicInfoFocusChanged;
				mChartMap.ResetIncrement += OnResetIncrement;

				mChartMap.InnerChartFocusChanged += Chart_InnerChartFocusChanged;
				mChartMap.InnerChartMouseDown += this.Chart_InnerChartMouseDown;
				mChartMap.InnerChartMouseUp += this.Chart_InnerChartMouseUp;

				// The map chart also forwards axis point dialog requests. The characteristics
				// chart does the same below.
				mChartMap.ModifyAxisPointWithDialog += OnModifyAxisPointWithDialog;
			}
			// The characteristics chart completes the triangle by sending point changes to the
			// grid and the map chart.
			if ((object)mChartCharacteristics != null)
			{
				if ((object)mDataGridViewMap != null)
				{
					mChartCharacteristics.ModificationPointChanged += mDataGridViewMap.ModificationPointChangedReceive;
				}
				if ((object)mChartMap != null)
				{
					mChartCharacteristics.ModificationPointChanged += mChartMap.ModificationPointChangedReceive;
				}
				mChartCharacteristics.ModificationPointChanging += OnModificationPointChanging;
				mChartCharacteristics.ModificationPointChanged += OnModificationPointChanged;

				mChartCharacteristics.ModifyAxisPointWithDialog += OnModifyAxisPointWithDialog;

				mChartCharacteristics.MapChanging += OnMapChanging;
				mChartCharacteristics.MapChanged += OnMapChanged;

				mChartCharacteristics.ConstrainLimitViolation += OnConstrainLimitViolation;

				mChartCharacteristics.ResetValue += OnResetValue;

				mChartCharacteristics.GotFocus += OnCharacteristicInfoGotFocus;
				mChartCharacteristics.LostFocus += OnCharacteristicInfoLostFocus;
				mChartCharacteristics.FocusChanged += OnCharacteristicInfoFocusChanged;
				mChartCharacteristics.ResetIncrement += OnResetIncrement;

				// Its inner focus and mouse events go to the same shared handlers as the other
				// charts.
				mChartCharacteristics.InnerChartFocusChanged += Chart_InnerChartFocusChanged;
				mChartCharacteristics.InnerChartMouseDown += this.Chart_InnerChartMouseDown;
				mChartCharacteristics.InnerChartMouseUp += this.Chart_InnerChartMouseUp;
			}
			// The operation point and modification point axis controls only report focus and reset
			// increment requests; no value events are wired.
			if (mChartXAxisOperationPoint != null)
			{
				mChartXAxisOperationPoint.GotFocus += OnCharacteristicInfoGotFocus;
				mChartXAxisOperationPoint.LostFocus += OnCharacteristicInfoLostFocus;
				mChartXAxisOperationPoint.FocusChanged += OnCharacteristicInfoFocusChanged;
				mChartXAxisOperationPoint.ResetIncrement += OnResetIncrement;
			}
			if (mChartYAxisOperationPoint != null)
			{
				mChartYAxisOperationPoint.GotFocus += OnCharacteristicInfoGotFocus;
				mChartYAxisOperationPoint.LostFocus += OnCharacteristicInfoLostFocus;
				mChartYAxisOperationPoint.FocusChanged += OnCharacteristicInfoFocusChanged;
				mChartYAxisOperationPoint.ResetIncrement += OnResetIncrement;
			}
			if (mChartXAxisModificationPoint != null)
			{
				mChartXAxisModificationPoint.GotFocus += OnCharacteristicInfoGotFocus;
				mChartXAxisModificationPoint.LostFocus += OnCharacteristicInfoLostFocus;
				mChartXAxisModificationPoint.FocusChanged += OnCharacteristicInfoFocusChanged;
				mChartXAxisModificationPoint.ResetIncrement += OnResetIncrement;
			}
			if (mChartYAxisModificationPoint != null)
			{
				mChartYAxisModificationPoint.GotFocus += OnCharacteristicInfoGotFocus;
				mChartYAxisModificationPoint.LostFocus += OnCharacteristicInfoLostFocus;
				mChartYAxisModificationPoint.FocusChanged += OnCharacteristicInfoFocusChanged;
				mChartYAxisModificationPoint.ResetIncrement += OnResetIncrement;
			}
		}

		#endregion // Methods for MapContainer
	}
}
