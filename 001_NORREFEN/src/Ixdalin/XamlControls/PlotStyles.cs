/*
 * Two styles; Interpolate is 0 and the default.
 */
namespace NORREFEN.Ixdalin.XamlControls
{
    public enum PlotStyles
    {
        Interpolate,
        Discrete
    }
}
