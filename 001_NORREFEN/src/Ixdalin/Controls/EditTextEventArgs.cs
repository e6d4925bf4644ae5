namespace NORREFEN.Ixdalin.Controls
{
    using System;


    /// <summary>
    /// Class for describing the event args of EditTextValidating events by DescribedComboBox.
    /// </summary>
    public class EditTextEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditTextEventArgs" /> class.
        /// </summary>
        /// <param name="editedText">The edited text.</param>
        public EditTextEventArgs(string editedText)
        {
            // Every overload chains back to this one, so EditedText is always set, and it is
            // read-only afterwards.
            this.EditedText = editedText;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditTextEventArgs" /> class.
        /// </summary>
        /// <param name="editedText">The edited text.</param>
        /// <param name="type">Requested value types, e.g. bitpattern or fnc values.</param>
        public EditTextEventArgs(string editedText, ValueRequestTypes type)
            : this(editedText)
        {
            // Without this overload, RequestTypes keeps its default of Fncvalues.
            this.RequestTypes = type;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditTextEventArgs" /> class.
        /// </summary>
        /// <param name="editedText">The edited text.</param>
        /// <param name="type">Requested value types, e.g. bitpattern or fnc values.</param>
        /// <param name="format">The requested data format.</param>
        public EditTextEventArgs(string editedText, ValueRequestTypes type, ValueObjectTypes format)
            : this(editedText, type)
        {
            // RequestFormat is get-only, so it can only be set here; the shorter overloads leave
            // it at the enum default.
            this.RequestFormat = format;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditTextEventArgs" /> class.
        /// </summary>
        /// <param name="editedText">The edited text.</param>
        /// <param name="type">Requested value types, e.g. bitpattern or fnc values.</param>
        /// <param name="format">The requested data format.</param>
        /// <param name="targetFormat">The requested target data format.</param>
        public EditTextEventArgs(string editedText, ValueRequestTypes type, ValueObjectTypes format, ValueObjectTypes targetFormat)
            : this(editedText, type, format)
        {
            // TargetFormat has a setter, so a handler may change it after construction, unlike
            // RequestFormat.
            this.TargetFormat = targetFormat;
        }

        /// <summary>
        /// Gets the edited text.
        /// </summary>
        /// <value>The edited text.</value>
        public string EditedText { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [parse successful].
        /// </summary>
        /// <value><c>true</c> if [parse successful]; otherwise, <c>false</c>.</value>
        public bool ParseSuccessful { get; set; }

        /// <summary>
        /// Gets or sets the value of the parsed text.
        /// If format is hex or bin, than Raw and Physical value are stored in this member.
        /// </summary>
        /// <value>The parsed value.</value>
        public double ParsedValue { get; set; }

        /// <summary>
        /// Gets or sets the parsed physical value.
        /// </summary>
        /// <value>The parsed physical value.</value>
        public double ParsedPhysicalValue { get; set; }

        /// <summary>
        /// Gets or sets the parsed Raw value.
        /// </summary>
        /// <value>The parsed Raw value.</value>
        public double ParsedRawValue { get; set; }

        /// <summary>
        /// Gets or sets the parsed text value, e.g. to display the special states of a ventilation mode.
        /// </summary>
        /// <value>The parsed text value.</value>
        public string ParsedTargetStringValue { get; set; }

        /// <summary>
        /// Gets the requested value object format (base value: dec).
        /// </summary>
        /// <value>The request format.</value>
        public ValueObjectTypes RequestFormat { get; }

        /// <summary>
        /// Gets or sets the target value object format (base value: dec).
        /// </summary>
        /// <value>The target format.</value>
        public ValueObjectTypes TargetFormat { get; set; }

        /// <summary>
        /// Gets or sets the requested type of value (e.g. fhkvalues or analog values...).
        /// </summary>
        /// <value>The types of the requests.</value>
        public ValueRequestTypes RequestTypes { get; set; } = ValueRequestTypes.Fncvalues;
    }
}
