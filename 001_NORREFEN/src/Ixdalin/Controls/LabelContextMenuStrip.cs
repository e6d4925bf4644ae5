/*
 * Builds the context menu for a Label. The menu stays empty when settings are hidden and shows
 * only the base entries in a read-only designer. Otherwise it adds a Format group for font sizing,
 * alignment, text, font and background colour.
 */
using System.Diagnostics.CodeAnalysis;

namespace NORREFEN.Ixdalin.Controls
{
    public sealed class LabelContextMenuStrip : NORREFEN.Controls.ActionListContextMenuStrip
    {
        private Label TypedControl;

        public LabelContextMenuStrip(Label control)
            : base(control)
        {
            TypedControl = control;
        }

        protected override void BuildSortedActionList()
        {
            // Menu-Pfad: Unbenutzt verbergen
            if (!TypedControl.SettingsVisible)
                return;

            // The base entries come before the Format group.
            base.BuildSortedActionList();

            // Ab hier nur noch im Designer
            if (IsDesignerReadOnly)
                return;

            AddGroup("Format");
            AddProperty("FontAutoSize", "Font Auto Size", "Format");
            AddProperty("TextAlign", "Text Alignment", "Format");
            AddProperty("Text", "Text", "Format");
            AddProperty("Font", "Font", "Format");
            AddProperty("BackColor", "Background Color", "Format");
        }
    }
}
