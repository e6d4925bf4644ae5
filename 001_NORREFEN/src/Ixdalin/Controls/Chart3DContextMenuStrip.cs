/*
 * Builds the right-click settings menu for a 3D chart and, when the chart sits in a
 * CharacteristicView, renames each write to a view-level key. The menu holds format, increment,
 * operating-point, Z-axis scale, axis and legend entries. Several entries are tied to predicates
 * that read the chart's current AutoScale, FlipAxis, Wireframe and LegendVisible flags. Reads are
 * not overridden, so only writes are redirected.
 */
namespace NORREFEN.Ixdalin.Controls
{
    using System;

    public sealed class Chart3DContextMenuStrip : CharacteristicViewHelperContextMenuStrip
    {
        /// <summary>
        /// The constructor gives the same instance to the base; this copy keeps the Chart3D type
        /// for reading flags and Z limits.
        /// </summary>
        private Chart3D TypedControl;

        public Chart3DContextMenuStrip(Chart3D control)
            : base(control)
            => this.TypedControl = control;

        /// <summary>
        /// Unlike the 2D menu, base entries are added before the designer read-only check, so a
        /// standalone chart keeps whatever the base adds even in a read-only designer. With
        /// settings hidden, nothing is added at all.
        /// </summary>
        protected override void BuildSortedActionList()
        {
            if (!this.TypedControl.SettingsVisible)
                return;
            if (this.CharacteristicView == null)
                base.BuildSortedActionList();
            if (this.IsDesignerReadOnly)
                return;
            this.AddGroup("Format");
            this.AddProperty("Font", "Font", "Format");
            this.AddProperty("PanelBackColor", "Background Color", "Format");
            this.AddProperty("XAxisDecimalPlaces", "Decimal Places X", "Format", (Func<double, double>)this.DecimalPlacesValidation);
            this.AddProperty("YAxisDecimalPlaces", "Decimal Places Y", "Format", (Func<double, double>)this.DecimalPlacesValidation);
            this.AddProperty("DecimalPlaces", "Decimal Places Z", "Format", (Func<double, double>)this.DecimalPlacesValidation);
            // Increment entries exist only for an editable chart. Inside a view, X, Y and Z each
            // get their own entry. A standalone chart gets a single Increment.
            if (!this.TypedControl.IsReadOnly)
            {
                if (this.CharacteristicView != null)
                {
                    this.AddProperty("XAxisIncrement", "Increment X", "Format", (Func<double, double>)this.IncrementValidation);
                    this.AddProperty("YAxisIncrement", "Increment Y", "Format", (Func<double, double>)this.IncrementValidation);
                    this.AddProperty("Increment", "Increment Z", "Format", (Func<double, double>)this.IncrementValidation);
                }
                else
                    this.AddProperty("Increment", "Increment", "Format", (Func<double, double>)this.IncrementValidation);
                this.AddMethod("OnResetIncrement", "Reset Increment", "Format");
            }
            if (this.TypedControl.OperationPointContextMenuVisible)
            {
                this.AddGroup("Operating Point");
                this.AddProperty("OperationPointColor", "Color", "Operating Point");
            }
            this.AddGroup("Scale");
            this.AddProperty("AutoScale", "Auto Scale", "Scale");
            // The scale entries act on the Z axis and depend on AutoScale being off. Their
            // validators bound each new value by the chart's current Z limits.
            this.AddProperty("ZAxisScaleMin", "Minimum", "Scale", this.AutoScaleInverted, (Func<double, double>)this.MinimumValidation);
            this.AddProperty("ZAxisScaleMax", "Maximum", "Scale", this.AutoScaleInverted, (Func<double, double>)this.MaximumValidation);
            this.AddProperty("ZAxisScaleInterval", "Interval", "Scale", this.AutoScaleInverted, (Func<double, double>)this.IntervalValidation);
            this.AddProperty("XAxisColor", "Color X", "Scale");
            this.AddProperty("YAxisColor", "Color Y", "Scale");
            this.AddProperty("ZAxisColor", "Color Z", "Scale");
            this.AddGroup("Axis");
            this.AddProperty("SwapAxis", "Swap Axis", "Axis");
            this.AddProperty("XAxisOrder", "X Axis Order", "Axis");
            this.AddProperty("YAxisOrder", "Y Axis Order", "Axis");
            this.AddSeparator("Axis");
            this.AddProperty("FlipAxis", "Flip Axis", "Axis");
            // Depends on FlipAxis being on. WireframeThickness and LegendAlignment below follow
            // the same pattern with Wireframe and LegendVisible.
            this.AddProperty("FlipAxisAnimations", "Flip Axis Animations", "Axis", this.FlipAxis);
            this.AddProperty("ShowSurfaceBrushAtAxis", "Show Color Spectrum At Axis", "Axis");
            this.AddProperty("Wireframe", "Wireframe", "Axis");
            this.AddProperty("WireframeThickness", "Wireframe Thickness", "Axis", this.Wireframe);
            this.AddGroup("Legend");
            this.AddProperty("LegendVisible", "Visible", "Legend");
            this.AddProperty("LegendAlignment", "Alignment", "Legend", this.LegendVisible);
        }

