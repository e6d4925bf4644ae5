using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace NORREFEN.Ixdalin.XamlControls
{
    /// <summary>
    /// Represents a type converter for <see cref="Channel" />.
    /// </summary>
    public class ChannelTypeConverter : TypeConverter
    {
        /// <summary>
        /// Built once and shared by all instances. The names listed here decide which Channel
        /// properties a property grid shows.
        /// </summary>
        private static readonly List<string> BrowseableProperties = GetBrowseableProperties();

        /// <summary>
        /// Order matters, because GetProperties returns the descriptors in this list's order. A
        /// name the channel does not expose is silently skipped.
        /// </summary>
        private static List<string> GetBrowseableProperties()
        {
            List<string> browseableProperties = new List<string>();
            browseableProperties.Add("Name");
            browseableProperties.Add("NameFontSize");
            browseableProperties.Add("Unit");
            browseableProperties.Add("UnitFontSize");
            browseableProperties.Add("DecimalPlaces");
            browseableProperties.Add("EllipseVisible");
            browseableProperties.Add("EllipseSize");
            browseableProperties.Add("EllipseFill");
            browseableProperties.Add("EllipseStroke");
            browseableProperties.Add("EllipseStrokeThickness");
            browseableProperties.Add("Enabled");
            browseableProperties.Add("ScaleBrush");
            browseableProperties.Add("LineThickness");
            browseableProperties.Add("Minimum");
            browseableProperties.Add("Maximum");
            browseableProperties.Add("AlarmBrush");
            browseableProperties.Add("AlarmLow");
            browseableProperties.Add("AlarmLowEnabled");
            browseableProperties.Add("AlarmHigh");
            browseableProperties.Add("AlarmHighEnabled");
            browseableProperties.Add("Opacity");
            browseableProperties.Add("AxisIndex");
            return browseableProperties;
        }

        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="destinationType">A <see cref="Type" /> that represents the type you want to convert to.</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor support lets designer code serialization write a Channel as a
            // constructor call.
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="culture">The <see cref="CultureInfo" /> to use as the current culture.</param>
        /// <param name="value">The <see cref="Object" /> to convert.</param>
        /// <param name="destinationType">The <see cref="Type" /> to convert the <paramref name="value" /> to.</param>
        /// <returns>An <see cref="Object" /> that represents the converted value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Any other value or target type goes to the base converter.
            if (value is Channel && destinationType == typeof(InstanceDescriptor))
            {
                // Only a public parameterless constructor is looked up. Without one, the request
                // falls through to the base converter.
                ConstructorInfo constructorInfo = typeof(Channel).GetConstructor(Type.EmptyTypes);
                if (constructorInfo != null)
                {
                    // There are no arguments, and isComplete is false, so the serializer still
                    // writes the property values after the constructor call.
                    return new InstanceDescriptor(constructorInfo, null, false);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Returns whether this object supports properties, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
        /// <returns>true if <see cref="GetProperties(ITypeDescriptorContext,Object)" /> should be called to find the properties of this object; otherwise, false.</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // This always returns true, so a property grid expands a Channel and calls
            // GetProperties.
            return true;
        }

        /// <summary>
        /// Returns a collection of properties for the type of array specified by the value parameter, using the specified context and attributes.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="value">An <see cref="Object" /> that specifies the type of array for which to get properties.</param>
        /// <param name="attributes">An array of type <see cref="Attribute" /> that is used as a filter.</param>
        /// <returns>A <see cref="PropertyDescriptorCollection" /> with the properties that are exposed for this data type, or null if there are no properties.</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The attributes filter is not applied. Only the name list decides what is shown.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value);
            ArrayList browseableProperties = new ArrayList();
            foreach (string propertyName in BrowseableProperties)
            {
                PropertyDescriptor property = properties.Find(propertyName, false);
                if (property != null)
                {
                    browseableProperties.Add(property);
                }
            }
            // Returns null, not an empty collection, when no listed name matches, for example for
            // a value of another type.
            if (browseableProperties.Count == 0)
            {
                return null;
            }
            return new PropertyDescriptorCollection((PropertyDescriptor[])browseableProperties.ToArray(typeof(PropertyDescriptor)));
        }
    }
}
