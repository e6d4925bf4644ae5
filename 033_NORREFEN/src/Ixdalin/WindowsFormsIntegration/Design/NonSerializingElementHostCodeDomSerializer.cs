namespace NORREFEN.Ixdalin.WindowsFormsIntegration.Design
{
    using System.ComponentModel.Design.Serialization;
    using System.Windows.Forms;

    /// <summary>
    /// Provides a custom codedom serializer for the ElementHostControl.
    /// </summary>
    internal class NonSerializingElementHostCodeDomSerializer : CodeDomSerializer
    {
        /// <summary>
        /// Serializes the specified object into a CodeDOM object.
        /// </summary>
        /// <param name="manager">
        /// A serialization manager interface that represents the current serialization session
        /// and provides a generic way to store information about the session.
        /// </param>
        /// <param name="value">
        /// The object to serialize.
        /// </param>
        /// <returns>
        /// A CodeDom object that represents the serialized object.
        /// </returns>
        public override object Serialize(
            IDesignerSerializationManager manager,
            object value)
        {
            // The designer stores this host with the serializer registered for Control. Members
            // that only ElementHost has are therefore written only as far as that serializer
            // handles them.
            CodeDomSerializer base_serializer =
                GetControlSerializer(manager);

            // If no Control serializer is registered, GetControlSerializer returns null and this
            // call throws NullReferenceException.
            return base_serializer.Serialize(manager, value);
        }

        /// <summary>
        /// Deserializes the given CodeDOM object into a real object.
        /// </summary>
        /// <param name="manager">
        /// A serialization manager interface that represents the current serialization session.
        /// </param>
        /// <param name="codeObject">
        /// The CodeDOM object to deserialize.
        /// </param>
        /// <returns>
        /// A real object that represents the serialized CodeDOM object.
        /// </returns>
        public override object Deserialize(
            IDesignerSerializationManager manager,
            object codeObject)
        {
            CodeDomSerializer base_serializer =
                GetControlSerializer(manager);

            // Deserializing goes through the same Control serializer, so reading and writing stay
            // symmetric.
            return base_serializer.Deserialize(manager, codeObject);
        }

        /// <summary>
        /// Gets a serializer that can handle controls.
        /// </summary>
        /// <param name="manager">
        /// A serialization manager interface that represents the current serialization session.
        /// </param>
        /// <returns>
        /// An instance of CodeDomSerializer that can handle controls.
        /// </returns>
        private static CodeDomSerializer GetControlSerializer(
            IDesignerSerializationManager manager)
        {
            // GetSerializer may return null, and the cast passes that null on to the caller.
            return (CodeDomSerializer)manager.GetSerializer(
                typeof(Control),
                typeof(CodeDomSerializer));
        }
    }
}
