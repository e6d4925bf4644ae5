/*
 * Manages the application's user accounts and keeps them either in a database, through stored
 * procedures, or in an encrypted, binary-serialized rights file, depending on
 * ModeOneConfiguration.UseDatabase. The in-memory cache AvailableUsers is filled by
 * LoadUsersFromDatabase, ReadUsersFile or ImportUsers, and the matching save method writes it
 * back. LogOn checks a name and password against the cache, loading it first if it is empty, and
 * on success sets ActualUser, the thread principal and, optionally, a per-user auto-logon file.
 * ChangePassword works on the ActualUser left by LogOn and clears it afterwards, so it must follow
 * a LogOn that found the user. Most public methods first check the current user's rights and throw
 * a SecurityException when a required right is missing.
 */
using System;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.ModeOne.Design.Language;

namespace NORREFEN.ModeOne.Data
{
	[Serializable()]
	internal partial class ModeOneUsers
	{
		#region Private Member Declarations
		/// <summary>
		/// Raw key and salt material, turned into SecureStrings on first use by CipherKey and
		/// CipherSalt and handed to CryptoMaterial to encrypt and decrypt the rights file.
		/// </summary>
		private byte[] cipherKeyBytes = new byte[] { 0x92, 0x47, 0x76, 0xCC, 0x21, 0xFC, 0xF2, 0x50, 0xE6, 0x2E, 0x21, 0xA2, 0x1D, 0xE3, 0x38, 0x9E, 0xB2, 0x0F, 0xAB, 0x5D, 0x93, 0x1B, 0x14, 0x18, 0xA3, 0xE9, 0x36, 0xBB, 0x22, 0xA4, 0x93, 0x6C };
		private byte[] cipherSaltBytes = new byte[] { 0x8E, 0x24, 0xEF, 0x53, 0x74, 0x7D, 0x45, 0x9F, 0xBD, 0x59, 0x15, 0x54, 0x87, 0x03, 0x46, 0xBB };
		/// <summary>
		/// Stored procedure names, kept as Unicode bytes and exposed as SecureStrings through
		/// SelectUsersProcedure and SaveUserProcedure.
		/// </summary>
		private byte[] selectUsersProcedureBytes = Encoding.Unicode.GetBytes("SELECT_USERS_PROCEDURE_PLACEHOLDER");
		private byte[] saveUserProcedureBytes = Encoding.Unicode.GetBytes("SAVE_USER_PROCEDURE_PLACEHOLDER");
		/// <summary>
		/// Cache of loaded users. SaveUsersToFile serializes this whole object, so this list,
		/// ActualUser and mUserId are what the rights file holds.
		/// </summary>
		private Collection<ModeOneUser> AvailableUsers = new Collection<ModeOneUser>();
		/// <summary>
		/// The user found by the last successful LogOn. ChangePassword requires it, and the save
		/// methods compare it with the current log-on name in their rights checks.
		/// </summary>
		private ModeOneUser ActualUser = new ModeOneUser();
		/// <summary>
		/// The SecureString copies are marked NonSerialized so they stay out of the serialized
		/// rights file. They are rebuilt lazily from the byte fields after loading.
		/// </summary>
		[NonSerialized()]
		private SecureString cipherKey = null;
		[NonSerialized()]
		private SecureString cipherSalt = null;
		[NonSerialized()]
		private SecureString selectUsersProcedure = null;
		[NonSerialized()]
		private SecureString saveUserProcedure = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the ModeOneUsers object.
		/// </summary>
		public ModeOneUsers()
		{
			
		}
		#endregion

		#region Protected Properties
		/// <summary>
		/// Name of the encrypted rights file. ReadUsersFile and SaveUsersToFile place it next to
		/// the executable or in a per-install folder under the common application data folder.
		/// </summary>
		private const string RightsFile = "NORREFEN.ModeOne.Rights";
		private const string LogOnFile = "NORREFEN.ModeOne.Logon";
		/// <summary>
		/// Last user number handed out in file mode. It travels inside the rights file and is
		/// restored by ReadUsersFile.
		/// </summary>
		private int mUserId;
		#endregion

		#region Private Properties
		/// <summary>
		/// Builds the SecureString once and caches it in the NonSerialized field, so later calls
		/// reuse the same instance.
		/// </summary>
		private SecureString CipherKey {
			get {
				return this.cipherKey ??
				       (this.cipherKey = CryptoMaterial.BytesToSecureString(this.cipherKeyBytes, true));
			}
		}
		private SecureString CipherSalt {
			get {
				return this.cipherSalt ??
				       (this.cipherSalt = CryptoMaterial.BytesToSecureString(this.cipherSaltBytes, true));
			}
		}
		#endregion

		#region Public Properties
				
