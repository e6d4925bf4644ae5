namespace NORREFEN.Helper.GUI
{
    /// <summary>
    /// Kind of message window; it selects the buttons and the title of FrmMessageBox.
    /// The callers name the same kinds under several spellings.
    /// </summary>
    public enum WindowType
    {
        Standard,
        OK,
        Ok,
        OKOnly,
        OKMessageBox,
        Information,
        Error,
        ErrorWindow,
        Critical,
        Warning,
        AlertWindow,
        CloseWindow,
        Question,
        YesNo,
        YesNoCancel,
        RetryCancel,
        OKCancel,
        OkOnly = OKOnly,
        Custom = Standard,
        BasicType = Standard,
        Logon = Standard,
        WindowsMessageBox = Standard,
        Message = Information,
        Request_Paramat = Information,
        Yes = OK
    }
}
