/*
 * Shows a two-dimensional map as a coloured 3-D surface in a WPF viewport hosted in Windows Forms,
 * and turns keyboard and mouse input into view changes, selection changes, value edits and command
 * events. Draw rebuilds the whole model on every data or selection change: one vertex per cell at
 * index x * rows + y, triangles between neighbouring cells, a texture coordinate that picks each
 * value's spectrum colour, and small marker cubes. The same vertex numbering turns a mouse hit on
 * the surface back into a cell. A drag stores its starting mouse height and value, and SetValue
 * derives each new value from the vertical distance moved, then passes it through ValueChanging
 * before clamping and storing it. Changes from the keyboard or the wheel are reported through
 * ViewChanged as a Chart3DView snapshot.
 */
namespace NORREFEN.Ixdalin.WindowsFormsIntegration
{
    using System;
    using System.Windows.Forms;
    using System.Windows.Media.Media3D;
    using NORREFEN.Ixdalin.Designer;
    using NORREFEN.Ixdalin.XamlControls;
    using Color = System.Drawing.Color;
    using Media = System.Windows.Media;
    using WpfPoint = System.Windows.Point;

    /// <summary>
    /// Host of the WPF 3-D map chart used by <see cref="NORREFEN.Ixdalin.Controls.Chart3D" />: the
    /// map <see cref="Value" /> as a surface coloured by <see cref="ColorSpectrum" />, a camera
    /// that is turned (Alt + arrow keys) and zoomed (mouse wheel), views that are saved and applied
    /// as <see cref="Chart3DView" />s, a selected cell that is clicked, moved with the arrow keys
    /// or dragged to a new value, and the calculation shortcuts, which are raised as events.
    /// </summary>
    public class Chart3D : ElementHost
    {
        private readonly System.Windows.Controls.Viewport3D Viewport = new System.Windows.Controls.Viewport3D();
        private readonly System.Windows.Controls.Border Frame = new System.Windows.Controls.Border { BorderThickness = new System.Windows.Thickness(3) };
        private readonly PerspectiveCamera Camera = new PerspectiveCamera();
        /// <summary>
        /// Turns the map about the vertical y axis.
        /// </summary>
        private readonly AxisAngleRotation3D TurningAxis = new AxisAngleRotation3D(new Vector3D(0, 1, 0), 0);
        /// <summary>
        /// Tilts the map about the horizontal x axis.
        /// </summary>
        private readonly AxisAngleRotation3D PropensityAxis = new AxisAngleRotation3D(new Vector3D(1, 0, 0), 0);
        private readonly RotateTransform3D Turning;
        private readonly RotateTransform3D Propensity;
        private readonly TranslateTransform3D Translation = new TranslateTransform3D();
        private readonly ScaleTransform3D Scale = new ScaleTransform3D();
        private readonly ModelVisual3D Model = new ModelVisual3D();
        /// <summary>
        /// Indexed [x, y]: GetLength(0) is the number of x columns and GetLength(1) the number of y
        /// rows.
        /// </summary>
        private double[,] mValue;
        /// <summary>
        /// The surface mesh of the last Draw; mouse hits count only on this mesh, so clicks on the
        /// marker cubes are ignored.
        /// </summary>
        private MeshGeometry3D mSurface;
        private Chart3DSelection mSelection;
        private bool mDragging;
        /// <summary>
        /// Mouse height and cell value at the start of a drag; every later step is measured from
        /// these, not from the previous step.
        /// </summary>
        private double mDragStartY;
        private double mDragStartValue;
        private UserPermissionHelper mDragHelper;

