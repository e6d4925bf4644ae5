/*
 * Builds the context menu for a SevenSegmentDisplay. It adds nothing when settings are hidden and
 * the base entries otherwise. When the designer is not read-only it also adds colour, drawing
 * mode, format and alarm entries. DecimalPlaces is bounded by the control's NumberOfSegments as
 * read each time the check runs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;

#nullable enable

namespace NORREFEN.Ixdalin.Controls
{
    public sealed class SevenSegmentDisplayContextMenuStrip : HeaderedRaceConControlContextMenuStrip
    {
        private SevenSegmentDisplay TypedControl;

        public SevenSegmentDisplayContextMenuStrip(SevenSegmentDisplay control)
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

            AddGroup("Color");
            AddProperty("ActiveColor", "Active Color", "Color");
            AddProperty("InactiveColor", "Inactive Color", "Color");

            AddGroup("Drawing Mode");
            AddProperty("ActiveDrawingMode", "Active Drawing Mode", "Drawing Mode");
            AddProperty("InactiveDrawingMode", "Inactive Drawing Mode", "Drawing Mode");

            AddGroup("Format");
            AddProperty("PanelBackColor", "Background Color", "Format");
            // Decimal places range from 0 to one less than the segment count; with 4 segments, an
            // entry of 5 becomes 3.
            AddProperty("DecimalPlaces", "Decimal Places", "Format", value => (value < 0) ? 0 : (value >= TypedControl.NumberOfSegments) ? (TypedControl.NumberOfSegments - 1) : value);
            // A segment count entered here is kept at 1 or more, which keeps the decimal bound
            // above at 0 or higher.
            AddProperty("NumberOfSegments", "Number of Segments", "Format", value => (value < 1) ? 1 : value);
            AddProperty("Spacing", "Digit Spacing", "Format");

            AddGroup("Alarm");
            AddProperty("AlarmBlinking", "Alarm Blinking", "Alarm");
            AddProperty("AlarmLowEnabled", "Low Enabled", "Alarm");
            // The low and high value and colour entries are tied to the control's live
            // AlarmLowEnabled and AlarmHighEnabled flags.
            AddProperty("AlarmLow", "Low", "Alarm", AlarmLowEnabled);
            AddProperty("AlarmLowColor", "Low Color", "Alarm", AlarmLowEnabled);
            AddProperty("AlarmHighEnabled", "High Enabled", "Alarm");
            AddProperty("AlarmHigh", "High", "Alarm", AlarmHighEnabled);
            AddProperty("AlarmHighColor", "High Color", "Alarm", AlarmHighEnabled);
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
