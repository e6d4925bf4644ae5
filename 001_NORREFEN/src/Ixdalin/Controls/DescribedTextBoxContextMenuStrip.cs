/*
 * Builds the settings menu for a described text box: Description from the base, then font and
 * alignment entries unless the box sits in a measurement list, and always a background color.
 */
namespace NORREFEN.Ixdalin.Controls
{
    internal class DescribedTextBoxContextMenuStrip : DescribedEditableBaseContextMenuStrip
    {
        private DescribedTextBox TypedControl;

        public DescribedTextBoxContextMenuStrip(DescribedTextBox control)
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
            if (!this.InMeasurementList)
            {
                this.AddProperty("FontAutoSize", "Font Auto Size", "Format");
                this.AddProperty("Font", "Font", "Format");
                this.AddProperty("DescriptionTextAlignment", "Description Alignment", "Format");
                this.AddProperty("TextAlignment", "Value Alignment", "Format");
            }
            this.AddProperty("BackColor", "Background Color", "Format");
        }
    }
}
