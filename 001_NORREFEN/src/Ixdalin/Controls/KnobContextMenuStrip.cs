/*
 * Builds the context menu for a Knob in three tiers: nothing when settings are hidden, then the
 * base entries, then design-time format and scale entries and the wizard command when the designer
 * is not read-only. The increment entries appear only for a knob that is not read-only.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace NORREFEN.Ixdalin.Controls
{
    public sealed class KnobContextMenuStrip : NORREFEN.Controls.ActionListContextMenuStrip
    {
        private Knob TypedControl;

        public KnobContextMenuStrip(Knob control)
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
            AddProperty("ScaleDecimalPlaces", "Decimal Places", "Format", value => (value < 0) ? 0 : (value > 10) ? 10 : value);
            
            if (!TypedControl.ReadOnly)
            {
                AddProperty("ValueIncrement", "Increment", "Format");
                AddMethod("OnResetIncrement", "Reset Increment", "Format");
            }

            AddGroup("Scale");
            // The minimum and maximum stay one unit apart, using the control's values at that
            // moment. Unlike the gauges, the interval has no AutoScale condition here, and it
            // falls back to a tenth of the range when zero or negative.
            AddProperty("ScaleMin", "Minimum", "Scale", value => (value >= TypedControl.ScaleMax) ? (TypedControl.ScaleMax - 1) : value);
            AddProperty("ScaleMax", "Maximum", "Scale", value => (value <= TypedControl.ScaleMin) ? (TypedControl.ScaleMin + 1) : value);
            AddProperty("ScaleInterval", "Interval", "Scale", value => (value <= 0) ? ((TypedControl.ScaleMax - TypedControl.ScaleMin) / 10) : value);
            AddProperty("ScaleLineColor", "Color", "Scale");

            AddMethod("ShowWizard", "Wizard...", true);
        }
    }
}