        public Chart3D()
        {
            // Built here because field initialisers cannot refer to the instance fields
            // TurningAxis and PropensityAxis.
            Turning = new RotateTransform3D(TurningAxis);
            Propensity = new RotateTransform3D(PropensityAxis);
            // Applied in order: scale, turn about y, tilt about x, then shift; tilting after
            // turning keeps the tilt about the horizontal axis whatever the turn.
            var transforms = new Transform3DGroup();
            transforms.Children.Add(Scale);
            transforms.Children.Add(Turning);
            transforms.Children.Add(Propensity);
            transforms.Children.Add(Translation);
            Model.Transform = transforms;
            Viewport.Camera = Camera;
            // Ambient light alone shows each diffuse colour at full strength, with no shading from
            // the surface's orientation.
            Viewport.Children.Add(new ModelVisual3D { Content = new AmbientLight(Media.Colors.White) });
            Viewport.Children.Add(Model);
            Frame.Child = Viewport;
            Frame.BorderBrush = Media.Brushes.Transparent;
            // A transparent background, unlike none, makes the whole frame hit-testable, so mouse
            // events arrive even where no surface is drawn.
            Frame.Background = Media.Brushes.Transparent;
            Frame.MouseLeftButtonDown += Frame_MouseLeftButtonDown;
            Frame.MouseMove += Frame_MouseMove;
            Frame.MouseLeftButtonUp += Frame_MouseLeftButtonUp;
            // Any wheel delta that is not positive zooms out.
            Frame.MouseWheel += (sender, e) => { if (e.Delta > 0) ZoomIn(); else ZoomOut(); };
            Child = Frame;
            // Sets the start view without raising ViewChanged.
            ResetView();
        }

        #region Events

        public event EventHandler<Chart3DSelectionCancelEventArgs> SelectionChanging;
        public event EventHandler SelectionChanged;
        public event EventHandler<Chart3DValueChangingEventArgs> ValueChanging;
        public event EventHandler<Chart3DValueChangedEventArgs> ValueChanged;
        public event EventHandler<Chart3DEventArgs> ViewChanged;
        public event EventHandler FocusChanged;
        public event EventHandler AddSelection;
        public event EventHandler DecrementSelection;
        public event EventHandler DivideSelection;
        public event EventHandler IncrementSelection;
        public event EventHandler MultiplySelection;
        public event EventHandler NewValueSelection;
        public event EventHandler PercentSelection;
        public event EventHandler ResetSelectionToReference;
        public event EventHandler AddOperationPoint;
        public event EventHandler DecrementOperationPoint;
        public event EventHandler DivideOperationPoint;
        public event EventHandler FixOperationPoint;
        public event EventHandler IncrementOperationPoint;
        public event EventHandler MultiplyOperationPoint;
        public event EventHandler NewValueOperationPoint;
        public event EventHandler PercentOperationPoint;
        public event EventHandler ResetMapToReference;

        #endregion

        #region Shortcuts

        public Keys AddSelectionShortcut { get; set; }
        public Keys AddSelectionShortcutAlternative { get; set; }
        public Keys DecrementSelectionShortcut { get; set; }
        public Keys DivideSelectionShortcut { get; set; }
        public Keys DivideSelectionShortcutAlternative { get; set; }
        public Keys IncrementSelectionShortcut { get; set; }
        public Keys MultiplySelectionShortcut { get; set; }
        public Keys MultiplySelectionShortcutAlternative { get; set; }
        public Keys NewValueSelectionShortcut { get; set; }
        public Keys PercentSelectionShortcut { get; set; }
        public Keys ResetSelectionToReferenceShortcut { get; set; }
        public Keys AddOperationPointShortcut { get; set; }
        public Keys AddOperationPointShortcutAlternative { get; set; }
        public Keys DecrementOperationPointShortcut { get; set; }
        public Keys DivideOperationPointShortcut { get; set; }
        public Keys DivideOperationPointShortcutAlternative { get; set; }
        public Keys FixOperationPointShortcut { get; set; }
        public Keys IncrementOperationPointShortcut { get; set; }
        public Keys MultiplyOperationPointShortcut { get; set; }
        public Keys MultiplyOperationPointShortcutAlternative { get; set; }
        public Keys NewValueOperationPointShortcut { get; set; }
        public Keys PercentOperationPointShortcut { get; set; }
        public Keys ResetMapToReferenceShortcut { get; set; }

