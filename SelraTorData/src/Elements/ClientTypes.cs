/*
 * Lists the kinds of client a configuration can hold, with None first.
 */
namespace NORREFEN.SelraTor.Data.Elements
{
	public enum ClientTypes
	{
		None,
		ePXModules,
		ePXCommon
	}
}
