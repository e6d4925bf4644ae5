using System;
using System.Data;
using System.Globalization;

namespace NORREFEN.ModeOne.Data
{
	internal partial class ModeOneUsers
	{
		/// <summary>The part of an exported users file name that the roles file name replaces.</summary>
		public const string SECTION_USERS_RIGHTS = ".Rights";

		/// <summary>
		/// The users as the members table of a role: the account (NAME), whether it is a member
		/// (GRANTED) and its description.
		/// </summary>
		public DataTable BuildUsersTable()
		{
			DataTable usersTable = new DataTable("Members");
			usersTable.Locale = CultureInfo.InvariantCulture;
			usersTable.Columns.Add("NAME", typeof(object));
			usersTable.Columns.Add("GRANTED", typeof(bool));
			usersTable.Columns.Add("DESCRIPTION", typeof(string));
			foreach (ModeOneUser modeOneUser in GetUsers())
			{
				if (!modeOneUser.WasDeleted)
					usersTable.Rows.Add(modeOneUser, false, modeOneUser.Description);
			}
			return usersTable;
		}
	}

	internal partial class ModeOneUserRoles
	{
		/// <summary>The part of an exported roles file name that replaces SECTION_USERS_RIGHTS.</summary>
		public const string SECTION_USERS_RIGHTS_ROLES = ".Roles";

		/// <summary>The column of the roles table that holds the role itself.</summary>
		public const string COLUMN_MODEONEROLE = "@RightsStructure";
	}

	public static partial class Information
	{
		/// <summary>The name of the built-in administrator, whose account only that user may edit.</summary>
		internal static string DefaultName
		{
			get { return CryptoMaterial.SecureStringToString(ModeOneAdmin); }
		}

		/// <summary>The account whose rights are not edited: the built-in administrator.</summary>
		internal static string GenericSystemAccount
		{
			get { return DefaultName; }
		}

		/// <summary>The right string of a right named by text: the ModeOne source followed by the name.</summary>
		public static string MakeRightString(string right)
		{
			return ModeOneDatabase.ExecuteConfiguration + right;
		}
	}
}
