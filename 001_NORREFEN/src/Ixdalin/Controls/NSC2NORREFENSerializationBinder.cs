using System;
using System.Runtime.Serialization;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// This class is used to bind <see cref="BitLedData"/> type from assemblies before removing prefix name.
    /// This class will be used in serialization/deserialization parameters.
    /// </summary>
    class NSC2NORREFENSerializationBinder : SerializationBinder
    {
        #region SerializationBinder overrides

        /// <summary>
        /// Maps saved type names that start with "NSC" to BitLedData, so older saved data still
        /// loads after the rename.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            // The prefix test is ordinal and case-sensitive, and the name must begin with it, not
            // merely contain it.
            if (typeName.IndexOf("NSC", StringComparison.InvariantCulture) == 0)
            {
                return typeof(BitLedData);
            }

            // Any other type resolves from its saved name and assembly; an unresolvable name gives
            // null.
            return Type.GetType(string.Format(CultureInfo.InvariantCulture, "{0}, {1}", typeName, assemblyName));
        }

        #endregion SerializationBinder overrides
    }
}
