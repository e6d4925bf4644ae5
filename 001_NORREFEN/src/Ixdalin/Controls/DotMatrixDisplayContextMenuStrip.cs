/*
 * Builds the context menu for a DotMatrixDisplay. Nothing is added when the control's settings are
 * hidden. Otherwise the base entries come first, and the colour, format and alarm entries follow
 * only when the designer is not read-only. The limit check reads the control's values each time it
 * runs, so DecimalPlaces is bounded by the NumberOfSegments in effect at that moment.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;

#nullable enable

namespace NORREFEN.Ixdalin.Controls
{
    public sealed class DotMatrixDisplayContextMenuStrip : HeaderedRaceConControlContextMenuStrip
    {
        private DotMatrixDisplay TypedControl;

        public DotMatrixDisplayContextMenuStrip(DotMatrixDisplay control)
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
            AddProperty("ColorScheme", "Color Scheme", "Color");

            AddGroup("Format");
            AddProperty("TextAlignment", "Alignment", "Format");
            AddProperty("PanelBackColor", "Background Color", "Format");
            AddProperty("DecimalPlaces", "Decimal Places", "Format", LimitDecimalPlaces);
            // The segment count entered here is kept at 1 or more.
            AddProperty("NumberOfSegments", "Number of Segments", "Format", value => (value < 1) ? 1 : value);
            AddProperty("SegmentShape", "Segment Shape", "Format");

            AddGroup("Alarm");
            AddProperty("AlarmBlinking", "Alarm Blinking", "Alarm");
            AddProperty("AlarmLowEnabled", "Low Enabled", "Alarm");
            // The low value and colour are tied to AlarmLowEnabled, and the high ones to
            // AlarmHighEnabled; both read the control's live flags.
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

        /// <summary>
        /// Clamps the value to the range 0 to NumberOfSegments minus 2. With 6 segments, an entry
        /// of 7 gives 4 and -1 gives 0. With 1 segment the bound works out to -1, so every value
        /// becomes 0.
        /// </summary>
        private double LimitDecimalPlaces(double value)
        {
            if (value < 0)
                return 0;
            else if (value > (int)(TypedControl.NumberOfSegments - 2u))
                return ((int)(TypedControl.NumberOfSegments - 2u) >= 0) ? (byte)(TypedControl.NumberOfSegments - 2u) : 0;
            else
                return value;
        }
    }
}
