namespace LicenseRuntime
{
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Globalization;
    using System.Security;
    using System.Text;
    using NORREFEN.Helper.Intern;
    using NORREFEN.ULM.Licensing.Classes;

    /// <summary>
    /// Run-time store of the licence: the values and settings of the last decrypted licence file,
    /// the application's own values (appSettings of the configuration file) and the day counts
    /// derived from the licence's dates.
    /// A licence file is text in code page 1252: Base64 of the TripleDES-encrypted lines
    /// "key:value|key:value|" (the licence values) and, optionally, a second such line (the
    /// settings). The key is characters 0 to 23 of the AppKeyPublic value.
    /// </summary>
    internal static class ClockSource
    {
        private static Hashtable mLicenseValues = new Hashtable();
        private static Hashtable mSettings = new Hashtable();
        private static bool mMachineBound = true;

        public static Hashtable GetLicenseValues()
        {
            return mLicenseValues;
        }

        public static Hashtable GetSettings()
        {
            return mSettings;
        }

        /// <summary>
        /// The values the application itself is configured with.
        /// </summary>
        public static Hashtable AppInstance()
        {
            Hashtable values = new Hashtable();
            foreach (string key in ConfigurationManager.AppSettings.AllKeys)
            {
                values[key] = ConfigurationManager.AppSettings[key];
            }
            return values;
        }

        /// <summary>
        /// The day of the evaluation that runs today (1 on its first day), or 0 without an
        /// evaluation start in the licence.
        /// </summary>
        public static int GetEvaluationCount()
        {
            DateTime start;
            if (!TryGetDate(LicenseManager.EvaluationStart, out start))
            {
                return 0;
            }
            return (DateTime.Today - start).Days + 1;
        }

        /// <summary>
        /// The days left until the licence expires; without an expiration date, the warning period.
        /// </summary>
        public static int GetObsolescencePeriod()
        {
            DateTime end;
            if (!TryGetDate(LicenseManager.ExpirationDate, out end))
            {
                return LicenseManager.AlertBeforeExpirationDays;
            }
            return (end - DateTime.Today).Days;
        }

        /// <summary>
        /// When bound, a licence that names another machine's hardware id is refused on decryption.
        /// </summary>
        public static void SetMachineBound(bool machineBound)
        {
            mMachineBound = machineBound;
        }

        /// <summary>
        /// Decrypts a licence file and makes its values and settings the current ones. Throws
        /// SecurityException for a licence of another machine (when bound) and a cryptographic or
        /// format exception for anything that is not a licence file.
        /// </summary>
        public static void DecryptStoredLicenseFile(byte[] license)
        {
            mLicenseValues = new Hashtable();
            mSettings = new Hashtable();
            if (license == null || license.Length == 0)
            {
                throw new ArgumentNullException("license");
            }
            string text;
            using (Cryptography cryptography = new Cryptography(LicenseManager.GetSecureValue(LicenseManager.AppKeyPublic), 0, 24))
            {
                text = cryptography.TripleDESDecryptString(Encoding.GetEncoding(1252).GetString(license).Trim(), 1252, true, false);
            }
            string[] lines = text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Hashtable values = Parse(lines[0]);
            Hashtable settings = lines.Length > 1 ? Parse(lines[1]) : new Hashtable();
            if (mMachineBound && values.ContainsKey(LicenseManager.HardwareIdV2)
                && values[LicenseManager.HardwareIdV2].ToString() != LicenseManager.GetValue(LicenseManager.HardwareIdV2))
            {
                throw new SecurityException(LicenseManager.TranslateState(LicenseState.InvalidHardware, false));
            }
            mLicenseValues = values;
            mSettings = settings;
        }

        private static Hashtable Parse(string line)
        {
            Hashtable values = new Hashtable();
            foreach (string pair in line.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Keys may hold colons themselves (e.g. "computerInformation:amount"); the value
                // follows the last one.
                int colon = pair.LastIndexOf(':');
                if (colon <= 0)
                {
                    throw new FormatException(pair);
                }
                values[pair.Substring(0, colon)] = pair.Substring(colon + 1);
            }
            return values;
        }

        private static bool TryGetDate(string key, out DateTime date)
        {
            date = DateTime.MinValue;
            return mLicenseValues.ContainsKey(key)
                && DateTime.TryParseExact(mLicenseValues[key].ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }
    }
}
