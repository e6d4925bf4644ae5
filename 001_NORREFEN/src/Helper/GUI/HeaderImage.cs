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
        Alert = Warning,
        NoImage = None,
        INFORMATION = Information,
        SearchInformation = Information,
        Icon_Error = Error,
        ErrorImage = Error,
        Error16 = Error,
        Cancel = Error,
        Icon_Warning = Warning,
        WarningImage = Warning,
        Warning16 = Warning
    }
}
