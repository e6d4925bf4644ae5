namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Categories of <see cref="DesignerCategoryAttribute"/>.
    /// </summary>
    public enum DesignerCategories
    {
        Basis
    }
}
