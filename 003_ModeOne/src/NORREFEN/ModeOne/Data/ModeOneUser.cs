using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;

namespace NORREFEN.ModeOne.Data
{
	/// <summary>
	/// A ModeOne user account as it is stored in the users file or the database: account data,
	/// the rights granted to it and the roles (by name) it belongs to. Changing a value marks the
	/// account as changed until AcceptChanges.
	/// </summary>
	[Serializable]
	internal class ModeOneUser
	{
		/// <summary>The source name under which a role membership is kept in Roles.</summary>
		private const string RoleSource = "Role";

		private string name = string.Empty;
		private string password = string.Empty;
		private string firstName = string.Empty;
		private string lastName = string.Empty;
		private string phone = string.Empty;
		private string email = string.Empty;
		private string description = string.Empty;
		private bool active = true;
		private bool userCantChangePassword;
		private bool userMustChangePassword;
		private bool hasLockingDate;
		private DateTime lockingDate = DateTime.Today.AddDays(1);
		private int no;
		// A stored record is read back unchanged: the flag is not written with it.
		[NonSerialized]
		private bool wasChanged;
		private bool wasDeleted;
		private Collection<ModeOneRight> rights = new Collection<ModeOneRight>();
		private Collection<ModeOneRight> roles = new Collection<ModeOneRight>();

		public string Name { get { return name; } set { Change(ref name, value); } }
		public string Password { get { return password; } set { Change(ref password, value); } }
		public string FirstName { get { return firstName; } set { Change(ref firstName, value); } }
		public string LastName { get { return lastName; } set { Change(ref lastName, value); } }
		public string Phone { get { return phone; } set { Change(ref phone, value); } }
		public string Email { get { return email; } set { Change(ref email, value); } }
		public string Description { get { return description; } set { Change(ref description, value); } }
		public bool Active { get { return active; } set { Change(ref active, value); } }
		public bool UserCantChangePassword { get { return userCantChangePassword; } set { Change(ref userCantChangePassword, value); } }
		public bool UserMustChangePassword { get { return userMustChangePassword; } set { Change(ref userMustChangePassword, value); } }
		public bool HasLockingDate { get { return hasLockingDate; } set { Change(ref hasLockingDate, value); } }
		public DateTime LockingDate { get { return lockingDate; } set { Change(ref lockingDate, value); } }
		public int No { get { return no; } set { Change(ref no, value); } }
		public bool WasChanged { get { return wasChanged; } set { wasChanged = value; } }
		public bool WasDeleted { get { return wasDeleted; } }

		/// <summary>The rights granted to the account (after LoadMyRights also those of its roles).</summary>
		public Collection<ModeOneRight> Rights { get { return rights; } }

		/// <summary>The roles of the account, each kept as a right of the source "Role" named after the role.</summary>
		public Collection<ModeOneRight> Roles { get { return roles; } }

		private void Change<T>(ref T field, T value)
		{
			if (!Equals(field, value))
			{
				field = value;
				wasChanged = true;
			}
		}

		#region Storage

