/*
 * Draws one or more data curves on a WPF canvas inside a Windows Forms host, and turns keyboard
 * and mouse input into selection changes, value edits and command events. Every data or selection
 * change ends in Draw, which clears the canvas and rebuilds one polyline per layer and one
 * clickable ellipse per point, each ellipse tagged with its layer and x index. A click on an
 * ellipse sets Selection and, when editing is allowed, starts a drag. Each mouse move of the drag
 * goes through FromPixel and SetValue, where ValueChanging handlers may veto or rewrite the value
 * before it is clamped and stored. GetScale is shared by drawing and by the pixel-to-value
 * conversion, so both use the same vertical range.
 */
namespace NORREFEN.Ixdalin.WindowsFormsIntegration
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using NORREFEN.Ixdalin.Designer;
    using NORREFEN.Ixdalin.XamlControls;
    using Color = System.Drawing.Color;
    using Media = System.Windows.Media;
    using Shapes = System.Windows.Shapes;
    using WpfPoint = System.Windows.Point;

    /// <summary>
    /// Host of the WPF curve chart used by <see cref="NORREFEN.Ixdalin.Controls.Chart2D" />: one
    /// line per layer of <see cref="Value" /> over <see cref="XAxisValue" />, a selected
    /// (modification) point that is clicked, moved with the arrow keys or dragged to a new value,
    /// the operation point, and the calculation shortcuts, which are raised as events.
    /// </summary>
    public class Chart2D : ElementHost
    {
        /// <summary>
        /// Clipping keeps points drawn outside the value range, or enlarged by Zoom, inside the
        /// plot area.
        /// </summary>
        private readonly System.Windows.Controls.Canvas Plot = new System.Windows.Controls.Canvas { ClipToBounds = true };
        /// <summary>
        /// The 3-pixel border is always there and only its brush changes, so showing or hiding the
        /// highlight never resizes the plot.
        /// </summary>
        private readonly System.Windows.Controls.Border Frame = new System.Windows.Controls.Border { BorderThickness = new System.Windows.Thickness(3) };
        /// <summary>
        /// Jagged: layers may differ in length, and a null layer is skipped when drawing.
        /// </summary>
        private double[][] mValue;
        private double[] mXAxisValue;
        private Chart2DSelection mSelection;
        private double mZoom = 1.0;
        /// <summary>
        /// True only between a mouse-down on the selected point and the following mouse-up; mouse
        /// moves edit the value only while it is set.
        /// </summary>
        private bool mDragging;
        /// <summary>
        /// Created on each mouse-down and handed to every ValueChanging event of that drag.
        /// </summary>
        private UserPermissionHelper mDragHelper;

        public Chart2D()
        {
            Frame.Child = Plot;
            Frame.BorderBrush = Media.Brushes.Transparent;
            // Redraws on every resize because all pixel positions come from the canvas's actual
            // size; before the first layout that size is 0 and Draw draws nothing.
            Plot.SizeChanged += (sender, e) => Draw();
            // Move and button-up are handled on the canvas, not on the ellipses, because the
            // canvas holds the mouse capture during a drag.
            Plot.MouseMove += Plot_MouseMove;
            Plot.MouseLeftButtonUp += Plot_MouseLeftButtonUp;
            Child = Frame;
        }

        #region Events

        public event EventHandler<Chart2DSelectionCancelEventArgs> SelectionChanging;
        public event EventHandler SelectionChanged;
        public event EventHandler<Chart2DValueChangingEventArgs> ValueChanging;
        public event EventHandler<Chart2DValueChangedEventArgs> ValueChanged;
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
        public event EventHandler ResetCurveToReference;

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
        public Keys ResetCurveToReferenceShortcut { get; set; }

        #endregion

        #region Data

        /// <summary>
        /// Gets or sets the values; the first dimension is the layer, the second the x index.
        /// </summary>
        public double[][] Value { get { return mValue; } set { mValue = value; Draw(); } }

        public double[] XAxisValue { get { return mXAxisValue; } set { mXAxisValue = value; Draw(); } }

        /// <summary>
        /// Gets or sets the selected points; setting raises <see cref="SelectionChanging" />, whose
        /// handlers may cancel or redirect it, then <see cref="SelectionChanged" />.
        /// </summary>
        public Chart2DSelection Selection
        {
            get { return mSelection; }
            set
            {
                // Setting an equal selection raises no events and causes no redraw.
                if (Equals(mSelection, value))
                {
                    return;
                }
                var args = new Chart2DSelectionCancelEventArgs(value);
                SelectionChanging?.Invoke(this, args);
                if (args.Cancel)
                {
                    return;
                }
                // Stores the selection from the event arguments, which a handler may have
                // replaced, rather than the value passed in.
                mSelection = args.Selection;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                Draw();
            }
        }

        /// <summary>
        /// Limits that ConstrainValue applies to every edited value; they do not change the drawn
        /// scale, which comes from GetScale.
        /// </summary>
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100.0;
        public int DecimalPlaces { get; set; }
        public int XAxisDecimalPlaces { get; set; }
        public bool IsReadOnly { get; set; }
        public bool OperationPoint { get; set; }
        /// <summary>
        /// Only points on this layer get the operation-point style.
        /// </summary>
        public int OperationPointLayer { get; set; }
        public double XAxisOperationPoint { get; set; }

        /// <summary>
        /// Gets the index of the last x-axis point at or before the operation point; for the axis
        /// 0, 10, 20 and an operation point of 12 it is 1, and <see cref="XAxisOperationPointEndIndex" /> is 2.
        /// </summary>
        public int XAxisOperationPointStartIndex { get { return GetOperationPointIndex(mXAxisValue, XAxisOperationPoint, false); } }

        /// <summary>
        /// Same search as the start index; it equals the start index when the point hits an axis
        /// value exactly or lies outside the axis.
        /// </summary>
        public int XAxisOperationPointEndIndex { get { return GetOperationPointIndex(mXAxisValue, XAxisOperationPoint, true); } }

        public double GetValue(int layer, int x)
        {
            // No range check is done here: a layer or index out of range throws.
            return mValue[layer][x];
        }

        /// <summary>
        /// Clamps a value to <see cref="Minimum" /> and <see cref="Maximum" />.
        /// </summary>
        public double ConstrainValue(double value)
        {
            // With Minimum 0 and Maximum 100, -5 becomes 0 and 140 becomes 100.
            return Math.Max(Minimum, Math.Min(Maximum, value));
        }

        /// <summary>
        /// The operation point lies between two neighbouring axis points (ascending or descending);
        /// outside the axis it sits on the nearer end.
        /// </summary>
        internal static int GetOperationPointIndex(double[] axis, double operationPoint, bool end)
        {
            // An empty or missing axis gives index 0 for both start and end.
            if (axis == null || axis.Length == 0)
            {
                return 0;
            }
            for (int i = 0; i < axis.Length; i++)
            {
                // An exact hit returns the same index for start and end, so only one point is
                // marked; on 0, 10, 20 an operation point of 10 gives 1 for both.
                if (axis[i] == operationPoint)
                {
                    return i;
                }
                // Min and Max make the test work in either direction: on 20, 10, 0 with 12 the
                // pair at i = 0 matches, giving start 0 and end 1.
                if (i + 1 < axis.Length && Math.Min(axis[i], axis[i + 1]) < operationPoint && operationPoint < Math.Max(axis[i], axis[i + 1]))
                {
                    return end ? i + 1 : i;
                }
            }
            // Reached only when the point lies outside the axis: on 0, 10, 20 a value of 25 gives
            // 2 and -5 gives 0, for start and end alike.
            return Math.Abs(operationPoint - axis[0]) <= Math.Abs(operationPoint - axis[axis.Length - 1]) ? 0 : axis.Length - 1;
        }

        #endregion

        #region Appearance

        public string XAxisName { get; set; } = string.Empty;
        public string XAxisUnit { get; set; } = string.Empty;
        public string YAxisName { get; set; } = string.Empty;
        public string YAxisUnit { get; set; } = string.Empty;
        public bool XAxisDescending { get; set; }
        /// <summary>
        /// When set, ToPixelX spaces the points by their axis values instead of evenly.
        /// </summary>
        public bool FixedAxisPoints { get; set; } = true;
        public double YAxisScaleMin { get; set; }
        public double YAxisScaleMax { get; set; } = 100.0;
        public double YAxisScaleInterval { get; set; } = 20.0;
        public bool AutoScale { get; set; } = true;
        public int XAxisLegendModulo { get; set; } = 1;
        public Color ValueBrush { get; set; } = Color.Blue;
        public Color[] ValueBrushes { get; set; }
        public string ValueDescription { get; set; }
        public string[] ValueDescriptions { get; set; }
        public double ValueThickness { get; set; } = 1.0;
        public bool Reticle { get; set; }
        public Color ReticleBrush { get; set; } = Color.Red;
        public double ReticleThickness { get; set; } = 0.5;
        /// <summary>
        /// Steps of the arrow keys, in x positions and in layers; the result is clamped to the
        /// data.
        /// </summary>
        public int XAxisKeyboardOffset { get; set; } = 1;
        public int YAxisKeyboardOffset { get; set; } = 1;
        public Color EllipseFill { get; set; } = Color.Orange;
        public Color EllipseStroke { get; set; } = Color.Black;
        public double EllipseSize { get; set; } = 6.0;
        public double EllipseThickness { get; set; } = 1.0;
        public Color OperationPointColor { get; set; } = Color.Red;
        public double OperationPointSize { get; set; } = 8.0;
        public double OperationPointThickness { get; set; } = 1.0;
        public bool ModificationPointEnabled { get; set; } = true;
        public Color ModificationPointColor { get; set; } = Color.Blue;
        public double ModificationPointSize { get; set; } = 8.0;
        public double ModificationPointThickness { get; set; } = 1.0;
        public Color XAxisBrush { get; set; } = Color.Black;
        public Color YAxisBrush { get; set; } = Color.Black;
        public double ScaleThickness { get; set; } = 2.0;
        public double ScaleLineLength { get; set; } = 6.0;
        public Color ScopeGridBrush { get; set; } = Color.Silver;
        public double ScopeGridThickness { get; set; } = 1.0;
        public double ScopeGridOpacity { get; set; } = 1.0;
        public Color ScopeBackground { get; set; } = Color.White;
        public double ScopeWidth { get { return Plot.ActualWidth; } }
        public double ScopeHeight { get { return Plot.ActualHeight; } }

        public double Zoom
        {
            get { return mZoom; }
            // The scale is centred on the canvas size at the moment it is set; a value of 2
            // doubles the drawing about the middle, and the clipping hides what then falls
            // outside.
            set { mZoom = value; Plot.RenderTransform = new Media.ScaleTransform(value, value, Plot.ActualWidth / 2, Plot.ActualHeight / 2); }
        }

        public void ResetZoom()
        {
            Zoom = 1.0;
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
            // Appearance properties do not redraw when set, so Refresh is what makes their changes
            // visible.
            Draw();
        }

        #endregion

        #region Input

        /// <summary>
        /// A key that matches a shortcut raises its event; the arrow keys move the selection by
        /// the keyboard offsets, left/right along x and up/down over the layers.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Shortcuts are tried before the arrow keys, so a shortcut bound to an arrow key takes
            // precedence over moving the selection.
            if (RaiseShortcut(this, e,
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
                Tuple.Create(ResetCurveToReferenceShortcut, ResetCurveToReference)))
            {
                return;
            }
            // Without a selection or data the arrow keys do nothing and the key stays unhandled.
            if (mSelection != null && mValue != null && mValue.Length > 0)
            {
                int layer = mSelection.PrimaryLayer, x = mSelection.PrimaryX;
                switch (e.KeyCode)
                {
                    case Keys.Left: x -= XAxisKeyboardOffset; break;
                    case Keys.Right: x += XAxisKeyboardOffset; break;
                    case Keys.Up: layer -= YAxisKeyboardOffset; break;
                    case Keys.Down: layer += YAxisKeyboardOffset; break;
                    // Any other key leaves the event unhandled.
                    default: return;
                }
                // The layer is clamped first because the x range depends on that layer's own
                // length: moving Down from x 7 onto a layer of 5 points puts x at 4.
                layer = Math.Max(0, Math.Min(mValue.Length - 1, layer));
                x = Math.Max(0, Math.Min(mValue[layer].Length - 1, x));
                // A new single-point selection replaces any range and passes through
                // SelectionChanging like any other change.
                Selection = new Chart2DSelection(layer, x);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Raises the event of the first shortcut that equals the pressed keys (modifiers
        /// included); shortcuts set to None never match.
        /// </summary>
        internal static bool RaiseShortcut(object sender, KeyEventArgs e, params Tuple<Keys, EventHandler>[] shortcuts)
        {
            // KeyData includes the modifier keys, so a shortcut of Ctrl+A does not fire for A
            // alone; when two entries share the same keys, only the first in the list fires.
            var shortcut = shortcuts.FirstOrDefault(item => item.Item1 != Keys.None && item.Item1 == e.KeyData);
            if (shortcut == null)
            {
                return false;
            }
            // The key counts as handled even when no one listens to the event.
            shortcut.Item2?.Invoke(sender, EventArgs.Empty);
            e.Handled = true;
            return true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // The same event is raised for gaining and for losing focus.
            FocusChanged?.Invoke(this, e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            FocusChanged?.Invoke(this, e);
        }

        private void Point_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Draw set this tag to the layer and x of the clicked ellipse.
            var point = (Chart2DSelection)((Shapes.Ellipse)sender).Tag;
            // Only the primary point is taken, so clicking a point always collapses a range to
            // that single point.
            Selection = new Chart2DSelection(point.PrimaryLayer, point.PrimaryX);
            // Dragging edits the selected point unless the chart is read-only; one permission
            // helper serves the whole drag, so the user is asked at most once.
            mDragging = !IsReadOnly && ModificationPointEnabled && Equals(Selection, point);
            mDragHelper = new UserPermissionHelper();
            // Capture goes to the canvas, not the ellipse, because every value change runs Draw,
            // which replaces all ellipses; the canvas keeps getting moves and the button-up for
            // the whole drag, even outside its bounds.
            Plot.CaptureMouse();
            e.Handled = true;
        }

        private void Plot_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (mDragging && mSelection != null)
            {
                // The pointer's height sets the value directly, so the point follows the mouse;
                // lastEvent false marks an intermediate step.
                SetValue(mSelection.PrimaryLayer, mSelection.PrimaryX, FromPixel(e.GetPosition(Plot).Y), false);
            }
        }

        private void Plot_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (mDragging && mSelection != null)
            {
                // The final step carries lastEvent true, so listeners can act once per drag.
                SetValue(mSelection.PrimaryLayer, mSelection.PrimaryX, FromPixel(e.GetPosition(Plot).Y), true);
            }
            // Reset and release run even when no drag was started, because the mouse-down always
            // captured the mouse.
            mDragging = false;
            Plot.ReleaseMouseCapture();
        }

        /// <summary>
        /// Edits one value the way the user does: ValueChanging may cancel or rewrite it, the
        /// result is clamped, stored, and reported by ValueChanged.
        /// </summary>
        private void SetValue(int layer, int x, double newValue, bool lastEvent)
        {
            // The value is rounded before handlers see it: with DecimalPlaces 1, 42.37 becomes
            // 42.4.
            var changing = new Chart2DValueChangingEventArgs(layer, x, mValue[layer][x], Math.Round(newValue, DecimalPlaces), mDragHelper);
            ValueChanging?.Invoke(this, changing);
            if (!changing.Cancel)
            {
                // Clamping after the handlers means a rewritten value still cannot leave
                // Minimum..Maximum.
                mValue[layer][x] = ConstrainValue(changing.NewValue);
                ValueChanged?.Invoke(this, new Chart2DValueChangedEventArgs(layer, x, mValue[layer][x], lastEvent));
                Draw();
            }
        }

        #endregion

        #region Drawing

        private void GetScale(out double minimum, out double maximum)
        {
            minimum = YAxisScaleMin;
            maximum = YAxisScaleMax;
            // AutoScale uses the lowest and highest value over all non-empty layers; otherwise the
            // fixed YAxisScaleMin and YAxisScaleMax apply.
            if (AutoScale && mValue != null && mValue.Any(layer => layer != null && layer.Length > 0))
            {
                minimum = mValue.Where(layer => layer != null && layer.Length > 0).Min(layer => layer.Min());
                maximum = mValue.Where(layer => layer != null && layer.Length > 0).Max(layer => layer.Max());
            }
            // A flat or inverted range is widened to one unit above the minimum, so every division
            // by maximum - minimum has a non-zero divisor: all values 5 give 5..6.
            if (maximum <= minimum)
            {
                maximum = minimum + 1;
            }
        }

        private double FromPixel(double y)
        {
            GetScale(out double minimum, out double maximum);
            // Inverse of the vertical mapping in Draw, with the top pixel at maximum: for range
            // 0..100 and a height of 201, y = 50 gives 100 - 50 / 200 * 100 = 75; Math.Max keeps
            // the divisor at least 1.
            return maximum - y / Math.Max(1, Plot.ActualHeight - 1) * (maximum - minimum);
        }

        /// <summary>
        /// Proportional axis points are placed by their axis values, otherwise at equal distances.
        /// </summary>
        private double ToPixelX(int x, int count)
        {
            double width = Plot.ActualWidth - 1, position;
            // Proportional placement needs one axis value per point, at least two points and
            // distinct end values; otherwise the points are evenly spaced.
            if (FixedAxisPoints && mXAxisValue != null && mXAxisValue.Length == count && count > 1 && mXAxisValue[count - 1] != mXAxisValue[0])
            {
                // For the axis 0, 25, 100 and a width of 401, x = 1 lands at 0.25 * 400 = 100
                // pixels.
                position = (mXAxisValue[x] - mXAxisValue[0]) / (mXAxisValue[count - 1] - mXAxisValue[0]);
            }
            else
            {
                // Evenly spaced: x = 1 of 3 lies at half the width, and a single point is centred.
                position = count > 1 ? (double)x / (count - 1) : 0.5;
            }
            // A descending axis mirrors the position, so 100 pixels of 400 becomes 300.
            return (XAxisDescending ? 1 - position : position) * width;
        }

        private void Draw()
        {
            Plot.Children.Clear();
            // The background is set before the size check, so an empty or not yet laid-out chart
            // still shows it.
            Plot.Background = new Media.SolidColorBrush(TechnologyConverter.ToColor(ScopeBackground));
            // A width or height of 1 or less would make the pixel ranges zero or negative.
            if (mValue == null || Plot.ActualWidth <= 1 || Plot.ActualHeight <= 1)
            {
                return;
            }
            GetScale(out double minimum, out double maximum);
            for (int layer = 0; layer < mValue.Length; layer++)
            {
                if (mValue[layer] == null)
                {
                    continue;
                }
                // A layer without its own entry in ValueBrushes falls back to ValueBrush.
                Color color = ValueBrushes != null && layer < ValueBrushes.Length ? ValueBrushes[layer] : ValueBrush;
                var line = new Shapes.Polyline { Stroke = new Media.SolidColorBrush(TechnologyConverter.ToColor(color)), StrokeThickness = ValueThickness };
                // The line is added before its points, so the ellipses lie on top of it and
                // receive the clicks.
                Plot.Children.Add(line);
                for (int x = 0; x < mValue[layer].Length; x++)
                {
                    // WPF y grows downward, hence maximum - value: with range 0..100 on a height
                    // of 201, a value of 75 lies at 50 pixels.
                    var point = new WpfPoint(ToPixelX(x, mValue[layer].Length), (maximum - mValue[layer][x]) / (maximum - minimum) * (Plot.ActualHeight - 1));
                    line.Points.Add(point);
                    // A point counts as selected when it lies inside both the layer range and the
                    // x range of the selection.
                    bool selected = mSelection != null && layer >= mSelection.StartLayer && layer <= mSelection.EndLayer && x >= mSelection.StartX && x <= mSelection.EndX;
                    // Both axis points around the operation point are marked, on its layer only.
                    bool operationPoint = OperationPoint && layer == OperationPointLayer && x >= XAxisOperationPointStartIndex && x <= XAxisOperationPointEndIndex;
                    // The selection style wins over the operation-point style, which wins over the
                    // plain style.
                    double size = selected ? ModificationPointSize : operationPoint ? OperationPointSize : EllipseSize;
                    var ellipse = new Shapes.Ellipse
                    {
                        Width = size,
                        Height = size,
                        Fill = new Media.SolidColorBrush(TechnologyConverter.ToColor(EllipseFill)),
                        Stroke = new Media.SolidColorBrush(TechnologyConverter.ToColor(selected ? ModificationPointColor : operationPoint ? OperationPointColor : EllipseStroke)),
                        StrokeThickness = selected ? ModificationPointThickness : operationPoint ? OperationPointThickness : EllipseThickness,
                        Tag = new Chart2DSelection(layer, x)
                    };
                    ellipse.MouseLeftButtonDown += Point_MouseLeftButtonDown;
                    // Canvas positions set the top-left corner, so half the size is subtracted to
                    // centre the ellipse on its point.
                    System.Windows.Controls.Canvas.SetLeft(ellipse, point.X - size / 2);
                    System.Windows.Controls.Canvas.SetTop(ellipse, point.Y - size / 2);
                    Plot.Children.Add(ellipse);
                }
            }
        }

        #endregion
    }
}
