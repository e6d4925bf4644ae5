/*
 * Runs database installation scripts that are stored as string resources. ListInstallationObjects
 * gathers the matching resource strings into a key-sorted list; Count reports how many there are,
 * and Install executes each one. Both public methods require a non-null handler and a right held
 * by the current user. They report progress, errors and completion through that handler with a
 * null sender.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Security;

using NORREFEN.ModeOne.Design.Language;
using NORREFEN.ModeOne.Design.Properties;
using System.Windows.Forms;

namespace NORREFEN.ModeOne.Data
{
    public static class InstallationObjects
    {
        public static void Count(EventHandler<ModeOneDataEventArgs> dataExchange)
        {
            // The handler is checked before the right, so a null handler throws
            // ArgumentNullException even for a user without SetRights. The right is looked up by
            // its bare enum name.
            if (dataExchange == null)
                throw new ArgumentNullException(ExceptionParameters.AsInvalidEventHandler);
            else if (!CurrentUser.HasRight(Rights.SetRights.ToString()))
                throw new SecurityException(Lang.ErrorMissingRight);
            else
            {
                int no = ListInstallationObjects().Count;

                try
                {
                    // The count goes out on its own line; e.g. five objects send
                    // Environment.NewLine followed by "5". Any exception thrown by the handler is
                    // swallowed.
                    dataExchange(null, new ModeOneDataEventArgs(Environment.NewLine + no.ToString(CultureInfo.CurrentCulture)));
                }
                catch
                {
                    ;
                }
            }
        }

        private static SortedList ListInstallationObjects()
        {
            // Asks for the current-culture resource set, loading it if needed and falling back to
            // parent cultures. A null set yields an empty list.
            ResourceSet r = Resources.ResourceManager.GetResourceSet(CultureInfo.CurrentCulture, true, true);
            IDictionaryEnumerator ide = null;
            SortedList retVal = new SortedList();

            try
            {
                if (r != null)
                {
                    ide = r.GetEnumerator();

                    while (ide.MoveNext())
                    {
                        // Keeps only string values whose key starts with the install-object
                        // marker. The SortedList orders them by key, which fixes the order in
                        // which Install runs them.
                        if (ide.Key.ToString().StartsWith(ModeOneConfiguration.MarkupInstallObject, StringComparison.CurrentCulture) && ide.Value.GetType() == typeof(string))
                            retVal.Add(ide.Key.ToString(), ide.Value.ToString());

                        // Pumps the Windows message queue for each resource so the UI stays
                        // responsive during the scan.
                        Application.DoEvents();
                    }
                }
            }
            finally
            {
                ide = null;
            }

            return retVal;
        }

        public static void Install(EventHandler<ModeOneDataEventArgs> dataExchange)
        {
            SecureSqlCommand instExecuteQuery = null;
            string currentDirectory = string.Empty;
            bool cheque = false;

            if (dataExchange == null)
                throw new ArgumentNullException(ExceptionParameters.AsInvalidEventHandler);
            else if (!CurrentUser.HasRight(Rights.ProcedureRights.ToString()))
                throw new SecurityException(Lang.ErrorMissingRight);
            else
            {
                string[] messages = null;

                try
                {
                    try
                    {
                        foreach (DictionaryEntry entry in ListInstallationObjects())
                        {
                            // Keys containing the provider marker, compared in upper case, connect
                            // to InitialCatalog; all other keys connect to DatabaseCatalog.
                            if (entry.Key.ToString().ToUpper(CultureInfo.CurrentCulture).IndexOf(ModeOneConfiguration.MarkupProvider, StringComparison.CurrentCulture) >= 0)
                                instExecuteQuery = new SecureSqlCommand(ModeOneConfiguration.DatabaseServer, CryptoMaterial.StringToSecureString(ModeOneConfiguration.InitialCatalog), ModeOneConfiguration.UseSqlServerAuthentication, ModeOneConfiguration.DatabaseUserName, ModeOneConfiguration.DatabasePassword);
                            else
                                instExecuteQuery = new SecureSqlCommand(ModeOneConfiguration.DatabaseServer, ModeOneConfiguration.DatabaseCatalog, ModeOneConfiguration.UseSqlServerAuthentication, ModeOneConfiguration.DatabaseUserName, ModeOneConfiguration.DatabasePassword);

                            // Replaces the central-server marker in the script text with the plain
                            // catalog name.
                            currentDirectory = entry.Value.ToString().Replace(ModeOneConfiguration.MarkupCentralServer, CryptoMaterial.SecureStringToString(ModeOneConfiguration.DatabaseCatalog));
                            cheque = currentDirectory.ToUpper().EndsWith(ModeOneConfiguration.ExtensionSql);

                            // When the upper-cased text ends with the SQL extension marker, its
                            // last three characters are removed before splitting.
                            if (cheque)
                                currentDirectory = currentDirectory.Substring(0, currentDirectory.Length - 3);

                            // Cuts the script at the separator, line-feed and carriage-return
                            // markers and drops empty pieces. Each piece then runs in order as its
                            // own non-query command.
                            messages = currentDirectory.ToString().Split(new string[] { ModeOneConfiguration.MarkupExecuteSeparator, ModeOneConfiguration.MarkupExecuteLineFeed, ModeOneConfiguration.MarkupExecuteCarriageReturn }, StringSplitOptions.RemoveEmptyEntries);

                            for (int x = 0; x < messages.Length; x++)
                            {
                                instExecuteQuery.SetCommand(CommandType.Text, CryptoMaterial.StringToSecureString(messages[x], true), true);
                                instExecuteQuery.ExecuteNonQuery();
                            }

                            dataExchange(null, new ModeOneDataEventArgs("Database: "));

                            Application.DoEvents();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Returning here still runs the finally block, but the information and
                        // finished messages below are never sent.
                        dataExchange(null, new ModeOneDataEventArgs(new EventLogMessage(EventLogEntryType.Error, ex, true)));

                        return;
                    }
                }
                finally
                {
                    // Disposes the command and passes each script piece and the working text to
                    // CryptoMaterial.ClearString, whether the loop finished or failed.
                    if (instExecuteQuery != null)
                        instExecuteQuery.Dispose();
                    if (messages != null)
                    {
                        for (int a = 0; a < messages.Length; a++)
                            CryptoMaterial.ClearString(messages[a]);

                        messages = null;
                    }

                    CryptoMaterial.ClearString(currentDirectory);
                    currentDirectory = null;
                }

                dataExchange(null, new ModeOneDataEventArgs(new EventLogMessage(EventLogEntryType.Information, Lang.InstallDatabaseObjects, true)));

                dataExchange(null, new ModeOneDataEventArgs(ExceptionParameters.AsOperationFinished));
            }
        }
    }
}
