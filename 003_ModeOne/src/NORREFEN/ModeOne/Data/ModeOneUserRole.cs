using System;
using System.Collections.ObjectModel;
using System.Security;
using System.Text;

namespace NORREFEN.ModeOne.Data
{
	/// <summary>
	/// A user role as it is stored in the roles file or the database: its data and the rights it
	/// grants to its members. Changing a value marks the role as changed until
	/// ConsolidateRolesRights.
	/// </summary>
	[Serializable]
	internal class ModeOneUserRole
	{
		private string name = string.Empty;
		private string description = string.Empty;
		private string email = string.Empty;
		private bool active = true;
		private int no;
		// A stored record is read back unchanged: the flag is not written with it.
		[NonSerialized]
		private bool wasChanged;
		private bool wasDeleted;
		private Collection<ModeOneRight> rights = new Collection<ModeOneRight>();

		public string Name { get { return name; } set { if (name != value) { name = value; wasChanged = true; } } }
		public string Description { get { return description; } set { if (description != value) { description = value; wasChanged = true; } } }
		public string Email { get { return email; } set { if (email != value) { email = value; wasChanged = true; } } }
		public bool Active { get { return active; } set { if (active != value) { active = value; wasChanged = true; } } }
		public int No { get { return no; } set { if (no != value) { no = value; wasChanged = true; } } }
		public bool WasChanged { get { return wasChanged; } }
		public bool WasDeleted { get { return wasDeleted; } }

		/// <summary>
		/// The role of the given name as the roles procedure lists it; the database hands over
		/// the name only, so the role starts without rights.
		/// </summary>
		public static ModeOneUserRole LoadFromDatabase(string roleName)
		{
			if (string.IsNullOrEmpty(roleName))
				return null;
			ModeOneUserRole role = new ModeOneUserRole();
			role.name = roleName;
			return role;
		}

		public Collection<ModeOneRight> GetRightsStructure()
		{
			return rights;
		}

		/// <summary>True when the role already grants the right.</summary>
		public bool ApplyRights(ModeOneRight right)
		{
			return ContainsRight(right);
		}

		public void AddRightsStructure(ModeOneRight right)
		{
			AddRight(right);
		}

		public void AddRight(ModeOneRight right)
		{
			if (!rights.Contains(right))
			{
				rights.Add(right);
				wasChanged = true;
			}
		}

		public void RemoveRight(ModeOneRight right)
		{
			if (rights.Remove(right))
				wasChanged = true;
		}

		public bool ContainsRight(ModeOneRight right)
		{
			return rights.Contains(right);
		}

		/// <summary>Accepts the changes of the role.</summary>
		public void ConsolidateRolesRights()
		{
			wasChanged = false;
		}

		public void SetDeleteFlag()
		{
			wasDeleted = true;
			wasChanged = true;
		}

		/// <summary>The rights of the role as XML, the rights structure stored with the role in the database.</summary>
		public string GetRightsAsXml()
		{
			StringBuilder xml = new StringBuilder("<Rights>");
			foreach (ModeOneRight right in rights)
				xml.AppendFormat("<Right Source=\"{0}\" Name=\"{1}\" Description=\"{2}\" />", SecurityElement.Escape(right.SourceName), SecurityElement.Escape(right.RightName), SecurityElement.Escape(right.Description ?? string.Empty));
			return xml.Append("</Rights>").ToString();
		}

		/// <summary>
		/// The row of the roles table: the role, name, description, active flag and number, then the
		/// type the rights management lists, whether a user editor marks it assigned, and the role
		/// again under the name the rights management reads it by.
		/// </summary>
		public object[] ToDataRow()
		{
			return new object[] { this, name, description, active, no, NORREFEN.ModeOne.Design.Language.Lang.CaptionUserRole, false, this };
		}

		public override string ToString()
		{
			return name;
		}
	}
}
