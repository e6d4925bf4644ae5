/*
 * Two alignments; Near is 0 and the default.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum ScaleDescriptionAlignment
    {
        Near,
        Far
    }
}
