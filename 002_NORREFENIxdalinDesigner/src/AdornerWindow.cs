/*
 * Draws an overlay above the design surface and routes its mouse and drag-drop input to the
 * DesignSurface. The overlay shows selection glyphs for each selected control, guide lines and a
 * dashed rubber-band frame. The window Region is rebuilt from whatever is currently shown, so only
 * those areas are painted and receive the mouse. Designer events (selection, property, zoom,
 * scrolling) and size or parent changes of selected controls all run BuildGlyphs before
 * CalculateRegion before Invalidate, because the region is built from ControlsGlyphs and Lines.
 * Designer events are hooked in OnCreateControl and unhooked in Dispose, and per-control handlers
 * are tracked in PreviousSelectedControls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using static NORREFEN.Ixdalin.Designer.AdornerWindow;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// The window that draws the selection.
    /// </summary>
    internal sealed class AdornerWindow : Control
    {
        #region Fields

        /// <summary>
        /// Static pens shared by every instance; OnPaint picks one per LineType, with margin and
        /// padding lines sharing this one.
        /// </summary>
        public static readonly Pen MarginAndPaddingPen = new Pen(Color.FromArgb(150, 169, 221));
        public static readonly Pen EdgePen = new Pen(Color.FromArgb(65, 105, 225));
        public static readonly Pen BaselinePen = new Pen(Color.FromArgb(225, 34, 223));

        /// <summary>
        /// Set by the public constructor and cleared in Dispose; BuildGlyphs and CalculateRegion
        /// return early while it is null.
        /// </summary>
        private DesignSurface Designer; //Always set this member to non-null value.
        private bool IsMouseDown;
        /// <summary>
        /// Bit mask of the mouse buttons held down: OnMouseDown ORs each button in, and OnMouseUp
        /// clears it. IsMouseDown is true while any bit remains.
        /// </summary>
        private MouseButtons MouseButtonsDown;
        /// <summary>
        /// The glyph hit at mouse down; it is kept until every button is released, so moves during
        /// that time go to the designer.
        /// </summary>
        private SelectionGlyphBase MouseDownGlyph;
        /// <summary>
        /// The selected control that owns MouseDownGlyph; OnMouseUp translates coordinates into
        /// this control's client space.
        /// </summary>
        private Control Control;
        /// <summary>
        /// Anchor corner of the rubber-band frame, set by SetFrameStartLocation.
        /// </summary>
        private Point FrameStartLocation;
        /// <summary>
        /// Frame rectangle normalized to a non-negative size by SetFrameEndLocation; Empty until an
        /// end point is given.
        /// </summary>
        private Rectangle mFrameBounds;
        /// <summary>
        /// Maps each selected control to its glyph list from DesignerUtilities.GetGlyphs.
        /// BuildGlyphs refills it from scratch, and it is null after Dispose.
        /// </summary>
        private Dictionary<Control, List<SelectionGlyphBase>> ControlsGlyphs = new Dictionary<Control, List<SelectionGlyphBase>>();
        /// <summary>
        /// The controls that currently carry SizeChanged and ParentChanged handlers, kept so they
        /// can be unhooked after the designer's selection has already moved on.
        /// </summary>
        private readonly List<Control> PreviousSelectedControls = new List<Control>();
        /// <summary>
        /// Guide lines supplied through SetLines; the list is nulled in Dispose, and SetLines
        /// returns early after that.
        /// </summary>
        private List<Line> Lines = new List<Line>(); //Always set this member to non-null value.

        #endregion Fields

        #region Properties

        internal Rectangle FrameBounds => mFrameBounds;

        private RenderModes mRenderMode = RenderModes.Selection;

        /// <summary>
        /// On a real change the setter clears any old frame, rebuilds glyphs and then the region,
        /// and requests a repaint. Setting the same value does nothing.
        /// </summary>
        internal RenderModes RenderMode
        {
            get => mRenderMode;
            set
            {
                if (mRenderMode != value)
                {
                    // Cleared so that a frame from an earlier framing pass does not shape the
                    // region of the new mode.
                    mFrameBounds = Rectangle.Empty;
                    mRenderMode = value;

                    BuildGlyphs();
                    CalculateRegion();
                    Invalidate();
                }
            }
        }

        #endregion Properties

        #region Constructor

        [SuppressMessage("Major Code Smell", "S1699: Constructors should only call non-overridable methods", Justification = "<Pending>")]
        private AdornerWindow()
        {
            // Double buffering avoids flicker on frequent repaints; AllowDrop lets the drag events
            // below fire so they can be forwarded to the designer.
            DoubleBuffered = true;
            AllowDrop = true;
        }


        public AdornerWindow(DesignSurface designer)
            : this()
        {
            if (designer == null)
            {
                throw new ArgumentNullException(nameof(designer));
            }

            Designer = designer;

            // The glyph and line collections are still empty here, so in the default Selection
            // mode the region is built from an empty path.
            CalculateRegion();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// 資源回收
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Per-control handlers are removed first, then the collections are nulled, then the
            // designer events are unsubscribed. After this, BuildGlyphs and SetLines return early
            // on the null collections.
            if (disposing == true)
            {
                //Deinstall notifications before releasing designer
                DeinstallChangeNotifications();

                if (ControlsGlyphs != null)
                {
                    ControlsGlyphs.Clear();
                    ControlsGlyphs = null;
                }

                if (Lines != null)
                {
                    Lines.Clear();
                    Lines = null;
                }

                if (Designer != null)
                {
                    Designer.PrimarySelectionChanged -= Designer_PrimarySelectionChanged;
                    Designer.SelectedControlsChanged -= Designer_SelectedControlsChanged;
                    Designer.PropertyChanged -= Designer_ControlPropertyChanged;
                    Designer.ZoomChanged -= Designer_ZoomChanged;
                    Designer.Frame.ScrollingChanged -= Frame_ScrollingChanged;
                    Designer = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer events are subscribed only once the control is created, not in the constructor,
        /// so no rebuild runs before there is a window.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (Designer != null)
            {
                Designer.PrimarySelectionChanged += Designer_PrimarySelectionChanged;
                Designer.SelectedControlsChanged += Designer_SelectedControlsChanged;
                Designer.PropertyChanged += Designer_ControlPropertyChanged;
                Designer.ZoomChanged += Designer_ZoomChanged;
                Designer.Frame.ScrollingChanged += Frame_ScrollingChanged;
            }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            // The overlay itself is passed as the drag target, so the designer sees drops on the
            // overlay as drops on its container.
            Designer.ContainerDragEnter(this, drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            Designer.ContainerDragOver(this, drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            Designer.ContainerDragDrop(this, drgevent);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            Designer.ContainerDragLeave(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Each flag is tested separately, so combined modes draw glyphs first, then lines,
            // then the frame on top. The window Region clips all of this drawing.
            if ((mRenderMode & RenderModes.Selection) == RenderModes.Selection)
            {
                // Draw the glyphs in reverse order because there could be overlapping glyphs.
                // If primary selection overlaps other controls, draws it below other controls.
                foreach (KeyValuePair<Control, List<SelectionGlyphBase>> entry in ControlsGlyphs)
                {
                    for (int index = entry.Value.Count - 1; index >= 0; index--)
                    {
                        var glyph = entry.Value[index];
                        glyph.Paint(e);
                    }
                }
            }

            if ((mRenderMode & RenderModes.Lines) == RenderModes.Lines)
            {
                foreach (Line line in Lines)
                {
                    // Lines of any other LineType are skipped without drawing.
                    if (line.LineType == LineType.Margin ||
                        line.LineType == LineType.Padding)
                    {
                        e.Graphics.DrawLine(MarginAndPaddingPen,
                            line.x1, line.y1,
                            line.x2, line.y2);
                    }
                    else if (line.LineType == LineType.Baseline)
                    {
                        e.Graphics.DrawLine(BaselinePen,
                            line.x1, line.y1,
                            line.x2, line.y2);
                    }
                    else if (line.LineType == LineType.Edge)
                    {
                        e.Graphics.DrawLine(EdgePen,
                            line.x1, line.y1,
                            line.x2, line.y2);
                    }
                }
            }

            if ((mRenderMode & RenderModes.Frame) == RenderModes.Frame)
            {
                // DrawFrame fills the current Region. Only when RenderMode is exactly Frame is
                // that Region the one-pixel ring around FrameBounds.
                DesignerPaint.DrawFrame(e.Graphics, Region, FrameStyle.Dashed);
            }
        }

        /// <summary>
        /// 當按下滑鼠時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Flags accumulate, so pressing a second button while the first is held keeps the drag
            // state.
            MouseButtonsDown |= e.Button;
            IsMouseDown = (MouseButtonsDown != MouseButtons.None);

            //Locate the glyph/control that was clicked.
            foreach (KeyValuePair<Control, List<SelectionGlyphBase>> entry in ControlsGlyphs)
            {
                // The break leaves only this inner loop, so a hit in a later control overwrites an
                // earlier one. The fields are not reset first, so when nothing is hit they keep
                // the values from a press that is still held.
                foreach (SelectionGlyphBase item in entry.Value)
                {
                    if (item.GetHitTest(e.Location) != null)
                    {
                        MouseDownGlyph = item;
                        Control = entry.Key;
                        break;
                    }
                }
            }

            //Let the designer process mouse event
            if (MouseDownGlyph != null)
            {
                // The location is converted to the hit control's client coordinates before being
                // handed on.
                Designer.ControlMouseDown(MouseDownGlyph, Control, TranslateToControl(Control, e));
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// 滑鼠按下移動時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // While a glyph drag is active, moves go to the designer. Otherwise the cursor comes
            // from the first glyph whose hit test returns one.
            if ((IsMouseDown == true) && (MouseDownGlyph != null))
            {
                //Let the designer handle the event.
                Designer.ControlMouseMove(MouseDownGlyph);
            }
            else
            {
                Cursor cursor = null;
                foreach (KeyValuePair<Control, List<SelectionGlyphBase>> controlGlyph in ControlsGlyphs)
                {
                    // Reset for each control, so it holds a value only if this control's glyphs
                    // produced one; the outer break then stops the search.
                    cursor = null;
                    foreach (SelectionGlyphBase glyph in controlGlyph.Value)
                    {
                        cursor = glyph.GetHitTest(e.Location);
                        if (cursor != null)
                        {
                            break;
                        }
                    }
                    if (cursor != null)
                    {
                        break;
                    }
                }

                if (cursor == null)
                {
                    // No glyph is under the pointer, so the window goes back to its default
                    // cursor.
                    ResetCursor();
                }
                else
                {
                    Cursor = cursor;
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// 當滑鼠放開時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Only the released button's bit is cleared; IsMouseDown stays true while another
            // button is still held.
            MouseButtonsDown &= ~e.Button;
            IsMouseDown = (MouseButtonsDown != MouseButtons.None);

            //Let the designer process mouse event
            if (Control != null)
            {
                // The designer is told of every release while a control is captured, even if other
                // buttons remain down.
                Designer.ControlMouseUp(Control, TranslateToControl(Control, e));
            }

            //If no mouse button is held down any more
            if (!IsMouseDown)
            {
                // The captured glyph and control are dropped only after the last button is
                // released.
                MouseDownGlyph = null;
                Control = null;
            }

            // After each release the overlay takes input focus.
            Select();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// 當游標離開時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            if (IsMouseDown == true)
            {
                // A synthetic release of every held button at 0,0 clears all drag state when the
                // pointer leaves during a press.
                OnMouseUp(new MouseEventArgs(MouseButtonsDown, 1, 0, 0, 0));
            }
            ResetCursor();
            base.OnMouseLeave(e);
        }

        private void BuildGlyphs()
        {
            if (ControlsGlyphs == null)
            {
                return;
            }

            if (Designer == null)
            {
                return;
            }

            // Cleared before the scrolling check, so while the frame scrolls no glyphs exist and
            // the selection disappears until scrolling ends.
            ControlsGlyphs.Clear();

            if (Designer.Frame.Scrolling == true)
            {
                return;
            }

            foreach (Control control in Designer.SelectedControls)
            {
                // Goes through screen coordinates to map the control's client area into this
                // window's client space. This lines the glyphs up even though the control has a
                // different parent.
                Rectangle rect = RectangleToClient(control.RectangleToScreen(control.ClientRectangle));
                // Reference equality marks only the designer's PrimarySelection as primary when
                // its glyphs are built.
                ControlsGlyphs[control] = DesignerUtilities.GetGlyphs(DesignerUtilities.GetSelectionRules(control), rect, ReferenceEquals(control, Designer.PrimarySelection));
            }
        }

        //
        // This method creates a region around each of the controls so the Cursor can be updated.
        //
        private void CalculateRegion()
        {
            if (Designer == null)
            {
                return;
            }

            // This tests equality, not the flag, so only the pure Frame mode takes the ring
            // branch; combined modes use the path.
            if (mRenderMode != RenderModes.Frame)
            {
                using (var path = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    // With Winding fill, overlapping same-direction rectangles stay filled. Under
                    // Alternate fill their overlap would become a hole in the region.
                    path.FillMode = System.Drawing.Drawing2D.FillMode.Winding;

                    //Get the selection glyphs
                    if ((mRenderMode & RenderModes.Selection) == RenderModes.Selection)
                    {
                        foreach (KeyValuePair<Control, List<SelectionGlyphBase>> entry in ControlsGlyphs)
                        {
                            foreach (SelectionGlyphBase item in entry.Value)
                            {
                                path.AddRectangle(item.HitTestBounds);
                            }
                        }
                    }

                    //Get the lines
                    if ((mRenderMode & RenderModes.Lines) == RenderModes.Lines)
                    {
                        foreach (var line in Lines)
                        {
                            // A vertical line becomes a one-pixel-wide strip; for example, 10,5 to
                            // 10,25 gives the rectangle 10,5,1,20. Any other line becomes a
                            // one-pixel-tall strip of width x2 - x1.
                            if (line.x1 == line.x2)
                            {
                                path.AddRectangle(new Rectangle(x: line.x1,
                                                                y: line.y1,
                                                                width: 1,
                                                                height: line.y2 - line.y1));
                            }
                            else
                            {
                                path.AddRectangle(new Rectangle(x: line.x1,
                                                                y: line.y1,
                                                                width: line.x2 - line.x1,
                                                                height: 1));
                            }
                        }
                    }

                    Region = new Region(path);
                }
            }
            else
            {
                // The inner rectangle is inset by one pixel and cut out, leaving a one-pixel ring.
                // For example, bounds 10,10,50,30 minus 11,11,48,28 leaves only the border.
                Region resizeBorder = new Region(FrameBounds);
                resizeBorder.Exclude(Rectangle.Inflate(FrameBounds, -1, -1));

                Region = resizeBorder;
            }
        }

        /// <summary>
        /// Unhooks every control hooked earlier, so handlers come off even from controls no longer
        /// selected.
        /// </summary>
        private void DeinstallChangeNotifications()
        {
            foreach (Control control in PreviousSelectedControls)
            {
                control.SizeChanged -= Control_SizeChanged;
                control.ParentChanged -= Control_ParentChanged;
            }
            PreviousSelectedControls.Clear();
        }

        /// <summary>
        /// This must follow DeinstallChangeNotifications, otherwise a control could end up with its
        /// handlers twice.
        /// </summary>
        private void InstallChangeNotifications()
        {
            foreach (Control control in Designer.SelectedControls)
            {
                control.SizeChanged += Control_SizeChanged;
                control.ParentChanged += Control_ParentChanged;
            }
            PreviousSelectedControls.AddRange(Designer.SelectedControls);
        }

        /// <summary>
        /// 控制元件滑鼠事件轉換
        /// </summary>
        /// <param name="control"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private MouseEventArgs TranslateToControl(Control control, MouseEventArgs e)
        {
            // With no target control, the original event is returned unchanged.
            if (control == null)
            {
                return e;
            }

            //將點轉成以此容器為基準的點
            Point point = this.PointToScreen(e.Location);
            //將點轉成以control為基準的點
            point = control.PointToClient(point);
            // Only the location changes, with button, clicks and delta copied over. For example,
            // the overlay point 120,40 over a control whose client origin is at overlay 100,30
            // gives 20,10.
            return new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta);
        }

        /// <summary>
        /// 更新原件區域
        /// </summary>
        private void UpdateLayer()
        {
            // Glyphs are rebuilt only in Selection mode, but the region is always recomputed,
            // since lines and the frame also shape it.
            if ((mRenderMode & RenderModes.Selection) == RenderModes.Selection)
            {
                BuildGlyphs();
            }
            CalculateRegion();
        }

        #endregion Methods

        #region Framing

        /// <summary>
        /// Starts a new rubber band with empty bounds; the region is not touched until an end point
        /// arrives.
        /// </summary>
        internal void SetFrameStartLocation(Point point)
        {
            FrameStartLocation = point;
            mFrameBounds = Rectangle.Empty;
        }

        /// <summary>
        /// Normalizes a drag in any direction to a top-left corner plus a positive size. For
        /// example, start 100,80 and end 60,120 give width 40 with X kept at 60, and height 40 with
        /// Y set to 80, so the rectangle is 60,80,40,40.
        /// </summary>
        internal void SetFrameEndLocation(Point point)
        {
            Size size = Size.Empty;
            size.Width = Math.Abs(FrameStartLocation.X - point.X);
            if (point.X >= FrameStartLocation.X)
            {
                point.X = FrameStartLocation.X;
            }

            size.Height = Math.Abs(FrameStartLocation.Y - point.Y);
            if (point.Y >= FrameStartLocation.Y)
            {
                point.Y = FrameStartLocation.Y;
            }

            mFrameBounds = new Rectangle(point, size);
            CalculateRegion();
            Invalidate();
        }

        #endregion Framing

        #region Lines

        internal void SetLines(IEnumerable<Line> lines)
        {
            // A null list means the window has been disposed.
            if (Lines == null) return;

            // A rebuild is needed if old lines are being cleared or any non-null sequence is
            // given, even an empty one. A null argument with no old lines returns without a
            // repaint.
            var bUpdateLine = Lines.Count > 0;
            Lines.Clear();

            if (lines != null)
            {
                Lines.AddRange(lines);
                bUpdateLine = true;
            }

            if (bUpdateLine == false) return;

            CalculateRegion();
            Invalidate();
        }
        #endregion


        #region Event handlers

        /// <summary>
        /// 當控制項大小改變
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_SizeChanged(object sender, EventArgs e)
        {
            UpdateLayer();
            Invalidate();
        }

        /// <summary>
        /// 當控制項父類容器改變
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_ParentChanged(object sender, EventArgs e)
        {
            UpdateLayer();
            Invalidate();
        }

        /// <summary>
        /// 當Designer主選擇改變
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Designer_PrimarySelectionChanged(object sender, EventArgs e)
        {
            // Glyphs are rebuilt so the primary marking moves, while the region is left as it was.
            BuildGlyphs();
            Invalidate();
        }

        /// <summary>
        /// 當Designer選擇改變
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Designer_SelectedControlsChanged(object sender, EventArgs e)
        {
            // Order matters: unhook the old selection, rebuild glyphs and region, repaint, then
            // hook the new selection.
            DeinstallChangeNotifications();
            UpdateLayer();
            Invalidate();
            InstallChangeNotifications();
        }

        /// <summary>
        /// 當控制項設計屬性改變
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Designer_ControlPropertyChanged(object sender, ObjectPropertyChangedEventArgs e)
        {
            // Only Locked, AutoSize and Location changes reshape the glyphs; any other property is
            // ignored.
            if (0 == string.CompareOrdinal(e.PropertyName, "Locked") ||
                0 == string.CompareOrdinal(e.PropertyName, "AutoSize"))
            {
                UpdateLayer();
                Invalidate();
            }
            else if (0 == string.CompareOrdinal(e.PropertyName, "Location"))
            {
                // Location changes during scrolling are skipped, since BuildGlyphs yields no
                // glyphs then and Frame_ScrollingChanged rebuilds once scrolling stops.
                if (Designer.Frame.Scrolling == true)
                {
                    return;
                }

                UpdateLayer();
                Invalidate();
            }
        }

        private void Designer_ZoomChanged(object sender, EventArgs e)
        {
            UpdateLayer();
        }

        private void Frame_ScrollingChanged(object sender, EventArgs e)
        {
            // Runs on both edges of scrolling: starting clears the glyphs, and stopping rebuilds
            // them for the new positions.
            UpdateLayer();
            Invalidate();
        }
        #endregion

        /// <summary>
        /// Power-of-two flags that can be combined. OnPaint and UpdateLayer test single bits, while
        /// CalculateRegion treats the exact value Frame separately.
        /// </summary>
        [Flags]
        public enum RenderModes
        {
            Selection = 1,
            Lines = 2,
            Frame = 4,
        }
    }
}
