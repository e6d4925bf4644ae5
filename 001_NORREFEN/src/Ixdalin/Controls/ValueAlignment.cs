/*
 * Three alignments numbered 0 to 2; Near is the default.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum ValueAlignment
    {
        Near,
        Center,
        Far
    }
}
