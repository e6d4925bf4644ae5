/*
 * Two serializable orders; Ascending is 0 and the default value.
 */
using System;

namespace NORREFEN.Ixdalin.Controls
{
    [Serializable]
    public enum AxisOrders
    {
        Ascending,
        Descending
    }
}
