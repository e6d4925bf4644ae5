/*
 * Two serializable modes; Fill is 0 and the default.
 */
using System;

namespace NORREFEN.Ixdalin.Controls
{
    [Serializable]
    public enum SegmentDrawingMode
    {
        Fill,
        Draw
    }
}
