/*
 * None is explicitly 0, so an unset field of this type reads as None.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum ReferenceIndicator
    {
        None = 0,
        Down = 1,
        Up = 2        
    }
}
