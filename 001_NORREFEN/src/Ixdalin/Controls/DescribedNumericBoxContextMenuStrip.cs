/*
 * Builds the settings menu for a described numeric box: the base adds Description, then Format and
 * Alarm groups follow. Decimal places are clamped to 0..10 by the base validator. The low and high
 * alarm thresholds and colors are tied to predicates that read the control's current
 * AlarmLowEnabled and AlarmHighEnabled, so each pair depends on its own enable flag.
 */
namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using NORREFEN.Controls;

    internal class DescribedNumericBoxContextMenuStrip : DescribedEditableBaseContextMenuStrip
    {
        private DescribedNumericBox TypedControl;

        public DescribedNumericBoxContextMenuStrip(DescribedNumericBox control)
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
            // Inside a measurement list, only background color, decimals and format remain in the
            // Format group.
            if (!this.InMeasurementList)
            {
                this.AddProperty("FontAutoSize", "Font Auto Size", "Format");
                this.AddProperty("Font", "Font", "Format");
                this.AddProperty("DescriptionTextAlignment", "Description Alignment", "Format");
                this.AddProperty("UnitTextAlignment", "Unit Alignment", "Format");
                this.AddProperty("TextAlignment", "Value Alignment", "Format");
            }
            this.AddProperty("BackColor", "Background Color", "Format");
            // Entered decimals are clamped to 0..10, so 15 is stored as 10.
            this.AddProperty("DecimalPlaces", "Decimal Places", "Format", (Func<double, double>)this.DecimalPlacesValidation);
            if (this.TypedControl.FormatVisible)
                this.AddProperty("Format", "Format", "Format");
            this.AddGroup("Alarm");
            this.AddProperty("AlarmBlinking", "Alarm Blinking", "Alarm");
            this.AddProperty("AlarmLowEnabled", "Low Enabled", "Alarm");
            // Tied to AlarmLowEnabled. The high threshold and color below use AlarmHighEnabled the
            // same way, so the two alarms are toggled independently.
            this.AddProperty("AlarmLow", "Low", "Alarm", this.AlarmLowEnabled);
            this.AddProperty("AlarmLowColor", "Low Color", "Alarm", this.AlarmLowEnabled);
            this.AddProperty("AlarmHighEnabled", "High Enabled", "Alarm");
            this.AddProperty("AlarmHigh", "High", "Alarm", this.AlarmHighEnabled);
            this.AddProperty("AlarmHighColor", "High Color", "Alarm", this.AlarmHighEnabled);
        }

        private bool AlarmLowEnabled()
            => this.TypedControl.AlarmLowEnabled;

        private bool AlarmHighEnabled()
            => this.TypedControl.AlarmHighEnabled;
    }
}
