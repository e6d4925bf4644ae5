using System.Drawing;
using System.Windows.Forms.Design;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Border strip of a control that can be moved but not resized; it lies NoResizeBorderOffset out.
    /// </summary>
    internal sealed class NoResizeSelectionBorderGlyph : SelectionBorderGlyph
    {
        public NoResizeSelectionBorderGlyph(Rectangle controlBounds, SelectionRules selectionRules, SelectionBorderGlyphTypes type, Behaviors behavior)
            : base(controlBounds, selectionRules, type, behavior)
        {
            SetBounds(DesignerUtilities.GetBoundsForNoResizeSelectionType(controlBounds, type));
        }
    }
}
