using System;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Explicit values fix Line at 0 and Arrow at 1 for serialized data.
    /// </summary>
    [Serializable]
    public enum AlarmFrontierStyles
    {
        Line = 0,
        Arrow = 1
    }
}