		/// <summary>The account as Base64 text: the log-on record of the database and of the auto log-on file.</summary>
		public string SerializeUsername()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, this);
				return System.Convert.ToBase64String(stream.ToArray());
			}
		}

		/// <summary>Reads an account written by SerializeUsername; null for empty text.</summary>
		public static ModeOneUser Deserialize(string text)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			using (MemoryStream stream = new MemoryStream(System.Convert.FromBase64String(text)))
				return (ModeOneUser)new BinaryFormatter().Deserialize(stream);
		}

		/// <summary>Marks the account as stored: it counts as unchanged from now on.</summary>
		public void StoreOnMachine()
		{
			AcceptChanges();
		}

		public void AcceptChanges()
		{
			wasChanged = false;
		}

		public void SetDeleteFlag()
		{
			wasDeleted = true;
			wasChanged = true;
		}

		/// <summary>
		/// Fills a new account with the built-in administrator: the given name and password, the next
		/// free number and the Super right.
		/// </summary>
		public void AddToList(string userName, SecureString userPassword, ref int userId)
		{
			Name = userName;
			Password = CryptoMaterial.SecureStringToString(userPassword);
			No = ++userId;
			Active = true;
			AddRightToUser(new ModeOneRight(ModeOneDatabase.ExecuteConfiguration, NORREFEN.ModeOne.Data.Rights.Super.ToString()));
			AcceptChanges();
		}

		/// <summary>
		/// The row of the users table: the account, number, active flag, name and first name, then
		/// the name, description and type the rights management lists.
		/// </summary>
		public object[] GetUserDataArray()
		{
			return new object[] { this, no, active, name, firstName, name, description, "User account" };
		}

		public override string ToString()
		{
			return name;
		}

		#endregion

		#region Password

		/// <summary>Compares the given password with the account's.</summary>
		public bool IsCorrectPassword(SecureString value, bool disposeParameter)
		{
			string text = CryptoMaterial.SecureStringToString(value);
			bool result = !string.IsNullOrEmpty(password) && text == password;
			if (disposeParameter && value != null)
				value.Dispose();
			return result;
		}

		/// <summary>True when the given password is the account's.</summary>
		public bool ahh(SecureString value)
		{
			return CryptoMaterial.SecureStringToString(value) == password;
		}

		/// <summary>Sets a new password; false when it is empty or the same as before.</summary>
		public bool SetPassword(SecureString value)
		{
			string text = CryptoMaterial.SecureStringToString(value);
			if (string.IsNullOrEmpty(text) || text == password)
				return false;
			Password = text;
			return true;
		}

		#endregion

		#region Rights

		/// <summary>
		/// Adds the rights of the account's roles to its rights, reading the roles from the
		/// database or the roles file. An account without roles needs neither.
		/// </summary>
		public void LoadMyRights()
		{
			if (roles.Count == 0)
				return;
			ModeOneUserRoles userRoles = new ModeOneUserRoles();
			if (ModeOneConfiguration.UseDatabase)
				userRoles.LoadRolesFromDatabase();
			else
				userRoles.LoadRolesFromFile();
			foreach (ModeOneRight role in roles)
			{
				ModeOneUserRole userRole = userRoles.FindRole(role.RightName);
				if (userRole == null || !userRole.Active || userRole.WasDeleted)
					continue;
				foreach (ModeOneRight right in userRole.GetRightsStructure())
					if (!rights.Contains(right))
						rights.Add(right);
			}
		}

		public Collection<string> GetRightsList()
		{
			Collection<string> list = new Collection<string>();
			foreach (ModeOneRight right in rights)
				list.Add(right.SourceName + "|" + right.RightName + "|" + right.Description);
			return list;
		}

		public Collection<ModeOneRight> GetRoleList()
		{
			return roles;
		}

		private static ModeOneRight ParseRight(string right)
		{
			string[] parts = right.Split('|');
			return new ModeOneRight(parts[0], parts[1], parts.Length > 2 ? parts[2] : null);
		}

		public bool IsInRight(string right)
		{
			return rights.Contains(ParseRight(right));
		}

		public void AddRightToUser(string right)
		{
			AddRightToUser(ParseRight(right));
		}

		private void AddRightToUser(ModeOneRight right)
		{
			if (!rights.Contains(right))
			{
				rights.Add(right);
				wasChanged = true;
			}
		}

		public void SetEffectiveRight(ModeOneRight right)
		{
			AddRightToUser(right);
		}

		public void RemoveRight(ModeOneRight right)
		{
			if (rights.Remove(right))
				wasChanged = true;
		}

		/// <summary>
		/// True when the account holds the right given as its source and name joined (see
		/// Information.MakeRightString), or holds the Super right, which stands for all rights.
		/// </summary>
		public bool HasRight(string right)
		{
			foreach (ModeOneRight held in rights)
			{
				if (held.SourceName + held.RightName == right
					|| held.SourceName + held.RightName == Information.MakeRightString(NORREFEN.ModeOne.Data.Rights.Super))
					return true;
			}
			return false;
		}

		/// <summary>True when the account holds the right itself or, with includeRoles, through one of its roles in userRoles.</summary>
		public bool HasRight(ModeOneRight right, ModeOneUserRoles userRoles, bool includeRoles)
		{
			if (rights.Contains(right))
				return true;
			if (!includeRoles || userRoles == null)
				return false;
			foreach (ModeOneRight role in roles)
			{
				ModeOneUserRole userRole = userRoles.FindRole(role.RightName);
				if (userRole != null && !userRole.WasDeleted && userRole.ContainsRight(right))
					return true;
			}
			return false;
		}

		public bool ContainsRight(ModeOneRight right, ModeOneUserRoles userRoles, bool includeRoles)
		{
			return HasRight(right, userRoles, includeRoles);
		}

		public bool UserHasRight(ModeOneRight right, ModeOneUserRoles userRoles, bool includeRoles)
		{
			return HasRight(right, userRoles, includeRoles);
		}

		#endregion

		#region Roles

		private static ModeOneRight RoleEntry(string roleName)
		{
			return new ModeOneRight(RoleSource, roleName);
		}

		public bool HasRole(string role)
		{
			foreach (ModeOneRight held in roles)
				if (string.Equals(held.RightName, role, StringComparison.CurrentCultureIgnoreCase))
					return true;
			return false;
		}

		public bool HasRole(ModeOneUserRole role)
		{
			return role != null && HasRole(role.Name);
		}

		public bool IsInRole(ModeOneUserRole role)
		{
			return HasRole(role);
		}

		public bool IsInModeOne(ModeOneRight role, ModeOneUserRoles userRoles, bool includeDeleted)
		{
			return roles.Contains(role);
		}

		public void AddRoleToUser(ModeOneRight role)
		{
			if (!roles.Contains(role))
			{
				roles.Add(role);
				wasChanged = true;
			}
		}

		public void AddRole(ModeOneUserRole role)
		{
			AddRoleToUser(RoleEntry(role.Name));
		}

		public void SetEffectiveUserRole(ModeOneUserRole role)
		{
			AddRole(role);
		}

		public void RemoveRole(ModeOneUserRole role)
		{
			if (roles.Remove(RoleEntry(role.Name)))
				wasChanged = true;
		}

		public void RemoveUserRole(ModeOneUserRole role)
		{
			RemoveRole(role);
		}

		public void DeleteRole(ModeOneUserRole role)
		{
			RemoveRole(role);
		}

		#endregion
	}
}
