/*
 * Runs SQL Server commands while keeping the server, catalog, credentials and command text in
 * SecureString copies. A constructor stores these values. SetCommand creates the SqlCommand and
 * keeps its text, and AddParameter adds parameters to that command. OpenReader, ExecuteNonQuery or
 * ExecuteScalar then build a connection string with dynamicConnectionText, open a new connection
 * and copy the command text into the command only for the run. IsConnectionPossible tests
 * reachability on its own, using a throwaway command. Dispose releases the command, its connection
 * and the stored secure values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security;
using System.Text;
using NORREFEN.ModeOne.Design.Language;

internal class SecureSqlCommand : IDisposable
{
    /// <summary>
    /// Marker inside TestSqlCommandText; IsConnectionPossible replaces it with the stored catalog
    /// name.
    /// </summary>
    private const string NamePlaceholder = "#NAME#";

    /// <summary>
    /// Template for the reachability probe; for a catalog "M1" it becomes "USE M1;".
    /// </summary>
    private const string TestSqlCommandText = "USE #NAME#;";

    #region Memebers

    /// <summary>
    /// 'sqlCommand' An object that holds the initialized SqlCommand for this instance of the SecureSqlCommand class.
    /// </summary>
    SqlCommand sqlCommand = null;
    /// <summary>
    /// Copy of the text last given to SetCommand. The execute methods check this field, not
    /// sqlCommand.CommandText, to decide whether a command is ready.
    /// </summary>
    SecureString sqlCommandText = null;

    SecureString sqlDatabaseServer = null;
    SecureString sqlUserName = null;
    SecureString sqlUserPassword = null;

    /// <summary>
    /// Catalog used by every execute call. IsConnectionPossible names it only in its USE statement,
    /// because that probe connects to master.
    /// </summary>
    SecureString sqlDatabaseCatalog = null;
    /// <summary>
    /// Chooses between User ID/Password and Integrated Security=SSPI in dynamicConnectionText; the
    /// two-argument constructor leaves it false.
    /// </summary>
    bool useSqlServerAuthentication = false;
    /// <summary>
    /// Lazily built SecureString form of TestSqlCommandText, filled on first read of Query01 and
    /// reused afterwards.
    /// </summary>
    SecureString testSqlCommandText = null;

    #endregion

    #region Contstructors

    /// <summary>
    /// Instance of SecureSqlCommand. This constructor stores copies of the Server and Catalog for this instance.
    /// </summary>
    /// <param name="sqlDatabaseServer">'server' Must be set to the address of the SQL Server Instance. Set to (local) for local servers.</param>
    /// <param name="sqlDatabaseCatalog">'catalog' Must be set to the exact presentation of the Module One Database.</param>
    public SecureSqlCommand(SecureString sqlDatabaseServer, SecureString sqlDatabaseCatalog)
    {
        // Each argument is checked for null and for zero length, and both cases throw before
        // anything is copied.
        if (sqlDatabaseServer == null) throw new ArgumentNullException("sqlDatabaseServer");
        if (sqlDatabaseServer.Length == 0) throw new ArgumentNullException("sqlDatabaseServer");
        if (sqlDatabaseCatalog == null) throw new ArgumentNullException("sqlDatabaseCatalog");
        if (sqlDatabaseCatalog.Length == 0) throw new ArgumentNullException("sqlDatabaseCatalog");

        try
        {
            // Copies are stored, so the caller may dispose its own SecureStrings after
            // construction without affecting this instance.
            this.sqlDatabaseServer = sqlDatabaseServer.Copy();
            this.sqlDatabaseCatalog = sqlDatabaseCatalog.Copy();
        }
        finally
        {
        }
    }

    /// <summary>
    /// Instance of SecureSqlCommand, sets the authentication type according to the argument useSqlServerAuthentication.
    /// </summary>
    /// <param name="sqlDatabaseServer">'server' Must be set to the address of the SQL Server Instance. Set to (local) for local servers.</param>
    /// <param name="sqlDatabaseCatalog">'catalog' Must be set to the exact presentation of the Module One Database.</param>
    /// <param name="useSqlServerAuthentication">Set to true if using SQL AUthentication, false for Windows Only</param>
    /// <param name="sqlUserName">The SqlUser</param>
    /// <param name="sqlUserPassword">The Password for this User</param>
    public SecureSqlCommand(SecureString sqlDatabaseServer,
                            SecureString sqlDatabaseCatalog,
                            bool useSqlServerAuthentication,
                            SecureString sqlUserName,
                            SecureString sqlUserPassword)
    {
        if (sqlDatabaseServer == null) throw new ArgumentNullException("sqlDatabaseServer");
        if (sqlDatabaseServer.Length == 0) throw new ArgumentNullException("sqlDatabaseServer");
        if (sqlDatabaseCatalog == null) throw new ArgumentNullException("sqlDatabaseCatalog");
        if (sqlDatabaseCatalog.Length == 0) throw new ArgumentNullException("sqlDatabaseCatalog");
        if (sqlUserName == null) throw new ArgumentNullException("sqlUserName");
        if (sqlUserName.Length == 0) throw new ArgumentNullException("sqlUserName");
        if (sqlUserPassword == null) throw new ArgumentNullException("sqlUserPassword");
        if (sqlUserPassword.Length == 0) throw new ArgumentNullException("sqlUserPassword");

        try
        {
            this.sqlDatabaseServer = sqlDatabaseServer.Copy();
            this.sqlDatabaseCatalog = sqlDatabaseCatalog.Copy();
            // The flag is stored as given, but both the user name and the password are required to
            // be non-empty even when it is false.
            this.useSqlServerAuthentication = useSqlServerAuthentication;
            this.sqlUserName = sqlUserName.Copy();
            this.sqlUserPassword = sqlUserPassword.Copy();
        }
        finally
        {
        }
    }

    #endregion

    #region Interface Methods

    /// <summary>
    /// Dispose needed class objects
    /// </summary>
    public void Dispose()
    {
        // Each field is nulled after release, so a second call to Dispose finds nothing to do.
        if (sqlCommand != null)
        {
            if (sqlCommand.Connection != null)
            {
                // The connection is closed and its connection string cleared before it is
                // disposed. This covers the connection OpenReader leaves open for its reader.
                if (sqlCommand.Connection.State == ConnectionState.Open)
                    sqlCommand.Connection.Close();
                sqlCommand.Connection.ConnectionString = null;
                sqlCommand.Connection.Dispose();
                sqlCommand.Connection = null;
            }
            CryptoMaterial.ZeroString(sqlCommand.CommandText);
            sqlCommand.Dispose();
            sqlCommand = null;
        }

        if (sqlCommandText != null)
        {
            sqlCommandText.Dispose();
            sqlCommandText = null;
        }

        // The stored server, catalog and credentials are released last, after the command and its
        // text.
        if (sqlDatabaseServer != null)
        {
            sqlDatabaseServer.Dispose();
            sqlDatabaseServer = null;
        }


        if (sqlDatabaseCatalog != null)
        {
            sqlDatabaseCatalog.Dispose();
            sqlDatabaseCatalog = null;
        }

        if (sqlUserName != null)
        {
            sqlUserName.Dispose();
            sqlUserName = null;
        }

        if (sqlUserPassword != null)
        {
            sqlUserPassword.Dispose();
            sqlUserPassword = null;
        }
    }

    public bool IsConnectionPossible
    {
        get
        {
            // After Dispose these fields are null, so the property throws here instead of
            // returning false.
            if (sqlDatabaseServer == null || sqlDatabaseServer.Length == 0) throw new InvalidOperationException(Lang.InvalidOperationException_NoSqlConnectionData);
            if (sqlDatabaseCatalog == null || sqlDatabaseCatalog.Length == 0) throw new InvalidOperationException(Lang.InvalidOperationException_NoSqlConnectionData);

            var command = new SqlCommand();
            object scalar = null;

            try
            {
                // The probe uses its own SqlCommand and connection, so it never touches sqlCommand
                // or a reader opened from it.
                command.Connection = new SqlConnection();

                // dynamicConnectionText(true) points the connection at master, so the login can
                // succeed even when the target catalog cannot be used; the USE statement below
                // then tests the catalog.
                command.Connection.ConnectionString = CryptoMaterial.SecureStringToString(dynamicConnectionText(true), true);
                if (command.Connection == null) return false;
                if (command.Connection.State != ConnectionState.Open) command.Connection.Open();
                if (command.Connection.State != ConnectionState.Open) return false;

                command.CommandText =
                    CryptoMaterial.SecureStringToString(Query01, false).Replace(NamePlaceholder, CryptoMaterial.SecureStringToString(sqlDatabaseCatalog, false));
                command.CommandType = CommandType.Text;
                // "USE" returns no rows, so the scalar is always null; a catalog that cannot be
                // reached throws instead, so getting here without an error means reachable.
                scalar = command.ExecuteScalar();

            }
            catch
            {
                // Any failure counts as unreachable: a bad server, failed login, timeout or
                // missing catalog all end up here.
                return false;
            }
            finally
            {
                if (command != null)
                {
                    if (command.Connection != null)
                    {
                        if (command.Connection.State == ConnectionState.Open)
                            command.Connection.Close();

                        // Database and DataSource are read back from the connection and passed to
                        // ZeroString before the connection is disposed.
                        CryptoMaterial.ZeroString(command.Connection.Database);
                        CryptoMaterial.ZeroString(command.Connection.DataSource);

                        command.Connection.Dispose();
                        command.Connection = null;
                    }

                    CryptoMaterial.ZeroString(command.CommandText);

                    command.Dispose();
                }
                command = null;
                scalar = null;
            }
            // Reached only when no exception was caught, because the catch block has already
            // returned false.
            return true;
        }
    }

    private SecureString Query01
    {
        get
        {
            // Reuses the cached SecureString, so the UTF-8 conversion runs once per instance.
            if (testSqlCommandText != null)
                return testSqlCommandText;

            testSqlCommandText = CryptoMaterial.BytesToSecureString(Encoding.UTF8.GetBytes(TestSqlCommandText), false);

            return testSqlCommandText;
        }
    }

    public void AddParameter(string parameterName, SqlDbType parameterType, object parameterValue)
    {

        try
        {
            // SetCommand must be called first. It replaces sqlCommand with a new SqlCommand, so
            // parameters added before a later SetCommand are not on the command that runs.
            if (sqlCommand == null)
                throw new InvalidOperationException(Lang.InvalidOperationException_NoSqlCommand);
        }
        catch
        {
            parameterName = null;
            parameterValue = null;
            throw;
        }

        // Every "@" is removed and exactly one is put back, so "@@id" becomes "id" and is added as
        // "@id".
        parameterName = parameterName.Replace("@", "");

        try
        {
            sqlCommand.Parameters.Add("@" + parameterName, parameterType).Value = parameterValue;
        }
        finally
        {
            // The local copies are cleared whether or not Add succeeds; the value itself stays in
            // the parameter collection.
            parameterName = null;
            parameterValue = null;
        }
    }

    public void SetCommand(CommandType sqlCommandType, SecureString sqlCommandText)
    {
        if (sqlCommandText == null) throw new ArgumentNullException("sqlCommandText");
        if (sqlCommandText.Length == 0) throw new ArgumentNullException("sqlCommandText");
        // Uses a 20-second timeout and leaves the caller's SecureString undisposed.
        SetCommand(sqlCommandType, sqlCommandText, 20, false);
    }

    public void SetCommand(CommandType sqlCommandType, SecureString sqlCommandText, bool disposeParameters)
    {
        try
        {
            if (sqlCommandText == null) throw new ArgumentNullException("sqlCommandText");
            if (sqlCommandText.Length == 0) throw new ArgumentNullException("sqlCommandText");
        }
        catch
        {
            // When disposeParameters is true, the caller hands over the SecureString, so it is
            // disposed even when validation fails.
            if (disposeParameters && sqlCommandText != null)
            {
                sqlCommandText.Dispose();
            }
            throw;
        }

        SetCommand(sqlCommandType, sqlCommandText, 20, disposeParameters);
    }

    public void SetCommand(CommandType sqlCommandType, SecureString sqlCommandText, int sqlCommandTimeout)
    {
        if (sqlCommandText == null) throw new ArgumentNullException("sqlCommandText");
        if (sqlCommandText.Length == 0) throw new ArgumentNullException("sqlCommandText");

        // Keeps ownership with the caller by passing disposeParameters as false.
        SetCommand(sqlCommandType, sqlCommandText, sqlCommandTimeout, false);
    }

    public void SetCommand(CommandType sqlCommandType, SecureString sqlCommandText,
        int sqlCommandTimeout, bool disposeParameters)
    {
        try
        {
            if (sqlCommandText == null) throw new ArgumentNullException("sqlCommandText");
            if (sqlCommandText.Length == 0) throw new ArgumentNullException("sqlCommandText");
        }
        catch
        {
            if (disposeParameters)
            {
                if (sqlCommandText != null)
                {
                    sqlCommandText.Dispose();
                }
            }
            throw;
        }

        try
        {
            // A new SqlCommand replaces any earlier one, so parameters and settings from a
            // previous SetCommand do not carry over.
            sqlCommand = new SqlCommand();
            sqlCommand.CommandType = sqlCommandType;
            // Zero or a negative timeout keeps the SqlCommand default of 30 seconds; for example,
            // 0 gives 30 and 45 gives 45.
            sqlCommand.CommandTimeout = sqlCommandTimeout > 0 ? sqlCommandTimeout : sqlCommand.CommandTimeout;
            // The text is copied before the finally block may dispose the caller's instance, so
            // the stored copy outlives it.
            this.sqlCommandText = sqlCommandText.Copy();
        }
        finally
        {
            if (disposeParameters)
            {
                if (sqlCommandText != null)
                {
                    sqlCommandText.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Builds the connection string one character at a time into a read-only SecureString. For
    /// example, server "(local)", catalog "M1", Windows authentication and useMasterCatalog false
    /// give "Data Source=(local);Initial Catalog=M1;Integrated Security=SSPI;Pooling=False".
    /// Passing true puts "master" in place of the catalog.
    /// </summary>
    SecureString dynamicConnectionText(bool useMasterCatalog)
    {
        SecureString result = new SecureString();
        // All four values are turned into plain strings up front, including the user name and
        // password when SSPI is used; the finally block passes each one to ZeroString.
        string serv = CryptoMaterial.SecureStringToString(sqlDatabaseServer, false);
        string data = CryptoMaterial.SecureStringToString(sqlDatabaseCatalog, false);
        string user = CryptoMaterial.SecureStringToString(sqlUserName, false);
        string pswd = CryptoMaterial.SecureStringToString(sqlUserPassword, false);
        try
        {
            result.AppendChar('D');
            result.AppendChar('a');
            result.AppendChar('t');
            result.AppendChar('a');
            result.AppendChar(' ');
            result.AppendChar('S');
            result.AppendChar('o');
            result.AppendChar('u');
            result.AppendChar('r');
            result.AppendChar('c');
            result.AppendChar('e');
            result.AppendChar('=');

            // Characters are appended one by one so the server name is added to the SecureString
            // without building a joined plain connection string.
            for (int i = 0; i < serv.Length; i++)
                result.AppendChar(Convert.ToChar(serv.Substring(i, 1)));

            result.AppendChar(';');

            result.AppendChar('I');
            result.AppendChar('n');
            result.AppendChar('i');
            result.AppendChar('t');
            result.AppendChar('i');
            result.AppendChar('a');
            result.AppendChar('l');
            result.AppendChar(' ');
            result.AppendChar('C');
            result.AppendChar('a');
            result.AppendChar('t');
            result.AppendChar('a');
            result.AppendChar('l');
            result.AppendChar('o');
            result.AppendChar('g');
            result.AppendChar('=');

            if (useMasterCatalog)
            {
                result.AppendChar('m');
                result.AppendChar('a');
                result.AppendChar('s');
                result.AppendChar('t');
                result.AppendChar('e');
                result.AppendChar('r');
            }
            else
            {
                for (int i = 0; i < data.Length; i++)
                    result.AppendChar(Convert.ToChar(data.Substring(i, 1)));
            }

            result.AppendChar(';');

            // With SQL authentication, "User ID=...;Password=...;" replaces the Integrated
            // Security clause; the two never appear together.
            if (useSqlServerAuthentication)
            {
                result.AppendChar('U');
                result.AppendChar('s');
                result.AppendChar('e');
                result.AppendChar('r');
                result.AppendChar(' ');
                result.AppendChar('I');
                result.AppendChar('D');
                result.AppendChar('=');

                for (int i = 0; i < user.Length; i++)
                    result.AppendChar(Convert.ToChar(user.Substring(i, 1)));

                result.AppendChar(';');

                result.AppendChar('P');
                result.AppendChar('a');
                result.AppendChar('s');
                result.AppendChar('s');
                result.AppendChar('w');
                result.AppendChar('o');
                result.AppendChar('r');
                result.AppendChar('d');
                result.AppendChar('=');

                for (int i = 0; i < pswd.Length; i++)
                    result.AppendChar(Convert.ToChar(pswd.Substring(i, 1)));

                result.AppendChar(';');
            }
            else
            {
                result.AppendChar('I');
                result.AppendChar('n');
                result.AppendChar('t');
                result.AppendChar('e');
                result.AppendChar('g');
                result.AppendChar('r');
                result.AppendChar('a');
                result.AppendChar('t');
                result.AppendChar('e');
                result.AppendChar('d');
                result.AppendChar(' ');
                result.AppendChar('S');
                result.AppendChar('e');
                result.AppendChar('c');
                result.AppendChar('u');
                result.AppendChar('r');
                result.AppendChar('i');
                result.AppendChar('t');
                result.AppendChar('y');
                result.AppendChar('=');
                result.AppendChar('S');
                result.AppendChar('S');
                result.AppendChar('P');
                result.AppendChar('I');
                result.AppendChar(';');
            }

            // With pooling off, closing a connection ends its server session rather than returning
            // it to a pool, so each execute call opens a new physical connection.
            result.AppendChar('P');
            result.AppendChar('o');
            result.AppendChar('o');
            result.AppendChar('l');
            result.AppendChar('i');
            result.AppendChar('n');
            result.AppendChar('g');
            result.AppendChar('=');
            result.AppendChar('F');
            result.AppendChar('a');
            result.AppendChar('l');
            result.AppendChar('s');
            result.AppendChar('e');

            // Making the result read-only stops callers from appending to the finished string.
            result.MakeReadOnly();
        }
        finally
        {
            CryptoMaterial.ZeroString(serv);
            CryptoMaterial.ZeroString(data);
            CryptoMaterial.ZeroString(user);
            CryptoMaterial.ZeroString(pswd);
        }
        return result;
    }

    /// <summary>
    /// Returns a reader whose connection is still open. Closing the reader does not dispose that
    /// connection; Dispose on this instance does.
    /// </summary>
    public SqlDataReader OpenReader()
    {
        if (sqlCommand == null) throw new InvalidOperationException(Lang.InvalidOperationException_NoSqlCommand);
        if (sqlCommandText == null) throw new InvalidOperationException(Lang.InvalidOperationException_NoSqlCommand);
        if (sqlCommandText.Length == 0) throw new InvalidOperationException(Lang.InvalidOperationException_NoSqlCommand);

        SqlDataReader data;

        try
        {
            // A new connection is created for each call and always uses the stored catalog rather
            // than master.
            sqlCommand.Connection = new SqlConnection();
            sqlCommand.Connection.ConnectionString = CryptoMaterial.SecureStringToString(dynamicConnectionText(false), true);
            // A SqlConnection that has just been created is never open, so this check always leads
            // to Open.
            bool flag_sco = !(sqlCommand.Connection.State == ConnectionState.Open);
            if (flag_sco)
            {
                sqlCommand.Connection.Open();
            }
            // The plain command text is put into the command only just before execution and is
            // passed to ZeroString in the finally block below.
            sqlCommand.CommandText = CryptoMaterial.SecureStringToString(sqlCommandText, false);

            data = sqlCommand.ExecuteReader();
        }
        finally
        {
            // Only the command text is handled here; the connection stays attached because the
            // returned reader still needs it.
            CryptoMaterial.ZeroString(sqlCommand.CommandText);
        }

        return data;
    }

    /// <summary>
    /// Runs the stored command and discards the affected-row count; the connection is disposed in
    /// the finally block whether or not the command succeeds.
    /// </summary>
    public void ExecuteNonQuery()
    {
        if (sqlCommand == null) throw new InvalidOperationException(Lang.InvalidOperationException_NoSqlCommand);
        if (sqlCommandText == null) throw new InvalidOperationException(Lang.InvalidOperationException_NoSqlCommand);
        if (sqlCommandText.Length == 0) throw new InvalidOperationException(Lang.InvalidOperationException_NoSqlCommand);

        try
        {
            sqlCommand.Connection = new SqlConnection();
            sqlCommand.Connection.ConnectionString = CryptoMaterial.SecureStringToString(dynamicConnectionText(false), true);
            bool flag_sco = !(sqlCommand.Connection.State == ConnectionState.Open);
            if (flag_sco)
            {
                sqlCommand.Connection.Open();
            }
            sqlCommand.CommandText = CryptoMaterial.SecureStringToString(sqlCommandText, false);

            sqlCommand.ExecuteNonQuery();
        }
        finally
        {
            // Disposing the connection here means each call opens a new one, so a later call does
            // not depend on this one's connection.
            if (sqlCommand.Connection != null)
            {
                sqlCommand.Connection.Dispose();
                sqlCommand.Connection = null;
            }

            CryptoMaterial.ZeroString(sqlCommand.CommandText);
        }
    }

    /// <summary>
    /// Returns the first column of the first row, or null if there are no rows, and disposes the
    /// connection before returning.
    /// </summary>
    public object ExecuteScalar()
    {
        if (sqlCommand == null) throw new InvalidOperationException(Lang.InvalidOperationException_NoSqlCommand);
        if (sqlCommandText == null) throw new InvalidOperationException(Lang.InvalidOperationException_NoSqlCommand);
        if (sqlCommandText.Length == 0) throw new InvalidOperationException(Lang.InvalidOperationException_NoSqlCommand);

        object scalar;

        try
        {
            sqlCommand.Connection = new SqlConnection();
            sqlCommand.Connection.ConnectionString = CryptoMaterial.SecureStringToString(dynamicConnectionText(false), true);
            bool flag_sco = !(sqlCommand.Connection.State == ConnectionState.Open);
            if (flag_sco)
            {
                sqlCommand.Connection.Open();
            }
            sqlCommand.CommandText = CryptoMaterial.SecureStringToString(sqlCommandText, false);

            scalar = sqlCommand.ExecuteScalar();
        }
        finally
        {
            if (sqlCommand.Connection != null)
            {
                sqlCommand.Connection.Dispose();
                sqlCommand.Connection = null;
            }

            // ZeroString is applied to the command text after the connection is released, whether
            // or not execution threw.
            CryptoMaterial.ZeroString(sqlCommand.CommandText);
        }

        return scalar;
    }

    #endregion
}
