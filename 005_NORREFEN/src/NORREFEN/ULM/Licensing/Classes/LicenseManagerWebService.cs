/*
 * Checks whether the licence web service can be reached and then calls it to check a date, run a
 * stored procedure or validate a licence. TestWebServiceConnection tries a direct connection, a
 * configured proxy or an autodetected proxy in turn. When a proxy refuses, it asks
 * GetAuthenticationData to collect credentials through the Windows credential dialog, while
 * BringDialogToFront raises that dialog from another thread. Each probe runs Hello on a worker
 * thread while the caller polls with a time limit, and the worker reports back through two shared
 * static flags. The proxy that worked is kept in the static Proxy field, which the later service
 * calls reuse, so TestWebServiceConnection has to succeed first for them to use the right route.
 */
using NORREFEN.Helper.Intern;
using NORREFEN.ULM.Licensing.Language;
using NORREFEN.ULM.Licensing.WebReference;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace NORREFEN.ULM.Licensing.Classes
{
  /// <summary>
  /// Class for Database Storage
  /// </summary>
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1505:AvoidUnmaintainableCode")]
  internal static class LicenseManagerWebService
  {
    #region enums and structs

    /// <summary>
    /// Bit values for the CredUIPromptForCredentials flags argument; this class only uses
    /// GENERIC_CREDENTIALS, and adds ALWAYS_SHOW_UI on the interactive retry.
    /// </summary>
    [Flags]
    private enum CREDUI_FLAGS : int
    {
      INCORRECT_PASSWORD = 0x1,
      DO_NOT_PERSIST = 0x2,
      REQUEST_ADMINISTRATOR = 0x4,
      EXCLUDE_CERTIFICATES = 0x8,
      REQUIRE_CERTIFICATE = 0x10,
      SHOW_SAVE_CHECK_BOX = 0x40,
      ALWAYS_SHOW_UI = 0x80,
      REQUIRE_SMARTCARD = 0x100,
      PASSWORD_ONLY_OK = 0x200,
      VALIDATE_USERNAME = 0x400,
      COMPLETE_USERNAME = 0x800,
      PERSIST = 0x1000,
      SERVER_CREDENTIAL = 0x4000,
      EXPECT_CONFIRMATION = 0x20000,
      GENERIC_CREDENTIALS = 0x40000,
      USERNAME_TARGET_CREDENTIALS = 0x80000,
      KEEP_USERNAME = 0x100000,
    }

    /// <summary>
    /// Win32 codes returned by CredUIPromptForCredentials; the last one is kept in
    /// RetValAuthenticationDialog and decides whether later connection tests are refused outright.
    /// </summary>
    public enum CredUIReturnCodes
    {
      NO_ERROR = 0,
      ERROR_CANCELLED = 1223,
      ERROR_NO_SUCH_LOGON_SESSION = 1312,
      ERROR_NOT_FOUND = 1168,
      ERROR_INVALID_ACCOUNT_NAME = 1315,
      ERROR_INSUFFICIENT_BUFFER = 122,
      ERROR_INVALID_PARAMETER = 87,
      ERROR_INVALID_FLAGS = 1004,
    }
    #endregion

    #region Internal Vars

    //Internal Vars
    internal static bool ConnectToWebServiceGeneralError = false;
    /// <summary>
    /// Set by ConnectToWebService on the worker thread and read by the polling caller once it stops
    /// waiting; receive, protocol and timeout failures land here and are taken as a sign that the
    /// proxy wants credentials.
    /// </summary>
    internal static bool ConnectToWebServiceProtocolError = false;
    /// <summary>
    /// Proxy from the last successful connection test; it is null until then, and the service calls
    /// assign it to their Service objects as is.
    /// </summary>
    static System.Net.IWebProxy Proxy = null;
    /// <summary>
    /// Persists across calls, so after a cancelled dialog or two failed logins every later
    /// TestWebServiceConnection returns false at once.
    /// </summary>
    public static CredUIReturnCodes RetValAuthenticationDialog = CredUIReturnCodes.NO_ERROR;
    public static string WindowItems;
    /// <summary>
    /// True while a credential dialog is open; GetAuthenticationData returns without prompting
    /// while it is set, so at most one dialog is shown.
    /// </summary>
    public static bool ProxyDialog = false;
    /// <summary>
    /// Callback for EnumDesktopWindows; returning true keeps the enumeration going through all
    /// windows.
    /// </summary>
    public delegate bool EnumDelegate(IntPtr hWnd, int lParam);

    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern int GetWindowText(IntPtr hWnd,
     StringBuilder lpWindowText, int nMaxCount);

    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool EnumDesktopWindows(IntPtr hDesktop,
     EnumDelegate lpEnumCallbackFunction, IntPtr lParam);

    [DllImport("user32.dll")]
    public static extern int SetForegroundWindow(int hWnd);

    #endregion

    #region External Functions

    /// <summary>
    /// The entered user name and password are written into the caller's StringBuilders, and the
    /// maxUserName and maxPassword arguments limit their length.
    /// </summary>
    [DllImport("credui")]
    private static extern CredUIReturnCodes CredUIPromptForCredentials(ref CREDUI_INFO creditUR,
      string targetName, IntPtr reserved1, int iError, StringBuilder userName, int maxUserName,
      StringBuilder password, int maxPassword, [MarshalAs(UnmanagedType.Bool)] ref bool pfSave,
      CREDUI_FLAGS flags);

    /// <summary>
    /// Marshalled to CredUIPromptForCredentials; cbSize must hold the marshalled size of the struct
    /// before each call.
    /// </summary>
    public struct CREDUI_INFO
    {
      public int cbSize;
      public IntPtr hwndParent;
      public string pszMessageText;
      public string pszCaptionText;
      public IntPtr hbmBanner;
    }

    /// <summary>
    /// Returns false when the machine has no internet connection; the connection flags written to
    /// description are not used here.
    /// </summary>
    [DllImport("wininet.dll")]
    private extern static bool InternetGetConnectedState(out int description, int reservedValue);
    #endregion

    /// <summary>
    /// Method for a Thread that checks the Connection to the WebService
    /// </summary>
    /// <param name="webService">WebService Object that should be checked</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "webService"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void ConnectToWebService(object webService)
    {
      // The argument arrives as object because the method runs as a ParameterizedThreadStart; a
      // null service is reported as a connect failure.
      Service srv = (Service)webService;
      if (srv == null)
      {
        throw new WebException(string.Empty, WebExceptionStatus.ConnectFailure);
      }
      // Both flags are cleared before the call so the polling caller sees only the outcome of this
      // attempt.
      ConnectToWebServiceProtocolError = false;
      ConnectToWebServiceGeneralError = false;
      try
      {
        srv.Hello();
      }
      catch (WebException ex)
      {
        // Receive failure, protocol error and timeout mean a server or proxy answered or stalled,
        // which the caller treats as an authentication case; every other status counts as a
        // general failure.
        switch (ex.Status)
        {
          case WebExceptionStatus.ReceiveFailure:
          case WebExceptionStatus.ProtocolError:
          case WebExceptionStatus.Timeout:
            ConnectToWebServiceProtocolError = true;
            break;
          default:
            ConnectToWebServiceGeneralError = true;
            break;
        }
      }
    }

    /// <summary>
    /// Check Connection to WebService with or without Authentification
    /// </summary>
    /// <param name="dataChannel">URL to Licenseserver</param>
    /// <param name="askForProxy">Flag to Determine if the Connectiondialog should be displayed</param>
    /// <returns>True if connection exits</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool TestWebServiceConnection(string dataChannel, bool askForProxy)
    {
      // The checks run in this order: earlier dialog outcome, internet state, optional direct
      // probe, then a proxy probe, an optional credential prompt and a second probe. The result is
      // true only if Proxy ends up set.
      if (string.IsNullOrEmpty(dataChannel))
      {
        throw new ArgumentNullException("dataChannel");
      }
      // A cancelled dialog or exhausted login attempts from an earlier call block all later tests
      // without contacting the server.
      if (RetValAuthenticationDialog == CredUIReturnCodes.ERROR_CANCELLED)
      {
        return false;
      }
      if (RetValAuthenticationDialog == CredUIReturnCodes.ERROR_INVALID_ACCOUNT_NAME)
      {
        return false;
      }
      // Proxy is cleared first so that a failed test leaves no old proxy for CheckDate,
      // RunStoredProcedure or ValidateLicense.
      Proxy = null;
      bool ret = false;
      bool credentialError = false;
      int iCounter = 0;
      // At first: TimeIIS Connection Check
      int flags = 0;
      try
      {
        // Any exception from the native call, for example a missing DLL, is swallowed and the test
        // goes on as if a connection existed.
        if (InternetGetConnectedState(out flags, 0) == false)
        {//This computer has no internet-connection
          return false;
        }
      }
      catch
      {//There is no Dll for Test, but Internet may work.
      }
      try
      {
        Service webService = new Service();
        webService.Url = dataChannel;

        // The request is never sent; it is only used to ask the default proxy settings which proxy
        // applies to this URL.
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(dataChannel);
        // Force a Connection without Proxy for Fast Connection
        try
        {
          // When the setting is true, a direct probe is tried first: an address-less WebProxy and
          // a 2 second timeout. Every exception here, including those thrown below, is swallowed
          // by the empty catch and the code falls through to the proxy path.
          if (LicenseManager.GetValue(LicenseManager.CheckConnectionWithoutProxy).ToUpper() == LicenseManager.True)
          {
            webService.Timeout = 2000;
            webService.Proxy = new System.Net.WebProxy();
            Thread checkTCPIP = new Thread(new ParameterizedThreadStart(ConnectToWebService));
            checkTCPIP.Start(webService);
            iCounter = 0;
            // The wait is 10 polls of 200 ms, about 2 seconds, which matches the service timeout
            // set above.
            while (checkTCPIP.ThreadState == ThreadState.Running)
            {
              iCounter++;
              Thread.Sleep(200);
              if (iCounter == 10)
              {
                break;
              }
            }
            if (ConnectToWebServiceProtocolError)
            {
              throw new WebException(string.Empty, WebExceptionStatus.ProtocolError);
            }
            // A thread still running after the wait counts as a connect failure, just like a
            // general error reported by the worker.
            if (checkTCPIP.ThreadState == ThreadState.Running || ConnectToWebServiceGeneralError)
            {
              checkTCPIP.Abort();
              throw new WebException(string.Empty, WebExceptionStatus.ConnectFailure);
            }
            // An address-less WebProxy is stored so that later service calls also go out directly.
            Proxy = new WebProxy();
            return true;
          }
        }
        catch { }
        // short timeout for Connections
        webService.Timeout = 10000;
        // A configured proxy host is used alone or as "host:port", with local addresses bypassing
        // the proxy; credentials are added only when both user name and password are set, and the
        // domain is optional.
        if (!string.IsNullOrEmpty(LicenseManager.GetValue(LicenseManager.ProxyIp)))
        {//Read Data From Config File
          if (string.IsNullOrEmpty(LicenseManager.GetValue(LicenseManager.ProxyPort)))
          {
            webService.Proxy = new System.Net.WebProxy(LicenseManager.GetValue(LicenseManager.ProxyIp), true);
          }
          else
          {
            webService.Proxy = new System.Net.WebProxy(LicenseManager.GetValue(LicenseManager.ProxyIp) + ":" + LicenseManager.GetValue(LicenseManager.ProxyPort), true);
          }
          // Credentials
          if (!string.IsNullOrEmpty(LicenseManager.GetValue(LicenseManager.ProxyUserName)) &&
          !string.IsNullOrEmpty(LicenseManager.GetValue(LicenseManager.ProxyUserPassword)))
          {
            if (string.IsNullOrEmpty(LicenseManager.GetValue(LicenseManager.ProxyDomain)))
            {
              webService.Proxy.Credentials = new System.Net.NetworkCredential(LicenseManager.GetValue(LicenseManager.ProxyUserName),
                                                                          LicenseManager.GetValue(LicenseManager.ProxyUserPassword));
            }
            else
            {
              webService.Proxy.Credentials = new System.Net.NetworkCredential(LicenseManager.GetValue(LicenseManager.ProxyUserName),
                                                                          LicenseManager.GetValue(LicenseManager.ProxyUserPassword),
                                                                          LicenseManager.GetValue(LicenseManager.ProxyDomain));
            }
          }
        }
        else
        {//Autodetection of Proxy and Credentials
          // GetProxy returns the destination URI itself when no proxy applies, so in that case the
          // WebProxy's host is the service host. The later Contains checks rely on this.
          webService.Proxy = new WebProxy(req.Proxy.GetProxy(new Uri(dataChannel)));
          webService.Proxy.Credentials = CredentialCache.DefaultCredentials;
        }
        try
        {
          Thread checkTCPIP = new Thread(new ParameterizedThreadStart(ConnectToWebService));
          checkTCPIP.Start(webService);
          iCounter = 0;
          // The wait is up to 100 polls of 100 ms, about 10 seconds, which matches the 10000 ms
          // service timeout.
          while (checkTCPIP.ThreadState == ThreadState.Running)
          {
            iCounter++;
            Thread.Sleep(100);
            if (iCounter == 100)
            {
              break;
            }
          }
          if (ConnectToWebServiceProtocolError)
          {
            throw new WebException(string.Empty, WebExceptionStatus.ProtocolError);
          }
          if (checkTCPIP.ThreadState == ThreadState.Running || ConnectToWebServiceGeneralError)
          {
            checkTCPIP.Abort();
            throw new WebException(string.Empty, WebExceptionStatus.ConnectFailure);
          }
          Proxy = webService.Proxy;
          return true;
        }
        catch (WebException webEx)
        {
          // A connect failure ends the test at once; the other three statuses may mean the proxy
          // wants a login.
          switch (webEx.Status)
          {
            case WebExceptionStatus.ConnectFailure:
              LicenseManager.ThreadConnectionInitializedFinished = true;
              return false;
            case WebExceptionStatus.ReceiveFailure:
            case WebExceptionStatus.ProtocolError:
            case WebExceptionStatus.Timeout:
              // If the proxy host is part of the service URL, no real proxy is in the way, so
              // credentials cannot help and the test fails.
              if (dataChannel.Contains(((WebProxy)webService.Proxy).Address.Host))
              {
                LicenseManager.ThreadConnectionInitializedFinished = true;
                return false;
              }
              // credentialError is passed by reference; GetAuthenticationData sets it to true once
              // it falls through to the interactive prompt.
              GetAuthenticationData(ref webService, ref credentialError, askForProxy);
              break;
          }
        }
        // Test again
        try
        {
          // The service is probed again with whatever credentials GetAuthenticationData placed on
          // webService.Proxy.
          Thread checkTCPIP = new Thread(new ParameterizedThreadStart(ConnectToWebService));
          checkTCPIP.Start(webService);
          iCounter = 0;
          while (checkTCPIP.ThreadState == ThreadState.Running)
          {
            iCounter++;
            Thread.Sleep(100);
            if (iCounter == 100)
            {
              break;
            }
          }
          if (ConnectToWebServiceProtocolError)
          {
            throw new WebException(string.Empty, WebExceptionStatus.ProtocolError);
          }
          if (checkTCPIP.ThreadState == ThreadState.Running || ConnectToWebServiceGeneralError)
          {
            checkTCPIP.Abort();
            throw new WebException(string.Empty, WebExceptionStatus.ConnectFailure);
          }
          Proxy = webService.Proxy;
        }
        catch (WebException webEx)
        {
          // Without askForProxy, or after the interactive prompt has already run once, a second
          // failure ends the test.
          if (!askForProxy)
          {
            return false;
          }
          if (credentialError)
          {
            return false;
          }
          credentialError = true;
          switch (webEx.Status)
          {
            case WebExceptionStatus.ConnectFailure:
              LicenseManager.ThreadConnectionInitializedFinished = true;
              return false;
            case WebExceptionStatus.ReceiveFailure:
            case WebExceptionStatus.ProtocolError:
            case WebExceptionStatus.Timeout:
              if (dataChannel.Contains(((WebProxy)webService.Proxy).Address.Host))
              {
                LicenseManager.ThreadConnectionInitializedFinished = true;
                return false;
              }
              // This prompt always asks interactively. If the user logs in and Hello succeeds
              // there, GetAuthenticationData sets Proxy, and the check below still returns true.
              GetAuthenticationData(ref webService, ref credentialError, true);
              break;
          }
        }
        // Proxy is non-null only if the second probe succeeded or the interactive login inside
        // GetAuthenticationData verified the credentials.
        if (Proxy != null)
        {
          ret = true;
        }
      }
      catch
      {
        //No Webservice and/or Network available
      }
      return ret;
    }

    /// <summary>
    /// Dialog that asks for Proxy billing data e.g. if there is no Configurationfile
    /// and check connection
    /// There is a simpler authentication when using .net2005 and at least WindowsXP Professional
    /// http://msdn2.microsoft.com/en-us/library/8xfb5d2b.aspx
    /// </summary>
    /// <param name="webService">Webservice that should be connected through the Proxy</param>
    /// <param name="ignoreConfigFile">If true, Credentials will ignored</param>
    /// <param name="askForProxy">If proxy authentification should be made</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "iTimeOut")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void GetAuthenticationData(ref Service webService, ref bool ignoreConfigFile, bool askForProxy)
    {
      // The buffers hold 256 characters, but the dialog is told to accept at most 100 for each
      // field.
      StringBuilder password = new StringBuilder(256);
      StringBuilder username = new StringBuilder(256);
      string domain = string.Empty;
      CREDUI_INFO credUIinfo = new CREDUI_INFO();
      CREDUI_FLAGS uiflags =
        CREDUI_FLAGS.GENERIC_CREDENTIALS;
      bool fSave = false;
      // First stage: without ALWAYS_SHOW_UI, the credential dialog may return credentials already
      // saved for this target without showing UI. Any exception here resets ProxyDialog and falls
      // through to the interactive stage.
      if (ignoreConfigFile == false)
      {
        // If Credentials should be loaded from ConfigurationFile or App Memory  
        try
        {
          // Using a Semaphore for multiuser access
          // Semaphore instanziation
          Semaphore semaphore = new Semaphore(0, Int32.MaxValue, LicenseManager.GetValue(LicenseManager.AppKeyPrivate));
          // Release a Semaphore
          semaphore.Release();
          semaphore = null;
          uiflags = CREDUI_FLAGS.GENERIC_CREDENTIALS;
          credUIinfo.cbSize = Marshal.SizeOf(credUIinfo);
          // The proxy host is used both in the message text and as the target name, so any saved
          // credentials are matched by proxy host.
          credUIinfo.pszMessageText = string.Format(CultureInfo.InvariantCulture, Lang.PszMessageText, ((WebProxy)webService.Proxy).Address.Host);
          // watching the window
          var tt = new Thread(BringDialogToFront);
          tt.Start(((WebProxy)webService.Proxy).Address.Host);
          if (ProxyDialog)
            return;
          ProxyDialog = true;
          RetValAuthenticationDialog = CredUIPromptForCredentials
            (ref credUIinfo, ((WebProxy)webService.Proxy).Address.Host, IntPtr.Zero, 0, username, 100, password, 100, ref fSave, uiflags);
          ProxyDialog = false;
          // Zero is NO_ERROR; a cancel or any other code leaves the try block without setting
          // credentials.
          if (RetValAuthenticationDialog == 0)
          {
            if (username.ToString().Contains("\\"))
            {
              string[] a = username.ToString().Split('\\');
              domain = a[0];
              username = new StringBuilder(a[1]);
            }
            webService.Proxy.Credentials = new System.Net.NetworkCredential(username.ToString(), password.ToString(), domain);
            try
            {
              // Hello verifies the credentials; if it throws, the catch below sends control to the
              // interactive stage. On success the method returns without setting Proxy, and the
              // caller's retest sets it.
              webService.Hello();
            }
            finally
            {
              //overwrite Password
              password = null;
              username = null;
              Cryptography.OverwriteString(domain);
            }
            return;
          }
        }
        catch
        {
          ProxyDialog = false;
        }
      }
      // Without askForProxy, no dialog is forced, and the stored result is reset so that a later
      // TestWebServiceConnection is not blocked.
      if (askForProxy == false)
      {
        RetValAuthenticationDialog = CredUIReturnCodes.NO_ERROR;
        return;
      }
      //else: Wrong Password
      // Proxy-logon
      ignoreConfigFile = true;
      // Counts the dialog results that are neither success nor cancel; the second one stores
      // ERROR_INVALID_ACCOUNT_NAME, which blocks all later connection tests.
      int iTimeOut = 2;
      while (true)
      {
        username = new StringBuilder(256);
        password = new StringBuilder(256);
        // ALWAYS_SHOW_UI forces the dialog even when saved credentials exist, so the user can
        // replace ones that failed.
        uiflags =
          CREDUI_FLAGS.ALWAYS_SHOW_UI | CREDUI_FLAGS.GENERIC_CREDENTIALS;
        credUIinfo.cbSize = Marshal.SizeOf(credUIinfo);
        credUIinfo.pszMessageText = string.Format(CultureInfo.InvariantCulture, Lang.PszMessageText, ((WebProxy)webService.Proxy).Address.Host);
        // watching the window
        var t = new Thread(BringDialogToFront);
        t.Start(((WebProxy)webService.Proxy).Address.Host);
        if (ProxyDialog)
          return;
        ProxyDialog = true;
        RetValAuthenticationDialog = CredUIPromptForCredentials
          (ref credUIinfo, ((WebProxy)webService.Proxy).Address.Host, IntPtr.Zero, 0, username, 100, password, 100, ref fSave, uiflags);
        ProxyDialog = false;
        // A cancel returns with ERROR_CANCELLED still stored in RetValAuthenticationDialog.
        if (RetValAuthenticationDialog == CredUIReturnCodes.ERROR_CANCELLED)
        {
          return;
        }
        else if (RetValAuthenticationDialog == 0)
        {
          if (username.ToString().Contains("\\"))
          {
            string[] a = username.ToString().Split('\\');
            domain = a[0];
            username = new StringBuilder(a[1]);
          }
          webService.Proxy.Credentials = new System.Net.NetworkCredential(username.ToString(), password.ToString(), domain);
          try
          {
            // There is no catch in this loop, so an exception from Hello leaves this method and
            // reaches the caller.
            webService.Hello();
            // Proxy is set only after Hello succeeds with the entered credentials.
            Proxy = webService.Proxy;
          }
          finally
          {
            //overwrite Password
            password = null;
            username = null;
            Cryptography.OverwriteString(domain);
          }
          return;
        }
        //else: Wrong Password
        iTimeOut -= 1;
        if (iTimeOut == 0)
        {
          RetValAuthenticationDialog = CredUIReturnCodes.ERROR_INVALID_ACCOUNT_NAME;
          break;
        }
      }
    }

    // Brings the dialog to the front frome each iteration
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void BringDialogToFront(object ip)
    {
      // Runs on its own thread and searches all top-level window titles every 100 ms for the proxy
      // host. The loop makes up to 11 passes, since counter runs from 0 to 10. A match sets
      // counter to 10, so the loop ends after that pass.
      int counter = 0;
      do
      {
        List<string> items = new List<string>();

        // Get the names of all windows.
        var enumerate = new EnumDelegate((IntPtr hWnd, int lParam) =>
        {
          StringBuilder windowText = new StringBuilder(255);
          GetWindowText(hWnd, windowText, windowText.Capacity + 1);

          // The dialog is recognised by its title containing the host text passed in; any other
          // window with that text in its title would be raised as well.
          if (windowText.ToString().Contains(ip.ToString()))
          {
            SetForegroundWindow(hWnd.ToInt32());
            counter = 10;
          }
          return true;
        });


        // Fill the list with the window names.
        if (EnumDesktopWindows(IntPtr.Zero, enumerate, IntPtr.Zero))
        {
          WindowItems = string.Empty;
          foreach (string s in items)
            WindowItems += s + Environment.NewLine;
        }

        Thread.Sleep(100);
      } while (counter++ < 10);
    }

    #region check on Server date, could be removed

    /// <summary>
    /// Encrypts the date and asks the server to check it, going through the proxy from the last
    /// connection test. It returns false if encryption fails or the service call throws.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool CheckDate(string dataChannel, DateTime date)
    {
      if (string.IsNullOrEmpty(dataChannel))
      {
        throw new ArgumentNullException("dataChannel");
      }
      bool ret = false;
      string sDate = string.Empty;
      try
      {
        using (Cryptography newCrypto = new Cryptography(LicenseManager.GetSecureValue(LicenseManager.CryptKeyExtern), 3, 24))
        {
          // The date is formatted with the invariant culture so that its text does not depend on
          // the machine's regional settings.
          sDate = newCrypto.TripleDESEncryptString(string.Format(CultureInfo.InvariantCulture, "{0}", date), 1252, true, true);
        }
      }
      catch
      {
        return ret;
      }

      try
      {
        Service webService = new Service();
        webService.Url = dataChannel;
        // set Proxy
        webService.Proxy = Proxy;
        ret = webService.CheckDate(sDate);
      }
      catch
      {
        // invlalid Datasource
      }
      return ret;
    }
    #endregion

    /// <summary>
    /// Encrypts the procedure name, each parameter and a new random key, each with its own
    /// ChangeKey setting of the stored external key. It decrypts the server's answer with that
    /// random key. Service errors are shown in a message box and null is returned.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static object RunStoredProcedure(string dataChannel, string storedProcedure, object[] parameters)
    {
      if (string.IsNullOrEmpty(dataChannel))
      {
        throw new ArgumentNullException("dataChannel");
      }
      if (string.IsNullOrEmpty(storedProcedure))
      {
        throw new ArgumentNullException("storedProcedure");
      }
      if (parameters == null)
      {
        throw new ArgumentNullException("parameters");
      }
      // An empty parameter array is rejected in the same way as a missing one.
      if (parameters.Length == 0)
      {
        throw new ArgumentNullException("parameters.Length");
      }
      // A new GUID for each call; the reply is decrypted with this key, so a reply only decrypts
      // with the key sent in the same call.
      string sRndKey = Guid.NewGuid().ToString();
      string encryptedRndKey = string.Empty;

      Cryptography newCryptor = new Cryptography(LicenseManager.GetSecureValue(LicenseManager.CryptKeyExtern), 5, 24);
      try
      {
        storedProcedure = newCryptor.TripleDESEncryptString(storedProcedure, 1252, true, true);
        newCryptor.ChangeKey(LicenseManager.GetSecureValue(LicenseManager.CryptKeyExtern), 2, 24);
        for (int i = 0; i < parameters.Length; i++)
        {
          // Elements must be non-null, since ToString is called on each one. Empty values are sent
          // as the text "null", and the caller's array is overwritten in place with the encrypted
          // strings.
          if (string.IsNullOrEmpty(parameters[i].ToString()))
          {
            parameters[i] = "null";
          }
          parameters[i] = newCryptor.TripleDESEncryptString(parameters[i].ToString(), 1200, true, true);
        }
        newCryptor.ChangeKey(LicenseManager.GetSecureValue(LicenseManager.CryptKeyExtern), 6, 24);
        encryptedRndKey = newCryptor.TripleDESEncryptString(sRndKey, 1252, true, true);
      }
      finally
      {
        // The cryptor is disposed in finally so that it is released even if an encryption throws.
        if (newCryptor != null)
          ((IDisposable)newCryptor).Dispose();
      }

      object ret = null;
      try
      {
        Service newService = new Service();
        newService.Url = dataChannel;
        // set Proxy
        newService.Proxy = Proxy;

        ret = newService.RunStoredProcedureV2(storedProcedure, parameters, encryptedRndKey);
        // A null reply is returned unchanged without decrypting.
        if (ret != null)
        {
          Cryptography newCryptorRndKey = new Cryptography(sRndKey, 2, 24);
          try
          {
            ret = newCryptorRndKey.TripleDESDecryptString(ret.ToString(), 1252, true, true);
          }
          finally
          {
            if (newCryptorRndKey != null)
              ((IDisposable)newCryptorRndKey).Dispose();
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(Language.Lang.ExceptionWebService + Environment.NewLine + ex.Message, Language.Lang.CaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      return ret;
    }

    /// <summary>
    /// Encrypts the licence, both hardware ids, the client name and the key, each with its own
    /// ChangeKey setting of the stored external key. setHardwareId and trialDays are sent
    /// unencrypted. It returns an empty string if encryption fails or the service call throws.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string ValidateLicense(string dataChannel, string license, string hardwareId, string hardwareIdV2, bool setHardwareId, Guid key, int trialDays)
    {
      if (string.IsNullOrEmpty(dataChannel))
      {
        throw new ArgumentNullException("dataChannel");
      }
      if (string.IsNullOrEmpty(license))
      {
        throw new ArgumentNullException("license");
      }
      // An empty GUID is rejected because the key is part of what the server validates.
      if (key == Guid.Empty)
      {
        throw new ArgumentNullException("key");
      }
      string encryptedKey = string.Empty;
      // The client name is read from configuration rather than passed in, and is encrypted along
      // with the other fields.
      string client = LicenseManager.GetValue(LicenseManager.ClientName);

      // encrypt all KeyStrings
      try
      {
        using (Cryptography newCryptor = new Cryptography(LicenseManager.GetSecureValue(LicenseManager.CryptKeyExtern), 3, 24))
        {
          license = newCryptor.TripleDESEncryptString(license, 1252, true, true);
          newCryptor.ChangeKey(LicenseManager.GetSecureValue(LicenseManager.CryptKeyExtern), 4, 24);
          hardwareId = newCryptor.TripleDESEncryptString(hardwareId, 1252, true, true);
          newCryptor.ChangeKey(LicenseManager.GetSecureValue(LicenseManager.CryptKeyExtern), 5, 24);
          hardwareIdV2 = newCryptor.TripleDESEncryptString(hardwareIdV2, 1252, true, true);
          newCryptor.ChangeKey(LicenseManager.GetSecureValue(LicenseManager.CryptKeyExtern), 6, 24);
          client = newCryptor.TripleDESEncryptString(client, 1252, true, true);
          newCryptor.ChangeKey(LicenseManager.GetSecureValue(LicenseManager.CryptKeyExtern), 1, 24);
          encryptedKey = newCryptor.TripleDESEncryptString(key.ToString(), 1252, true, true);
        }
      }
      catch
      {
        return string.Empty;
      }
      string ret = string.Empty;
      try
      {
        Service newService = new Service();
        newService.Url = dataChannel;
        // set Proxy
        newService.Proxy = Proxy;
        ret = newService.ValidateLicenseV2(license, hardwareId, hardwareIdV2, client, setHardwareId, encryptedKey, trialDays);
      }
      catch (Exception ex)
      {
        // Service errors are shown in a message box and the method still returns, giving an empty
        // string.
        MessageBox.Show(Language.Lang.ExceptionWebService + Environment.NewLine + ex.Message, Language.Lang.CaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      return ret;
    }
  }
}
