/*
 * None, or one of two named move conflicts.
 */
namespace NORREFEN.SelraTor.Data.PBXCommon
{
    public enum MoveConflictState
    {
        None,
        MessageBoxInterfaceNotExisting,
        MessageBoxOutSendRateDiffers
    }
}
