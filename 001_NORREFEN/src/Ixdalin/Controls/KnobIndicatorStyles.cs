/*
 * Two serializable styles; Circle is 0 and the default.
 */
using System;

namespace NORREFEN.Ixdalin.Controls
{
    [Serializable]
    public enum KnobIndicatorStyles
    {
        Circle,
        Line
    }
}