        #endregion

        #region Data

        /// <summary>
        /// Gets or sets the map, indexed [x, y].
        /// </summary>
        public double[,] Value { get { return mValue; } set { mValue = value; Draw(); } }

        public double[] XAxisValue { get; set; }
        public double[] YAxisValue { get; set; }

        /// <summary>
        /// Gets or sets the selected cells; setting raises <see cref="SelectionChanging" />, whose
        /// handlers may cancel or redirect it, then <see cref="SelectionChanged" />.
        /// </summary>
        public Chart3DSelection Selection
        {
            get { return mSelection; }
            set
            {
                // An equal selection raises no events and causes no redraw.
                if (Equals(mSelection, value))
                {
                    return;
                }
                var args = new Chart3DSelectionCancelEventArgs(value);
                SelectionChanging?.Invoke(this, args);
                if (args.Cancel)
                {
                    return;
                }
                // The stored selection is the one from the event arguments, which a handler may
                // have replaced.
                mSelection = args.Selection;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                Draw();
            }
        }

        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100.0;
        public int DecimalPlaces { get; set; }
        public int XAxisDecimalPlaces { get; set; }
        public int YAxisDecimalPlaces { get; set; }
        public double Increment { get; set; }
        public bool IsReadOnly { get; set; }
        public bool OperationPoint { get; set; }
        public double XAxisOperationPoint { get; set; }
        public double YAxisOperationPoint { get; set; }
        /// <summary>
        /// Start and end bracket the operation point on each axis separately, with the same rules
        /// as the 2-D chart: on 0, 10, 20 a value of 12 gives 1 and 2.
        /// </summary>
        public int XAxisOperationPointStartIndex { get { return Chart2D.GetOperationPointIndex(XAxisValue, XAxisOperationPoint, false); } }
        public int XAxisOperationPointEndIndex { get { return Chart2D.GetOperationPointIndex(XAxisValue, XAxisOperationPoint, true); } }
        public int YAxisOperationPointStartIndex { get { return Chart2D.GetOperationPointIndex(YAxisValue, YAxisOperationPoint, false); } }
        public int YAxisOperationPointEndIndex { get { return Chart2D.GetOperationPointIndex(YAxisValue, YAxisOperationPoint, true); } }

        public double GetValue(int x, int y)
        {
            // No range check: an index outside the map throws.
            return mValue[x, y];
        }

        /// <summary>
        /// Clamps a value to <see cref="Minimum" /> and <see cref="Maximum" />.
        /// </summary>
        public double ConstrainValue(double value)
        {
            // With Minimum 0 and Maximum 100, a dragged value of 120 is stored as 100.
            return Math.Max(Minimum, Math.Min(Maximum, value));
        }

        #endregion

        #region Appearance

