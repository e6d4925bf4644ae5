/*
 * Three states numbered 0 to 2; Off is the default value.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum MILStates
    {
        Off,
        On,
        Blink
    }
}
