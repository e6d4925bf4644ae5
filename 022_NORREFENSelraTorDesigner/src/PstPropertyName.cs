using NORREFEN.SelraTor.Data.PBXCommon.Helpers;

namespace NORREFEN.SelraTor.Designer
{
    /// <summary>
    /// Keys of the client properties the PST package was read into.
    /// </summary>
    internal static class PstPropertyName
    {
        /// <summary>
        /// The device description, as SaveLoadHelper.LoadPSTData stores it.
        /// </summary>
        public const string DeviceDescription = SaveLoadHelper.DeviceDescription_Name;
    }
}
