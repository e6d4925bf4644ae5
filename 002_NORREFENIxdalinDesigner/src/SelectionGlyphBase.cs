/*
 * Holds the state shared by the selection glyphs: drawn bounds, a separate hit-test rectangle and
 * cursor, resize rules, an aspect-ratio flag and a behavior. Setters are internal, so subclasses
 * fill these in their constructors. Hit testing returns the cursor only inside HitTestBounds.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NORREFEN.Ixdalin.DesignerInterfaces;

namespace NORREFEN.Ixdalin.Designer
{
    internal abstract class SelectionGlyphBase
    {
        private Behaviors mBehavior;
        private Rectangle mBounds;
        /// <summary>
        /// Stays the arrow cursor unless a subclass assigns another.
        /// </summary>
        private Cursor mHitTestCursor = Cursors.Default;
        private Rectangle mHitTestBounds;
        private bool mIntegralAspectRatio;
        private SelectionRules mSelectionRules;

        public abstract void Paint(PaintEventArgs pe);

        public SelectionGlyphBase() { }

        public SelectionGlyphBase(Behaviors behavior) 
        {
            this.mBehavior = behavior;
        }

        /// <summary>
        /// Null means the point is outside; Rectangle.Contains excludes the right and bottom edges,
        /// so a point at X + Width does not hit.
        /// </summary>
        public virtual Cursor GetHitTest(Point p)
        {
            if (mHitTestBounds.Contains(p))
            {
                return mHitTestCursor;
            }
            return null;
        }

        public Behaviors Behavior { get => mBehavior; }
        public Rectangle Bounds { get => mBounds; internal set => mBounds = value; }
        public Cursor HitTestCursor { get => mHitTestCursor; internal set => mHitTestCursor = value; }
        public Rectangle HitTestBounds { get => mHitTestBounds; internal set => mHitTestBounds = value; }
        public bool IntegralAspectRatio { get => mIntegralAspectRatio; internal set => mIntegralAspectRatio = value; }
        public SelectionRules SelectionRules { get => mSelectionRules; internal set => mSelectionRules = value; }
    }
}
