/*
 * Three alignments numbered 0 to 2; Top is the default.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum ValueVerticalAlignment
    {
        Top,
        Center,
        Bottom
    }
}
