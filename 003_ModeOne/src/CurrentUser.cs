/*
 * Answers questions about the signed-in user by casting Thread.CurrentPrincipal to RightsPrincipal
 * and reading its user number, display text, rights and roles. Every member except LogOnName wraps
 * the cast and the call in a try/catch. On any exception it falls back to a neutral value: false,
 * 0, the unknown text or an empty collection. A thread whose principal is not a RightsPrincipal
 * therefore reads as an unprivileged user instead of throwing.
 */
using System.Collections.ObjectModel;
using System.Threading;

using NORREFEN.ModeOne.Data;

internal static class CurrentUser
{
    public static bool IsLockedOn
    {
        get
        {
            bool retVal;

            try
            {
                // A user number above zero counts as signed on. Zero, a negative number or a
                // failed cast all give false.
                retVal = ((RightsPrincipal)Thread.CurrentPrincipal).GetUserNumber() > 0;
            }
            catch
            {
                retVal = false;
            }

            return retVal;
        }
    }

    public static string LogOnName
    {
        get
        {
            string retVal;

            // Unlike the other members, this read has no try/catch, so a null principal or
            // identity throws to the caller.
            retVal = Thread.CurrentPrincipal.Identity.Name;

            return retVal;
        }
    }

    public static string Name
    {
        get
        {
            string retVal;

            try
            {
                retVal = ((RightsPrincipal)Thread.CurrentPrincipal).ToString();
            }
            catch
            {
                retVal = NORREFEN.ModeOne.Design.Language.Lang.TextUnknown;
            }

            return retVal;
        }
    }

    public static int RightCount
    {
        get
        {
            int retVal;

            try
            {
                // Returns the same user number that IsLockedOn compares against zero, or 0 when
                // the principal cannot be read.
                retVal = ((RightsPrincipal)Thread.CurrentPrincipal).GetUserNumber();
            }
            catch
            {
                retVal = 0;
            }

            return retVal;
        }
    }

    public static Collection<ModeOneRight> GetRights()
    {
        Collection<ModeOneRight> retVal;

        // The full list is handed out only to a user holding SetRights in its MakeRightString
        // form; anyone else gets an empty collection.
        if (!HasRight(Information.MakeRightString(Rights.SetRights)))
            retVal = new Collection<ModeOneRight>();
        else
        {
            try
            {
                retVal = ((RightsPrincipal)Thread.CurrentPrincipal).GetRights();
            }
            catch
            {
                retVal = new Collection<ModeOneRight>();
            }
        }

        return retVal;
    }

    public static bool HasAnyRight(params string[] rights)
    {
        bool retVal = false;

        // A null or empty array gives false. The loop stops at the first right the principal
        // holds, and an exception partway through also gives false.
        if (rights != null)
        {
            try
            {
                foreach (string right in rights)
                {
                    if (((RightsPrincipal)Thread.CurrentPrincipal).HasRight(right))
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            catch
            {
                retVal = false;
            }
        }

        return retVal;
    }

    public static bool HasRight(string right)
    {
        bool retVal;

        try
        {
            retVal = ((RightsPrincipal)Thread.CurrentPrincipal).HasRight(right);
        }
        catch
        {
            retVal = false;
        }

        return retVal;
    }

    public static bool IsInRole2(string role)
    {
        bool retVal;

        try
        {
            retVal = ((RightsPrincipal)Thread.CurrentPrincipal).IsInRole(role);
        }
        catch
        {
            retVal = false;
        }

        return retVal;
    }
}
