/*
 * Two serializable styles; Line is 0 and the default.
 */
using System;

namespace NORREFEN.Ixdalin.Controls
{
    [Serializable]
    public enum ValueStyles
    {
        Line,
        Arrow
    }
}
