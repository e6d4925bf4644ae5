/*
 * Wraps a ModeOneUser as an IPrincipal, answering right and role queries by passing them on to the
 * account. From construction onwards, a System.Threading.Timer calls CheckUserAccountInformations
 * on a thread-pool thread every 100 ms, passing the account as its state. The check clears the
 * account's rights and roles when their count changes. It also warns once before a locking date
 * and locks the session once that date passes.
 */
using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Design.Language;
using NORREFEN.Helper.GUI;
using System;
using System.Collections.ObjectModel;
using System.Security.Principal;
using System.Threading;

class RightsPrincipal : IPrincipal
{
    // member variables
    private ModeOneUser m_UserAccount;
    /// <summary>
    /// This reference keeps the timer alive for as long as the principal exists.
    /// </summary>
    private Timer timerCheckUserLogials;
    /// <summary>
    /// Set after the ten-minute warning has been shown, so the warning appears only once.
    /// </summary>
    private Boolean userInActive;
    /// <summary>
    /// Set once the locking date has passed, so the lock-out runs only once.
    /// </summary>
    private Boolean userLockingDateOver;

    private IIdentity m_Identity;

    /// <summary>
    /// The baseline counts are taken in the constructor; the timer compares the live right count
    /// against this value.
    /// </summary>
    private int saveRightCount = 0;
    private int saveRoleCount = 0;

    // constructor
    public RightsPrincipal(IIdentity iIdentity, ModeOneUser userAccount)
    {
        m_Identity = iIdentity;
        m_UserAccount = userAccount;
        saveRightCount = userAccount.Rights.Count;
        saveRoleCount = userAccount.Roles.Count;

        TimerCallback callback = new TimerCallback(CheckUserAccountInformations);
        // The first check runs after 100 ms, and later checks repeat every 100 ms.
        timerCheckUserLogials = new Timer(callback, userAccount, 100, 100);
    }



    // properties
    public IIdentity Identity
    {
        get
        {
            return m_Identity;
        }
    }



    // methods
    public Collection<ModeOneRight> GetRights()
    {
        return m_UserAccount.Rights;
    }


    public Int32 GetUserNumber()
    {
        // Returns -1 as the user number when there is no account.
        return (m_UserAccount == null) ? -1 : m_UserAccount.No;
    }

    public Boolean HasRight(String right)
    {
        Boolean foundRight;

        // A missing account or an empty right name both answer false without calling the account.
        if (m_UserAccount == null)
            foundRight = false;
        else if (String.IsNullOrEmpty(right))
            foundRight = false;
        else
            foundRight = m_UserAccount.HasRight(right);

        return foundRight;
    }

    public Boolean IsInRole(String role)
    {
        Boolean foundRole;

        if (m_UserAccount == null)
            foundRole = false;
        else if (String.IsNullOrEmpty(role))
            foundRole = false;
        else
            foundRole = m_UserAccount.HasRole(role);

        return foundRole;
    }

    private void CheckUserAccountInformations(object state)
    {
        // Any difference from the saved count clears both rights and roles.
        Boolean isRightCountChanged  = ((ModeOneUser)state).Rights.Count != saveRightCount;

        // Security rights have changed while the user is logged on
        if (isRightCountChanged)
        {
            ((ModeOneUser)state).Rights.Clear();
            ((ModeOneUser)state).Roles.Clear();
        }

        // Accounts without a locking date skip both the warning and the lock-out.
        Boolean isInLockingDate = ((ModeOneUser)state).HasLockingDate;

        if (!isInLockingDate)
            return;

        // Warning once if the locking date expires in the next 10 minutes
        DateTime warnDate = ((ModeOneUser)state).LockingDate;

        // With a locking date of 12:00, the first tick after 11:50 shows the warning.
        if (warnDate.AddMinutes(-10) < DateTime.Now && userInActive == false)
        {
            userInActive = true;
            CustomMessageBox.Show(WindowType.Ok, HeaderImage.Warning, Lang.WarningLockingUserAccount_1);
        }

        // Interrupt the user session once the locking date is over
        if (((ModeOneUser)state).LockingDate < DateTime.Now && userLockingDateOver == false)
        {
            // Clearing HasLockingDate stops later ticks from reaching the locking-date checks.
            userLockingDateOver = true;
            ((ModeOneUser)state).HasLockingDate = false;
            ((ModeOneUser)state).Rights.Clear();
            ((ModeOneUser)state).Roles.Clear();
            CustomMessageBox.Show(WindowType.Ok, HeaderImage.Warning, Lang.WarningLockingUserAccount_2);
        }
    }



    public override string ToString()
    {
        // The text shown comes from the wrapped account.
        return m_UserAccount.ToString();
    }
}
