namespace NORREFEN.SelraTor.Designer
{
    /// <summary>
    /// Texts the wizard shows beside its list entries.
    /// </summary>
    internal static class UiManager
    {
        /// <summary>Appended to a channel that another block already uses.</summary>
        public const string TextIsInUse = " (in use)";
    }
}
