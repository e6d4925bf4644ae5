/*
 * Shared base for the described-control menus. It offers the Description entry when that text is
 * visible and editable, and it supplies two value clamps that the derived menus pass to
 * AddProperty.
 */
namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using System.Globalization;
    using NORREFEN.Controls;

    internal class DescribedEditableBaseContextMenuStrip : ActionListContextMenuStrip
    {
        private DescribedEditableBase TypedControl;
        /// <summary>
        /// Derived menus use this to drop font and alignment entries for controls hosted in a
        /// measurement list.
        /// </summary>
        protected bool InMeasurementList
            => this.TypedControl.InMeasurementList;

        public DescribedEditableBaseContextMenuStrip(DescribedEditableBase control)
            : base(control)
            => this.TypedControl = control;

        protected override void BuildSortedActionList()
        {
            if (!this.TypedControl.SettingsVisible)
                return;
            if (this.IsDesignerReadOnly)
                return;
            if (this.TypedControl.DescriptionVisible && !this.TypedControl.DescriptionReadOnly)
            {
                this.AddGroup("Description");
                this.AddProperty("Description", "Description", "Description");
            }
        }

        /// <summary>
        /// Clamps to 0..10 without rounding: 12 becomes 10, -1 becomes 0 and 2.5 stays 2.5.
        /// </summary>
        protected double DecimalPlacesValidation(double value)
        {
            if (value < 0)
                return 0;
            else if (value > 10)
                return 10;
            return value;
        }

        /// <summary>
        /// Rounds to at most 15 decimals by text: 0.25 formats as 0.250000000000000, trims to 0.25
        /// and parses back. Both format and parse use the current culture, so the decimal separator
        /// matches.
        /// </summary>
        protected double IncrementValidation(double value)
        {
            var f = value.ToString("F" + System.Convert.ToString(15)).TrimEnd('0');
            return System.Convert.ToDouble(f, CultureInfo.CurrentCulture);
        }
    }
}
