/*
 * Builds the context menu for a Gauge. It adds nothing when settings are hidden and the base
 * entries otherwise. Outside a read-only designer it also adds format, scale and alarm entries and
 * a wizard command. The scale checks read the control's current ScaleMin and ScaleMax each time,
 * which keeps the minimum below the maximum.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace NORREFEN.Ixdalin.Controls
{
    public sealed class GaugeContextMenuStrip : NORREFEN.Controls.ActionListContextMenuStrip
    {
        private Gauge TypedControl;

        public GaugeContextMenuStrip(Gauge control)
            : base(control)
        {
            TypedControl = control;
        }

        protected override void BuildSortedActionList()
        {
            // Menu-Pfad: Unbenutzt verbergen
            if (!TypedControl.SettingsVisible)
                return;

            base.BuildSortedActionList();

            // Ab hier nur noch im Designer
            if (IsDesignerReadOnly)
                return;

            AddGroup("Format");
            AddProperty("ScaleDescriptionFont", "Font", "Format");
            AddProperty("BackColor", "Background Color", "Format");
            // Decimal places are clamped to the range 0 to 10, so an entry of 12 becomes 10.
            AddProperty("ScaleDecimalPlaces", "Decimal Places", "Format", value => (value < 0) ? 0 : (value > 10) ? 10 : value);

            AddGroup("Scale");
            AddProperty("AutoScale", "Auto Scale", "Scale");
            // The minimum and maximum each stay one unit clear of the other. With ScaleMax at 100,
            // an entered minimum of 120 becomes 99; with ScaleMin at 0, a maximum of -5 becomes 1.
            AddProperty("ScaleMin", "Minimum", "Scale", value => (value >= TypedControl.ScaleMax) ? (TypedControl.ScaleMax - 1) : value);
            AddProperty("ScaleMax", "Maximum", "Scale", value => (value <= TypedControl.ScaleMin) ? (TypedControl.ScaleMin + 1) : value);
            // The interval is tied to AutoScaleInverted, so it depends on AutoScale being off. A
            // zero or negative entry becomes a tenth of the range, for example 5 for a scale from
            // 0 to 50.
            AddProperty("ScaleInterval", "Interval", "Scale", AutoScaleInverted, value => (value <= 0) ? ((TypedControl.ScaleMax - TypedControl.ScaleMin) / 10) : value);
            AddProperty("ScaleIntervalColor", "Color", "Scale");

            AddGroup("Alarm");
            AddProperty("AlarmBlinking", "Alarm Blinking", "Alarm");
            AddProperty("AlarmLowEnabled", "Low Enabled", "Alarm");
            AddProperty("AlarmLow", "Low", "Alarm", AlarmLowEnabled);
            AddProperty("AlarmLowColor", "Low Color", "Alarm", AlarmLowEnabled);
            AddProperty("AlarmHighEnabled", "High Enabled", "Alarm");
            AddProperty("AlarmHigh", "High", "Alarm", AlarmHighEnabled);
            AddProperty("AlarmHighColor", "High Color", "Alarm", AlarmHighEnabled);

            AddMethod("ShowWizard", "Wizard...", true);
        }

        private bool AutoScaleInverted()
        {
            return !TypedControl.AutoScale;
        }

        private bool AlarmLowEnabled()
        {
            return TypedControl.AlarmLowEnabled;
        }

        private bool AlarmHighEnabled()
        {
            return TypedControl.AlarmHighEnabled;
        }
    }
}
