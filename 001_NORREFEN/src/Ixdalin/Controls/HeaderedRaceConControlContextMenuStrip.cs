/*
 * Builds the title and container settings menu for a headered control. The title group is governed
 * by TitleContextMenuVisible, and its text, font and colors depend on the control's current
 * TitleVisible. A plain Container additionally gets a background color entry.
 */
namespace NORREFEN.Ixdalin.Controls
{
    using NORREFEN.Controls;

    public class HeaderedRaceConControlContextMenuStrip : ActionListContextMenuStrip
    {
        private HeaderedRaceConControl TypedControl;

        public HeaderedRaceConControlContextMenuStrip(HeaderedRaceConControl control)
           : base(control)
           => this.TypedControl = control;

        protected override void BuildSortedActionList()
        {
            if (!this.TypedControl.SettingsVisible)
                return;
            if (this.IsDesignerReadOnly)
                return;

            if (this.TypedControl.TitleContextMenuVisible)
            {
                this.AddGroup("Title");
                // The check compares exact types, so a Container or MeasurementList itself gets no
                // TitleVisible toggle, but a subclass of either does.
                if (this.Control.GetType() != typeof(Container) && this.Control.GetType() != typeof(MeasurementList))
                    this.AddProperty("TitleVisible", "Visible", "Title");
                this.AddProperty("Title", "Title", "Title", this.TitleVisible);
                this.AddProperty("TitleFont", "Font", "Title", this.TitleVisible);
                this.AddProperty("TitleForeColor", "Foreground Color", "Title", this.TitleVisible);
                this.AddProperty("TitleBackColor", "Background Color", "Title", this.TitleVisible);
            }
            // Exact type match again: subclasses of Container do not get this group.
            if (this.Control.GetType() == typeof(Container))
            {
                this.AddGroup("Container");
                this.AddProperty("PanelBackColor", "Background Color", "Container");
            }
        }

        private bool TitleVisible()
            => this.TypedControl.TitleVisible;
    }
}
