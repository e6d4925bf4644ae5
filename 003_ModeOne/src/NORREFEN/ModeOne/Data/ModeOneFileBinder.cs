using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace NORREFEN.ModeOne.Data
{
	/// <summary>
	/// Binds the types of the users and roles files as their save methods write them: the ModeOne
	/// data types and the collections that hold them. Any other type in such a file is refused.
	/// </summary>
	internal sealed class ModeOneFileBinder : SerializationBinder
	{
		private static readonly Type[] StoredTypes = new Type[]
		{
			typeof(ModeOneUsers), typeof(ModeOneUser), typeof(ModeOneUserRoles), typeof(ModeOneUserRole), typeof(ModeOneRight),
			typeof(ModeOneUser[]), typeof(ModeOneUserRole[]), typeof(ModeOneRight[]),
			typeof(Collection<ModeOneUser>), typeof(Collection<ModeOneUserRole>), typeof(Collection<ModeOneRight>),
			typeof(List<ModeOneUser>), typeof(List<ModeOneUserRole>), typeof(List<ModeOneRight>)
		};

		public override Type BindToType(string assemblyName, string typeName)
		{
			foreach (Type storedType in StoredTypes)
			{
				if (storedType.FullName == typeName)
					return storedType;
			}
			// A null result would let the formatter bind the type itself.
			throw new SerializationException(typeName);
		}
	}
}
