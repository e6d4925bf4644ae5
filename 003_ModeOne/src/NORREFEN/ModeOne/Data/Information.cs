/*
 * Holds static data for rights handling. The static constructor loads two byte arrays from the
 * design resources, and the two internal SecureString properties convert the first array on first
 * access and cache the result. GetRightDescription maps a Rights value to a description text, and
 * MakeRightString builds the string form of a right that CurrentUser.GetRights checks.
 */
using System.Security;
using System.Security.Principal;

using NORREFEN.ModeOne.Design.Properties;

using NORREFEN.ModeOne.Design.Language;

namespace NORREFEN.ModeOne.Data
{
    public static partial class Information
    {
        private static byte[] _salt1;
        private static byte[] _salt2;
        private static SecureString _ModeOneAdmin;
        private static SecureString _ModeOneAdminPassword;

        internal static SecureString ModeOneAdmin
        {
            get
            {
                // Built lazily and cached, so the conversion runs once unless the field is cleared
                // again.
                if (_ModeOneAdmin == null)
                    _ModeOneAdmin = CryptoMaterial.BytesToSecureString(_salt1, true);

                return _ModeOneAdmin;
            }
        }

        internal static SecureString ModeOneAdminPassword
        {
            get
            {
                if (_ModeOneAdminPassword == null)
                    _ModeOneAdminPassword = CryptoMaterial.BytesToSecureString(_salt1, true);

                return _ModeOneAdminPassword;
            }
        }

        public static string GetRightDescription(Rights right)
        {
            string retVal;
            int value = (int)right;

            // Values 0 to 13, 15 and 16 give an empty string; any other value, e.g. 14 or 17,
            // gives the unknown text.
            if ((value >= 0 && value <= 13) || value == 15 || value == 16)
                retVal = string.Empty;
            else
                retVal = Lang.TextUnknown;

            return retVal;
        }
        public static string MakeRightString(Rights right)
        {
            // The enum name is appended to the ExecuteConfiguration prefix, so Rights.SetRights
            // becomes that prefix followed by "SetRights".
            string retVal = ModeOneDatabase.ExecuteConfiguration + right.ToString();

            return retVal;
        }
        static Information()
        {
            _salt1 = Resources.SaltyLong;
            _salt2 = Resources.SaltyShort;

            _ModeOneAdmin = null;
            _ModeOneAdminPassword = null;
        }
    }
}
