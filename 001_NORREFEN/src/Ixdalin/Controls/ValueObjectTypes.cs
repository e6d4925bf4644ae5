/*
 * Six serializable types numbered 0 to 5. Each Description attribute repeats its member's name, so
 * reading it gives the same text as ToString.
 */
using System;
using System.ComponentModel;

namespace NORREFEN.Ixdalin.Controls
{
    [Serializable]
    public enum ValueObjectTypes
    {
        [Description("Physical")]
        Physical,
        [Description("Decimal")]
        Decimal,
        [Description("Hex")]
        Hex,
        [Description("Binary")]
        Binary,
        [Description("Numeric")]
        Numeric,
        [Description("CusEnum")]
        CusEnum
    }
}
