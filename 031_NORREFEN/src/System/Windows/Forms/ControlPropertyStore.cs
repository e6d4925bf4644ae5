/*
 * Specializes the property store for Windows Forms controls by leaving names such as position,
 * size, parent, handle and Name out of both capture and apply. CloneControl stores a control,
 * clones that store and builds a new control from the copy.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    [Serializable()]
    public class ControlPropertyStore : ClipboardPropertyStore
    {
        #region private members

        /// <summary>
        /// Names a given control lacks are skipped by the null check in GetProperties; the repeated
        /// "Handle" finds nothing the second time, because the first pass already removed it.
        /// </summary>
        private static readonly IEnumerable<string> s_exclusionList = new string[]
        {
            "Anchor", "BackColor", "Bounds", "Bottom", "ClientRectangle", "ClientSize", "Created", "Cursor",
            "DisplayRectangle", "Handle", "Height", "IsFocused", "IsHandleCreated", "Left", "Name", "Parent",
            "Right", "Top", "Width", "Visible", "Handle", "ProductVersion", "ProductName", "CompanyName", "Value"
        };

        #endregion /* private members */

        #region protected methods

        protected override System.ComponentModel.PropertyDescriptorCollection GetProperties(object instance)
        {
            System.ComponentModel.PropertyDescriptorCollection properties = base.GetProperties(instance);

            // lower `properties` collection down with what shouldn't be copied
            foreach (string propertyName in s_exclusionList)
            {
                PropertyDescriptor propertyDescriptor = properties[propertyName];
                if (propertyDescriptor != null)
                    properties.Remove(propertyDescriptor);
            }

            return properties;
        }

        #endregion /* protected methods */

        #region public members

        public ControlPropertyStore()
        {
        }

        public static Control CloneControl(Control control)
        {
            if (control == null)
                throw new ArgumentNullException(nameof(control));

            var store = new ControlPropertyStore();
            store.Store(control);

            // Returns null when the control's type cannot be created; excluded properties keep the
            // defaults of the new instance.
            return store.Clone().CreateInstance() as Control;
        }

        #endregion /* public members */
    }
}
