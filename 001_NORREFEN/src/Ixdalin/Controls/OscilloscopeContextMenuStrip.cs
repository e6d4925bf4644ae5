/*
 * Builds the context menu for an Oscilloscope with runtime commands first: the zoom and min/max
 * resets, Running, the optional AutoScale and Reticle entries, and the Enabled Channels group with
 * Search. These are added before the SettingsVisible check, so they appear even when settings are
 * hidden. Only when settings are visible and the designer is not read-only are the separator, the
 * base entries and the format, scale, time axis and legend entries appended.
 */
using System.ComponentModel.Design;
using System.Drawing;

namespace NORREFEN.Ixdalin.Controls
{
    public sealed class OscilloscopeContextMenuStrip : HeaderedRaceConControlContextMenuStrip
    {
        private Oscilloscope TypedControl;

        public OscilloscopeContextMenuStrip(Oscilloscope control)
            : base(control)
        {
            TypedControl = control;
        }

        protected override void BuildSortedActionList()
        {
            AddMethod("ResetZoom", "Reset Zoom");
            AddMethod("ResetMinMax", "Reset Min/Max");
            AddSeparator();
            if (!IsDesignerReadOnly)
                AddProperty("AutoScale", "Auto Scale");
            // The checked state of Running comes from CheckRunning, which reads the control's live
            // Running value.
            AddProperty("Running", "Running", CheckRunning, NORREFEN.Controls.ConditionEvaluationAction.UnCheck);

            if (Oscilloscope.LicenseSecondMeasurementPointer)
                AddProperty("Reticle", "Reticle");

            AddGroup("Enabled Channels");
            AddMethod("BeginSearch", "Search");

            // Menu-Pfad: Unbenutzt verbergen
            if (!TypedControl.SettingsVisible)
                return;

            // Ab hier nur noch im Designer
            if (IsDesignerReadOnly)
                return;

            AddSeparator();
            base.BuildSortedActionList();

            AddGroup("Format");
            AddProperty("PanelBackColor", "Background Color", "Format");

            AddGroup("Scale");
            AddProperty("XAxisScaleBrush", "Color X", "Scale");

            AddGroup("Time Axis");
            // The time length is kept at 1 or more, and the segment count is clamped to 1 through
            // 100, so 150 becomes 100.
            AddProperty("XAxisScaleInterval", "Length (s)", "Time Axis", value => (value < 1) ? 1 : value);
            AddProperty("XAxisScaleSegments", "Segments", "Time Axis", value => (value < 1) ? 1 : (value > 100) ? 100 : value);
            AddGroup("Legend");
            AddProperty("ShowLegend", "Visible", "Legend");

            AddMethod("ShowWizard", "Wizard...", true);
        }

        private bool CheckRunning()
        {
            return TypedControl.Running;
        }
    }
}
