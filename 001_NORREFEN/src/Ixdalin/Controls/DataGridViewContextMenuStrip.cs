/*
 * Builds the right-click settings menu for a data table. Inside a CharacteristicView,
 * operating-point and color-spectrum writes are prefixed with DataGridView. When YAxisValue is
 * null, the value column is labelled Y and no Y-axis decimal or increment entry appears; otherwise
 * the value column is labelled Z. The Format and Operating Point groups are each switched by their
 * own visibility flag on the table.
 */
namespace NORREFEN.Ixdalin.Controls
{
    using System;

    public sealed class DataGridViewContextMenuStrip : CharacteristicViewHelperContextMenuStrip
    {
        /// <summary>
        /// Same instance the base receives, kept with its DataGridView type for reading flags,
        /// YAxisValue and OperationPointStyle.
        /// </summary>
        private DataGridView TypedControl;

        public DataGridViewContextMenuStrip(DataGridView control)
            : base(control)
            => this.TypedControl = control;

        /// <summary>
        /// Base entries are added before the designer read-only check, as in the 3D chart menu, and
        /// only when no CharacteristicView is present.
        /// </summary>
        protected override void BuildSortedActionList()
        {
            if (!this.TypedControl.SettingsVisible)
                return;
            if (this.CharacteristicView == null)
                base.BuildSortedActionList();
            if (this.IsDesignerReadOnly)
                return;
            if (this.TypedControl.FormatContextMenuVisible)
            {
                this.AddGroup("Format");
                this.AddProperty("Font", "Font", "Format");
                this.AddProperty("PanelBackColor", "Background Color", "Format");
                this.AddProperty("XAxisDecimalPlaces", "Decimal Places X", "Format", (Func<double, double>)this.DecimalPlacesValidation);
                // With no YAxisValue, the table has an X axis and a value, so DecimalPlaces is the
                // Y entry. With a YAxisValue, YAxisDecimalPlaces becomes Y and DecimalPlaces
                // becomes Z. The increment entries below follow the same split.
                if (this.TypedControl.YAxisValue == null)
                    this.AddProperty("DecimalPlaces", "Decimal Places Y", "Format", (Func<double, double>)this.DecimalPlacesValidation);
                else
                {
                    this.AddProperty("YAxisDecimalPlaces", "Decimal Places Y", "Format", (Func<double, double>)this.DecimalPlacesValidation);
                    this.AddProperty("DecimalPlaces", "Decimal Places Z", "Format", (Func<double, double>)this.DecimalPlacesValidation);
                }
                // Increment entries and Reset Increment exist only for an editable table.
                if (!this.TypedControl.ReadOnly)
                {
                    this.AddProperty("XAxisIncrement", "Increment X", "Format", (Func<double, double>)this.IncrementValidation);
                    if (this.TypedControl.YAxisValue == null)
                        this.AddProperty("Increment", "Increment Y", "Format", (Func<double, double>)this.IncrementValidation);
                    else
                    {
                        this.AddProperty("YAxisIncrement", "Increment Y", "Format", (Func<double, double>)this.IncrementValidation);
                        this.AddProperty("Increment", "Increment Z", "Format", (Func<double, double>)this.IncrementValidation);
                    }
                    this.AddMethod("OnResetIncrement", "Reset Increment", "Format");
                }
                if (this.TypedControl.FormatVisible)
                    this.AddProperty("Format", "Format", "Format");
                this.AddProperty("ShowColorSpectrum", "Show Color Spectrum", "Format");
            }
            if (this.TypedControl.OperationPointContextMenuVisible)
            {
                this.AddGroup("Operating Point");
                this.AddProperty("AutoScrollToOperationPoint", "Auto Scroll in Data Table", "Operating Point");
                this.AddProperty("OperationPointStyle", "Style", "Operating Point");
                // Capture area is clamped to 0..100: 250 becomes 100 and -1 becomes 0.
                this.AddProperty("OperationPointHopping", "Capture Area", "Operating Point", (Func<double, double>)((value) => (value < 0.0) ? 0.0 : ((value > 100.0) ? 100.0 : value)));
                this.AddProperty("OperationPointColor", "Color", "Operating Point");
                this.AddProperty("OperationPointFixedColor", "Color (fixed)", "Operating Point");
                this.AddProperty("OperationPointThickness", "Thickness", "Operating Point", (Func<double, double>)((value) => (value < 0.0) ? 0.0 : value));
                // Radius depends on OperationPointStylePoint and turns negative input into 0.
                this.AddProperty("OperationPointRadius", "Radius", "Operating Point", this.OperationPointStylePoint, (value) => (value < 0.0) ? 0.0 : value);
            }
        }

        protected override void SetPropertyValue(string name, object value)
        {
            // Only the operating-point settings and ShowColorSpectrum get the DataGridView prefix.
            // Format, decimals and increments keep their names.
            if (this.CharacteristicView != null)
            {
                if (name == "AutoScrollToOperationPoint")
                    name = "DataGridViewAutoScrollToOperationPoint";
                else if (name == "OperationPointStyle")
                    name = "DataGridViewOperationPointStyle";
                else if (name == "OperationPointHopping")
                    name = "DataGridViewOperationPointHopping";
                else if (name == "OperationPointColor")
                    name = "DataGridViewOperationPointColor";
                else if (name == "OperationPointFixedColor")
                    name = "DataGridViewOperationPointFixedColor";
                else if (name == "OperationPointThickness")
                    name = "DataGridViewOperationPointThickness";
                else if (name == "OperationPointRadius")
                    name = "DataGridViewOperationPointRadius";
                else if (name == "ShowColorSpectrum")
                    name = "DataGridViewShowColorSpectrum";
            }

            base.SetPropertyValue(name, value);
        }

        /// <summary>
        /// True for Point and PointAndReticle, the two styles that draw a point, so Radius is tied
        /// to those styles only.
        /// </summary>
        private bool OperationPointStylePoint()
            => this.TypedControl.OperationPointStyle == OperationPointStyles.Point || this.TypedControl.OperationPointStyle == OperationPointStyles.PointAndReticle;
    }
}
