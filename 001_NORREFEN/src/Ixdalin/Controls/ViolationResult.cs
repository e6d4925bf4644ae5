/*
 * Four results numbered 0 to 3; None is the default value.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum ViolationResult
    {
        None,
        Accepted,
        Rejected,
        Completed
    }
}
