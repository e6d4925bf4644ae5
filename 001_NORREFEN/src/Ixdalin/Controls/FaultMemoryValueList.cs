/*
 * Stores display entries for fault memory values. Each item pairs a required value with a caption
 * and an optional image, and the list is a plain Collection of these items with no added
 * behaviour.
 */
using System;
using System.Drawing;

namespace NORREFEN.Ixdalin.Controls
{
    #region FaultMemoryValueList
    public class FaultMemoryValueList : System.Collections.ObjectModel.Collection<FaultMemoryValueListItem>
    {
    }
    #endregion

    #region FaultMemoryValueListItem
    public class FaultMemoryValueListItem
    {
        #region Members
        private object mValue;
        private string mDisplayText;
        private Image mImage;
        #endregion

        #region Properties
        public object Value
        {
            get { return mValue; }
            set { mValue = value; }
        }
        public string DisplayText
        {
            get { return mDisplayText; }
            set { mDisplayText = value; }
        }
        public Image Image
        {
            get { return mImage; }
            set { mImage = value; }
        }
        #endregion

        #region Ctor
        public FaultMemoryValueListItem(object value, string displayText)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            this.mValue = value;
            // When no caption is given, the value's own ToString result is used instead, so value
            // 42 with null text displays "42".
            this.mDisplayText = displayText ?? value.ToString();
        }

        /// <summary>
        /// The image is set only after the two-argument constructor has checked the value and
        /// filled in the caption, and a null image is allowed.
        /// </summary>
        public FaultMemoryValueListItem(object value, string displayText, Image image)
            :this (value, displayText)
        {
            this.mImage = image;
        }
        #endregion
    }
    #endregion
}
