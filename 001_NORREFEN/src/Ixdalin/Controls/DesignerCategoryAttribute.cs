using System;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Files a property under a category of the designer's property lists.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public sealed class DesignerCategoryAttribute : Attribute
    {
        public DesignerCategoryAttribute(DesignerCategories category)
        {
            Category = category;
        }

        public DesignerCategories Category { get; }
    }
}
