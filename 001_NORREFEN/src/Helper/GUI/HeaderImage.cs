namespace NORREFEN.Helper.GUI
{
    /// <summary>
    /// Image shown in the header of FrmMessageBox. The upper-case and short spellings are the
    /// same images.
    /// </summary>
    public enum HeaderImage
    {
        None,
        Information,
        Info = Information,
        Question,
        Error,
        ERROR = Error,
        Warning,
        WARNING = Warning,
        Exclamation = Warning,
        Alert = Warning
    }
}
