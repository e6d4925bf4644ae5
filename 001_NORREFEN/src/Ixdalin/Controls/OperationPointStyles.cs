/*
 * Five styles numbered 0 to 4; Rectangle is the default value.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum OperationPointStyles
    {
        Rectangle,
        Point,
        PointAndReticle,
        Reticle,
        Area
    }
}
