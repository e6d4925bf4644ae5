using System.Drawing;
using System.Windows.Forms.Design;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Border strip of a locked control: drawn, but with no behavior, rules or cursor.
    /// </summary>
    internal sealed class LockedBorderGlyph : SelectionBorderGlyph
    {
        public LockedBorderGlyph(Rectangle controlBounds, SelectionBorderGlyphTypes type)
            : base(controlBounds, SelectionRules.None, type, Behaviors.None)
        {
        }
    }
}
