namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// The bit description class.
    /// </summary>
    [Serializable]
    public class BitDescription
    {
        /// <summary>
        /// Internal description member.
        /// </summary>
        private string mDescription = null;

        /// <summary>
        /// Internal visible member.
        /// </summary>
        private bool mVisible = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="BitDescription" /> class.
        /// </summary>
        public BitDescription()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BitDescription" /> class.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        public BitDescription(
            string description,
            bool visible)
        {
            // A null description is allowed and matches the DefaultValue(null) attribute.
            this.mDescription = description;
            this.mVisible = visible;
        }

        /// <summary>
        /// Gets or sets the description of a bit.
        /// </summary>
        /// <value>The description.</value>
        [Category("UI Control")]
        [Description("Gets or sets the description of a bit.")]
        [DefaultValue(null)]
        public string Description
        {
            get
            {
                return this.mDescription;
            }

            set
            {
                // Null and empty strings are stored as given.
                this.mDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the visibility of a bit.
        /// </summary>
        /// <value>The visible.</value>
        [Category("UI Control")]
        [Description("Gets or sets the visibility of a bit.")]
        [DefaultValue(true)]
        public bool Visible
        {
            get
            {
                return this.mVisible;
            }

            set
            {
                // Defaults to true, which matches the DefaultValue attribute, so the designer
                // writes this only when it is false.
                this.mVisible = value;
            }
        }
    }
}
