namespace NORREFEN.SelraTor.Data.PBXCommon.Propertys
{
	/// <summary>
	/// The column names of a function block's settings table (SelraTorFunctionBlockConfiguration).
	/// </summary>
	public static class Structure
	{
		public const string rowName = "Name";
		public const string rowValue = "Value";
	}
}
