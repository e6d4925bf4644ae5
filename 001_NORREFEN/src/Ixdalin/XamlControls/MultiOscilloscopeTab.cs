/*
 * Tab page that lays out a grid of oscilloscopes and lets one be shown alone. Columns and Rows
 * drive CreateOscilloscopes, which grows or shrinks the wrapper list and places each wrapper's
 * hosted element into a uniform grid inside the tab's container. A double-click on a cell moves
 * that element out of the grid into the container by itself, and a second double-click puts it
 * back at its old slot. Draw and the screen-point lookup follow whichever layout is current.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace NORREFEN.Ixdalin.XamlControls
{
    /// <summary>
    /// Represents a tab for grouping <see cref="Oscilloscope" />s.
    /// </summary>
    [Serializable]
    public class MultiOscilloscopeTab : TabItem
    {
        /// <summary>
        /// Slot the full-screen element occupied in Table, used to reinsert it at the same
        /// position.
        /// </summary>
        private int FullscreenIndex;
        [NonSerialized]
        private Oscilloscope FullscreenOscilloscope;
        [NonSerialized]
        private Grid Container = new Grid();
        [NonSerialized]
        private UniformGrid Table = new UniformGrid();
        /// <summary>
        /// Wrappers, in the same order as their hosted elements in Table.
        /// </summary>
        private List<NORREFEN.Ixdalin.Controls.Oscilloscope> OscilloscopesInternal = new List<NORREFEN.Ixdalin.Controls.Oscilloscope>();
        /// <summary>
        /// Wrapper control the tab belongs to; header changes are reported to its designer.
        /// </summary>
        private NORREFEN.Ixdalin.Controls.MultiOscilloscope mParent = null;
        [NonSerialized]
        private MultiOscilloscope mMultiOscilloscope;
        private ReadOnlyCollection<NORREFEN.Ixdalin.Controls.Oscilloscope> mOscilloscopes;
        private int mColumns;
        private int mRows;

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiOscilloscopeTab" /> class.
        /// </summary>
        private MultiOscilloscopeTab()
        {
            // The read-only view wraps the live list, so Oscilloscopes reflects later resizing.
            this.mOscilloscopes = new ReadOnlyCollection<NORREFEN.Ixdalin.Controls.Oscilloscope>(OscilloscopesInternal);
            Container.Children.Add(Table);
            // Container is the tab content and holds Table except while an element is full screen.
            this.Content = Container;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiOscilloscopeTab" /> class with a specified number of rows and columns.
        /// </summary>
        /// <param name="columns">The number of columns.</param>
        /// <param name="rows">The number of rows.</param>
        public MultiOscilloscopeTab(int columns, int rows)
            : this()
        {
            mColumns = columns;
            mRows = rows;
            this.CreateOscilloscopes();
        }

        /// <summary>
        /// Gets the parent <see cref="MultiOscilloscope" />.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal MultiOscilloscope MultiOscilloscope
        {
            get
            {
                return mMultiOscilloscope;
            }
            set
            {
                mMultiOscilloscope = value;
            }
        }

        /// <summary>
        /// Hides FrameworkElement.Parent to expose the wrapper control; the WPF parent is still
        /// reached through base.Parent.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NORREFEN.Ixdalin.Controls.MultiOscilloscope Parent
        {
            get
            {
                return mParent;
            }
            set
            {
                mParent = value;
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="NORREFEN.Ixdalin.Controls.Oscilloscope" />s.
        /// </summary>
        [Description("Gets the collection of oscilloscopes contained within the MultiOscilloscopeTab.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReadOnlyCollection<NORREFEN.Ixdalin.Controls.Oscilloscope> Oscilloscopes
        {
            get
            {
                return mOscilloscopes;
            }
        }

        /// <summary>
        /// Gets or sets the number of columns.
        /// </summary>
        [Description("Gets or sets the number of columns in the tab.")]
        public int Columns
        {
            get
            {
                return mColumns;
            }
            set
            {
                // Setting Columns or Rows resizes at once; going from 2×4 to 1×4 disposes the last
                // four oscilloscopes.
                mColumns = value;
                this.CreateOscilloscopes();
            }
        }

        /// <summary>
        /// Gets or sets the number of rows.
        /// </summary>        
        [Description("Gets or sets the number of rows in the tab.")]
        public int Rows
        {
            get
            {
                return mRows;
            }
            set
            {
                mRows = value;
                this.CreateOscilloscopes();
            }
        }

        protected override void OnHeaderChanged(object oldHeader, object newHeader)
        {
            base.OnHeaderChanged(oldHeader, newHeader);
            // Only reported when a wrapper with a designer is attached.
            if (mParent != null)
            {
                if (mParent.Designer != null)
                {
                    mParent.Designer.OnPropertyChanged(this, "Header");
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="Control.MouseDoubleClick" /> routed event.
        /// </summary>
        /// <param name="e">A <see cref="MouseButtonEventArgs" /> that contains the event data.</param>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            // A single oscilloscope already fills the tab, so toggling only applies with two or
            // more.
            if (OscilloscopesInternal.Count > 1)
            {
                Oscilloscope oscilloscope = GetOscilloscopeAtPoint(e.GetPosition(Container));
                if (oscilloscope != null)
                {
                    SwitchFullscreen(oscilloscope);
                    e.Handled = true;
                }
            }
            // The base handler runs even when the click was handled here.
            base.OnMouseDoubleClick(e);
        }

        private Oscilloscope GetOscilloscopeAtPoint(Point point)
        {
            HitTestResult result = VisualTreeHelper.HitTest(Container, point);
            if (result == null)
            {
                return null;
            }
            // The hit may land on an inner part of the oscilloscope, so the walk climbs to the
            // enclosing one; null when the point lies outside all of them.
            return Helper.FindVisualParent<Oscilloscope>(result.VisualHit);
        }

        private void CreateOscilloscopes()
        {
            Table.Columns = mColumns;
            Table.Rows = mRows;
            NORREFEN.Ixdalin.Controls.Oscilloscope oscilloscope;
            // Grows from the current count, so going from 1×2 to 2×2 creates two more and keeps
            // the first two.
            for (int count = OscilloscopesInternal.Count; count < mColumns * mRows; count++)
            {
                oscilloscope = new NORREFEN.Ixdalin.Controls.Oscilloscope();
                // The focus border is only shown when there is more than one cell.
                oscilloscope.HostedElement.ShowFocusBorder = mColumns * mRows > 1;
                ((Panel)oscilloscope.HostedElement.Parent).Children.Remove(oscilloscope.HostedElement);
                Table.Children.Add(oscilloscope.HostedElement);
                OscilloscopesInternal.Add(oscilloscope);
            }
            // Shrinks from the end; a full-screen element among the removed ones is first switched
            // back, restoring the grid view, so the removal takes it out of the layout.
            for (int count = OscilloscopesInternal.Count - 1; count >= mColumns * mRows; count--)
            {
                oscilloscope = OscilloscopesInternal[count];
                if (oscilloscope.HostedElement == FullscreenOscilloscope)
                {
                    SwitchFullscreen(FullscreenOscilloscope);
                }
                Table.Children.Remove(oscilloscope.HostedElement);
                OscilloscopesInternal.Remove(oscilloscope);
                oscilloscope.Dispose();
            }
        }

        /// <summary>
        /// Toggles the layout; on the way back the argument is ignored and the stored element
        /// returns, so each call alternates between the two views. Returns true in both cases.
        /// </summary>
        private bool SwitchFullscreen(Oscilloscope osci)
        {
            if (FullscreenOscilloscope == null)
            {
                FullscreenOscilloscope = osci;
                // The index must be read before the element leaves Table.
                FullscreenIndex = Table.Children.IndexOf(osci);
                Container.Children.Remove(Table);
                Table.Children.Remove(osci);
                Container.Children.Add(osci);
            }
            else
            {
                Container.Children.Remove(FullscreenOscilloscope);
                // Reinserting at the stored index keeps Table in the same order as
                // OscilloscopesInternal.
                Table.Children.Insert(FullscreenIndex, FullscreenOscilloscope);
                Container.Children.Add(Table);
                FullscreenOscilloscope = null;
            }
            return true;
        }

        /// <summary>
        /// Gets the oscilloscope at the specified screen point.
        /// </summary>
        /// <param name="point">A point on the screen.</param>
        /// <returns>An oscilloscope if the point lies above an oscilloscope; otherwise <b>null</b>.</returns>
        public NORREFEN.Ixdalin.Controls.Oscilloscope GetOscilloscopeAtScreenPoint(System.Drawing.Point point)
        {
            return GetOscilloscopeAtScreenPoint(NORREFEN.TechnologyConverter.ToPoint(point));
        }

        /// <summary>
        /// Gets the oscilloscope at the specified screen point.
        /// </summary>
        /// <param name="point">A point on the screen.</param>
        /// <returns>An oscilloscope if the point lies above an oscilloscope; otherwise <b>null</b>.</returns>
        public NORREFEN.Ixdalin.Controls.Oscilloscope GetOscilloscopeAtScreenPoint(Point point)
        {
            // PointFromScreen turns screen coordinates into Container's, which the hit test uses;
            // the matching wrapper is then found by comparing hosted elements.
            Oscilloscope fe = GetOscilloscopeAtPoint(Container.PointFromScreen(point));
            foreach (NORREFEN.Ixdalin.Controls.Oscilloscope item in OscilloscopesInternal)
            {
                if (item.HostedElement == fe)
                {
                    return item;
                }
            }
            return null;
        }

        public Point GetLocationOfOscilloscope(NORREFEN.Ixdalin.Controls.Oscilloscope oscilloscope)
        {
            // base.Parent is the tab's own WPF parent, not the wrapper returned by Parent; the
            // result is the element's top-left corner in that parent's coordinates.
            var gt = oscilloscope.HostedElement.TransformToAncestor(base.Parent as Visual);
            return gt.Transform(new Point(0, 0));
        }

        public void Draw()
        {
            // In full screen only the visible element is drawn; otherwise every wrapper draws.
            if (FullscreenOscilloscope != null)
            {
                FullscreenOscilloscope.Draw();
            }
            else
            {
                foreach (var item in OscilloscopesInternal)
                {
                    item.Draw();
                }
            }
        }
    }
}
