/*
 * Three request kinds numbered 0 to 2; X is the default.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum ValueRequestTypes
    {
        X,
        Y,
        Fncvalues
    }
}
