/*
 * Two alignments; Left is 0 and the default.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum ScaleDescriptionHorizontalAlignment
    {
        Left,
        Right
    }
}
