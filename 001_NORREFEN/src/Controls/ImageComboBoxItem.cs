/*
 * Adds an Image to the Item base so ImageComboBox can draw it beside the text. The object-key
 * constructor stores key.ToString() and throws on a null key.
 */
using System;
using System.Drawing;
using NORREFEN.Data;

namespace NORREFEN.Controls
{
    public class ImageComboBoxItem : Item<Object>
    {
        public Image Image
        {
            get;
            set;
        }

        public ImageComboBoxItem()
        {
        }

        public ImageComboBoxItem(String key, Image image)
            : base(key)
        {
            this.Image = image;
        }

        public ImageComboBoxItem(Object key, Image image)
            : this(key.ToString(), image)
        {
        }
    }
}
