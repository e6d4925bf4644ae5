using System;

namespace NORREFEN.SelraTor.Data.Elements
{
	/// <summary>
	/// A kind of function block, e.g. "TwoDLookupTable" in the namespace "Function.Map".
	/// </summary>
	[Serializable]
	public class SelraTorFunctionBlockCatalogue
	{
		public SelraTorFunctionBlockCatalogue(string name, string nameSpace)
		{
			Name = name;
			Namespace = nameSpace;
		}

		public string Name { get; private set; }

		public string Namespace { get; private set; }

		/// <summary>
		/// Takes over the name and namespace of the same catalogue read anew (e.g. from a PST package).
		/// </summary>
		public void CloneProperties(SelraTorFunctionBlockCatalogue other)
		{
			Name = other.Name;
			Namespace = other.Namespace;
		}

		public string ToStringWithNamespace()
		{
			return Namespace + "." + Name;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
