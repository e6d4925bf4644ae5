/*
 * Two serializable axis kinds, with X as 0 and Y as 1.
 */
namespace NORREFEN.Ixdalin.Controls
{
    using System;

    [Serializable]
    public enum AxisTypes
    {
        X,
        Y,

    }
}
