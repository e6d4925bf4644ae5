/*
 * Captures an object's property values by name and later rebuilds an object of the same runtime
 * type with those values. Store records the type's assembly-qualified name, then FillPropertyList
 * walks GetProperties, passes each value through SerializeValue and keeps it via StoreProperty.
 * CreateInstance resolves that name, builds the object and calls SetProperties, which sends values
 * of non-serializable property types through DeserializeValue. GetProperties, SerializeValue and
 * DeserializeValue are virtual, so subclasses can change them. Store or a subclass must set the
 * type name before CreateInstance can build anything.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace System.Windows.Forms
{
    /// <summary>
    /// The attribute lets Clone push the whole store, meaning the hashtable with every kept value
    /// plus the type name, through BinaryFormatter.
    /// </summary>
    [Serializable()]
    public class ClipboardPropertyStore
    {
        #region private members
        
        /// <summary>
        /// Maps a property name to its captured value; FillPropertyList clears it on each capture,
        /// and StoreProperty keeps only the first value per name.
        /// </summary>
        private Hashtable PropertyList;
        private string mAssemblyQualifiedName;

        #endregion /* private members */
        
        #region public members
        
        public string AssemblyQualifiedName
        {
            get { return mAssemblyQualifiedName; }
            protected set { mAssemblyQualifiedName = value; }
        }
        
        public ClipboardPropertyStore()
        {
            PropertyList = new Hashtable();
        }

        /// <summary>
        /// Returns null when the type cannot be created; otherwise writes the stored values onto
        /// the new object, wrapped in BeginUpdate and EndUpdate when it implements ISupportUpdate.
        /// </summary>
        public virtual object CreateInstance()
        {
            object component = CreateInstance(mAssemblyQualifiedName);
            if (component == null)
                return component;

            ISupportUpdate updater = component as ISupportUpdate;
            if (updater != null)
                updater.BeginUpdate();
            SetProperties(component);
            if (updater != null)
                updater.EndUpdate();

            return component;
        }
        #endregion /* public members */


        #region protected members

        /// <summary>
        /// The base returns null, which SetProperties treats as skip, so without an override no
        /// property whose declared type is non-serializable is restored.
        /// </summary>
        protected virtual object DeserializeValue(object instance, PropertyDescriptor propertyDescriptor, object value)
        {
            return null;
        }

        /// <summary>
        /// With the base SerializeValue a value is kept only if it is non-null and both its runtime
        /// type and the property's declared type are serializable. An override that returns a
        /// different serializable object gets that object stored even for a non-serializable
        /// declared type.
        /// </summary>
        protected virtual void FillPropertyList(object instance)
        {
            PropertyList.Clear();

            foreach (PropertyDescriptor propertyDescriptor in GetProperties(instance))
            {
                object value = propertyDescriptor.GetValue(instance);
                object serializedValue = SerializeValue(instance, propertyDescriptor, value);
                if (serializedValue != null && serializedValue.GetType().IsSerializable)
                    if ((serializedValue != value) || propertyDescriptor.PropertyType.IsSerializable)
                    {
                        value = serializedValue;
                        StoreProperty(propertyDescriptor, value);
                    }
            }
        }

        /// <summary>
        /// Copies the descriptors into a collection built with readOnly false, so overrides can
        /// Remove entries; capture and apply both go through here, so one filter covers both.
        /// </summary>
        protected virtual PropertyDescriptorCollection GetProperties(object instance)
        {
            PropertyDescriptorCollection propDescriptors = TypeDescriptor.GetProperties(instance);
            PropertyDescriptor[] properties = new PropertyDescriptor[propDescriptors.Count];

            propDescriptors.CopyTo(properties, 0);
            return new PropertyDescriptorCollection(properties, false);
        }

        /// <summary>
        /// The base passes the value through unchanged.
        /// </summary>
        protected virtual object SerializeValue(object instance, PropertyDescriptor propertyDescriptor, object value)
        {
            return value;
        }

        #endregion /* protected members */

        
        #region static methods

        /// <summary>
        /// Any failure yields null: a null or unresolvable name, or a throwing constructor. A
        /// created object that is not a Control also yields null, because of the as cast.
        /// </summary>
        public static object CreateInstance(string assemblyQualifiedName)
        {
            try
            {
                return Activator.CreateInstance(Type.GetType(assemblyQualifiedName)) as Control;
            }
            catch
            {
                return null;
            }
        }

        #endregion /* static methods */


        #region methods

        /// <summary>
        /// Null or empty names are reported as absent before the hashtable is consulted.
        /// </summary>
        public bool HasProperty(string propertyName)
        {
            if (String.IsNullOrEmpty(propertyName))
                return false;
            return PropertyList.Contains(propertyName);
        }

        /// <summary>
        /// Returns null for a missing name and also for a stored null; HasProperty tells the two
        /// apart.
        /// </summary>
        public object ReadProperty(string propertyName)
        {
            if (!HasProperty(propertyName))
                return null;
            return PropertyList[propertyName];
        }

        public void SetProperties(object instance)
        {
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));
            
            // Walks the target's own filtered descriptors, so stored names the target lacks are
            // ignored; each write goes through the static SetProperty checks.
            foreach (PropertyDescriptor propertyDescriptor in GetProperties(instance))
                if (HasProperty(propertyDescriptor.Name))
                {
                    object value = PropertyList[propertyDescriptor.Name];
                    // For a non-serializable property type, the value is applied only if
                    // DeserializeValue returns a different non-null object, and the deserialized
                    // value is set; with the base DeserializeValue these are
                    // always skipped.
                    if (!propertyDescriptor.PropertyType.IsSerializable)
                    {
                        object deserializedValue = DeserializeValue(instance, propertyDescriptor, value);
                        if (deserializedValue == null || (deserializedValue == value))
                            continue;
                        value = deserializedValue;
                    }
                    SetProperty(instance, propertyDescriptor, value);
                }
        }

        /// <summary>
        /// Returns false without writing when the property is read-only, or when a non-null value's
        /// runtime type is not assignable to the property type; a null value skips the type check
        /// and is written.
        /// </summary>
        public static bool SetProperty(object instance, PropertyDescriptor propertyDescriptor, object value)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            if (propertyDescriptor.IsReadOnly)
                return false;

            if (value != null) { if (!propertyDescriptor.PropertyType.IsAssignableFrom(value.GetType())) return false; }

            propertyDescriptor.SetValue(instance, value);
            return true;
        }

        /// <summary>
        /// Looks the descriptor up by name on the instance's properties; an unknown name returns
        /// false.
        /// </summary>
        public static bool SetProperty(object instance, string name, object value)
        {
            PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(instance)[name];
            if (propertyDescriptor == null)
                return false;
            return SetProperty(instance, propertyDescriptor, value);
        }

        public void Store(object instance)
        {
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));
            
            // CreateInstance later resolves this name with Type.GetType, so the rebuilt object has
            // the captured object's runtime type.
            mAssemblyQualifiedName = instance.GetType().AssemblyQualifiedName;
            FillPropertyList(instance);
        }

        public void StoreProperty(PropertyDescriptor propertyDescriptor, object value)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));
            // The first value per name wins; a later duplicate is dropped silently.
            if (HasProperty(propertyDescriptor.Name))
                return;
            PropertyList.Add(propertyDescriptor.Name, value);
        }
        #endregion /* methods */


        #region public members
        /// <summary>
        /// Creates a clone of the current store.
        /// </summary>
        public ClipboardPropertyStore Clone()
        {
            // The round trip through BinaryFormatter produces a new store, so the clone shares no
            // hashtable or stored values with this one.
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(stream, this);
                stream.Position = 0;
                return (ClipboardPropertyStore)bf.Deserialize(stream);
            }
        }
        #endregion /* public members */
    }
}
