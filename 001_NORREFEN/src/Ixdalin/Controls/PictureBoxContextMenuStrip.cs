/*
 * Builds the context menu for a PictureBox. The menu is empty when settings are hidden and has
 * only the base entries in a read-only designer. Otherwise it adds background colour and an Image
 * group for assigning the picture and choosing its size mode.
 */
using System.ComponentModel.Design;

namespace NORREFEN.Ixdalin.Controls
{
    public sealed class PictureBoxContextMenuStrip : HeaderedRaceConControlContextMenuStrip
    {
        private PictureBox TypedControl;

        public PictureBoxContextMenuStrip(PictureBox control)
            : base(control)
        {
            TypedControl = control;
        }

        protected override void BuildSortedActionList()
        {
            // Menu-Pfad: Unbenutzt verbergen
            if (!TypedControl.SettingsVisible)
                return;

            // The base entries come before the design-time groups.
            base.BuildSortedActionList();

            // Ab hier nur noch im Designer
            if (IsDesignerReadOnly)
                return;

            AddGroup("Format");
            AddProperty("PanelBackColor", "Background Color", "Format");

            AddGroup("Image");
            AddProperty("Image", "Assign", "Image");
            AddProperty("SizeMode", "Size Mode", "Image");
        }
    }
}
