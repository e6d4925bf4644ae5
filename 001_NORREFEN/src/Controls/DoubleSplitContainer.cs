/*
 * Builds a four-panel splitter by placing one inner SplitContainer, docked to fill, in each panel
 * of this SplitContainer, so the panels run Panel1 to Panel4 left to right or top to bottom.
 * Panel1 and Panel2 are the first inner container's panels, Panel3 and Panel4 are the second's,
 * and the outer splitter separates the two pairs. Collapse requests are stored per panel and
 * pushed down to the inner containers, and an outer panel collapses only when both panels it holds
 * are collapsed. Inner splitter events are re-raised as this control's own. Mouse down and up from
 * all three containers reach subscribers through DoubleSplitMouseDown and DoubleSplitMouseUp, with
 * this control as sender.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NORREFEN.Controls
{
    [ToolboxBitmapAttribute(typeof(SplitContainer))]
    [Designer(typeof(DoubleSplitContainerDesigner))]
    public class DoubleSplitContainer : SplitContainer
    {
        /// <summary>
        /// Created once in the constructor and set to null only in Dispose. The Panel getters check
        /// for null, but the other members read these fields directly.
        /// </summary>
        internal SplitContainer FirstSplitContainer;
        internal SplitContainer SecondSplitContainer;

        /// <summary>
        /// The requested collapse state of each logical panel. The getters return these values
        /// rather than reading the inner containers, and each setter rewrites both inner flags of
        /// its pair from them.
        /// </summary>
        private bool mPanel1Collapsed;
        private bool mPanel2Collapsed;
        private bool mPanel3Collapsed;
        private bool mPanel4Collapsed;

        public DoubleSplitContainer()
        {
            // Outer splitter moves only change the cursor here. Inner moves reach the same
            // handlers because they are forwarded through OnSplitterMoving and OnSplitterMoved,
            // which raise these events.
            SplitterMoving += SplitContainer_SplitterMoving;
            SplitterMoved += SplitContainer_SplitterMoved;
            MouseDown += OnMouseDown;
            MouseUp += OnMouseUp;

            FirstSplitContainer = new SplitContainer();
            FirstSplitContainer.Dock = DockStyle.Fill;
            FirstSplitContainer.SplitterMoving += ChildSplitContainer_SplitterMoving;
            FirstSplitContainer.SplitterMoved += ChildSplitContainer_SplitterMoved;
            FirstSplitContainer.MouseDown += OnMouseDown;
            FirstSplitContainer.MouseUp += OnMouseUp;
            // Added to base.Panel1 because Panel1 on this class is hidden with new and returns the
            // inner container's panel instead.
            base.Panel1.Controls.Add(FirstSplitContainer);

            SecondSplitContainer = new SplitContainer();
            SecondSplitContainer.Dock = DockStyle.Fill;
            SecondSplitContainer.SplitterMoving += ChildSplitContainer_SplitterMoving;
            SecondSplitContainer.SplitterMoved += ChildSplitContainer_SplitterMoved;
            SecondSplitContainer.MouseDown += OnMouseDown;
            SecondSplitContainer.MouseUp += OnMouseUp;
            base.Panel2.Controls.Add(SecondSplitContainer);
        }

        /// <summary>
        /// Detaches every handler attached in the constructor. The inner containers are not
        /// disposed here; they remain children of the outer panels, so base.Dispose disposes them
        /// with the rest of the control tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) 
            {
                SplitterMoving -= SplitContainer_SplitterMoving;
                SplitterMoved -= SplitContainer_SplitterMoved;
                MouseDown -= OnMouseDown;
                MouseUp -= OnMouseUp;
                if (FirstSplitContainer != null) 
                {
                    FirstSplitContainer.SplitterMoving -= ChildSplitContainer_SplitterMoving;
                    FirstSplitContainer.SplitterMoved -= ChildSplitContainer_SplitterMoved;
                    FirstSplitContainer.MouseDown -= OnMouseDown;
                    FirstSplitContainer.MouseUp -= OnMouseUp;
                    FirstSplitContainer = null;
                }

                if (SecondSplitContainer != null)
                {
                    SecondSplitContainer.SplitterMoving -= ChildSplitContainer_SplitterMoving;
                    SecondSplitContainer.SplitterMoved -= ChildSplitContainer_SplitterMoved;
                    SecondSplitContainer.MouseDown -= OnMouseDown;
                    SecondSplitContainer.MouseUp -= OnMouseUp;
                    SecondSplitContainer = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Properties
        /// <summary>
        /// Returns null once Dispose has cleared the inner container. Content serialization makes
        /// the designer write out the controls placed in this panel.
        /// </summary>
        [Description("Gets the left or top panel of the DoubleSplitContainer, depending on Orientation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new Panel Panel1
        {
            get { return FirstSplitContainer == null ? null : FirstSplitContainer.Panel1; }
        }

        /// <summary>
        /// Collapsing Panel1 alone hides only the inner panel. Collapsing Panel2 as well collapses
        /// the outer Panel1, so Panel3 and Panel4 share the whole control. Expanding either panel
        /// brings the outer panel back.
        /// </summary>
        [Description("Gets or sets a value determining whether Panel1 is collapsed or expanded.")]
        public new bool Panel1Collapsed
        {
            get { return mPanel1Collapsed; }
            set
            {
                mPanel1Collapsed = value;

                if (mPanel1Collapsed && mPanel2Collapsed)
                {
                    base.Panel1Collapsed = true;
                }
                else
                {
                    base.Panel1Collapsed = false;
                }

                // Both inner flags are reapplied, not just the changed one, so the inner container
                // follows the stored pair after every set.
                FirstSplitContainer.Panel1Collapsed = mPanel1Collapsed;
                FirstSplitContainer.Panel2Collapsed = mPanel2Collapsed;
            }
        }

        [Description("Gets or sets the minimum distance in pixels of the splitter from the left or top edge of Panel1.")]
        public new int Panel1MinSize
        {
            // Forwards to the first inner container, so the limit is measured inside the outer
            // Panel1, not across the whole control.
            get { return FirstSplitContainer.Panel1MinSize; }
            set { FirstSplitContainer.Panel1MinSize = value; }
        }

        [Description("Gets the middle left or middle top panel of the DoubleSplitContainer, depending on Orientation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new Panel Panel2
        {
            get { return FirstSplitContainer == null ? null : FirstSplitContainer.Panel2; }
        }

        [Description("Gets or sets a value determining whether Panel2 is collapsed or expanded.")]
        public new bool Panel2Collapsed
        {
            get { return mPanel2Collapsed; }
            set
            {
                // Same rule as Panel1Collapsed: the outer Panel1 stays shown while either Panel1
                // or Panel2 is expanded.
                mPanel2Collapsed = value;

                if (mPanel1Collapsed && mPanel2Collapsed)
                {
                    base.Panel1Collapsed = true;
                }
                else
                {
                    base.Panel1Collapsed = false;
                }

                FirstSplitContainer.Panel1Collapsed = mPanel1Collapsed;
                FirstSplitContainer.Panel2Collapsed = mPanel2Collapsed;
            }
        }

        [Description("Gets or sets the minimum distance in pixels of the splitter from the right or bottom edge of Panel2.")]
        public new int Panel2MinSize
        {
            get { return FirstSplitContainer.Panel2MinSize; }
            set { FirstSplitContainer.Panel2MinSize = value; }
        }

        [Description("Gets the middle right or middle bottom panel of the DoubleSplitContainer, depending on Orientation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel Panel3
        {
            get { return SecondSplitContainer == null ? null : SecondSplitContainer.Panel1; }
        }

        [Description("Gets or sets a value determining whether Panel3 is collapsed or expanded.")]
        public bool Panel3Collapsed
        {
            get { return mPanel3Collapsed; }
            set
            {
                mPanel3Collapsed = value;

                // Applies the Panel1 and Panel2 rule to the second pair, using the outer Panel2,
                // which collapses only when Panel3 and Panel4 are both collapsed.
                if (mPanel3Collapsed && mPanel4Collapsed)
                {
                    base.Panel2Collapsed = true;
                }
                else
                {
                    base.Panel2Collapsed = false;
                }

                SecondSplitContainer.Panel1Collapsed = mPanel3Collapsed;
                SecondSplitContainer.Panel2Collapsed = mPanel4Collapsed;
            }
        }

        [Description("Gets or sets the minimum distance in pixels of the splitter from the left or top edge of Panel3.")]
        public int Panel3MinSize
        {
            // Measured inside the outer Panel2, starting from the outer splitter, not from this
            // control's edge.
            get { return SecondSplitContainer.Panel1MinSize; }
            set { SecondSplitContainer.Panel1MinSize = value; }
        }

        [Description("Gets the right or bottom panel of the DoubleSplitContainer, depending on Orientation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel Panel4
        {
            get { return SecondSplitContainer == null ? null : SecondSplitContainer.Panel2; }
        }

        [Description("Gets or sets a value determining whether Panel4 is collapsed or expanded.")]
        public bool Panel4Collapsed
        {
            get { return mPanel4Collapsed; }
            set
            {
                mPanel4Collapsed = value;

                if (mPanel3Collapsed && mPanel4Collapsed)
                {
                    base.Panel2Collapsed = true;
                }
                else
                {
                    base.Panel2Collapsed = false;
                }

                SecondSplitContainer.Panel1Collapsed = mPanel3Collapsed;
                SecondSplitContainer.Panel2Collapsed = mPanel4Collapsed;
            }
        }

        [Description("Gets or sets the minimum distance in pixels of the splitter from the right or bottom edge of Panel4.")]
        public int Panel4MinSize
        {
            get { return SecondSplitContainer.Panel2MinSize; }
            set { SecondSplitContainer.Panel2MinSize = value; }
        }

        [Description("Gets or sets a value indicating the horizontal or vertical orientation of the DoubleSplitContainer panels.")]
        public new Orientation Orientation
        {
            get { return base.Orientation; }
            set
            {
                // All three containers get the same orientation so the three splitters run the
                // same way. Changing only the base would leave the inner pairs split across the
                // other axis.
                base.Orientation = value;
                FirstSplitContainer.Orientation = value;
                SecondSplitContainer.Orientation = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Description("Gets or sets the location of the splitter, in pixels, from the left or top edge of the DoubleSplitContainer.")]
        //Please, user First or Second element to reference.
        public new int SplitterDistance
        {
            // Same value as SplitterDistance2. It is hidden from the property grid, serialization
            // and IntelliSense so that designers persist the numbered properties.
            get { return base.SplitterDistance; }
            set { base.SplitterDistance = value; }
        }

        [Description("Gets or sets the location of the first splitter, in pixels, from the left or top edge of the DoubleSplitContainer.")]
        public int SplitterDistance1
        {
            // Forwards to the first inner container. No offset is added because that container
            // sits in the outer Panel1.
            get { return FirstSplitContainer.SplitterDistance; }
            set { FirstSplitContainer.SplitterDistance = value; }
        }

        [Description("Gets or sets the location of the second splitter, in pixels, from the left or top edge of the DoubleSplitContainer.")]
        public int SplitterDistance2
        {
            get { return base.SplitterDistance; }
            set 
            { 
                // FixedPanel.Panel1 keeps the inner Panel1's width or height while the outer
                // Panel1 resizes, so splitter 1 stays put and the inner Panel2 absorbs the change.
                // For example, with splitters at 100 and 300, moving the outer splitter to 400
                // leaves splitter 1 at 100. FixedPanel is reset to None afterwards so later window
                // resizes scale both panels again.
                FirstSplitContainer.FixedPanel = FixedPanel.Panel1;
                base.SplitterDistance = value;
                FirstSplitContainer.FixedPanel = FixedPanel.None;
            }
        }

        [Description("Gets or sets the location of the third splitter, in pixels, from the left or top edge of the DoubleSplitContainer.")]
        public int SplitterDistance3
        {
            // Splitter 3 is reported in this control's coordinates as the inner distance plus the
            // outer distance while the first half is shown. For example, SplitterDistance2 200 and
            // an inner distance of 150 give 350.
            get { return base.Panel1Collapsed ? SecondSplitContainer.SplitterDistance : SecondSplitContainer.SplitterDistance + SplitterDistance2; }
            set 
            {
                // Converts from this control's coordinates to the second inner container's by
                // subtracting the outer distance. The subtraction is skipped when the outer Panel1
                // is collapsed, because the second container then starts at the edge. A negative
                // result is ignored: a value of 150 with SplitterDistance2 at 200 gives -50, and
                // the splitter stays where it was.
                int val = value;
                if (!base.Panel1Collapsed)
                    val = val - SplitterDistance2;
                
                if (val >= 0) SecondSplitContainer.SplitterDistance = val; 
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Description("Gets the size and location of the splitter relative to the DoubleSplitContainer.")]
        public new Rectangle SplitterRectangle
        {
            // Returns the same rectangle as SplitterRectangle2 and is hidden in the same way as
            // SplitterDistance.
            get { return base.SplitterRectangle; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets the size and location of the first splitter relative to the DoubleSplitContainer.")]
        public Rectangle SplitterRectangle1
        {
            // Returned as the first inner container reports it, with no offset, unlike
            // SplitterRectangle3.
            get { return FirstSplitContainer.SplitterRectangle; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets the size and location of the second splitter relative to the DoubleSplitContainer.")]
        public Rectangle SplitterRectangle2
        {
            get { return base.SplitterRectangle; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets the size and location of the third splitter relative to the DoubleSplitContainer.")]
        public Rectangle SplitterRectangle3
        {
            // Only X (vertical) or Y (horizontal) is shifted by the outer splitter position plus
            // SplitterWidth. For example, inner Y 100, outer Y 200 and width 4 give 304.
            get
            {
                // Vertical orientation puts the panels side by side, so the shift goes on X;
                // otherwise it goes on Y. The gap uses this control's SplitterWidth.
                if (this.Orientation == Orientation.Vertical)
                    return new Rectangle(SecondSplitContainer.SplitterRectangle.X + SplitterRectangle2.X + SplitterWidth, SecondSplitContainer.SplitterRectangle.Y, SecondSplitContainer.SplitterRectangle.Width, SecondSplitContainer.SplitterRectangle.Height);
                return new Rectangle(SecondSplitContainer.SplitterRectangle.X, SecondSplitContainer.SplitterRectangle.Y + SplitterRectangle2.Y + SplitterWidth, SecondSplitContainer.SplitterRectangle.Width, SecondSplitContainer.SplitterRectangle.Height);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised for a mouse down on the outer or either inner container, always with this control
        /// as sender. The MouseEventArgs pass through unchanged, so their coordinates are relative
        /// to whichever container received the click.
        /// </summary>
        public event System.EventHandler<System.Windows.Forms.MouseEventArgs> DoubleSplitMouseDown;

        public event System.EventHandler<System.Windows.Forms.MouseEventArgs> DoubleSplitMouseUp;

        private void SplitContainer_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // A vertical splitter moves left and right, hence VSplit; a horizontal one uses
            // HSplit. The cursor stays set until SplitterMoved resets it.
            if (this.Orientation == Orientation.Vertical)
                this.Cursor = Cursors.VSplit;
            else
                this.Cursor = Cursors.HSplit;
        }

        private void SplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            //Reset cursor to default.
            this.Cursor = this.DefaultCursor;
        }


        /// <summary>
        /// The child's args object is passed on as is, so SplitX and SplitY are in that inner
        /// container's coordinates, not this control's.
        /// </summary>
        private void ChildSplitContainer_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            //Forward child events to DoubleSplitContainer.
            OnSplitterMoving(e);
        }

        /// <summary>
        /// Raising SplitterMoved here also runs SplitContainer_SplitterMoved, which restores the
        /// cursor set during the inner move.
        /// </summary>
        private void ChildSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            //Forward child events to DoubleSplitContainer.
            OnSplitterMoved(e);
        }

        /// <summary>
        /// This is an overload by parameter list, not an override of Control.OnMouseDown, so the
        /// control's own MouseDown event still fires and leads here.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            DoubleSplitMouseDown?.Invoke(this, e);
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            DoubleSplitMouseUp?.Invoke(this, e);
        }
        #endregion
    }
}
