/*
 * Stacks the described fields inside PanelContent from top to bottom at full panel width, and
 * pushes list-wide font and alignment settings down onto each field. Settings reach fields in two
 * ways: a changed property goes to all current fields through Apply, and a newly added field
 * receives all of them in PanelContent_ControlAdded. Both paths set SettingProperties while
 * writing, which fields can check. Adding, removing or resizing re-runs ResizeElements. During a
 * designer drag, mInsertIndex tracks the gap under the pointer, the Paint handler draws a
 * highlight line there, and a drop adds or moves the fields to that position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Headered list of described fields, stacked from top to bottom in the order of the panel's
    /// children and as wide as the panel. Font and alignments are set here for all fields; the
    /// fields ignore them otherwise. On the designer, dropped fields are inserted where the line
    /// shows.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.ListBox))]
    public class MeasurementList : HeaderedRaceConControl
    {
        private bool mFontAutoSize = true;
        private ContentAlignment mDescriptionTextAlignment = ContentAlignment.MiddleRight;
        private ContentAlignment mUnitTextAlignment = ContentAlignment.MiddleLeft;
        private HorizontalAlignment mTextAlignment = HorizontalAlignment.Right;
        /// <summary>
        /// A value of -1 means no drag is in progress, and no insert line is drawn.
        /// </summary>
        private int mInsertIndex = -1;

        public MeasurementList()
            : base(false)
        {
            ContextMenuStrip = new MeasurementListContextMenuStrip(this);
            PanelContent.ControlAdded += PanelContent_ControlAdded;
            PanelContent.ControlRemoved += PanelContent_ControlRemoved;
            PanelContent.Resize += PanelContent_Resize;
            PanelContent.Paint += PanelContent_Paint;
        }

        /// <summary>
        /// True while the list writes its settings into its fields.
        /// </summary>
        internal bool SettingProperties { get; private set; }

        [Category("UI Control"), DefaultValue(true)]
        public bool FontAutoSize
        {
            get { return mFontAutoSize; }
            set { SetAndApply(ref mFontAutoSize, value, "FontAutoSize", f => f.FontAutoSize = value); }
        }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                // Unlike the other settings, Font is pushed to every field on each assignment,
                // with no equality check.
                Apply(f => f.Font = value);
            }
        }

        [Category("UI Control"), DefaultValue(typeof(ContentAlignment), "MiddleRight")]
        public ContentAlignment DescriptionTextAlignment
        {
            get { return mDescriptionTextAlignment; }
            set { SetAndApply(ref mDescriptionTextAlignment, value, "DescriptionTextAlignment", f => f.DescriptionTextAlignment = value); }
        }

        [Category("UI Control"), DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
        public ContentAlignment UnitTextAlignment
        {
            get { return mUnitTextAlignment; }
            set { SetAndApply(ref mUnitTextAlignment, value, "UnitTextAlignment", f => f.UnitTextAlignment = value); }
        }

        [Category("UI Control"), DefaultValue(typeof(HorizontalAlignment), "Right")]
        public HorizontalAlignment TextAlignment
        {
            get { return mTextAlignment; }
            set { SetAndApply(ref mTextAlignment, value, "TextAlignment", f => f.TextAlignment = value); }
        }

        private IEnumerable<DescribedEditableBase> Fields
        {
            // Only DescribedEditableBase children count, in child-collection order. Other controls
            // in the panel are neither laid out nor configured.
            get { return PanelContent.Controls.OfType<DescribedEditableBase>(); }
        }

        /// <summary>
        /// Places the fields one below the other over the full width of the panel.
        /// </summary>
        public void ResizeElements()
        {
            // Each field keeps its own height and is placed directly under the previous one.
            // Heights 20 and 24 give tops 0 and 20.
            int y = 0;
            PanelContent.SuspendLayout();
            foreach (DescribedEditableBase field in Fields)
            {
                field.SetBounds(0, y, PanelContent.ClientSize.Width, field.Height);
                y += field.Height;
            }
            PanelContent.ResumeLayout(false);
        }

        internal void OnControlsDragEnter(IEnumerable<Control> controls, Point location)
        {
            // Entering is handled exactly like moving over.
            OnControlsDragOver(controls, location);
        }

        internal void OnControlsDragOver(IEnumerable<Control> controls, Point location)
        {
            int index = InsertIndexAt(location.Y);
            // Repaints only when the gap changes, not on every pointer move.
            if (index != mInsertIndex)
            {
                mInsertIndex = index;
                PanelContent.Invalidate();
            }
        }

        internal void OnControlsDragLeave(IEnumerable<Control> controls, Point location)
        {
            mInsertIndex = -1;
            PanelContent.Invalidate();
        }

        /// <summary>
        /// Puts the dropped fields at the place under location, in their order.
        /// </summary>
        internal void OnControlsDragDrop(IEnumerable<Control> controls, Point location)
        {
            // The target index is computed before any control moves, and clearing mInsertIndex
            // removes the line on the repaint below.
            int index = InsertIndexAt(location.Y);
            mInsertIndex = -1;
            foreach (Control control in controls.OfType<DescribedEditableBase>())
            {
                // An outside control is appended first and then moved. A field already above the
                // target leaves a hole when moved, so the index drops by one. With fields A, B, C
                // and A dropped below C, the index goes from 3 to 2, giving B, C, A.
                if (control.Parent != PanelContent)
                    PanelContent.Controls.Add(control);
                else if (PanelContent.Controls.GetChildIndex(control) < index)
                    index--;
                // Incrementing keeps multiple dropped fields in their original order, and Math.Min
                // keeps the index within the child range.
                PanelContent.Controls.SetChildIndex(control, Math.Min(index++, PanelContent.Controls.Count - 1));
            }
            // Reordering children raises no add or remove event, so the layout is redone here.
            ResizeElements();
            PanelContent.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                PanelContent.ControlAdded -= PanelContent_ControlAdded;
                PanelContent.ControlRemoved -= PanelContent_ControlRemoved;
                PanelContent.Resize -= PanelContent_Resize;
                PanelContent.Paint -= PanelContent_Paint;
                ContextMenuStrip?.Dispose();
                ContextMenuStrip = null;
            }
            base.Dispose(disposing);
        }

        private int InsertIndexAt(int y)
        {
            // Counts every field whose vertical midpoint lies above y. Fields 20 high at 0, 20 and
            // 40 have midpoints 10, 30 and 50, so y = 35 gives 2, the gap before the third field.
            int index = 0;
            foreach (DescribedEditableBase field in Fields)
            {
                if (field.Top + field.Height / 2 < y)
                    index++;
            }
            return index;
        }

        /// <summary>
        /// Skips equal values. Otherwise the new value reaches every field between the changing and
        /// changed notifications.
        /// </summary>
        private void SetAndApply<T>(ref T field, T value, string name, Action<DescribedEditableBase> apply)
        {
            if (Equals(field, value))
                return;
            OnPropertyChanging(name);
            field = value;
            Apply(apply);
            OnPropertyChanged(name);
        }

        private void Apply(Action<DescribedEditableBase> apply)
        {
            // The finally block clears the flag even if a field's setter throws.
            SettingProperties = true;
            try
            {
                foreach (DescribedEditableBase field in Fields)
                    apply(field);
            }
            finally
            {
                SettingProperties = false;
            }
        }

        private void PanelContent_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is DescribedEditableBase field)
            {
                SettingProperties = true;
                try
                {
                    field.FontAutoSize = mFontAutoSize;
                    // Uses the list's current Font, the same value the Font setter pushes to
                    // existing fields.
                    field.Font = Font;
                    field.DescriptionTextAlignment = mDescriptionTextAlignment;
                    field.UnitTextAlignment = mUnitTextAlignment;
                    field.TextAlignment = mTextAlignment;
                }
                finally
                {
                    SettingProperties = false;
                }
            }
            // Runs for any added control, not only fields.
            ResizeElements();
        }

        private void PanelContent_ControlRemoved(object sender, ControlEventArgs e)
        {
            ResizeElements();
        }

        private void PanelContent_Resize(object sender, EventArgs e)
        {
            ResizeElements();
        }

        private void PanelContent_Paint(object sender, PaintEventArgs e)
        {
            if (mInsertIndex < 0)
                return;
            // The line's y is the sum of the heights of the fields before the gap, which matches
            // the tops set by ResizeElements. An index past the last field draws the line at the
            // bottom.
            int y = Fields.Take(mInsertIndex).Sum(f => f.Height);
            using (var pen = new Pen(SystemColors.Highlight, 2))
                e.Graphics.DrawLine(pen, 0, y, PanelContent.Width, y);
        }
    }
}
