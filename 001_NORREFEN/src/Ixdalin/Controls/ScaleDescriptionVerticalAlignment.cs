/*
 * Two alignments; Top is 0 and the default.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum ScaleDescriptionVerticalAlignment
    {
        Top,
        Bottom
    }
}
