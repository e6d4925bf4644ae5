/*
 * Eight serializable modes numbered 0 to 7 in declaration order; InterpolationX is the default.
 */
using System;

namespace NORREFEN.Ixdalin.Controls
{
    [Serializable]
    public enum CalculationModes
    {
        InterpolationX,
        InterpolationY,
        Add,
        Subtract,
        Multiply,
        Divide,
        New,
        Percent
    }
}
