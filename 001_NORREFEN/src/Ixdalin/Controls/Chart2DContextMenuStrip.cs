/*
 * Builds the right-click settings menu for a 2D chart and routes the edits made through it.
 * BuildSortedActionList registers entries in named groups. Some entries carry an enable predicate
 * or a value clamp, and axis labels change with the CharacteristicView chart slot this control
 * fills. GetPropertyValue shows grid opacity as a transparency figure and SetPropertyValue
 * converts it back. When a CharacteristicView is present, SetPropertyValue also renames each write
 * to a view-level key that names the slot. The scale validators read the chart's current limits at
 * the moment a value is checked.
 */
namespace NORREFEN.Ixdalin.Controls
{
    using System;

    public sealed class Chart2DContextMenuStrip : CharacteristicViewHelperContextMenuStrip
    {
        /// <summary>
        /// The constructor passes the same instance to the base and keeps it here with its Chart2D
        /// type, so Zoom, AutoScale, the scale limits and the visibility flags can be read without
        /// casts.
        /// </summary>
        private Chart2D TypedControl;

        public Chart2DContextMenuStrip(Chart2D control)
            : base(control)
            => this.TypedControl = control;

        /// <summary>
        /// Reticle and Reset Zoom are registered before any guard, so they appear even when
        /// SettingsVisible is false or the designer is read-only. Every later entry needs settings
        /// visible and an editable designer.
        /// </summary>
        protected override void BuildSortedActionList()
        {
            this.AddProperty("Reticle", "Reticle");
            // The predicate is true only while Zoom differs from 1.0. For example, it is false at
            // exactly 1.0 and true at 1.5.
            this.AddMethod("ResetZoom", "Reset Zoom", true, () => this.TypedControl.Zoom != 1.0);
            if (!this.TypedControl.SettingsVisible)
                return;
            if (this.IsDesignerReadOnly)
                return;
            this.AddSeparator();
            // Base entries are added only for a standalone chart. Inside a CharacteristicView they
            // are skipped and the view-specific entries below take over.
            if (this.CharacteristicView == null)
                base.BuildSortedActionList();
            this.AddGroup("Format");
            this.AddProperty("Font", "Font", "Format");
            this.AddProperty("PanelBackColor", "Background Color", "Format");
            // When this control is the view's Y-axis operation-point or modification-point chart,
            // the decimal entry is YAxisDecimalPlaces labelled Y. In every other case, including
            // no view at all, it is XAxisDecimalPlaces labelled X. The same test picks the
            // XAxisBrush and XAxisOrder labels further down.
            if ((this.CharacteristicView != null) && ((this.CharacteristicView.ChartYAxisOperationPoint == this.Control) || (this.CharacteristicView.ChartYAxisModificationPoint == this.Control)))
                this.AddProperty("YAxisDecimalPlaces", "Decimal Places Y", "Format", (Func<double, double>)this.DecimalPlacesValidation);
            else
                this.AddProperty("XAxisDecimalPlaces", "Decimal Places X", "Format", (Func<double, double>)this.DecimalPlacesValidation);
            // Any chart in a view other than ChartCurve labels DecimalPlaces as Z. ChartCurve and
            // a standalone chart label it Y. The YAxisBrush label below follows the same rule.
            if ((this.CharacteristicView != null) && (this.CharacteristicView.ChartCurve != this.Control))
                this.AddProperty("DecimalPlaces", "Decimal Places Z", "Format", (Func<double, double>)this.DecimalPlacesValidation);
            else
                this.AddProperty("DecimalPlaces", "Decimal Places Y", "Format", (Func<double, double>)this.DecimalPlacesValidation);
            // Increment entries and Reset Increment exist only for an editable chart. Inside a
            // view, X and value increments are separate entries. A standalone chart gets a single
            // Increment.
            if (!this.TypedControl.IsReadOnly)
            {
                if (this.CharacteristicView != null)
                {
                    this.AddProperty("XAxisIncrement", "Increment X", "Format", (Func<double, double>)this.IncrementValidation);
                    this.AddProperty("Increment", "Increment Y", "Format", (Func<double, double>)this.IncrementValidation);
                }
                else
                    this.AddProperty("Increment", "Increment", "Format", (Func<double, double>)this.IncrementValidation);
                this.AddMethod("OnResetIncrement", "Reset Increment", "Format");
            }
            // The operating-point color is offered only when the chart's own flag allows it.
            // Inside a view, the write is redirected to DataGridViewOperationPointColor by
            // SetPropertyValue.
            if (this.TypedControl.OperationPointContextMenuVisible)
            {
                this.AddGroup("Operating Point");
                this.AddProperty("OperationPointColor", "Color", "Operating Point");
            }
            this.AddGroup("Scale");
            this.AddProperty("AutoScale", "Auto Scale", "Scale");
            // Minimum, maximum and interval take AutoScaleInverted as their predicate, so they
            // depend on AutoScale being off. Each validator checks the new value against the other
            // current Y-axis limits.
            this.AddProperty("YAxisScaleMin", "Minimum", "Scale", this.AutoScaleInverted, (Func<double, double>)this.MinimumValidation);
            this.AddProperty("YAxisScaleMax", "Maximum", "Scale", this.AutoScaleInverted, (Func<double, double>)this.MaximumValidation);
            this.AddProperty("YAxisScaleInterval", "Interval", "Scale", this.AutoScaleInverted, (Func<double, double>)this.IntervalValidation);
            if ((this.CharacteristicView != null) && ((this.CharacteristicView.ChartYAxisOperationPoint == this.Control) || (this.CharacteristicView.ChartYAxisModificationPoint == this.Control)))
                this.AddProperty("XAxisBrush", "Color Y", "Scale");
            else
                this.AddProperty("XAxisBrush", "Color X", "Scale");
            if ((this.CharacteristicView != null) && (this.CharacteristicView.ChartCurve != this.Control))
                this.AddProperty("YAxisBrush", "Color Z", "Scale");
            else
                this.AddProperty("YAxisBrush", "Color Y", "Scale");
            this.AddGroup("Axis");
            if ((this.CharacteristicView != null) && ((this.CharacteristicView.ChartYAxisOperationPoint == this.Control) || (this.CharacteristicView.ChartYAxisModificationPoint == this.Control)))
                this.AddProperty("XAxisOrder", "Y Axis Order", "Axis");
            else
                this.AddProperty("XAxisOrder", "X Axis Order", "Axis");
            this.AddGroup("Scope");
            this.AddProperty("ScopeBackground", "Background", "Scope");
            this.AddProperty("ScopeGridBrush", "Grid Brush", "Scope");
            // Clamps the entered value to 0..100: 130 becomes 100, -5 becomes 0 and 40 stays 40.
            // The figure is the transparency that GetPropertyValue displays, not the stored
            // opacity.
            this.AddProperty("ScopeGridOpacity", "Grid Transparency", "Scope", (Func<double, double>)((value) => (value < 0.0) ? 0.0 : ((value > 100.0) ? 100.0 : value)));
            // Only negatives are corrected: -2 becomes 0, and any positive thickness passes
            // unchanged.
            this.AddProperty("ScopeGridThickness", "Grid Thickness", "Scope", (Func<double, double>)((value) => (value < 0.0) ? 0.0 : value));
        }

