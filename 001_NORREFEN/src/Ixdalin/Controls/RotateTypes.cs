/*
 * Four values numbered 0 to 3. The number in each name is not its value: Rotate90 is 1.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum RotateTypes
    {
        Rotate0,
        Rotate90,
        Rotate180,
        Rotate270

    }
}
