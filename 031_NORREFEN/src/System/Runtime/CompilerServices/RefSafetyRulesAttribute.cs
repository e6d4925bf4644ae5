using System;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// An ignorable hint to the compiler that it uses a specific version of the rules for checking memory safety with ref variables.
    /// </summary>
    /// <remarks>This attribute is considered internal and is included with every assembly but should not be used
    /// by consumer code.</remarks>
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : Attribute
    {
        /// <summary>
        /// The version number of these rules.
        /// </summary>
        public int Version { get; }

        /// <summary>
        /// Initializes the attribute with the given rules version.
        /// </summary>
        /// <param name="version">The version of the ref safety ruleset used by the attributed code.</param>
        public RefSafetyRulesAttribute(int version)
        {
            // Stores the ruleset version passed in. By its usage rules the attribute applies only
            // to a module, once, and is not inherited.
            Version = version;
        }
    }
}