        /// <summary>
        /// Only ScopeGridOpacity is altered on read: a double from the base is shown through
        /// OpacityToTransparency, which pairs with TransparencyToOpacity in SetPropertyValue. Names
        /// are not remapped here, so reads use the chart's own property names even inside a view.
        /// </summary>
        protected override object GetPropertyValue(string name)
        {
            var result = base.GetPropertyValue(name);
            if (name == "ScopeGridOpacity" && result is double)
                return NORREFEN.Convert.OpacityToTransparency((double)result);
            return result;
        }

        protected override void SetPropertyValue(string name, object value)
        {
            // Converted before the renaming below, so base.SetPropertyValue receives opacity under
            // either the plain or the slot-specific key. Non-double values pass through
            // unconverted.
            if (name == "ScopeGridOpacity" && value is double)
                value = NORREFEN.Convert.TransparencyToOpacity((double)value);

            // Inside a CharacteristicView each setting is written under a view-level key. Scale
            // limits and interval map to shared names, while brushes, scope settings and axis
            // order get names that embed the chart's slot. Names not listed stay as they are. A
            // slot-specific name also stays unchanged when this control matches none of the six
            // slots.
            if (this.CharacteristicView != null)
            {
                if (name == "YAxisScaleMin")
                    name = "ScaleMinimum";
                else if (name == "YAxisScaleMax")
                    name = "ScaleMaximum";
                else if (name == "YAxisScaleInterval")
                    name = "Interval";
                else if (name == "XAxisBrush")
                {
                    // Slots are tested in a fixed order and the first match wins. For example, a
                    // control that is the view's ChartCharacteristics turns XAxisBrush into
                    // ChartCharacteristicsXAxisBrush.
                    if (this.CharacteristicView.ChartCurve == this.Control)
                        name = "ChartCurveXAxisBrush";
                    else if (this.CharacteristicView.ChartCharacteristics == this.Control)
                        name = "ChartCharacteristicsXAxisBrush";
                    else if (this.CharacteristicView.ChartXAxisOperationPoint == this.Control)
                        name = "ChartXAxisOperationPointXAxisBrush";
                    else if (this.CharacteristicView.ChartYAxisOperationPoint == this.Control)
                        name = "ChartYAxisOperationPointXAxisBrush";
                    else if (this.CharacteristicView.ChartXAxisModificationPoint == this.Control)
                        name = "ChartXAxisModificationPointXAxisBrush";
                    else if (this.CharacteristicView.ChartYAxisModificationPoint == this.Control)
                        name = "ChartYAxisModificationPointXAxisBrush";
                }
                else if (name == "YAxisBrush")
                {
                    if (this.CharacteristicView.ChartCurve == this.Control)
                        name = "ChartCurveYAxisBrush";
                    else if (this.CharacteristicView.ChartCharacteristics == this.Control)
                        name = "ChartCharacteristicsYAxisBrush";
                    else if (this.CharacteristicView.ChartXAxisOperationPoint == this.Control)
                        name = "ChartXAxisOperationPointYAxisBrush";
                    else if (this.CharacteristicView.ChartYAxisOperationPoint == this.Control)
                        name = "ChartYAxisOperationPointYAxisBrush";
                    else if (this.CharacteristicView.ChartXAxisModificationPoint == this.Control)
                        name = "ChartXAxisModificationPointYAxisBrush";
                    else if (this.CharacteristicView.ChartYAxisModificationPoint == this.Control)
                        name = "ChartYAxisModificationPointYAxisBrush";
                }
                else if (name == "XAxisOrder")
                {
                    // There are only two order keys. The Y-axis operation-point and
                    // modification-point charts write ChartYAxisOrder, and every other chart in
                    // the view, even one in no slot, writes ChartXAxisOrder.
                    if ((this.CharacteristicView.ChartYAxisOperationPoint == this.Control) || (this.CharacteristicView.ChartYAxisModificationPoint == this.Control))
                        name = "ChartYAxisOrder";
                    else
                        name = "ChartXAxisOrder";
                }
                else if (name == "ScopeBackground")
                {
                    if (this.CharacteristicView.ChartCurve == this.Control)
                        name = "ChartCurveScopeBackground";
                    else if (this.CharacteristicView.ChartCharacteristics == this.Control)
                        name = "ChartCharacteristicsScopeBackground";
                    else if (this.CharacteristicView.ChartXAxisOperationPoint == this.Control)
                        name = "ChartXAxisOperationPointScopeBackground";
                    else if (this.CharacteristicView.ChartYAxisOperationPoint == this.Control)
                        name = "ChartYAxisOperationPointScopeBackground";
                    else if (this.CharacteristicView.ChartXAxisModificationPoint == this.Control)
                        name = "ChartXAxisModificationPointScopeBackground";
                    else if (this.CharacteristicView.ChartYAxisModificationPoint == this.Control)
                        name = "ChartYAxisModificationPointScopeBackground";
                }
                else if (name == "ScopeGridBrush")
                {
                    if (this.CharacteristicView.ChartCurve == this.Control)
                        name = "ChartCurveScopeGridBrush";
                    else if (this.CharacteristicView.ChartCharacteristics == this.Control)
                        name = "ChartCharacteristicsScopeGridBrush";
                    else if (this.CharacteristicView.ChartXAxisOperationPoint == this.Control)
                        name = "ChartXAxisOperationPointScopeGridBrush";
                    else if (this.CharacteristicView.ChartYAxisOperationPoint == this.Control)
                        name = "ChartYAxisOperationPointScopeGridBrush";
                    else if (this.CharacteristicView.ChartXAxisModificationPoint == this.Control)
                        name = "ChartXAxisModificationPointScopeGridBrush";
                    else if (this.CharacteristicView.ChartYAxisModificationPoint == this.Control)
                        name = "ChartYAxisModificationPointScopeGridBrush";
                }
                else if (name == "ScopeGridOpacity")
                {
                    // Both name and value change for this property, because the value was already
                    // turned into opacity at the top of the method.
                    if (this.CharacteristicView.ChartCurve == this.Control)
                        name = "ChartCurveScopeGridOpacity";
                    else if (this.CharacteristicView.ChartCharacteristics == this.Control)
                        name = "ChartCharacteristicsScopeGridOpacity";
                    else if (this.CharacteristicView.ChartXAxisOperationPoint == this.Control)
                        name = "ChartXAxisOperationPointScopeGridOpacity";
                    else if (this.CharacteristicView.ChartYAxisOperationPoint == this.Control)
                        name = "ChartYAxisOperationPointScopeGridOpacity";
                    else if (this.CharacteristicView.ChartXAxisModificationPoint == this.Control)
                        name = "ChartXAxisModificationPointScopeGridOpacity";
                    else if (this.CharacteristicView.ChartYAxisModificationPoint == this.Control)
                        name = "ChartYAxisModificationPointScopeGridOpacity";
                }
                else if (name == "ScopeGridThickness")
                {
                    if (this.CharacteristicView.ChartCurve == this.Control)
                        name = "ChartCurveScopeGridThickness";
                    else if (this.CharacteristicView.ChartCharacteristics == this.Control)
                        name = "ChartCharacteristicsScopeGridThickness";
                    else if (this.CharacteristicView.ChartXAxisOperationPoint == this.Control)
                        name = "ChartXAxisOperationPointScopeGridThickness";
                    else if (this.CharacteristicView.ChartYAxisOperationPoint == this.Control)
                        name = "ChartYAxisOperationPointScopeGridThickness";
                    else if (this.CharacteristicView.ChartXAxisModificationPoint == this.Control)
                        name = "ChartXAxisModificationPointScopeGridThickness";
                    else if (this.CharacteristicView.ChartYAxisModificationPoint == this.Control)
                        name = "ChartYAxisModificationPointScopeGridThickness";
                }
                else if (name == "OperationPointColor")
                    name = "DataGridViewOperationPointColor";
            }

            // Receives the possibly renamed key and, for grid opacity, the converted value.
            base.SetPropertyValue(name, value);
        }

        /// <summary>
        /// Predicate for the manual scale entries: true only while AutoScale is off.
        /// </summary>
        private bool AutoScaleInverted()
            => !this.TypedControl.AutoScale;

        /// <summary>
        /// Bounds a new minimum by the chart's current maximum, using the two-argument overload
        /// from the base.
        /// </summary>
        private double MinimumValidation(double value)
            => this.MinimumValidation(this.TypedControl.YAxisScaleMax, value);

        /// <summary>
        /// Bounds a new maximum by the chart's current minimum.
        /// </summary>
        private double MaximumValidation(double value)
            => this.MaximumValidation(this.TypedControl.YAxisScaleMin, value);

        /// <summary>
        /// Checks a new interval against the current minimum and maximum together, both read at the
        /// moment the value is checked.
        /// </summary>
        private double IntervalValidation(double value)
            => this.IntervalValidation(this.TypedControl.YAxisScaleMin, this.TypedControl.YAxisScaleMax, value);
    }
}
