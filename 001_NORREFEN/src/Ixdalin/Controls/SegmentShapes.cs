/*
 * Two serializable shapes; Square is 0 and the default.
 */
using System;

namespace NORREFEN.Ixdalin.Controls
{
    [Serializable]
    public enum SegmentShapes
    {
        Square,
        Round
    }
}
