/*
 * Three alignments numbered 0 to 2; Left is the default.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum ValueHorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
