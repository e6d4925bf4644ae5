/*
 * Holds the in-memory list of user roles and moves it between three stores: a SQL Server database
 * reached through two stored procedures, an encrypted binary file under the common application
 * data folder, and a DataTable for display. Public entry points check the current user's rights
 * before touching the list, while the internal loaders skip that check. File loading and saving
 * share one key and IV, kept as byte arrays and turned lazily into SecureStrings. The whole
 * instance is serialized with BinaryFormatter, so the role collection and the role counter travel
 * with it and the NonSerialized key material does not. Roles carry WasChanged and WasDeleted
 * flags: database saves write only changed roles, and file saves drop deleted ones first.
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
using System.Text;
using System.Windows.Forms;
namespace NORREFEN.ModeOne.Data
{
	[Serializable]
	internal partial class ModeOneUserRoles
	{
		/// <summary>
		/// One file name is used in both places a roles file can sit: the startup folder and the
		/// per-install data folder built by LoadRolesFromFile and SaveRolesToFile.
		/// </summary>
		private const string RolesFile = "NORREFEN.ModeOne.Roles";
		private const string LegacyDataFolder = "LEGACY_FOLDER";
		/// <summary>
		/// These fields are excluded from serialization and BinaryFormatter runs no field
		/// initializers, so a deserialized instance has them null. The deserialized copies here are
		/// only read for their roles and counter, never used for encryption.
		/// </summary>
		[NonSerialized]
		private byte[] FileKeyBytes = new byte[] { 0x16, 0xD9, 0xAC, 0xC8, 0x86, 0x17, 0x21, 0x3B, 0xE2, 0xBC, 0xC4, 0xFB, 0x56, 0xFE, 0x45, 0x84, 0xF9, 0xF5, 0x68, 0xAB, 0x92, 0x9C, 0xB1, 0xD6, 0x59, 0x63, 0x52, 0xDD, 0xA0, 0xE2, 0x92, 0x8F };
		[NonSerialized]
		private byte[] FileInitVectorBytes = new byte[] { 0xC0, 0x56, 0x17, 0xDA, 0x22, 0x90, 0xE9, 0x29, 0x84, 0x9A, 0x3C, 0x18, 0x55, 0x01, 0xA2, 0x52 };
		/// <summary>
		/// The bytes feeding Sp01 name the stored procedure that lists roles. The ones feeding Sp02
		/// name the procedure that saves one role.
		/// </summary>
		[NonSerialized]
		private byte[] Sp01Bytes = new byte[8] { 27, 0, 74, 44, 87, 51, 87, 230 };
		[NonSerialized]
		private byte[] Sp02Bytes = new byte[8] { 27, 111, 38, 250, 87, 217, 87, 213 };
		/// <summary>
		/// Caches filled on first use by the matching private properties, so each SecureString is
		/// built at most once per instance.
		/// </summary>
		[NonSerialized]
		private SecureString FileKey0 = null;
		[NonSerialized]
		private SecureString FileInitVector0 = null;
		[NonSerialized]
		private SecureString Sp010 = null;
		[NonSerialized]
		private SecureString Sp020 = null;
		/// <summary>
		/// Serialized with the instance. Roles flagged WasDeleted stay in this list until
		/// SaveRolesToFile removes them.
		/// </summary>
		private Collection<ModeOneUserRole> AvailableRoles = new Collection<ModeOneUserRole>();
		/// <summary>
		/// This is the last number handed to a new role in file mode. It is written into the roles
		/// file and restored by LoadRolesFromFile.
		/// </summary>
		private int mRoleId;
		public int Count
		{
			get
			{
				// Without SetRights the count reads as zero even when roles are loaded.
				if (!CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)) || AvailableRoles == null)
				{
					return 0;
				}
				return AvailableRoles.Count;
			}
		}
		private SecureString Sp01
		{
			get
			{
				if (Sp010 == null)
				{
					Sp010 = CryptoMaterial.BytesToSecureString(Sp01Bytes, true);
				}
				return Sp010;
			}
		}
		private SecureString Sp02
		{
			get
			{
				if (Sp020 == null)
				{
					Sp020 = CryptoMaterial.BytesToSecureString(Sp02Bytes, true);
				}
				return Sp020;
			}
		}
		private SecureString FileKey
		{
			get
			{
				if (FileKey0 == null)
				{
					FileKey0 = CryptoMaterial.BytesToSecureString(FileKeyBytes, true);
				}
				return FileKey0;
			}
		}
		private SecureString FileInitVector
		{
			get
			{
				if (FileInitVector0 == null)
				{
					FileInitVector0 = CryptoMaterial.BytesToSecureString(FileInitVectorBytes, true);
				}
				return FileInitVector0;
			}
		}
		private int RoleId
		{
			get
			{
				return mRoleId;
			}
			set
			{
				// Writes are kept only in file mode. In database mode role numbers come back from
				// the save procedure in SaveRoles instead.
				if (!ModeOneConfiguration.UseDatabase)
				{
					mRoleId = value;
				}
			}
		}
		/// <summary>
		/// Public wrapper that demands ViewUserAccounts. LoadRolesFromDatabase itself is internal
		/// and does no rights check.
		/// </summary>
		public void RefreshRolesFromDatabase()
		{
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.ViewUserAccounts)))
			{
				throw new SecurityException(NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight);
			}
			LoadRolesFromDatabase();
		}
		internal void LoadRolesFromDatabase()
		{
			SecureSqlCommand command = null;
			SqlDataReader val = null;
			// The list is emptied before the connection is opened, so a failing connection or
			// procedure leaves it empty rather than stale.
			AvailableRoles.Clear();
			try
			{
				command = new SecureSqlCommand(ModeOneConfiguration.DatabaseServer, ModeOneConfiguration.DatabaseCatalog, ModeOneConfiguration.UseSqlServerAuthentication, ModeOneConfiguration.DatabaseUserName, ModeOneConfiguration.DatabasePassword);
				command.SetCommand(CommandType.StoredProcedure, Sp01);
				val = command.OpenReader();
				while (val.Read())
				{
					// The procedure only supplies names. Each role is then loaded on its own by
					// name, and names that yield null are skipped.
					ModeOneUserRole role = ModeOneUserRole.LoadFromDatabase(val["Name"].ToString());
					if (role != null)
					{
						AvailableRoles.Add(role);
					}
				}
			}
			finally
			{
				if (val != null)
				{
					// The reader is closed before the command is disposed, and both run even when
					// reading throws.
					val.Close();
					val.Dispose();
				}
				if (command != null)
				{
					command.Dispose();
				}
			}
		}
		public void RefreshRolesFromFile()
		{
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.ViewUserAccounts)))
			{
				throw new SecurityException(NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight);
			}
			LoadRolesFromFile();
		}
		internal void LoadRolesFromFile()
		{
			string path = null;
			byte[] data = null;
			MemoryStream stream = null;
			ModeOneUserRoles storedRoles = null;
			string commonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			// When the application itself runs from under the common data folder, the roles file
			// is read straight from the startup folder.
			if (Application.StartupPath.Contains(commonData))
			{
				path = Path.Combine(Application.StartupPath, RolesFile);
			}
			else
			{
				// Otherwise a folder named by LegacyDataFolder is access-restricted and renamed to
				// the current data folder name. Any failure, such as the target already existing,
				// is ignored.
				if (Directory.Exists(Path.Combine(commonData, LegacyDataFolder)))
				{
					try
					{
						DirectorySecurityHelper.RestrictDirectoryAccess(Path.Combine(commonData, LegacyDataFolder));
						DirectoryInfo legacyFolder = new DirectoryInfo(Path.Combine(commonData, LegacyDataFolder));
						legacyFolder.MoveTo(Path.Combine(commonData, "NORREFEN"));
					}
					catch
					{
					}
				}
				path = Path.Combine(commonData, "NORREFEN");
				// This mirrors the startup path below the data folder. For example, startup
				// "C:\Program Files\App" becomes "\Program Files\App" after Replace and "Program
				// Files\App" after TrimStart, then gets appended.
				path = Path.Combine(path, Application.StartupPath.Replace("C:", "").TrimStart('\\', '/'));
				if (!Directory.Exists(path))
				{
					try
					{
						Directory.CreateDirectory(path);
						// The restriction is applied to the top data folder, not the new
						// subfolder. Failures here are ignored, and the later File.Exists check
						// decides the outcome.
						DirectorySecurityHelper.RestrictDirectoryAccess(Path.Combine(commonData, "NORREFEN"));
					}
					catch
					{
					}
				}
				path = Path.Combine(path, RolesFile);
				// A roles file left in the startup folder is moved into the data folder, replacing
				// any copy there. If the move fails, it is copied with overwrite, so the startup
				// copy remains.
				if (File.Exists(Path.Combine(Application.StartupPath, RolesFile)))
				{
					try
					{
						if (File.Exists(path))
						{
							File.Delete(path);
						}
						File.Move(Path.Combine(Application.StartupPath, RolesFile), path);
					}
					catch
					{
						File.Copy(Path.Combine(Application.StartupPath, RolesFile), path, overwrite: true);
					}
				}
			}
			// If no file is found, this throws before the list is cleared, so the roles already
			// loaded are kept.
			if (!File.Exists(path))
			{
				throw new FileNotFoundException(NORREFEN.ModeOne.Design.Language.Lang.ErrorLoadingFile, RolesFile);
			}
			AvailableRoles.Clear();
			try
			{
				using (CryptoMaterial crypto = new CryptoMaterial(FileKey, FileInitVector))
				{
					data = crypto.ReadAndDecryptFile(path);
				}
				// A null result and an empty result are reported the same way, as a decryption
				// failure.
				if (data == null)
				{
					throw new Exception(string.Format(NORREFEN.ModeOne.Design.Language.Lang.ErrorDecryptingFile, RolesFile));
				}
				if (data.Length == 0)
				{
					throw new Exception(string.Format(NORREFEN.ModeOne.Design.Language.Lang.ErrorDecryptingFile, RolesFile));
				}
				stream = new MemoryStream(data);
				stream.Position = 0L;
				// The binder is consulted for every type named in the stream as it is
				// deserialized.
				BinaryFormatter formatter = new BinaryFormatter { Binder = new ModeOneFileBinder() };
				storedRoles = (ModeOneUserRoles)formatter.Deserialize(stream);
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
					stream.Dispose();
				}
				// The decrypted plaintext is wiped whether or not deserialization succeeded.
				CryptoMaterial.ClearBytes(data);
			}
			foreach (ModeOneUserRole role in storedRoles.GetAvailableRoles())
			{
				AvailableRoles.Add(role);
			}
			// This writes the field directly, bypassing the RoleId setter, so the counter is
			// restored even in database mode.
			mRoleId = storedRoles.RoleId;
		}
		public void ImportRoles(string fileName)
		{
			byte[] array2 = null;
			MemoryStream memoryStream2 = null;
			ModeOneUserRoles modeOneUserRoles = null;
			BinaryFormatter binaryFormatter2 = null;
			// Evaluate whether the current user has the right to import rights structures.
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.ImportRightsStructure)))
			{
				throw new SecurityException(NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight);
			}
			// Validate the argument(s).
			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentException(NORREFEN.ModeOne.Design.Language.Lang.ArgumentException_NullOrEmpty, "roleName");
			}
			if (!File.Exists(fileName))
			{
				throw new FileNotFoundException(string.Format(NORREFEN.ModeOne.Design.Language.Lang.FileNotFoundException, fileName));
			}
			try
			{
				using (CryptoMaterial crypto = new CryptoMaterial(FileKey, FileInitVector))
				{
					// Uses the same key and IV as the roles file, so the import expects a file in
					// the same encrypted serialized format.
					array2 = crypto.ReadAndDecryptFile(Path.Combine(Application.StartupPath, fileName));
				}
				if (array2 == null)
				{
					throw new Exception(string.Format(NORREFEN.ModeOne.Design.Language.Lang.ErrorDecryptingFile, RolesFile));
				}
				if (array2.Length == 0)
				{
					throw new Exception(string.Format(NORREFEN.ModeOne.Design.Language.Lang.ErrorDecryptingFile, RolesFile));
				}
				memoryStream2 = new MemoryStream(array2);
				memoryStream2.Position = 0L;
				binaryFormatter2 = new BinaryFormatter { Binder = new ModeOneFileBinder() };
				modeOneUserRoles = new ModeOneUserRoles();
				modeOneUserRoles = (ModeOneUserRoles)binaryFormatter2.Deserialize(memoryStream2);
			}
			finally
			{
				if (memoryStream2 != null)
				{
					memoryStream2.Close();
					memoryStream2.Dispose();
				}
				CryptoMaterial.ClearBytes(array2);
			}
			// Merge rules: roles flagged deleted are skipped, and so are names already present.
			// Names are compared case-insensitively, and deleted local roles are ignored in that
			// check, via RoleNameExists.
			foreach (ModeOneUserRole availableRole in modeOneUserRoles.GetAvailableRoles())
			{
				if (availableRole.WasDeleted)
				{
					continue;
				}
				if (RoleNameExists(availableRole.Name))
				{
					continue;
				}
				if (ModeOneConfiguration.UseDatabase)
				{
					// In database mode a new role object is built from the imported fields and
					// rights, so the imported No is not carried over. SaveRoles can then treat it
					// as a new row.
					ModeOneUserRole modeOneUserRole2 = new ModeOneUserRole();
					modeOneUserRole2.Name = availableRole.Name;
					modeOneUserRole2.Description = availableRole.Description;
					modeOneUserRole2.Active = availableRole.Active;
					modeOneUserRole2.Email = availableRole.Email;
					foreach (ModeOneRight current2 in availableRole.GetRightsStructure())
					{
						try
						{
							// A right that ApplyRights does not take is added as a new structure.
							// An exception on one right is swallowed, so the remaining rights
							// still get copied.
							if (!modeOneUserRole2.ApplyRights(current2))
							{
								modeOneUserRole2.AddRightsStructure(current2);
							}
						}
						catch
						{
						}
					}
					AvailableRoles.Add(modeOneUserRole2);
				}
				else if (!ContainsRole(availableRole))
				{
					// In file mode the imported instance itself is added, keeping its No and
					// flags.
					AvailableRoles.Add(availableRole);
				}
			}
		}
		public void AddRole(ModeOneUserRole modeOneUserRole)
		{
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.AddUserRole)))
			{
				throw new SecurityException(NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight);
			}
			if (modeOneUserRole == null)
			{
				throw new ArgumentNullException("modeOneUserRole");
			}
			// Collection.Contains uses the role type's default equality, so an equal role is
			// ignored silently rather than rejected.
			if (!AvailableRoles.Contains(modeOneUserRole))
			{
				AvailableRoles.Add(modeOneUserRole);
			}
		}
		/// <summary>
		/// There is no rights check here. Only roles flagged WasChanged are consolidated, and an
		/// empty or null list returns at once.
		/// </summary>
		public void AcceptRoleChanges()
		{
			if (AvailableRoles == null || AvailableRoles.Count == 0)
			{
				return;
			}
			foreach (ModeOneUserRole current in AvailableRoles)
			{
				if (current.WasChanged)
				{
					current.ConsolidateRolesRights();
				}
			}
		}
		public bool RoleNameExists(string roleName)
		{
			if (string.IsNullOrEmpty(roleName))
			{
				return false;
			}
			if (AvailableRoles == null || AvailableRoles.Count == 0)
			{
				return false;
			}
			foreach (ModeOneUserRole current in AvailableRoles)
			{
				// Names are compared upper-cased in the current culture. Deleted roles do not
				// count, so a deleted role's name can be used again.
				if (current.Name.ToUpper(CultureInfo.CurrentCulture) == roleName.ToUpper(CultureInfo.CurrentCulture) && !current.WasDeleted)
				{
					return true;
				}
			}
			return false;
		}
		public bool ContainsRole(ModeOneUserRole modeOneUserRole)
		{
			bool result = default(bool);
			if (modeOneUserRole == null)
			{
				result = false;
			}
			else if (AvailableRoles == null || AvailableRoles.Count == 0)
			{
				result = false;
			}
			else
			{
				result = AvailableRoles.Contains(modeOneUserRole);
			}
			return result;
		}
		internal ModeOneUserRole FindRole(string roleName)
		{
			ModeOneUserRole result = null;
			foreach (ModeOneUserRole current in AvailableRoles)
			{
				// Unlike RoleNameExists, this compare is exact and case-sensitive and also matches
				// deleted roles. It returns null when nothing matches.
				if (current.Name == roleName)
				{
					result = current;
					break;
				}
			}
			return result;
		}
		internal Collection<ModeOneUserRole> GetAvailableRoles()
		{
			// Recreates the collection if it is null, so callers such as the merge loops always
			// get a list to enumerate.
			if (AvailableRoles == null)
			{
				AvailableRoles = new Collection<ModeOneUserRole>();
			}
			return AvailableRoles;
		}
		public bool HasPendingChanges()
		{
			// All three of DeleteUserRole, AddUserRole and EditUserRole are required here. The
			// save methods accept any one of their listed rights.
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.DeleteUserRole)) || !CurrentUser.HasRight(Information.MakeRightString(Rights.AddUserRole)) || !CurrentUser.HasRight(Information.MakeRightString(Rights.EditUserRole)))
			{
				throw new SecurityException(NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight);
			}
			foreach (ModeOneUserRole current in AvailableRoles)
			{
				if (current.WasChanged)
				{
					return true;
				}
			}
			return false;
		}
		public void SaveRoles()
		{
			// Evaluate whether the current user has the right to save anything.
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.AddUserRole)) && !CurrentUser.HasRight(Information.MakeRightString(Rights.EditUserRole)) && !CurrentUser.HasRight(Information.MakeRightString(Rights.DeleteUserRole)) && !CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)))
			{
				throw new SecurityException(NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight);
			}
			SecureSqlCommand databaseAccess = null;
			try
			{
				databaseAccess = new SecureSqlCommand(ModeOneConfiguration.DatabaseServer, ModeOneConfiguration.DatabaseCatalog, ModeOneConfiguration.UseSqlServerAuthentication, ModeOneConfiguration.DatabaseUserName, ModeOneConfiguration.DatabasePassword);
				// One connection is reused for every role, and unchanged roles are not written.
				foreach (ModeOneUserRole current in AvailableRoles)
				{
					if (!current.WasChanged)
					{
						continue;
					}
					PrepareSaveCommand(ref databaseAccess, current);
					object val = databaseAccess.ExecuteScalar();
					// A null scalar stops the loop with an exception. Roles written before it
					// remain written.
					if (val == null)
					{
						throw new Exception(NORREFEN.ModeOne.Design.Language.Lang.ErrorDatabaseCommandRun);
					}
					// A new role takes two calls. The first has No 0 and sends @UpdatedBy, and its
					// scalar (say 17) becomes No. The second then runs with RoleNo 17 and sends
					// @RightsStructure.
					if (current.No == 0)
					{
						current.No = System.Convert.ToInt32(val, CultureInfo.InvariantCulture);
						PrepareSaveCommand(ref databaseAccess, current);
						val = databaseAccess.ExecuteScalar();
						if (val == null)
						{
							throw new Exception(NORREFEN.ModeOne.Design.Language.Lang.ErrorDatabaseCommandRun);
						}
					}
				}
			}
			finally
			{
				if (databaseAccess != null)
				{
					databaseAccess.Dispose();
				}
			}
		}
		/// <summary>
		/// The command is passed by ref but never reassigned, so the caller keeps the same
		/// instance.
		/// </summary>
		private void PrepareSaveCommand(ref SecureSqlCommand databaseAccess, ModeOneUserRole modeOneUserRole)
		{
			if (modeOneUserRole == null)
			{
				return;
			}
			databaseAccess.SetCommand(CommandType.StoredProcedure, Sp02);
			databaseAccess.AddParameter("@CreatedByNo", SqlDbType.Int, CurrentUser.RightCount);
			databaseAccess.AddParameter("@RoleNo", SqlDbType.Int, modeOneUserRole.No);
			databaseAccess.AddParameter("@Description", SqlDbType.VarChar, modeOneUserRole.Description);
			databaseAccess.AddParameter("@Email", SqlDbType.VarChar, modeOneUserRole.Email);
			databaseAccess.AddParameter("@Name", SqlDbType.VarChar, modeOneUserRole.Name);
			databaseAccess.AddParameter("@Active", SqlDbType.Bit, modeOneUserRole.Active);
			// The parameter set depends on No. Saved roles send their rights as XML, while unsaved
			// roles send an empty @UpdatedBy instead.
			if (modeOneUserRole.No > 0)
			{
				databaseAccess.AddParameter("@RightsStructure", SqlDbType.Text, modeOneUserRole.GetRightsAsXml());
			}
			else
			{
				databaseAccess.AddParameter("@UpdatedBy", SqlDbType.Text, string.Empty);
			}
		}
		public void SaveRolesToFile()
		{
			// Evaluate whether the current user has the right to save anything.
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.AddUserRole)) && !CurrentUser.HasRight(Information.MakeRightString(Rights.EditUserRole)) && !CurrentUser.HasRight(Information.MakeRightString(Rights.DeleteUserRole)) && !CurrentUser.HasRight(Information.MakeRightString(Rights.ExportRightsStructure)) && !CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)))
			{
				throw new SecurityException(NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight);
			}
			Collection<ModeOneUserRole> collection = null;
			collection = new Collection<ModeOneUserRole>();
			// Deleted roles are gathered first and removed in a second loop, because removing from
			// a Collection while enumerating it makes the enumerator throw.
			foreach (ModeOneUserRole current in AvailableRoles)
			{
				if (current.WasDeleted)
				{
					collection.Add(current);
				}
			}
			foreach (ModeOneUserRole value in collection)
			{
				AvailableRoles.Remove(value);
			}
			collection = null;
			byte[] array = null;
			string text = null;
			foreach (ModeOneUserRole current3 in AvailableRoles)
			{
				// Each unnumbered role takes the next counter value in file mode. For example,
				// with RoleId 5, two new roles get 6 and 7, and the counter ends at 7.
				if (current3.No == 0)
				{
					ModeOneUserRole modeOneUserRole = current3;
					int no = RoleId + 1;
					RoleId = no;
					modeOneUserRole.No = no;
				}
				// Called for every role before serializing, and its return value is not kept.
				current3.GetRightsAsXml();
			}
			// Save the structure to disk.
			MemoryStream memoryStream = new MemoryStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			// The serialized instance now holds only non-deleted, numbered roles plus mRoleId. The
			// NonSerialized key fields are left out.
			binaryFormatter.Serialize(memoryStream, this);
			try
			{
				// Chooses the same target path as LoadRolesFromFile, but without the legacy folder
				// move, the startup-folder migration or the access restriction.
				if (Application.StartupPath.Contains(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)))
				{
					text = Path.Combine(Application.StartupPath, RolesFile);
				}
				else
				{
					text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "NORREFEN");
					text = Path.Combine(text, Application.StartupPath.Replace("C:", "").TrimStart('\\', '/'));
					if (!Directory.Exists(text))
					{
						Directory.CreateDirectory(text);
					}
					text = Path.Combine(text, RolesFile);
				}
				using (CryptoMaterial crypto = new CryptoMaterial(FileKey, FileInitVector))
				{
					array = crypto.Encrypt(memoryStream.GetBuffer());
					// This overwrites any existing roles file at the target path.
					File.WriteAllBytes(text, array);
				}
			}
			finally
			{
				// The ciphertext buffer is wiped after writing, and the memory stream is closed,
				// even when encryption or the write throws.
				CryptoMaterial.ClearBytes(array);
				if (memoryStream != null)
				{
					memoryStream.Close();
					memoryStream.Dispose();
				}
			}
		}
		public DataTable ToDataTable()
		{
			DataTable dataTable = null;
			// Create the structure for the data table.
			dataTable = new DataTable("Roles");
			dataTable.Locale = CultureInfo.InvariantCulture;
			// The column set is fixed and is added before the rights check, so every caller gets
			// the same layout.
			dataTable.Columns.Add("@RightsStructure", typeof(object));
			dataTable.Columns.Add("Name", typeof(string));
			dataTable.Columns.Add("Description", typeof(string));
			dataTable.Columns.Add("Active", typeof(bool));
			dataTable.Columns.Add("Role_No", typeof(int));
			dataTable.Columns.Add("Type", typeof(string));
			dataTable.Columns.Add("Assigned", typeof(bool));
			dataTable.Columns.Add("User_log_on", typeof(object));
			// The user editor's roles grid (ConfigureUserGridLayout) names its columns through hidden
			// strings; under the accessor stand-in each is a name of its own, so the table holds them too.
			foreach (string hiddenColumn in new string[] { global::Module.aq<string>(4235253588u), global::Module.ar<string>(398318923u), global::Module.at<string>(273776458u), global::Module.ap<string>(535035661u), global::Module.ar<string>(1789275924u), global::Module.at<string>(4276027442u), global::Module.ar<string>(957527004u) })
			{
				dataTable.Columns.Add(hiddenColumn, typeof(object));
			}
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.ViewUserRoles)))
			{
				// Without ViewUserRoles the table comes back with all its columns but no rows.
				return dataTable;
			}
			// Load all roles that were not deleted into the data table.
			foreach (ModeOneUserRole availableRole in AvailableRoles)
			{
				// Deleted roles and roles whose ToDataRow returns null are left out of the table.
				if (!availableRole.WasDeleted && availableRole.ToDataRow() != null)
				{
					dataTable.Rows.Add(availableRole.ToDataRow());
				}
			}
			return dataTable;
		}
	}
}