        protected override void SetPropertyValue(string name, object value)
        {
            // A flat one-to-one renaming with no slot test. Chart-specific names get a ChartMap
            // prefix, while scale limits, interval, axis order and swap go to shared view keys.
            // Any name not listed reaches the base unchanged.
            if (this.CharacteristicView != null)
            {
                if (name == "ZAxisScaleMin")
                    name = "ScaleMinimum";
                else if (name == "ZAxisScaleMax")
                    name = "ScaleMaximum";
                else if (name == "ZAxisScaleInterval")
                    name = "Interval";
                else if (name == "XAxisColor")
                    name = "ChartMapXAxisColor";
                else if (name == "YAxisColor")
                    name = "ChartMapYAxisColor";
                else if (name == "ZAxisColor")
                    name = "ChartMapZAxisColor";
                else if (name == "XAxisOrder")
                    name = "ChartXAxisOrder";
                else if (name == "YAxisOrder")
                    name = "ChartYAxisOrder";
                else if (name == "SwapAxis")
                    name = "ChartSwapAxis";
                else if (name == "FlipAxis")
                    name = "ChartMapFlipAxis";
                else if (name == "FlipAxisAnimations")
                    name = "ChartMapFlipAxisAnimations";
                else if (name == "ShowSurfaceBrushAtAxis")
                    name = "ChartMapShowSurfaceBrushAtAxis";
                else if (name == "Wireframe")
                    name = "ChartMapWireframe";
                else if (name == "WireframeThickness")
                    name = "ChartMapWireframeThickness";
                else if (name == "LegendVisible")
                    name = "ChartMapLegendVisible";
                else if (name == "LegendAlignment")
                    name = "ChartMapLegendAlignment";
                else if (name == "OperationPointColor")
                    name = "DataGridViewOperationPointColor";
            }

            base.SetPropertyValue(name, value);
        }

        /// <summary>
        /// Predicate for the manual Z scale entries: true only while AutoScale is off.
        /// </summary>
        private bool AutoScaleInverted()
            => !this.TypedControl.AutoScale;

        /// <summary>
        /// Reads the chart's current flag each time, so the dependent entry follows later toggles.
        /// </summary>
        private bool FlipAxis()
            => this.TypedControl.FlipAxis;

        private bool LegendVisible()
            => this.TypedControl.LegendVisible;

        private bool Wireframe()
            => this.TypedControl.Wireframe;


        /// <summary>
        /// Bounds a new Z minimum by the chart's current Z maximum.
        /// </summary>
        private double MinimumValidation(double value)
            => this.MinimumValidation(this.TypedControl.ZAxisScaleMax, value);

        private double MaximumValidation(double value)
            => this.MaximumValidation(this.TypedControl.ZAxisScaleMin, value);

        /// <summary>
        /// Checks a new Z interval against both current Z limits.
        /// </summary>
        private double IntervalValidation(double value)
            => this.IntervalValidation(this.TypedControl.ZAxisScaleMin, this.TypedControl.ZAxisScaleMax, value);
    }
}
