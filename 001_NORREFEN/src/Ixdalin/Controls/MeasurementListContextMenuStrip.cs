/*
 * Builds the context menu for a MeasurementList. The menu is empty when settings are hidden and
 * has only the base entries in a read-only designer. Otherwise it adds a Format group for font
 * sizing and the separate alignments of description, unit and value text.
 */
using System.Diagnostics.CodeAnalysis;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Not sealed, unlike the other menus here, so a derived menu can extend BuildSortedActionList.
    /// </summary>
    public class MeasurementListContextMenuStrip : HeaderedRaceConControlContextMenuStrip
    {
        private MeasurementList TypedControl;

        public MeasurementListContextMenuStrip(MeasurementList control)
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
            AddProperty("FontAutoSize", "Font Auto Size", "Format");
            AddProperty("Font", "Font", "Format");
            AddProperty("DescriptionTextAlignment", "Description Alignment", "Format");
            AddProperty("UnitTextAlignment", "Unit Alignment", "Format");
            AddProperty("TextAlignment", "Value Alignment", "Format");
        }
    }
}
