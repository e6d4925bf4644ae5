namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Indicates that the attributed type is included in the referencing assembly.
    /// </summary>
    /// <remarks>This type is considered internal and is not available directly for use.</remarks>
    internal sealed class EmbeddedAttribute : global::System.Attribute { }
}
