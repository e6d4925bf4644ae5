/*
 * Hosts the design surface's controls in a double-buffered, scrolling container and forwards its
 * mouse, drag-and-drop and child add/remove events to the DesignSurface it was built with. It
 * draws a dot grid when the surface has both snap-to-grid and grid display on. It skips scrollbar
 * adjustment while the surface reports a drag. It turns off both form scaling and automatic
 * scroll-to-control. Each override calls the base handler before forwarding, except OnMouseUp,
 * which first selects the frame.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using NORREFEN.Ixdalin.DesignerInterfaces;

namespace NORREFEN.Ixdalin.Designer
{
    internal sealed class DesignerFrame : ScrollNotificationControl
    {
        /// <summary>
        /// The surface that every override forwards to; it is set once by the public constructor
        /// and cleared on dispose.
        /// </summary>
        private DesignSurface Designer;

        #region Constructors

        /// <summary>
        /// Private, so a frame can only be made through the overload that requires a surface; this
        /// sets up double buffering, dropping and scrolling.
        /// </summary>
        private DesignerFrame()
        {
            this.DoubleBuffered = true;
            this.AllowDrop = true;
            AutoScroll = true;
        }

        internal DesignerFrame(DesignSurface designer)
            : this()
        {
            if (designer == null)
            {
                throw new ArgumentNullException("designer");
            }
            this.Designer = designer;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Re-declared only to attach DefaultValue(true), which matches the value the constructor
        /// sets.
        /// </summary>
        [DefaultValue(true)]
        public override bool AutoScroll { get => base.AutoScroll; set => base.AutoScroll = value; }

        #endregion

        #region Functions
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Designer = null;
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Function overrides

        /// <summary>
        /// While the surface reports a drag in progress, scrollbar recalculation is skipped, so the
        /// scrollable area stays as it was until the drag ends.
        /// </summary>
        protected override void AdjustFormScrollbars(bool displayScrollbars)
        {
            if (this.Designer != null && this.Designer.Dragging)
            {
                return;
            }
            base.AdjustFormScrollbars(displayScrollbars);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.Designer.SnapToGrid && this.Designer.ShowGrid)
            {
                using (Brush brush = new SolidBrush(DesignerUtilities.ContrastColor(this.BackColor)))
                {
                    int size = this.Designer.GridSize;
                    // Each start coordinate is rounded down to a multiple of GridSize, so partial
                    // repaints stay aligned with the full grid; with size 8 and a clip left of 13,
                    // x starts at 13/8*8 = 8. GridSize must be positive because it is both the
                    // divisor and the step.
                    for (int x = e.ClipRectangle.Left / size * size; x < e.ClipRectangle.Right; x += size)
                    {
                        for (int y = e.ClipRectangle.Top / size * size; y < e.ClipRectangle.Bottom; y += size)
                        {
                            e.Graphics.FillRectangle(brush, x, y, 1, 1);
                        }
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Designer.ContainerMouseDown(this, e); 
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.Designer.ContainerMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The frame takes focus before the base handler and the surface see the mouse-up.
            this.Select();
            base.OnMouseUp(e);

            this.Designer.ContainerMouseUp(e);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            this.Designer.ContainerControlAdded(e);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            this.Designer.ContainerControlRemoved(e);
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            this.Designer.ContainerDragEnter(this, drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            this.Designer.ContainerDragOver(this, drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            this.Designer.ContainerDragDrop(this, drgevent);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            this.Designer.ContainerDragLeave(this, e);
        }

        /// <summary>
        /// Left empty, so scaling for font or DPI changes leaves the frame and its children
        /// unresized.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
        }

        /// <summary>
        /// Returning the current display location means focusing a child never scrolls the view.
        /// </summary>
        protected override Point ScrollToControl(Control activeControl)
        {
            return this.DisplayRectangle.Location;
        }

        #endregion
    }
}
