/*
 * Defines the enums for glyph behavior, selection border parts, grab-handle positions, padding
 * lines and line kinds.
 */
namespace NORREFEN.Ixdalin.Designer
{
    internal enum Behaviors
    {
        /// <summary>
        /// As the first member, None is the value a glyph gets when built without a behavior.
        /// </summary>
        None,
        Move,
        Resize
    }

    internal enum SelectionBorderGlyphTypes
    {
        Top, Bottom, Left, Right, Body
    };

    internal enum GrabHandleGlyphTypes
    {
        UpperLeft, UpperRight, LowerLeft, LowerRight, MiddleTop, MiddleBottom, MiddleLeft, MiddleRight
    };

    internal enum PaddingLineType
    {
        None, PaddingRight, PaddingLeft, PaddingTop, PaddingBottom
    };

    internal enum LineType
    {
        Standard, Margin, Padding, Baseline, Edge
    };
}
