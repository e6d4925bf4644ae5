/*
 * Three kinds numbered 0 to 2; HardAndSoft is a separate value, not a flag combination.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum ViolationType
    {
        Soft,
        Hard,
        HardAndSoft
    }
}