        public string XAxisName { get; set; }
        public string XAxisUnit { get; set; }
        public string YAxisName { get; set; }
        public string YAxisUnit { get; set; }
        public string ZAxisName { get; set; }
        public string ZAxisUnit { get; set; }
        public bool XAxisDescending { get; set; }
        public bool YAxisDescending { get; set; }
        public bool SwapAxis { get; set; }
        public bool FixedAxisPoints { get; set; } = true;
        public double ZAxisScaleMin { get; set; }
        public double ZAxisScaleMax { get; set; } = 100.0;
        public double ZAxisScaleInterval { get; set; } = 20.0;
        public bool AutoScale { get; set; } = true;
        public Color XAxisColor { get; set; } = Color.FromArgb(255, 46, 139, 87);
        public Color YAxisColor { get; set; } = Color.FromArgb(255, 65, 105, 225);
        public Color ZAxisColor { get; set; } = Color.FromArgb(255, 178, 34, 34);
        public Color XAxisPanelColor { get; set; } = Color.FromArgb(150, 224, 224, 224);
        public Color YAxisPanelColor { get; set; } = Color.FromArgb(150, 224, 224, 224);
        public System.Drawing.Drawing2D.LinearGradientBrush ColorSpectrum { get; set; }
        public Color OperationPointColor { get; set; } = Color.DarkRed;
        public bool ModificationPointEnabled { get; set; } = true;
        public Color ModificationPointColor { get; set; } = Color.DarkBlue;
        /// <summary>
        /// Degrees added or removed per Alt + arrow key press.
        /// </summary>
        public double KeyboardRotationOffset { get; set; } = 1.0;
        public bool LimitRotationAngles { get; set; } = true;
        public bool FlipAxis { get; set; } = true;
        public bool FlipAxisAnimations { get; set; }
        public bool ShowSurfaceBrushAtAxis { get; set; }
        public bool LegendVisible { get; set; } = true;
        public System.Drawing.ContentAlignment LegendAlignment { get; set; } = System.Drawing.ContentAlignment.TopRight;
        public bool Surface { get; set; } = true;
        public bool Wireframe { get; set; } = true;
        public Color WireframeColor { get; set; } = Color.Black;
        public double WireframeThickness { get; set; } = 1.0;

        /// <summary>
        /// Gets or sets the scale of the map.
        /// </summary>
        public double Zoom
        {
            // Reads only ScaleX; the setter keeps all three factors equal.
            get { return Scale.ScaleX; }
            set { Scale.ScaleX = Scale.ScaleY = Scale.ScaleZ = value; }
        }

        public void ShowHighlightLayer(Color color)
        {
            Frame.BorderBrush = new Media.SolidColorBrush(TechnologyConverter.ToColor(color));
        }

        public void HideHighlightLayer()
        {
            Frame.BorderBrush = Media.Brushes.Transparent;
        }

        public override void Refresh()
        {
            base.Refresh();
            // Appearance properties do not redraw when set, so Refresh is what makes changes such
            // as SwapAxis visible.
            Draw();
        }

        #endregion

        #region View

        /// <summary>
        /// Takes a saved view; no <see cref="ViewChanged" /> is raised.
        /// </summary>
        public void ApplyView(Chart3DView view)
        {
            // A null view is ignored.
            view?.Apply(Camera, Turning, TurningAxis, Propensity, PropensityAxis, Translation, Scale);
        }

        /// <summary>
        /// Returns to the start view: the map seen from the front and above, unscaled.
        /// </summary>
        public void ResetView()
        {
            // The camera looks from (0, 1.2, 2.2) toward (0, 0.2, 0), at the map, which spans
            // -0.5..0.5 in x and depth and 0..0.5 in height.
            Camera.Position = new Point3D(0, 1.2, 2.2);
            Camera.LookDirection = new Vector3D(0, -1.0, -2.2);
            // Only the angles and offsets change; the transform objects stay the ones in the
            // model's transform group.
            TurningAxis.Angle = 0;
            PropensityAxis.Angle = 0;
            Translation.OffsetX = Translation.OffsetY = Translation.OffsetZ = 0;
            Zoom = 1.0;
        }

        public void ZoomIn()
        {
            // Each step multiplies the scale by 1.1: two steps give 1.21, and ZoomOut divides by
            // the same factor.
            Zoom *= 1.1;
            OnViewChanged();
        }

        public void ZoomOut()
        {
            Zoom /= 1.1;
            OnViewChanged();
        }

        private void OnViewChanged()
        {
            // The snapshot holds the current camera and transforms and can later be passed back to
            // ApplyView.
            ViewChanged?.Invoke(this, new Chart3DEventArgs(new Chart3DView(Camera, Turning, TurningAxis, Propensity, PropensityAxis, Translation, Scale)));
        }

        #endregion

        #region Input

