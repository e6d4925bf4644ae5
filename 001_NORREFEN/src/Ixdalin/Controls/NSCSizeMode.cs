/*
 * Three size modes numbered 0 to 2; Normal is the default.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum NSCSizeMode
    {
        Normal,
        Stretch,
        Zoom
    }
}
