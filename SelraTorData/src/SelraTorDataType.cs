namespace NORREFEN.SelraTor.Data
{
	/// <summary>
	/// Data type of a connector. The wizards name the 32-bit types in several ways, so Int32,
	/// Integer and Enumeration stand for Long, and Real and Float for Double.
	/// </summary>
	public enum SelraTorDataType
	{
		Boolean,
		Int8,
		Long,
		Double,
		Int32 = Long,
		Integer = Long,
		Enumeration = Long,
		Real = Double,
		Float = Double
	}
}
