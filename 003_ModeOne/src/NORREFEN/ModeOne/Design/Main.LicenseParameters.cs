/*
 * Reads license parameters from the form's SecureValues sorted list, whose keys are stored encoded
 * and whose values are SecureString. One method finds a single value by matching the requested
 * name against each decoded key, ignoring case; the other joins every value and decoded key into
 * one delimited SecureString. Both return null when the list is null or empty. Both build a
 * CryptoMaterial helper from A0 and B0 to decode keys, and both hold a Monitor lock on the list
 * while enumerating it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NORREFEN.ModeOne.Data;
using System.Threading;
using NORREFEN.ModeOne.Data.RightsManagement;
using System.Security;
using NORREFEN.Helper.GUI;
namespace NORREFEN.ModeOne.Design
{
	public partial class Main : Form, IModeOneMain
	{
        #region "Licensing"

        #region "Helper Functions"
        /// <summary>
        /// Gets a license parameter from the already decrypted parameters.
        /// </summary>
        public SecureString GetLicenseParameterValue(SecureString parameterName)
        {
            SecureString result = null;

            // A null or empty list returns null before any helper is built or lock is taken.
            if(SecureValues == null)
            {
                result = null;
            }
            else if (this.SecureValues.Count == 0)
            {
                result = null;
            }
            else
            {
                // Polls every 10 ms until isBusy clears, with no timeout, before reading the list.
                while (isBusy)
                {
                    Thread.Sleep(10);
                }

                using (CryptoMaterial helper = new CryptoMaterial(A0, 5, 24))
                {
                    // LoadVector(B0) has to run before any DecodeString call on this helper.
                    helper.LoadVector(B0);

                    bool lockWasTaken = false;
                    // The lock is taken on a local copy of the reference, so Exit releases the
                    // same object that Enter locked.
                    SortedList<string, SecureString> tempLicenseParameters = SecureValues;

                    try
                    {
                        Monitor.Enter(tempLicenseParameters, ref lockWasTaken);

                        foreach (KeyValuePair<string, SecureString> parameter in this.SecureValues)
                        {

                            // Both sides are upper-cased invariantly, so a requested "maxusers"
                            // matches a key that decodes to "MaxUsers".
                            bool isMatch = (CryptoMaterial.SecureStringToString(parameterName).ToUpperInvariant() == helper.DecodeString(parameter.Key, 1252, false, false).ToUpperInvariant());


                            if (isMatch == true)
                            {
                                // The first match wins, and the stored SecureString instance
                                // itself is returned.
                                result = parameter.Value;
                                break;
                            }
                            else
                            {
                                result = null; ;
                            }
                        }
                    }
                    finally
                    {
                        // Exit runs only when Enter actually acquired the lock.
                        if (lockWasTaken)
                            Monitor.Exit(tempLicenseParameters);
                    }
                }
            }

            return result;
        }

        public SecureString GetLicenseParameters()
        {
            SecureString result = null;
            // Despite its name, this flag only records that SecureValues is null.
            bool isSilverLight = SecureValues == null;

            if (isSilverLight)
            {
                result = null;
            }
            else if (this.SecureValues.Count == 0)
            {
                result = null;
            }
            else
            {
                string temp = string.Empty;

                try
                {
                    using (CryptoMaterial helper = new CryptoMaterial(A0, 5, 24))
                    {
                        helper.LoadVector(B0);

                        bool lockWasTaken = false;
                        SortedList<string, SecureString> tempLicenseParameters = SecureValues;

                        try
                        {
                            Monitor.Enter(tempLicenseParameters, ref lockWasTaken);

                            foreach (KeyValuePair<string, SecureString> parameter in this.SecureValues)
                            {
                                // Each entry appends value, action delimiter, upper-cased decoded
                                // key, then parameter delimiter. Two entries give value1,
                                // delimiter, KEY1, delimiter, value2, delimiter, KEY2, delimiter,
                                // ending with a trailing parameter delimiter.
                                temp += CryptoMaterial.SecureStringToString(parameter.Value);
                                temp += Constants.LICENSE_ACTION_PARAM_DELIMITER;
                                temp += helper.DecodeString(parameter.Key, 1252, false, false).ToUpperInvariant();
                                temp += Constants.LICENSE_PARAM_DELIMITER;
                            }

                        }
                        finally
                        {
                            if (lockWasTaken)
                                Monitor.Exit(tempLicenseParameters);
                        }
                    }

                    result = CryptoMaterial.StringToSecureString(temp);
                }
                finally
                {
                    // Runs even when decoding throws, and passes the accumulated plain-text string
                    // to cq.
                    CryptoMaterial.cq(temp);
                }
            }

            return result;
        }

        #endregion

        #endregion
    }
}
