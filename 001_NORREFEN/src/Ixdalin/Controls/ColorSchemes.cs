/*
 * Nine serializable schemes numbered 0 to 8; UserDefined is the default value.
 */
namespace NORREFEN.Ixdalin.Controls
{
    using System;

    [Serializable]
    public enum ColorSchemes
    {
        UserDefined,
        Blue,
        Default,
        Green,
        Lcd,
        Orange,
        Red,
        Sky,
        Transparent

    }
}
