/*
 * Builds the context menu for a GaugeLinear, using the headered base menu. Hidden settings leave
 * the menu empty, and a read-only designer stops after the base entries. Otherwise the menu adds
 * font and decimal format entries, scale and alarm groups, and a wizard command. Each scale check
 * reads the control's limits at the moment it runs.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace NORREFEN.Ixdalin.Controls
{
    public sealed class GaugeLinearContextMenuStrip : HeaderedRaceConControlContextMenuStrip
    {
        private GaugeLinear TypedControl;

        public GaugeLinearContextMenuStrip(GaugeLinear control)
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
            // The entry is limited to the range 0 to 10 decimal places.
            AddProperty("ScaleDecimalPlaces", "Decimal Places", "Format", value => (value < 0) ? 0 : (value > 10) ? 10 : value);

            AddGroup("Scale");
            AddProperty("AutoScale", "Auto Scale", "Scale");
            // The minimum is pulled to ScaleMax minus 1 when it would reach the maximum, and the
            // maximum to ScaleMin plus 1; for example, with ScaleMin at 20, a maximum of 10
            // becomes 21.
            AddProperty("ScaleMin", "Minimum", "Scale", value => (value >= TypedControl.ScaleMax) ? (TypedControl.ScaleMax - 1) : value);
            AddProperty("ScaleMax", "Maximum", "Scale", value => (value <= TypedControl.ScaleMin) ? (TypedControl.ScaleMin + 1) : value);
            // The interval is governed by AutoScale being off. When zero or negative, it falls
            // back to a tenth of the range, for example 10 for a scale from 0 to 100.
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
