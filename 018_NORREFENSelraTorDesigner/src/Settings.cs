namespace NORREFEN.SelraTor.Designer
{
    /// <summary>
    /// The columns of a block's settings table that the wizard reads and writes: the data model's
    /// Name and Value columns.
    /// </summary>
    internal static class Settings
    {
        public const string Setting = "Name";
        public const string Value = "Value";
    }
}
