/*
 * Builds the settings menu for a described numeric up-down. The base adds Description, then a
 * Format group follows with decimals clamped to 0..10. Increment and Reset Increment appear only
 * while the control is editable, and Format appears only when FormatVisible is set. Font and
 * alignment entries are dropped inside a measurement list.
 */
namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using NORREFEN.Controls;

    internal class DescribedNumericUpDownContextMenuStrip : DescribedEditableBaseContextMenuStrip
    {
        private DescribedNumericUpDown TypedControl;

        public DescribedNumericUpDownContextMenuStrip(DescribedNumericUpDown control)
            : base(control)
            => this.TypedControl = control;

        protected override void BuildSortedActionList()
        {
            if (!this.TypedControl.SettingsVisible)
                return;
            base.BuildSortedActionList();
            if (this.IsDesignerReadOnly)
                return;
            this.AddGroup("Format");
            if (!this.InMeasurementList)
            {
                this.AddProperty("FontAutoSize", "Font Auto Size", "Format");
                this.AddProperty("Font", "Font", "Format");
                this.AddProperty("DescriptionTextAlignment", "Description Alignment", "Format");
                this.AddProperty("UnitTextAlignment", "Unit Alignment", "Format");
                this.AddProperty("TextAlignment", "Value Alignment", "Format");
            }
            this.AddProperty("BackColor", "Background Color", "Format");
            this.AddProperty("DecimalPlaces", "Decimal Places", "Format", (Func<double, double>)this.DecimalPlacesValidation);
            if (!this.TypedControl.ReadOnly)
            {
                // The increment is passed through the base validator, which rounds it to at most
                // 15 decimal places.
                this.AddProperty("Increment", "Increment", "Format", (Func<double, double>)this.IncrementValidation);
                this.AddMethod("OnResetIncrement", "Reset Increment", "Format");
            }
            if (this.TypedControl.FormatVisible)
                this.AddProperty("Format", "Format", "Format");
        }
    }
}
