namespace NORREFEN.ULM.Licensing
{
    using System;
    using System.ComponentModel;
    using NORREFEN.ULM.Licensing.Classes;

    /// <summary>
    /// The provider that Program names for its start check. It grants a licence only when the
    /// stored licence file of this machine is valid (Ok, or a state that still lets the licence
    /// run: expiry refresh, maintenance warning, unregistered user); otherwise it refuses.
    /// </summary>
    internal class LicenseKeyProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            LicenseState state = Classes.LicenseManager.HasValidLicense(String.Empty, null, null, false, false);
            if (Classes.LicenseManager.IsAccepted(state))
            {
                return new KeyLicense(Classes.LicenseManager.GetValue(Classes.LicenseManager.LicenseNo));
            }
            if (allowExceptions)
            {
                throw new LicenseException(type, instance, Classes.LicenseManager.TranslateState(state, false));
            }
            return null;
        }

        private sealed class KeyLicense : License
        {
            private readonly string mLicenseKey;

            public KeyLicense(string licenseKey)
            {
                mLicenseKey = licenseKey;
            }

            public override string LicenseKey
            {
                get { return mLicenseKey; }
            }

            public override void Dispose()
            {
            }
        }
    }
}
