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

		public string Name { get; }

		public string Namespace { get; }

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
