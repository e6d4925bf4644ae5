namespace System.Windows.Forms.Design
{
    /// <summary>
    /// Flag tests on designer SelectionRules; each returns true if any bit of the tested mask is
    /// set.
    /// </summary>
    public static class SelectionRulesExtensions
    {
        /// <summary>
        /// Location can change (not locked)
        /// </summary>
        public static bool Moveable(this SelectionRules selectionRules)
        {
            return ((selectionRules & SelectionRules.Moveable) != SelectionRules.None);
        }


        /// <summary>
        /// Size cannot change (locked)
        /// </summary>
        public static bool Locked(this SelectionRules selectionRules)
        {
            return ((selectionRules & SelectionRules.Locked) != SelectionRules.None);
        }


        /// <summary>
        /// Any side is sizable from mouse
        /// </summary>
        public static bool AffectsAll(this SelectionRules selectionRules)
        {
            // AllSizeable combines the four side flags, so one sizeable side is enough to return
            // true.
            return ((selectionRules & SelectionRules.AllSizeable) != SelectionRules.None);
        }


        /// <summary>
        /// Left side is sizable from mouse
        /// </summary>
        public static bool AffectsLeft(this SelectionRules selectionRules)
        {
            return ((selectionRules & SelectionRules.LeftSizeable) != SelectionRules.None);
        }


        /// <summary>
        /// Right side is sizable from mouse
        /// </summary>
        public static bool AffectsRight(this SelectionRules selectionRules)
        {
            return ((selectionRules & SelectionRules.RightSizeable) != SelectionRules.None);
        }


        /// <summary>
        /// Top side is sizable from mouse
        /// </summary>
        public static bool AffectsTop(this SelectionRules selectionRules)
        {
            return ((selectionRules & SelectionRules.TopSizeable) != SelectionRules.None);
        }


        /// <summary>
        /// Bottom side is sizable from mouse
        /// </summary>
        public static bool AffectsBottom(this SelectionRules selectionRules)
        {
            return ((selectionRules & SelectionRules.BottomSizeable) != SelectionRules.None);
        }

        /// <summary>
        /// Value `0x04000000`.
        /// </summary>
        public static SelectionRules OnlyEdgesSizeable = (SelectionRules)0x04000000;
    }
}
