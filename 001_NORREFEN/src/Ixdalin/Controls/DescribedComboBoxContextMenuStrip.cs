/*
 * Builds the settings menu for a described combo box. The base adds the Description group, then a
 * Format group follows. Font and alignment entries are dropped for controls in a measurement list,
 * background color is always offered, and Format appears only when FormatVisible is set.
 */
namespace NORREFEN.Ixdalin.Controls
{
    internal class DescribedComboBoxContextMenuStrip : DescribedEditableBaseContextMenuStrip
    {
        private DescribedComboBox TypedControl;

        public DescribedComboBoxContextMenuStrip(DescribedComboBox control)
            : base(control)
            => this.TypedControl = control;

        protected override void BuildSortedActionList()
        {
            if (!this.TypedControl.SettingsVisible)
                return;
            // Runs after the SettingsVisible check, so a hidden-settings control gets neither the
            // Description nor the Format group.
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
            if (this.TypedControl.FormatVisible)
                this.AddProperty("Format", "Format", "Format");
        }
    }
}