		/// <summary>
		/// Returns the number of available users in the collection of users.
		/// </summary>
		public int Count {
			// Callers without the SetRights right see 0 even when users are cached, as they do
			// when the list is null.
			get {
				if (CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)))
					if (this.AvailableUsers != null)
						return this.AvailableUsers.Count;
				return 0;
			}
		}
		private SecureString SelectUsersProcedure {
			get {
				if (this.selectUsersProcedure == null)
					this.selectUsersProcedure = CryptoMaterial.BytesToSecureString(this.selectUsersProcedureBytes, true);
				return this.selectUsersProcedure;
			}
		}
		private SecureString SaveUserProcedure {
			get {
				if (this.saveUserProcedure == null)
					this.saveUserProcedure = CryptoMaterial.BytesToSecureString(this.saveUserProcedureBytes, true);
				return this.saveUserProcedure;
			}
		}
		/// <summary>
		/// The setter only stores a value when the database is not used. In database mode the
		/// numbers come back from the save procedure instead.
		/// </summary>
		private int UserId {
			get {
				return this.mUserId;
			}
			set {
				if (!ModeOneConfiguration.UseDatabase)
					this.mUserId = value;
			}
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Changes the users password.
		/// </summary>
		/// <param name="password">The new password.</param>
		/// <param name="autoLogOn">Flag that indicates whether the login should be stored on the local machine or not.</param>
		/// <exception cref="System.InvalidOperationException">
		/// ErrorChangePaswordNoActualUser
		/// or
		/// ErrorChangePaswordNoGivenPassword
		/// </exception>
		public void ChangePassword(string password, bool autoLogOn) {
			// Needs the ActualUser left behind by LogOn. After a successful call it is set to
			// null, so a second call without a new LogOn throws.
			if (this.ActualUser == null)
				throw new InvalidOperationException(Lang.ErrorChangePaswordNoActualUser);
			if (string.IsNullOrEmpty(password))
				throw new InvalidOperationException(Lang.ErrorChangePaswordNoGivenPassword);
			this.ActualUser.Password = password;
			this.ActualUser.UserMustChangePassword = false;
			// The new password is persisted to whichever store is configured before the auto-logon
			// file is written.
			if (ModeOneConfiguration.UseDatabase)
				this.SaveUsersToDatabase();
			else
				this.SaveUsersToFile();
			// Writes the serialized user name to the same per-user file that LogOn reads when no
			// credentials are given. Any failure here is ignored and does not stop the password
			// change.
			if (autoLogOn) {
				try {
					string folderName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Power Plant Management");
					folderName = Path.Combine(folderName, Application.StartupPath.Replace(":\\", ""));
					if (!Directory.Exists(folderName))
						Directory.CreateDirectory(folderName);
					folderName = Path.Combine(folderName, "TProductDbServer.rep");
					File.WriteAllText(folderName, this.ActualUser.SerializeUsername(), Encoding.GetEncoding(1252));
				}
				catch {}
			}
			// StoreOnMachine runs even when the auto-logon file was not written. Then the
			// reference is dropped, which ends the change-password flow.
			this.ActualUser.StoreOnMachine();
			this.ActualUser = null;
		}

		/// <summary>
		/// Adds the administrator account to the cache only when the given name matches the
		/// administrator name (case-insensitive, invariant culture), a non-empty password is given
		/// and no such user is cached yet.
		/// </summary>
		private void EnsureAdministrator(string name, SecureString password) {
			if (name.ToUpper(CultureInfo.InvariantCulture) != CryptoMaterial.SecureStringToString(Information.ModeOneAdmin).ToUpper(CultureInfo.InvariantCulture))
				return;
			if (password == null || password.Length == 0)
				return;
			if (this.ContainsUser(CryptoMaterial.SecureStringToString(Information.ModeOneAdmin)))
				return;
			var modeOneUser = new ModeOneUser();
			// AddToList receives mUserId by reference and may advance it. The new user is only
			// added if the name it ended up with is exactly the administrator name.
			modeOneUser.AddToList(name, password, ref this.mUserId);
			if (modeOneUser.Name != CryptoMaterial.SecureStringToString(Information.ModeOneAdmin))
				return;
			AvailableUsers.Add(modeOneUser);
		}

		/// <summary>
		/// Clears the user list and loads all users from the database.
		/// </summary>
		public void LoadUsers() {
			// Requires ViewUserAccounts and passes an empty user name. LogOn calls
			// LoadUsersFromDatabase directly with the name being logged on, which skips this
			// rights check.
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.ViewUserAccounts)))
				throw new SecurityException(Lang.ErrorMissingRight);
			this.LoadUsersFromDatabase(string.Empty);
		}

		internal void LoadUsersFromDatabase(string userName) {
			SecureSqlCommand sqlCommand = null;
			SqlDataReader dataReader = null;
			ModeOneUser modeOneUser = null;
			// The cache is cleared before the query runs, so if the query fails the cache stays
			// empty.
			this.AvailableUsers.Clear();
			try {
				sqlCommand = new SecureSqlCommand(ModeOneConfiguration.DatabaseServer, ModeOneConfiguration.DatabaseCatalog, ModeOneConfiguration.UseSqlServerAuthentication, ModeOneConfiguration.DatabaseUserName, ModeOneConfiguration.DatabasePassword);
				sqlCommand.SetCommand(CommandType.StoredProcedure, this.SelectUsersProcedure);
				sqlCommand.AddParameter("@User_name", SqlDbType.VarChar, userName);
				// Only rows with User_active = 1 are requested.
				sqlCommand.AddParameter("@User_active", SqlDbType.Bit, 1);
				dataReader = sqlCommand.OpenReader();
				while (dataReader.Read()) {
					// Each row's User_log_on text is deserialized into a user. Rows that yield
					// null are skipped rather than aborting the load.
					modeOneUser = ModeOneUser.Deserialize(dataReader["User_log_on"].ToString());
					if (modeOneUser == null)
						continue;
					// A locking date earlier than today deactivates the account and clears the
					// lock before the user is cached. For example, a lock dated yesterday yields
					// Active = false.
					if (modeOneUser.HasLockingDate && modeOneUser.LockingDate < DateTime.Today) {
						modeOneUser.Active = false;
						modeOneUser.HasLockingDate = false;
						this.SaveUsersToDatabase();
					}
					AvailableUsers.Add(modeOneUser);
				}
			}
			finally {
				// The reader is closed before the command is disposed, and both are released even
				// when a row throws.
				if (dataReader != null) {
					dataReader.Close();
					dataReader.Dispose();
				}
				if (sqlCommand != null)
					sqlCommand.Dispose();
			}
		}

		/// <summary>
		/// Clears the cached list and load all users from the original file.
		/// </summary>
		/// <exception cref="System.Security.SecurityException">ErrorMissingRight</exception>
		public void LoadUsersFromFile() {
			// Same rights check as LoadUsers, but reads the encrypted rights file instead of the
			// database.
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.ViewUserAccounts)))
				throw new SecurityException(Lang.ErrorMissingRight);
			this.ReadUsersFile();
		}

		/// <summary>
		/// Finds the rights file, moving any old file into the shared data folder when needed, then
		/// decrypts it, deserializes it and replaces the cache with its users and last user number.
		/// </summary>
		internal void ReadUsersFile() {
			string fileName = null;
			fileName = Path.Combine(Application.StartupPath, RightsFile);
			// When the program already runs from inside the common application data folder, the
			// file beside the executable is used as is.
			bool curDir = Application.StartupPath.Contains(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
			if (!curDir) {
				// An existing shared folder with the old name gets restricted access and is
				// renamed to the new folder name. Failures, such as the target already existing,
				// are ignored.
				if (Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Power Plant Management"))) {
					try {
						DirectorySecurityHelper.RestrictDirectoryAccess(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Power Plant Management"));
						var directoryInfo = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Power Plant Management"));
						directoryInfo.MoveTo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Contoso Power Plant Management"));
					}
					catch { }
				}
				fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Contoso Power Plant Management");
				// The per-install subfolder is built from the startup path with ":\" removed. For
				// example, C:\Apps\Plant becomes CApps\Plant under the shared folder.
				fileName = Path.Combine(fileName, Application.StartupPath.Replace(":\\", "").TrimStart('/'));
				if (!Directory.Exists(fileName)) {
					try {
						Directory.CreateDirectory(fileName);
						DirectorySecurityHelper.RestrictDirectoryAccess(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Contoso Power Plant Management"));
					}
					catch { }
				}
				fileName = Path.Combine(fileName, RightsFile);
				// A rights file still beside the executable replaces the one in the data folder.
				// It is moved if possible, otherwise copied with overwrite.
				if (File.Exists(Path.Combine(Application.StartupPath, RightsFile))) {
					try {
						if (File.Exists(fileName))
							File.Delete(fileName);
						File.Move(Path.Combine(Application.StartupPath, RightsFile), fileName);
					}
					catch {
						File.Copy(Path.Combine(Application.StartupPath, RightsFile), fileName, true);
					}
				}
			}
			// Without a file at the chosen path the load fails, and the cache keeps its previous
			// contents because it is cleared only after this check.
			if (!File.Exists(fileName))
				throw new FileNotFoundException(Lang.ErrorLoadingFile, RightsFile);

			byte[] buffer = null;
			MemoryStream memoryStream = null;
			ModeOneUsers modeOneUsers = null;
			BinaryFormatter binaryFormatter = null;
			// The cache is cleared before decryption, so a decryption or deserialization failure
			// leaves it empty.
			this.AvailableUsers.Clear();
			try {
				// The crypto object is disposed right after reading, before the buffer is parsed.
				var cryptoMaterial = new CryptoMaterial(this.CipherKey, this.CipherSalt);
				try {
					buffer = cryptoMaterial.ReadAndDecryptFile(fileName);
				}
				finally {
					if (cryptoMaterial != null)
						((IDisposable) cryptoMaterial).Dispose();
				}

				// A null or empty result from decryption is reported as a decryption error.
				if (buffer == null)
					throw new Exception(string.Format(Lang.ErrorDecryptingFile, RightsFile));
				if (buffer.Length == 0)
					throw new Exception(string.Format(Lang.ErrorDecryptingFile, RightsFile));
				memoryStream = new MemoryStream(buffer);
				memoryStream.Position = 0L;
				modeOneUsers = new ModeOneUsers();
				binaryFormatter = new BinaryFormatter { Binder = new ModeOneFileBinder() };
				modeOneUsers = (ModeOneUsers) binaryFormatter.Deserialize(memoryStream);
			}
			finally {
				if (memoryStream != null) {
					memoryStream.Close();
					memoryStream.Dispose();
				}
				// The decrypted plaintext buffer is wiped whether or not deserialization succeeds.
				CryptoMaterial.CleanMemory(buffer);
			}
			// Only the users and the last user number are taken from the deserialized instance.
			// Its other state is not used.
			foreach (ModeOneUser modeOneUser in modeOneUsers.GetUsers())
				AvailableUsers.Add(modeOneUser);
			mUserId = modeOneUsers.UserId;
		}

		/// <summary>
		/// Imports the user list from the given file.
		/// </summary>
		/// <exception cref="System.ArgumentException">ArgumentException_NullOrEmpty</exception>
		/// <exception cref="System.Security.SecurityException">ErrorMissingRight</exception>
		/// <exception cref="System.IO.FileNotFoundException"></exception>
		/// <exception cref="System.Exception">
		/// ErrorDecryptingFile
		/// or
		/// ErrorDecryptingFile
		/// </exception>
		/// <param name="fileName">The file information.</param>
		public void ImportUsers(string fileName) {
			// Requires ImportRightsStructure. Unlike ReadUsersFile, this merges into the cache
			// without clearing it and writes nothing back, so a save must follow for the import to
			// persist.
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.ImportRightsStructure)))
				throw new SecurityException(Lang.ErrorMissingRight);
			if (string.IsNullOrEmpty(fileName))
				throw new ArgumentException(Lang.ArgumentException_NullOrEmpty, "fileName");
			if (!File.Exists(fileName))
				throw new FileNotFoundException(string.Format(Lang.FileNotFoundException, fileName));
			byte[] buffer = null;
			MemoryStream memoryStream = null;
			ModeOneUsers modeOneUsers = null;
			BinaryFormatter binaryFormatter = null;
			try {
				CryptoMaterial cryptoMaterial = new CryptoMaterial(this.CipherKey, this.CipherSalt);
				try {
					// Path.Combine returns fileName unchanged when it is an absolute path. A
					// relative name is resolved against the startup folder.
					buffer = cryptoMaterial.ReadAndDecryptFile(Path.Combine(Application.StartupPath, fileName));
				}
				finally {
					if (cryptoMaterial != null)
						((IDisposable) cryptoMaterial).Dispose();
				}
				if (buffer == null)
					throw new Exception(string.Format(Lang.ErrorDecryptingFile, RightsFile));
				if (buffer.Length == 0)
					throw new Exception(string.Format(Lang.ErrorDecryptingFile, RightsFile));
				memoryStream = new MemoryStream(buffer);
				memoryStream.Position = 0L;
				binaryFormatter = new BinaryFormatter { Binder = new ModeOneFileBinder() };
				modeOneUsers = (ModeOneUsers) binaryFormatter.Deserialize(memoryStream);
			}
			finally {
				if (memoryStream != null) {
					memoryStream.Close();
					memoryStream.Dispose();
				}
				CryptoMaterial.CleanMemory(buffer);
			}
			// Deleted users and names already cached (case-insensitive, ignoring cached users
			// marked deleted) are skipped, so existing accounts are never overwritten by an
			// import.
			foreach (ModeOneUser current in modeOneUsers.GetUsers()) {
				if (current.WasDeleted)
					continue;
				if (ContainsUser(current.Name))
					continue;
				// Fields are copied into a new instance, so the cache does not hold objects from
				// the imported graph.
				ModeOneUser modeOneUser = new ModeOneUser();
				modeOneUser.Name = current.Name;
				modeOneUser.Active = current.Active;
				modeOneUser.Description = current.Description;
				modeOneUser.FirstName = current.FirstName;
				modeOneUser.LastName = current.LastName;
				modeOneUser.Password = current.Password;
				modeOneUser.UserCantChangePassword = current.UserCantChangePassword;
				modeOneUser.UserMustChangePassword = current.UserMustChangePassword;
				modeOneUser.Phone = current.Phone;
				modeOneUser.Email = current.Email;
				modeOneUser.HasLockingDate = current.HasLockingDate;
				modeOneUser.LockingDate = current.LockingDate;
				// Roles and rights are added one at a time, skipping ones already present. A role
				// or right that throws is dropped while the rest of the user is still imported.
				foreach (ModeOneRight currentRole in current.GetRoleList()) {
					try {
						if (!modeOneUser.IsInModeOne(currentRole, null, false))
							modeOneUser.AddRoleToUser(currentRole);
					}
					catch {}
				}
				foreach (string currentRight in current.GetRightsList()) {
					try {
						if (!modeOneUser.IsInRight(currentRight))
							modeOneUser.AddRightToUser(currentRight);
					}
					catch {}
				}
				AvailableUsers.Add(modeOneUser);
			}
		}

		/// <summary>
		/// Checks whether the given user name and password are correct
		/// </summary>
		/// <param name="autoLogOn">Flag that indicates whether the login should be stored on the local machine or not.</param>
		/// <param name="name">The name of the user.</param>
		/// <param name="password">The password</param>
		/// <param name="changePassword">If true the password will be updated.</param>
		/// <returns>Status of the LogOn</returns>
		/// <remarks>If no complete log on is given the locally saved username and password are loaded and overwrite the given name and password.</remarks>
		public LogOnStatus LogOn(bool autoLogOn, string name, SecureString password, bool changePassword) {
			// Decides whether to fall back to saved credentials. With autoLogOn only a missing
			// name triggers it. Without autoLogOn a missing name or an empty password does. For
			// example, autoLogOn = true with name "op1" and no password skips the saved file.
			bool tryGetSavedLogOn;
			if (autoLogOn)
				tryGetSavedLogOn = string.IsNullOrEmpty(name);
			else
				tryGetSavedLogOn = string.IsNullOrEmpty(name) || password == null || password.Length == 0;
			if (tryGetSavedLogOn) {
				try {
					string string2 = string.Empty;
					string2 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Power Plant Management");
					string2 = Path.Combine(string2, Application.StartupPath.Replace(":\\", ""));
					string2 = Path.Combine(string2, "TProductDbServer.rep");
					// The saved file overrides both name and password. A missing or unreadable
					// file leaves the given values in place.
					if (File.Exists(string2)) {
						var modeOneUser = ModeOneUser.Deserialize(File.ReadAllText(string2, Encoding.GetEncoding(1252)));
						name = modeOneUser.Name;
						password = CryptoMaterial.StringToSecureString(modeOneUser.Password, true);
					}
				}
				catch {}
			}
			// Users are loaded only when the cache is empty. In database mode only the named user
			// is requested. Any load failure is reported as CouldNotLoadLogOnInformation.
			if (AvailableUsers.Count == 0) {
				try {
					if (ModeOneConfiguration.UseDatabase)
					{
						this.LoadUsersFromDatabase(name);
					}
					else
					{
						this.ReadUsersFile();
					}
				}
				catch {
					return LogOnStatus.CouldNotLoadLogOnInformation;
				}
			}
			// Runs before matching, so the administrator can log on even when no stored account
			// exists for it.
			this.EnsureAdministrator(name, password);
			// Rights from any earlier log-on are cleared before a new user is matched.
			RightsLedger.ClearRights();
			foreach (ModeOneUser modeOneUser in AvailableUsers) {
				// The name comparison is case-insensitive under the current culture. The password
				// must also match, and deleted users are skipped. The first user passing all three
				// checks decides the outcome.
				if (modeOneUser.Name.ToUpper(CultureInfo.CurrentCulture) != name.ToUpper(CultureInfo.CurrentCulture) ||
				    !modeOneUser.IsCorrectPassword(password, true) || modeOneUser.WasDeleted)
					continue;
				// An inactive user, for example one whose locking date expired during loading, is
				// saved and then rejected as AccountLocked.
				if (!modeOneUser.Active) {
					if (ModeOneConfiguration.UseDatabase)
						this.SaveUsersToDatabase();
					else
						this.SaveUsersToFile();
					return LogOnStatus.AccountLocked;
				}

				try {
					// ActualUser is set before rights are loaded, so it stays set even when
					// LoadMyRights throws.
					ActualUser = modeOneUser;
					ActualUser.LoadMyRights();
				}
				catch {
					return LogOnStatus.CouldNotLoadLogOnInformation;
				}

				// Changes made while matching or loading rights are persisted to the configured
				// store before the principal is set.
				if (modeOneUser.WasChanged)
				{
					if (ModeOneConfiguration.UseDatabase)
						this.SaveUsersToDatabase();
					else
						this.SaveUsersToFile();
				}

				try {
					// Installs a RightsPrincipal for this thread only. A failure here returns
					// UnknownError after ActualUser has already been set.
					Thread.CurrentPrincipal = new RightsPrincipal(new GenericIdentity(modeOneUser.Name), modeOneUser);
				}
				catch {
					return LogOnStatus.UnknownError;
				}

				// A forced change wins over the caller's changePassword flag. If the user may not
				// change the password, NoRightsToChangePassword is returned instead.
				bool userMustChangePassword = modeOneUser.UserMustChangePassword;
				bool passwordCantChange = modeOneUser.UserCantChangePassword;
				if (userMustChangePassword) {
					if (passwordCantChange)
						return LogOnStatus.NoRightsToChangePassword;
					return LogOnStatus.ChangePassword;
				}
				// ChangePassword returns before the auto-logon file and StoreOnMachine.
				// ChangePassword then does both for the still-set ActualUser.
				if (changePassword)
					return LogOnStatus.ChangePassword;

				// Unlike ChangePassword, a failure writing the auto-logon file is shown in a
				// message box and the log-on still succeeds.
				if (autoLogOn) {
					try {
						string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Power Plant Management");

						if (!Directory.Exists(folderPath))
							Directory.CreateDirectory(folderPath);

						var folderName = Path.Combine(folderPath, Application.StartupPath.Replace(":\\", ""));
						if (!Directory.Exists(folderName))
							Directory.CreateDirectory(folderName);
						folderName = Path.Combine(folderName, "TProductDbServer.rep");
						File.WriteAllText(folderName, modeOneUser.SerializeUsername(), Encoding.GetEncoding(1252));
					} catch (Exception ex){
						MessageBox.Show(ex.ToString());
					}
				}

				modeOneUser.StoreOnMachine();
				return LogOnStatus.LoggedOn;
			}
			// Reached when no cached user matches, including when the cache stays empty after
			// loading.
			return LogOnStatus.WrongUsernameOrPassword;
		}

		/// <summary>
		/// Saves all changed users into the database.
		/// </summary>
		/// <exception cref="System.Security.SecurityException">ErrorMissingRight</exception>
		/// <exception cref="System.Exception">ErrorDatabaseCommandRun</exception>
		public void SaveUsersToDatabase() {
			// Rejects callers that hold none of the user-management rights and are not saving
			// their own account.
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.EditUserAccount)) &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.AddUserAccount)) &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.DeleteUserAccount)) &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)) &&
			    CurrentUser.LogOnName != ActualUser.Name)
				throw new SecurityException(Lang.ErrorMissingRight);
			// A caller whose only management right is AddUserAccount, with RightCount not 0, is
			// also rejected unless the account is their own.
			if (CurrentUser.HasRight(Information.MakeRightString(Rights.AddUserAccount)) && CurrentUser.RightCount != 0 &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.EditUserAccount)) &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)) &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.DeleteUserAccount)) &&
			    CurrentUser.LogOnName != ActualUser.Name)
				throw new SecurityException(Lang.ErrorMissingRight);
			SecureSqlCommand sqlCommand = null;
			try {
				sqlCommand = new SecureSqlCommand(ModeOneConfiguration.DatabaseServer, ModeOneConfiguration.DatabaseCatalog, ModeOneConfiguration.UseSqlServerAuthentication, ModeOneConfiguration.DatabaseUserName, ModeOneConfiguration.DatabasePassword);
				// Only changed users are sent, one stored procedure call each. A null scalar
				// result aborts the loop, so users before it are saved and the rest are not.
				foreach (ModeOneUser current in AvailableUsers) {
					if (!current.WasChanged)
						continue;
					this.SetSaveUserParameters(ref sqlCommand, current);
					object result = sqlCommand.ExecuteScalar();
					if (result == null)
						throw new Exception(Lang.ErrorDatabaseCommandRun);
					// New users, those with No == 0, take the scalar result as their number.
					if (current.No == 0)
						current.No = System.Convert.ToInt32(result, CultureInfo.InvariantCulture);
				}
			}
			finally {
				if (sqlCommand != null)
					sqlCommand.Dispose();
			}
		}

		/// <summary>
		/// Saves the users into the encrypted users file.
		/// </summary>
		/// <exception cref="System.Security.SecurityException">ErrorMissingRight</exception>
		public void SaveUsersToFile() {
			// Same two-step rights check as SaveUsersToDatabase, with ExportRightsStructure also
			// counting as a management right.
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.AddUserAccount)) &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.DeleteUserAccount)) &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.EditUserAccount)) &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)) &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.ExportRightsStructure)) &&
			    CurrentUser.LogOnName != ActualUser.Name)
				throw new SecurityException(Lang.ErrorMissingRight);
			if (CurrentUser.HasRight(Information.MakeRightString(Rights.AddUserAccount)) && CurrentUser.RightCount != 0 &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.DeleteUserAccount)) &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.EditUserAccount)) &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)) &&
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.ExportRightsStructure)) &&
			    CurrentUser.LogOnName != ActualUser.Name)
				throw new SecurityException(Lang.ErrorMissingRight);

			// Deleted users are collected first and removed afterwards, because removing from a
			// Collection while enumerating it throws. Once removed they are gone from the file for
			// good.
			var collection = new Collection<ModeOneUser>();
			foreach (ModeOneUser current in AvailableUsers) {
				if (current.WasDeleted)
					collection.Add(current);
			}
			foreach (ModeOneUser current in collection)
				AvailableUsers.Remove(current);
			collection = null;

			byte[] buffer = null;
			string str2 = null;
			MemoryStream memoryStream1 = null;
			BinaryFormatter binaryFormatter = null;
			foreach (ModeOneUser current in AvailableUsers) {
				current.SerializeUsername();
				// Users without a number get the next UserId. For example, with a stored UserId of
				// 5 in file mode, two new users become 6 and 7, and 7 is saved as UserId.
				if (current.No == 0) {
					var userId = UserId + 1;
					UserId = userId;
					current.No = userId;
				}
			}

			memoryStream1 = new MemoryStream();
			binaryFormatter = new BinaryFormatter();
			// The whole object is serialized, so ReadUsersFile and ImportUsers can deserialize it
			// back into a ModeOneUsers.
			binaryFormatter.Serialize(memoryStream1, this);
			try
			{
				// Target folder selection and migration repeat ReadUsersFile, so both methods
				// resolve to the same file path.
				bool flag1 = Application.StartupPath.Contains(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
				if (flag1)
				{
					str2 = Path.Combine(Application.StartupPath, RightsFile);
				}
				else
				{
					if (Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Power Plant Management")))
					{
						try
						{
							DirectorySecurityHelper.RestrictDirectoryAccess(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Power Plant Management"));
							var directoryInfo = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Power Plant Management"));
							directoryInfo.MoveTo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Contoso Power Plant Management"));
						}
						catch { }
					}
					str2 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Contoso Power Plant Management");
					str2 = Path.Combine(str2, Application.StartupPath.Replace(":\\", "").TrimStart('/'));
					if (!Directory.Exists(str2))
					{
						try {
							Directory.CreateDirectory(str2);
							DirectorySecurityHelper.RestrictDirectoryAccess(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Contoso Power Plant Management"));
						} catch {}
					}
					str2 = Path.Combine(str2, RightsFile);
				}
				var cryptoMaterial = new CryptoMaterial(this.CipherKey, this.CipherSalt);
				try
				{
					// The serialized bytes are encrypted with the same key and salt that
					// ReadUsersFile and ImportUsers decrypt with.
					buffer = cryptoMaterial.Encrypt(memoryStream1.GetBuffer());
					File.WriteAllBytes(str2, buffer);
				}
				finally {
					if (cryptoMaterial != null)
						((IDisposable) cryptoMaterial).Dispose();
				}
			}
			finally {
				// The encrypted buffer is wiped and the stream released even when encryption or
				// writing throws.
				CryptoMaterial.CleanMemory(buffer);
				if (memoryStream1 != null) {
					memoryStream1.Close();
					memoryStream1.Dispose();
				}
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Recreates the list when it is null, which can happen after BinaryFormatter
		/// deserialization because it does not run field initializers.
		/// </summary>
		internal Collection<ModeOneUser> GetUsers() {
			if (AvailableUsers == null)
				AvailableUsers = new Collection<ModeOneUser>();
			return AvailableUsers;
		}
		/// <summary>
		/// Creates a <see cref="T:System.Data.DataTable"/> of all available users.
		/// </summary>
		/// <returns></returns>
		public DataTable ToDataTable() {
			// The column schema is always built. Callers without ViewUserAccounts get an empty
			// table with the same columns.
			DataTable usersTable = new DataTable("EnumUsers");
			usersTable.Locale = CultureInfo.InvariantCulture;
			usersTable.Columns.Add("User_log_on", typeof (object));
			usersTable.Columns.Add("User_id", typeof (int));
			usersTable.Columns.Add("User_active", typeof (bool));
			usersTable.Columns.Add("User_name", typeof (string));
			usersTable.Columns.Add("User_first_name", typeof (string));
			usersTable.Columns.Add("Name", typeof (object));
			usersTable.Columns.Add("Description", typeof (string));
			usersTable.Columns.Add("Type", typeof (string));
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.ViewUserAccounts)))
				return usersTable;
			foreach (ModeOneUser modeOneUser in AvailableUsers) {
				var userInfo = modeOneUser.GetUserDataArray();
				// Each array fills the eight columns by position. Users returning null are left
				// out.
				if (userInfo != null)
					usersTable.Rows.Add(userInfo);
			}
			return usersTable;
		}
		#endregion

		#region Private Methods
		private void SetSaveUserParameters(ref SecureSqlCommand sqlCommand, ModeOneUser modeOneUser) {
			if (modeOneUser == null)
				return;
			sqlCommand.SetCommand(CommandType.StoredProcedure, this.SaveUserProcedure);
			sqlCommand.AddParameter("@User_name", SqlDbType.VarChar, modeOneUser.Name);
			sqlCommand.AddParameter("@User_structure", SqlDbType.Text, string.Empty);
			sqlCommand.AddParameter("@User_first_name", SqlDbType.VarChar, modeOneUser.FirstName);
			sqlCommand.AddParameter("@User_last_name", SqlDbType.VarChar, modeOneUser.LastName);
			sqlCommand.AddParameter("@User_phone", SqlDbType.VarChar, modeOneUser.Phone);
			sqlCommand.AddParameter("@User_email", SqlDbType.VarChar, modeOneUser.Email);
			sqlCommand.AddParameter("@User_description", SqlDbType.VarChar, modeOneUser.Description);
			sqlCommand.AddParameter("@User_No", SqlDbType.Int, CurrentUser.RightCount);
			if (modeOneUser.No > 0)
				sqlCommand.AddParameter("@User_id", SqlDbType.Int, modeOneUser.No);
			sqlCommand.AddParameter("@User_active", SqlDbType.Bit, modeOneUser.Active);
			sqlCommand.AddParameter("@User_log_on", SqlDbType.Text, modeOneUser.SerializeUsername());
		}

		/// <summary>
		/// Adds the given user to the list of users.
		/// </summary>
		/// <param name="modeOneUser">The user to add.</param>
		public void AddUser(ModeOneUser modeOneUser) {
			// Requires AddUserAccount. The user is only cached here, and a later save writes it.
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.AddUserAccount)))
				throw new SecurityException(Lang.ErrorMissingRight);

			if (modeOneUser == null)
				throw new ArgumentNullException("modeOneUser");

			// Duplicates are checked with Collection.Contains, which uses ModeOneUser's Equals,
			// not its name.
			if (!AvailableUsers.Contains(modeOneUser))
				AvailableUsers.Add(modeOneUser);
		}

		/// <summary>
		/// Accepts the changes of all changed <see cref="T:NORREFEN.ModeOne.Data.ModeOneUser"/> in the cache.
		/// </summary>
		public void AcceptChanges() {
			// Marks every changed user as unchanged, so later database saves skip them until they
			// change again.
			if (AvailableUsers == null || AvailableUsers.Count == 0)
				return;

			foreach (ModeOneUser current in AvailableUsers)
			{
				if (current.WasChanged)
					current.AcceptChanges();
			}
		}

		/// <summary>
		/// Checks whether the given user name is loaded into the cache.
		/// </summary>
		/// <param name="accountName">Name of the account.</param>
		/// <returns>true if the user is loaded into the cache</returns>
		public bool ContainsUser(string accountName) {
			if (string.IsNullOrEmpty(accountName))
			{
				return false;
			}
			if (this.AvailableUsers == null || this.AvailableUsers.Count == 0)
			{
				return false;
			}

			foreach (ModeOneUser mode in this.AvailableUsers)
			{
				// Matches names case-insensitively under the current culture and ignores users
				// marked deleted, so a deleted account's name counts as free.
				if (mode.Name.ToUpper(CultureInfo.CurrentCulture) == accountName.ToUpper(CultureInfo.CurrentCulture) && !mode.WasDeleted)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks whether the given user is loaded into the cache
		/// </summary>
		/// <param name="modeOneUser">The given instance of ModeOneUser</param>
		/// <returns>true if the user is loaded into the cache.</returns>
		public bool ContainsUser(ModeOneUser modeOneUser) {
			if (modeOneUser == null)
			{
				return false;
			}
			if (this.AvailableUsers == null)
			{
				return false;
			}
			if (this.AvailableUsers.Count == 0)
			{
				return false;
			}
			// Unlike the name overload, this also finds users marked deleted.
			return this.AvailableUsers.Contains(modeOneUser);
		}

		/// <summary>
		/// Checks whether the current user has the rights to manage roles and whether any user was changed.
		/// </summary>
		/// <returns>true if at least one user was changed.</returns>
		public bool CheckRoleRights() {
			// All three role rights are required. Missing any one of them throws.
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.AddUserRole)) ||
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.DeleteUserRole)) ||
			    !CurrentUser.HasRight(Information.MakeRightString(Rights.EditUserRole)))
				throw new SecurityException(Lang.ErrorMissingRight);

			foreach (ModeOneUser user in AvailableUsers)
			{
				if (user.WasChanged)
				{
					return true;
				}
			}
			return false;
		}

		#endregion

	}
}