        /// <summary>
        /// A key that matches a shortcut raises its event; Alt + arrow keys turn and tilt the map
        /// by <see cref="KeyboardRotationOffset" /> degrees (the tilt kept within 0..90 when
        /// <see cref="LimitRotationAngles" /> is set); the arrow keys move the selection.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Shortcuts are checked before any arrow handling, so a shortcut on an arrow key, with
            // or without Alt, takes precedence.
            if (Chart2D.RaiseShortcut(this, e,
                Tuple.Create(AddSelectionShortcut, AddSelection), Tuple.Create(AddSelectionShortcutAlternative, AddSelection),
                Tuple.Create(DecrementSelectionShortcut, DecrementSelection), Tuple.Create(DivideSelectionShortcut, DivideSelection),
                Tuple.Create(DivideSelectionShortcutAlternative, DivideSelection), Tuple.Create(IncrementSelectionShortcut, IncrementSelection),
                Tuple.Create(MultiplySelectionShortcut, MultiplySelection), Tuple.Create(MultiplySelectionShortcutAlternative, MultiplySelection),
                Tuple.Create(NewValueSelectionShortcut, NewValueSelection), Tuple.Create(PercentSelectionShortcut, PercentSelection),
                Tuple.Create(ResetSelectionToReferenceShortcut, ResetSelectionToReference), Tuple.Create(AddOperationPointShortcut, AddOperationPoint),
                Tuple.Create(AddOperationPointShortcutAlternative, AddOperationPoint), Tuple.Create(DecrementOperationPointShortcut, DecrementOperationPoint),
                Tuple.Create(DivideOperationPointShortcut, DivideOperationPoint), Tuple.Create(DivideOperationPointShortcutAlternative, DivideOperationPoint),
                Tuple.Create(FixOperationPointShortcut, FixOperationPoint), Tuple.Create(IncrementOperationPointShortcut, IncrementOperationPoint),
                Tuple.Create(MultiplyOperationPointShortcut, MultiplyOperationPoint), Tuple.Create(MultiplyOperationPointShortcutAlternative, MultiplyOperationPoint),
                Tuple.Create(NewValueOperationPointShortcut, NewValueOperationPoint), Tuple.Create(PercentOperationPointShortcut, PercentOperationPoint),
                Tuple.Create(ResetMapToReferenceShortcut, ResetMapToReference)))
            {
                return;
            }
            if (e.Alt)
            {
                switch (e.KeyCode)
                {
                    // Turning has no limit; repeated presses keep adding degrees.
                    case Keys.Left: TurningAxis.Angle -= KeyboardRotationOffset; break;
                    case Keys.Right: TurningAxis.Angle += KeyboardRotationOffset; break;
                    case Keys.Up: PropensityAxis.Angle -= KeyboardRotationOffset; break;
                    case Keys.Down: PropensityAxis.Angle += KeyboardRotationOffset; break;
                    default: return;
                }
                if (LimitRotationAngles)
                {
                    // At 89.5 degrees with an offset of 1, Down gives 90.5, which is kept at 90.
                    PropensityAxis.Angle = Math.Max(0, Math.Min(90, PropensityAxis.Angle));
                }
                OnViewChanged();
                e.Handled = true;
            }
            else if (mSelection != null && mValue != null)
            {
                // Without Alt the arrow keys move the selection by exactly one cell, with Up and
                // Down changing y.
                int x = mSelection.PrimaryX, y = mSelection.PrimaryY;
                switch (e.KeyCode)
                {
                    case Keys.Left: x--; break;
                    case Keys.Right: x++; break;
                    case Keys.Up: y--; break;
                    case Keys.Down: y++; break;
                    // Any other key leaves the event unhandled.
                    default: return;
                }
                // Both indices are clamped to the map, so pressing past an edge keeps the edge
                // cell; the change still passes through SelectionChanging.
                Selection = new Chart3DSelection(Math.Max(0, Math.Min(mValue.GetLength(0) - 1, x)), Math.Max(0, Math.Min(mValue.GetLength(1) - 1, y)));
                e.Handled = true;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            FocusChanged?.Invoke(this, e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            FocusChanged?.Invoke(this, e);
        }

        /// <summary>
        /// A click on the surface selects the cell of the nearest corner of the hit triangle;
        /// dragging up or down then edits its value unless the chart is read-only.
        /// </summary>
        private void Frame_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only a ray hit on a mesh counts; a hit on nothing or on a 2-D element gives null and
            // is ignored.
            var hit = Media.VisualTreeHelper.HitTest(Viewport, e.GetPosition(Viewport)) as RayMeshGeometry3DHitTestResult;
            if (hit == null || hit.MeshHit != mSurface || mValue == null)
            {
                return;
            }
            // The corner with the largest barycentric weight is the one nearest the click: weights
            // 0.2, 0.5, 0.3 pick the second vertex, and ties go to the earlier one.
            int index = hit.VertexWeight1 >= hit.VertexWeight2 && hit.VertexWeight1 >= hit.VertexWeight3 ? hit.VertexIndex1 : hit.VertexWeight2 >= hit.VertexWeight3 ? hit.VertexIndex2 : hit.VertexIndex3;
            // Vertices were added with y running fastest, so index = x * rows + y; with 4 rows,
            // index 9 is x 2, y 1.
            int columns = mValue.GetLength(1);
            var cell = new Chart3DSelection(index / columns, index % columns);
            Selection = cell;
            // The drag starts only if the selection really became this cell, that is,
            // SelectionChanging neither cancelled nor redirected it.
            mDragging = !IsReadOnly && ModificationPointEnabled && Equals(Selection, cell);
            if (mDragging)
            {
                mDragStartY = e.GetPosition(Viewport).Y;
                mDragStartValue = mValue[cell.PrimaryX, cell.PrimaryY];
                // A new helper per drag is passed with every ValueChanging of that drag.
                mDragHelper = new UserPermissionHelper();
                // Capture keeps moves and the button-up coming to the frame while the mouse is
                // outside it.
                Frame.CaptureMouse();
            }
        }

