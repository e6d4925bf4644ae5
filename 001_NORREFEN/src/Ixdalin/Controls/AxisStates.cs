/*
 * Five serializable states numbered 0 to 4; ReadOnly is the default.
 */
using System;

namespace NORREFEN.Ixdalin.Controls
{
    [Serializable]
    public enum AxisStates
    {
        ReadOnly,
        Editable,
        Linked,
        InlineEditable,
        NotAvailable
    }
}
