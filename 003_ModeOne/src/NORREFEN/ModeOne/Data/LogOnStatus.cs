namespace NORREFEN.ModeOne.Data
{
    #region Enumerates

    // <summary>
    // Represents the available results from an attempt to log on
    // </summary>
    public enum LogOnStatus
    {
        /// <summary>
        /// Values follow declaration order from zero, so LoggedOn is 0; appending keeps existing
        /// numbers stable.
        /// </summary>
        LoggedOn,
        AccountLocked,
        CouldNotLoadLogOnInformation,
        ChangePassword,
        NoRightsToChangePassword,
        UnknownError,
        WrongUsernameOrPassword
    }

    #endregion
}