        private void Frame_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (mDragging)
            {
                SetValue(e.GetPosition(Viewport).Y, false);
            }
        }

        private void Frame_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (mDragging)
            {
                // The final step carries lastEvent true.
                SetValue(e.GetPosition(Viewport).Y, true);
                // The mouse is released only here because it was captured only when a drag began.
                mDragging = false;
                Frame.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// The full height of the chart stands for the whole z-range. ValueChanging may cancel or
        /// rewrite the value; the result is clamped, stored and reported by ValueChanged.
        /// </summary>
        private void SetValue(double mouseY, bool lastEvent)
        {
            GetScale(out double minimum, out double maximum);
            int x = mSelection.PrimaryX, y = mSelection.PrimaryY;
            // Relative edit: moving up by the full viewport height adds maximum - minimum; with
            // height 400, range 0..100 and start value 40 at y 300, the mouse at y 200 gives 40 +
            // 100 / 400 * 100 = 65.
            double newValue = mDragStartValue + (mDragStartY - mouseY) / Math.Max(1, Viewport.ActualHeight) * (maximum - minimum);
            // The value is rounded to DecimalPlaces before handlers see it.
            var changing = new Chart3DValueChangingEventArgs(x, y, mValue[x, y], Math.Round(newValue, DecimalPlaces), mDragHelper);
            ValueChanging?.Invoke(this, changing);
            if (!changing.Cancel)
            {
                // Clamping after the handlers keeps a rewritten value within Minimum..Maximum.
                mValue[x, y] = ConstrainValue(changing.NewValue);
                ValueChanged?.Invoke(this, new Chart3DValueChangedEventArgs(x, y, mValue[x, y], lastEvent));
                Draw();
            }
        }

        #endregion

        #region Drawing

        private void GetScale(out double minimum, out double maximum)
        {
            minimum = ZAxisScaleMin;
            maximum = ZAxisScaleMax;
            // Length counts all cells, so at least one value replaces the MaxValue and MinValue
            // seeds below.
            if (AutoScale && mValue != null && mValue.Length > 0)
            {
                minimum = double.MaxValue;
                maximum = double.MinValue;
                foreach (double value in mValue)
                {
                    minimum = Math.Min(minimum, value);
                    maximum = Math.Max(maximum, value);
                }
            }
            // A flat map, such as every cell 7, gets the range 7..8, which keeps every division by
            // maximum - minimum finite.
            if (maximum <= minimum)
            {
                maximum = minimum + 1;
            }
        }

        /// <summary>
        /// One vertex per cell, x across and y in depth (mirrored for descending axes, exchanged
        /// by <see cref="SwapAxis" />), the value as height; the texture coordinate picks the
        /// spectrum colour of the value. Selected and operation-point cells are marked with small
        /// cubes.
        /// </summary>
        private void Draw()
        {
            var group = new Model3DGroup();
            // The empty group is installed first, so an empty map clears the previous drawing.
            Model.Content = group;
            if (mValue == null || mValue.GetLength(0) == 0 || mValue.GetLength(1) == 0)
            {
                return;
            }
            GetScale(out double minimum, out double maximum);
            int columnsX = mValue.GetLength(0), rowsY = mValue.GetLength(1);
            // mSurface is replaced on every Draw, which is why hit tests compare against it.
            var mesh = mSurface = new MeshGeometry3D();
            for (int x = 0; x < columnsX; x++)
            {
                for (int y = 0; y < rowsY; y++)
                {
                    // level is 0 at the scale minimum and 1 at the maximum; with a fixed scale, a
                    // value outside it gives a level outside 0..1 and a vertex below or above that
                    // box.
                    double level = (mValue[x, y] - minimum) / (maximum - minimum);
                    mesh.Positions.Add(ToPosition(x, y, level, columnsX, rowsY));
                    // The texture coordinate is clamped, so such values take the end colour of the
                    // spectrum; v stays at 0.5 because the spectrum varies only across.
                    mesh.TextureCoordinates.Add(new WpfPoint(Math.Max(0, Math.Min(1, level)), 0.5));
                    if (x + 1 < columnsX && y + 1 < rowsY)
                    {
                        // Each inner cell starts a quad with its next-y and next-x neighbours,
                        // split into two triangles: with 3 rows, cell (0, 0) gives 0, 1, 3 and 1,
                        // 4, 3.
                        int corner = x * rowsY + y;
                        foreach (int index in new[] { corner, corner + 1, corner + rowsY, corner + 1, corner + rowsY + 1, corner + rowsY })
                        {
                            mesh.TriangleIndices.Add(index);
                        }
                    }
                }
            }
            if (Surface)
            {
                var material = new DiffuseMaterial(GetSpectrumBrush());
                // The back material keeps the surface visible when the map is seen from below.
                group.Children.Add(new GeometryModel3D(mesh, material) { BackMaterial = material });
            }
            if (mSelection != null)
            {
                // The selection marker sits on the primary cell only, found by the same vertex
                // numbering.
                AddMarker(group, mesh, mSelection.PrimaryX * rowsY + mSelection.PrimaryY, ModificationPointColor);
            }
            if (OperationPoint)
            {
                // The operation-point marker sits at the start index of each axis, the first of
                // the two bracketing cells.
                AddMarker(group, mesh, XAxisOperationPointStartIndex * rowsY + YAxisOperationPointStartIndex, OperationPointColor);
            }
        }

        private Point3D ToPosition(int x, int y, double level, int columnsX, int rowsY)
        {
            // Cell indices map to -0.5..0.5: x 1 of 5 columns gives -0.25, which XAxisDescending
            // turns into 0.25; a single column or row sits at 0.
            double px = columnsX > 1 ? (double)x / (columnsX - 1) - 0.5 : 0, pz = rowsY > 1 ? (double)y / (rowsY - 1) - 0.5 : 0;
            px = XAxisDescending ? -px : px;
            pz = YAxisDescending ? -pz : pz;
            // Height is half the level, so the full scale spans 0..0.5; SwapAxis exchanges the x
            // and depth coordinates.
            return SwapAxis ? new Point3D(pz, level * 0.5, px) : new Point3D(px, level * 0.5, pz);
        }

        private static void AddMarker(Model3DGroup group, MeshGeometry3D surface, int vertex, Color color)
        {
            // A vertex outside the mesh, such as a selection beyond a smaller map, gets no marker.
            if (vertex < 0 || vertex >= surface.Positions.Count)
            {
                return;
            }
            Point3D center = surface.Positions[vertex];
            const double size = 0.015;
            var mesh = new MeshGeometry3D();
            for (int corner = 0; corner < 8; corner++)
            {
                // Bits 0, 1 and 2 of the corner number choose the low or high side in x, y and z,
                // giving a cube 0.03 wide around the vertex.
                mesh.Positions.Add(new Point3D(center.X + ((corner & 1) == 0 ? -size : size), center.Y + ((corner & 2) == 0 ? -size : size), center.Z + ((corner & 4) == 0 ? -size : size)));
            }
            // Twelve triangles, two for each face of the cube.
            foreach (int index in new[] { 0, 1, 3, 0, 3, 2, 4, 6, 7, 4, 7, 5, 0, 4, 5, 0, 5, 1, 2, 3, 7, 2, 7, 6, 0, 2, 6, 0, 6, 4, 1, 5, 7, 1, 7, 3 })
            {
                mesh.TriangleIndices.Add(index);
            }
            var material = new DiffuseMaterial(new Media.SolidColorBrush(TechnologyConverter.ToColor(color)));
            // The back material makes each face visible whatever its winding.
            group.Children.Add(new GeometryModel3D(mesh, material) { BackMaterial = material });
        }

        /// <summary>
        /// The spectrum runs from the lowest value (left) to the highest (right); without a
        /// <see cref="ColorSpectrum" /> it goes blue, green, yellow, red.
        /// </summary>
        private Media.Brush GetSpectrumBrush()
        {
            Media.GradientStopCollection stops;
            if (ColorSpectrum != null)
            {
                stops = new Media.GradientStopCollection();
                // LinearColors is the fallback, with its two colours placed at positions 0 and 1.
                Color[] colors = ColorSpectrum.LinearColors;
                float[] positions = { 0, 1 };
                // GDI+ refuses to read the interpolation colours of a two-colour brush.
                try
                {
                    colors = ColorSpectrum.InterpolationColors.Colors;
                    positions = ColorSpectrum.InterpolationColors.Positions;
                }
                catch (ArgumentException)
                {
                }
                // Colours and positions are paired by index; the positions run from 0 to 1, like
                // the levels written as texture coordinates.
                for (int i = 0; i < colors.Length; i++)
                {
                    stops.Add(new Media.GradientStop(TechnologyConverter.ToColor(colors[i]), positions[i]));
                }
            }
            else
            {
                stops = new Media.GradientStopCollection
                {
                    new Media.GradientStop(Media.Colors.Blue, 0), new Media.GradientStop(Media.Colors.Lime, 0.33),
                    new Media.GradientStop(Media.Colors.Yellow, 0.66), new Media.GradientStop(Media.Colors.Red, 1)
                };
            }
            // The gradient runs horizontally across texture space, so the u coordinate set in Draw
            // picks each vertex's colour.
            return new Media.LinearGradientBrush(stops, new WpfPoint(0, 0.5), new WpfPoint(1, 0.5));
        }

        #endregion
    }
}
