/*
 * Plots y-channels as lines over a time window on a WPF canvas, with a grid, a legend and one
 * reticle line. Values enter through AddValueRange: each channel keeps its (x, y) points, trims
 * them to Cache and flags alarms, and each value is also passed to the auto-scaling of the
 * channel's axis. Every redraw clears the canvas and rebuilds it from that state in a fixed order:
 * axes, sub-grid, grid, channel lines, reticle line, then legend. Each property setter goes
 * through Set, which reports the change to the wrapper and redraws. The window either follows the
 * newest value or stays where JumpToDataPoint put it until ResetZoom or Clear.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace NORREFEN.Ixdalin.XamlControls
{
    /// <summary>
    /// The WPF plot hosted by <see cref="NORREFEN.Ixdalin.Controls.Oscilloscope" />: y-channels with
    /// cached (time, value) points drawn over a time window, a grid, a legend, one reticle, alarm
    /// tracking and the value search. Property changes are reported to
    /// <see cref="NotifyPropertyChange" /> under the wrapper's property names.
    /// </summary>
    public class Oscilloscope : UserControl
    {
        /// <summary>
        /// The plotted channels; adding or removing one raises ChannelAdded or ChannelRemoved and
        /// redraws, through ChannelsY_CollectionChanged.
        /// </summary>
        private readonly ObservableCollection<Channel> mChannelsY = new ObservableCollection<Channel>();
        /// <summary>
        /// One axis per index from GetAxisIndex; the list grows in GetAxis and is trimmed in
        /// UpdateAxes.
        /// </summary>
        private readonly List<Axis> mAxes = new List<Axis>();
        /// <summary>
        /// ClipToBounds cuts off anything drawn past the canvas edge, such as the half of a point
        /// marker that lies outside it.
        /// </summary>
        private readonly Canvas Scope = new Canvas { ClipToBounds = true };
        private readonly StackPanel Legend = new StackPanel { Margin = new Thickness(4) };
        private readonly Border FocusBorder = new Border { BorderThickness = new Thickness(2), BorderBrush = Brushes.Transparent };
        /// <summary>
        /// The outermost layer; its brush is set by ShowHighlightLayer and HideHighlightLayer and
        /// is transparent otherwise.
        /// </summary>
        private readonly Border HighlightBorder = new Border { BorderThickness = new Thickness(3), BorderBrush = Brushes.Transparent };

        private string mXAxisScaleName = "Time";
        private double mXAxisScaleNameFontSize = 11.0;
        private string mXAxisScaleUnit = "s";
        private double mXAxisScaleUnitFontSize = 9.0;
        private Brush mXAxisScaleBrush = Brushes.Black;
        private double mXAxisScaleInterval = 10.0;
        /// <summary>
        /// Passed to Channel.AddValue, which keeps only the newest Cache points and keeps all of
        /// them when Cache is 0 or less.
        /// </summary>
        private int mCache = 30000;
        private bool mAutoScale = true;
        private bool mRunning = true;
        private bool mShowLegend = true;
        /// <summary>
        /// Percent of the window that lies before the newest value while the window follows the
        /// data; see GetWindowStart.
        /// </summary>
        private int mAutoScrollOffset = 90;
        private Brush mLegendBackground = Brushes.White;
        private double mLegendOpacity = 0.9;
        private bool mReticle;
        private Brush mReticleInfoBackground = Brushes.LightYellow;
        private double mReticleInfoOpacity = 0.9;
        private Color mReticle1Brush = Colors.Red;
        private double mReticle1Thickness = 1.0;
        private Color mReticle2Brush = Colors.Blue;
        private double mReticle2Thickness = 1.0;
        private bool mReticleSnapsToPoints = true;
        private double mReticleSnap = 10.0;
        private int mXAxisKeyboardOffset = 1;
        private int mYAxisKeyboardOffset = 1;
        private int mDecimalPlaces = 3;
        private int mXAxisScaleSegments = 10;
        private int mXAxisScaleSubSegments = 2;
        private int mYAxisScaleSegments = 6;
        private int mYAxisScaleSubSegments = 1;
        private double mScaleThickness = 2.0;
        private double mScaleLineLength = 6.0;
        private double mScaleSubLineLength = 3.0;
        private Color mScopeGridBrush = Colors.Silver;
        private Color mScopeSubGridBrush = Colors.Gainsboro;
        private double mScopeGridThickness = 1.0;
        private double mScopeSubGridThickness = 1.0;
        private double mScopeGridOpacity = 1.0;
        private double mScopeSubGridOpacity = 1.0;
        private Color mScopeBackground = Colors.White;
        private PlotStyles mPlotStyle = PlotStyles.Interpolate;
        private bool mShowFocusBorder;

        /// <summary>
        /// Start of the shown time window once the view was moved (a jump to a found point); NaN
        /// while the window follows the newest values.
        /// </summary>
        private double mViewStart = double.NaN;

        /// <summary>
        /// The point the reticle marks; null when it marks none.
        /// </summary>
        private Point? mReticlePoint;

        /// <summary>
        /// Only one search dialog at a time; it is set back to null when the dialog closes.
        /// </summary>
        private SearchForm mSearchForm;

        /// <summary>
        /// Gets or sets a value indicating whether the second measurement pointer is licensed; off until the
        /// licensed host program switches it on.
        /// </summary>
        public static bool LicenseSecondMeasurementPointer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether channels may share an axis (licensed); off until the licensed
        /// host program switches it on.
        /// </summary>
        public static bool LicenseSharedAxis { get; set; }

        /// <summary>
        /// Raised once for each channel added to ChannelsY, before the redraw.
        /// </summary>
        public event EventHandler<ChannelEventArgs> ChannelAdded;

        public event EventHandler<ChannelEventArgs> ChannelRemoved;

        /// <summary>
        /// Layers from outside in: highlight border, focus border, then a grid that stacks the
        /// legend over the canvas at the top left.
        /// </summary>
        public Oscilloscope()
        {
            var grid = new Grid();
            grid.Children.Add(Scope);
            grid.Children.Add(Legend);
            Legend.HorizontalAlignment = HorizontalAlignment.Left;
            Legend.VerticalAlignment = VerticalAlignment.Top;
            FocusBorder.Child = grid;
            HighlightBorder.Child = FocusBorder;
            Content = HighlightBorder;
            Focusable = true;
            mChannelsY.CollectionChanged += ChannelsY_CollectionChanged;
            // Draw does nothing while the canvas is 1 pixel or smaller, so the first real drawing
            // happens once layout gives it a size.
            SizeChanged += (sender, e) => Draw();
        }

        /// <summary>
        /// The wrapper that receives change notices; while it is null, setters still store the
        /// value and redraw.
        /// </summary>
        internal System.ComponentModel.INotifyPropertyChange NotifyPropertyChange { get; set; }

        internal NORREFEN.Ixdalin.Controls.Oscilloscope WrappedParent { get; set; }

        /// <summary>
        /// The live collection, not a copy, so adding or removing through it raises the channel
        /// events and redraws.
        /// </summary>
        public ObservableCollection<Channel> ChannelsY { get { return mChannelsY; } }

        /// <summary>
        /// Rebuilt on every Draw, so settings made directly on these axes can be overwritten by
        /// UpdateAxes.
        /// </summary>
        public List<Axis> Axes { get { return mAxes; } }

        /// <summary>
        /// Gets a value indicating whether any channel is in alarm.
        /// </summary>
        public bool Alarm { get { return mChannelsY.Any(channel => channel.Alarm); } }

        /// <summary>
        /// Each setter passes the wrapper's property name, which is the name the wrapper is
        /// notified with.
        /// </summary>
        public string XAxisScaleName { get { return mXAxisScaleName; } set { Set(ref mXAxisScaleName, value, "XAxisScaleName"); } }

        public double XAxisScaleNameFontSize { get { return mXAxisScaleNameFontSize; } set { Set(ref mXAxisScaleNameFontSize, value, "XAxisScaleNameFontSize"); } }

        public string XAxisScaleUnit { get { return mXAxisScaleUnit; } set { Set(ref mXAxisScaleUnit, value, "XAxisScaleUnit"); } }

        public double XAxisScaleUnitFontSize { get { return mXAxisScaleUnitFontSize; } set { Set(ref mXAxisScaleUnitFontSize, value, "XAxisScaleUnitFontSize"); } }

        public Brush XAxisScaleBrush { get { return mXAxisScaleBrush; } set { Set(ref mXAxisScaleBrush, value, "XAxisScaleBrush"); } }

        /// <summary>
        /// Gets or sets the length of the shown time window.
        /// </summary>
        public double XAxisScaleInterval { get { return mXAxisScaleInterval; } set { Set(ref mXAxisScaleInterval, value, "XAxisScaleInterval"); } }

        /// <summary>
        /// Gets or sets how many values each channel keeps.
        /// </summary>
        public int Cache { get { return mCache; } set { Set(ref mCache, value, "Cache"); } }

        public bool AutoScale { get { return mAutoScale; } set { Set(ref mAutoScale, value, "AutoScale"); } }

        /// <summary>
        /// Gets or sets a value indicating whether added values are taken. A stopped oscilloscope
        /// keeps its data still.
        /// </summary>
        public bool Running { get { return mRunning; } set { Set(ref mRunning, value, "Running"); } }

        public bool ShowLegend { get { return mShowLegend; } set { Set(ref mShowLegend, value, "ShowLegend"); } }

        /// <summary>
        /// Gets or sets where, in percent of the window, the newest value stays while running.
        /// </summary>
        public int AutoScrollOffset { get { return mAutoScrollOffset; } set { Set(ref mAutoScrollOffset, value, "AutoScrollOffsetX"); } }

        public Brush LegendBackground { get { return mLegendBackground; } set { Set(ref mLegendBackground, value, "LegendBackground"); } }

        public double LegendOpacity { get { return mLegendOpacity; } set { Set(ref mLegendOpacity, value, "LegendOpacity"); } }

        public bool Reticle { get { return mReticle; } set { Set(ref mReticle, value, "Reticle"); } }

        public Brush ReticleInfoBackground { get { return mReticleInfoBackground; } set { Set(ref mReticleInfoBackground, value, "ReticleInfoBackground"); } }

        public double ReticleInfoOpacity { get { return mReticleInfoOpacity; } set { Set(ref mReticleInfoOpacity, value, "ReticleInfoOpacity"); } }

        public Color Reticle1Brush { get { return mReticle1Brush; } set { Set(ref mReticle1Brush, value, "Reticle1Brush"); } }

        public double Reticle1Thickness { get { return mReticle1Thickness; } set { Set(ref mReticle1Thickness, value, "Reticle1Thickness"); } }

        public Color Reticle2Brush { get { return mReticle2Brush; } set { Set(ref mReticle2Brush, value, "Reticle2Brush"); } }

        public double Reticle2Thickness { get { return mReticle2Thickness; } set { Set(ref mReticle2Thickness, value, "Reticle2Thickness"); } }

        public bool ReticleSnapsToPoints { get { return mReticleSnapsToPoints; } set { Set(ref mReticleSnapsToPoints, value, "ReticleSnapsToPoints"); } }

        public double ReticleSnap { get { return mReticleSnap; } set { Set(ref mReticleSnap, value, "ReticleSnap"); } }

        public int XAxisKeyboardOffset { get { return mXAxisKeyboardOffset; } set { Set(ref mXAxisKeyboardOffset, value, "KeyboardOffsetX"); } }

        public int YAxisKeyboardOffset { get { return mYAxisKeyboardOffset; } set { Set(ref mYAxisKeyboardOffset, value, "KeyboardOffsetY"); } }

        public int DecimalPlaces { get { return mDecimalPlaces; } set { Set(ref mDecimalPlaces, value, "DecimalPlaces"); } }

        public int XAxisScaleSegments { get { return mXAxisScaleSegments; } set { Set(ref mXAxisScaleSegments, value, "XAxisScaleSegments"); } }

        public int XAxisScaleSubSegments { get { return mXAxisScaleSubSegments; } set { Set(ref mXAxisScaleSubSegments, value, "XAxisScaleSubSegments"); } }

        public int YAxisScaleSegments { get { return mYAxisScaleSegments; } set { Set(ref mYAxisScaleSegments, value, "YAxisScaleSegments"); } }

        public int YAxisScaleSubSegments { get { return mYAxisScaleSubSegments; } set { Set(ref mYAxisScaleSubSegments, value, "YAxisScaleSubSegments"); } }

        public double ScaleThickness { get { return mScaleThickness; } set { Set(ref mScaleThickness, value, "ScaleThickness"); } }

        public double ScaleLineLength { get { return mScaleLineLength; } set { Set(ref mScaleLineLength, value, "ScaleLineLength"); } }

        public double ScaleSubLineLength { get { return mScaleSubLineLength; } set { Set(ref mScaleSubLineLength, value, "ScaleSubLineLength"); } }

        public Color ScopeGridBrush { get { return mScopeGridBrush; } set { Set(ref mScopeGridBrush, value, "ScopeGridBrush"); } }

        public Color ScopeSubGridBrush { get { return mScopeSubGridBrush; } set { Set(ref mScopeSubGridBrush, value, "ScopeSubGridBrush"); } }

        public double ScopeGridThickness { get { return mScopeGridThickness; } set { Set(ref mScopeGridThickness, value, "ScopeGridThickness"); } }

        public double ScopeSubGridThickness { get { return mScopeSubGridThickness; } set { Set(ref mScopeSubGridThickness, value, "ScopeSubGridThickness"); } }

        public double ScopeGridOpacity { get { return mScopeGridOpacity; } set { Set(ref mScopeGridOpacity, value, "ScopeGridOpacity"); } }

        public double ScopeSubGridOpacity { get { return mScopeSubGridOpacity; } set { Set(ref mScopeSubGridOpacity, value, "ScopeSubGridOpacity"); } }

        public Color ScopeBackground { get { return mScopeBackground; } set { Set(ref mScopeBackground, value, "ScopeBackground"); } }

        public PlotStyles PlotStyle { get { return mPlotStyle; } set { Set(ref mPlotStyle, value, "PlotStyle"); } }

        /// <summary>
        /// Gets or sets a value indicating whether a border marks the plot while it has the
        /// keyboard focus (used when several plots share a tab).
        /// </summary>
        public bool ShowFocusBorder { get { return mShowFocusBorder; } set { mShowFocusBorder = value; UpdateFocusBorder(); } }

        /// <summary>
        /// ActualWidth and ActualHeight stay 0 until the canvas has been laid out.
        /// </summary>
        public double ScopeWidth { get { return Scope.ActualWidth; } }

        public double ScopeHeight { get { return Scope.ActualHeight; } }

        /// <summary>
        /// Gets the area of the legend inside the plot; empty while the legend is hidden.
        /// </summary>
        public Rect LegendBounds
        {
            // The position is relative to this control, not to the canvas; a legend that is
            // collapsed or not on screen gives Rect.Empty.
            get { return mShowLegend && Legend.IsVisible ? new Rect(Legend.TranslatePoint(new Point(), this), Legend.RenderSize) : Rect.Empty; }
        }

        /// <summary>
        /// Adds the given channels that are not in <see cref="ChannelsY" /> yet.
        /// </summary>
        public void AddChannels(Collection<Channel> channels)
        {
            if (channels == null)
            {
                return;
            }
            // Iterates over a copy so that passing ChannelsY itself does not change the collection
            // while it is enumerated.
            foreach (Channel channel in channels.ToArray())
            {
                // Nulls and channels already present are skipped; a channel listed twice is added
                // once, because the second check finds it. Each add redraws the plot.
                if (channel != null && !mChannelsY.Contains(channel))
                {
                    mChannelsY.Add(channel);
                }
            }
        }

        public void AddValue(Channel channel, double valueX, double valueY)
        {
            // A single value goes through the same path as a range, so the checks and the axis
            // scaling apply to it too.
            AddValueRange(channel, new[] { valueX }, new[] { valueY });
        }

        /// <summary>
        /// Adds pairs of x (time) and y values to a channel of this plot; they show at the next
        /// <see cref="Draw" />. Values added while the plot is stopped are dropped.
        /// </summary>
        public void AddValueRange(Channel channel, double[] valuesX, double[] valuesY)
        {
            // A channel must already belong to ChannelsY; otherwise the values are dropped and no
            // axis is created for it.
            if (!mRunning || channel == null || valuesX == null || valuesY == null || !mChannelsY.Contains(channel))
            {
                return;
            }
            // Only complete pairs are taken: 5 x values and 3 y values give 3 points, and the
            // extra x values are ignored.
            int count = Math.Min(valuesX.Length, valuesY.Length);
            for (int i = 0; i < count; i++)
            {
                // Trims the channel to the cache size and may set its alarm flag; nothing is
                // redrawn until the next Draw.
                channel.AddValue(valuesX[i], valuesY[i], mCache);
                // GetAxis may add axes so that the channel's index exists before the value is
                // passed to that axis's auto-scaling.
                GetAxis(channel).AutoScale(valuesY[i]);
            }
        }

        /// <summary>
        /// Drops the data of all channels and their alarm state.
        /// </summary>
        public void Clear()
        {
            foreach (Channel channel in mChannelsY)
            {
                // Values is cleared in place, which empties the list the channel keeps.
                channel.Values.Clear();
                channel.Alarm = false;
            }
            // Clearing the mark and the fixed window start lets a new run follow the newest data
            // again.
            mReticlePoint = null;
            mViewStart = double.NaN;
            // With every cache empty, the axes fall back to the Minimum and Maximum of their
            // channels.
            ResetMinMax();
        }

        /// <summary>
        /// Forgets the recorded minimum and maximum of every axis and scales them again from the
        /// channels' ranges and cached values.
        /// </summary>
        public void ResetMinMax()
        {
            // UpdateAxes(true) scales the axes from the cached values, then Draw calls
            // UpdateAxes(false), which keeps the auto-scale values just recorded.
            UpdateAxes(true);
            Draw();
        }

        /// <summary>
        /// Lets the time window follow the newest values again.
        /// </summary>
        public void ResetZoom()
        {
            // Only the window start is reset; the reticle keeps marking its point.
            mViewStart = double.NaN;
            Draw();
        }

        public void BeginSearch()
        {
            BeginSearch(mChannelsY);
        }

        public void BeginSearch(Channel channel)
        {
            BeginSearch(new[] { channel });
        }

        /// <summary>
        /// Opens the search dialog for the given channels, starting at the reticle's time.
        /// </summary>
        public void BeginSearch(IEnumerable<Channel> channels)
        {
            // An open dialog is reused; only a missing or disposed one is created again.
            if (mSearchForm == null || mSearchForm.IsDisposed)
            {
                mSearchForm = new SearchForm(this);
                mSearchForm.FormClosed += (sender, e) => mSearchForm = null;
            }
            // NaN tells the dialog that there is no reticle time to start from.
            mSearchForm.SetParameter(channels.ToArray(), mReticlePoint.HasValue ? mReticlePoint.Value.X : double.NaN);
            mSearchForm.Show();
        }

        public void EndSearch()
        {
            mSearchForm?.Close();
        }

        /// <summary>
        /// Moves the time window to the point and marks it with the reticle; null clears the mark.
        /// </summary>
        internal void JumpToDataPoint(Channel channel, Point? point)
        {
            mReticlePoint = point;
            if (point.HasValue)
            {
                // Centres the point in the window: with a 10 s window, a point at 30 s gives a
                // window from 25 to 35 s. The window stays there while new values arrive.
                mViewStart = point.Value.X - mXAxisScaleInterval / 2;
            }
            Draw();
        }

        internal void TitleChanged()
        {
            // Lets an open search dialog pick up the new title.
            mSearchForm?.TitleChanged();
        }

        public void ShowHighlightLayer(Color color)
        {
            HighlightBorder.BorderBrush = new SolidColorBrush(color);
        }

        public void HideHighlightLayer()
        {
            HighlightBorder.BorderBrush = Brushes.Transparent;
        }

        public void Refresh()
        {
            Draw();
        }

        public void Draw()
        {
            // Draw is the full redraw; DrawAdvanced can skip rebuilding the axes or drawing the
            // channel lines.
            DrawAdvanced(true, true);
        }

        /// <summary>
        /// Redraws the plot; <paramref name="updateAxes" /> first rebuilds the axes from the
        /// channels, <paramref name="drawChannels" /> draws the channel lines.
        /// </summary>
        public void DrawAdvanced(bool updateAxes, bool drawChannels)
        {
            if (updateAxes)
            {
                // false keeps the values each axis recorded for auto-scaling and only recomputes
                // the channel ranges and decimal places.
                UpdateAxes(false);
            }
            // The canvas is cleared before the size check, so a canvas too small to draw on is
            // left empty rather than showing stale lines.
            Scope.Children.Clear();
            Scope.Background = new SolidColorBrush(mScopeBackground);
            double width = Scope.ActualWidth, height = Scope.ActualHeight;
            if (width <= 1 || height <= 1)
            {
                return;
            }
            // The sub-grid is drawn first, so the main grid lies over it where the lines meet.
            // With 10 segments and 2 sub-segments, 20 columns give 19 inner lines. A sub-segment
            // count below 1 counts as 1.
            DrawGrid(width, height, mXAxisScaleSegments * Math.Max(1, mXAxisScaleSubSegments), mYAxisScaleSegments * Math.Max(1, mYAxisScaleSubSegments), mScopeSubGridBrush, mScopeSubGridThickness, mScopeSubGridOpacity);
            DrawGrid(width, height, mXAxisScaleSegments, mYAxisScaleSegments, mScopeGridBrush, mScopeGridThickness, mScopeGridOpacity);
            // Taken once, so every channel and the reticle use the same window.
            double start = GetWindowStart();
            if (drawChannels)
            {
                // Disabled channels are not drawn, but UpdateAxes still scales their axes with
                // their ranges.
                foreach (Channel channel in mChannelsY.Where(channel => channel.Enabled))
                {
                    DrawChannel(channel, start, width, height);
                }
            }
            if (mReticlePoint.HasValue)
            {
                // Maps time to pixels over width - 1: start 16, window 10 and width 401 place a
                // point at 21 s at x = 0.5 × 400 = 200.
                double x = (mReticlePoint.Value.X - start) / mXAxisScaleInterval * (width - 1);
                // The line uses the first reticle's colour and thickness.
                Scope.Children.Add(new Line { X1 = x, X2 = x, Y1 = 0, Y2 = height, Stroke = new SolidColorBrush(mReticle1Brush), StrokeThickness = mReticle1Thickness });
            }
            // The legend is rebuilt on every redraw, so it always shows each channel's newest
            // value.
            DrawLegend();
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Keyboard focus changes on either side update the border, because it shows only while
            // focus is within this plot.
            UpdateFocusBorder();
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            UpdateFocusBorder();
        }

        private void UpdateFocusBorder()
        {
            FocusBorder.BorderBrush = mShowFocusBorder && IsKeyboardFocusWithin ? SystemColors.HighlightBrush : Brushes.Transparent;
        }

        private void Set<T>(ref T field, T value, string wrapperPropertyName)
        {
            // Equal values return early, so re-setting a property neither notifies nor redraws.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            // The changing notice comes before the field is written and the changed notice after
            // it, so the listener can read both the old and the new value.
            NotifyPropertyChange?.OnPropertyChanging(wrapperPropertyName);
            field = value;
            NotifyPropertyChange?.OnPropertyChanged(wrapperPropertyName);
            // Each effective property change redraws the whole plot.
            Draw();
        }

        private void ChannelsY_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset, as raised by ObservableCollection.Clear, carries no OldItems, so it raises
            // no ChannelRemoved.
            if (e.OldItems != null)
            {
                // For a Replace both lists are filled, so the removal is reported before the
                // addition.
                foreach (Channel channel in e.OldItems)
                {
                    ChannelRemoved?.Invoke(this, new ChannelEventArgs(channel));
                }
            }
            if (e.NewItems != null)
            {
                foreach (Channel channel in e.NewItems)
                {
                    ChannelAdded?.Invoke(this, new ChannelEventArgs(channel));
                }
            }
            Draw();
        }

        /// <summary>
        /// Without the shared-axis licence every channel has an axis of its own.
        /// </summary>
        private int GetAxisIndex(Channel channel)
        {
            // Without the licence the axis is the channel's position in ChannelsY, so removing a
            // channel moves each later channel to the next lower axis. With it, a negative
            // AxisIndex counts as 0. Callers here only pass members of ChannelsY, so IndexOf finds
            // the channel.
            return LicenseSharedAxis ? Math.Max(0, channel.AxisIndex) : mChannelsY.IndexOf(channel);
        }

        private Axis GetAxis(Channel channel)
        {
            int index = GetAxisIndex(channel);
            // Adds empty axes up to the index: index 3 with one axis adds three, and the two in
            // between remain unused unless another channel uses them.
            while (mAxes.Count <= index)
            {
                mAxes.Add(new Axis());
            }
            return mAxes[index];
        }

        /// <summary>
        /// Sizes the axis list to the channels and scales each axis over the ranges and decimal
        /// places of its channels; <paramref name="resetAutoScale" /> also forgets the recorded
        /// values and takes them again from the cache.
        /// </summary>
        private void UpdateAxes(bool resetAutoScale)
        {
            // One axis per index up to the highest in use: shared indices 0 and 2 give 3 axes.
            // With no channels the list is emptied.
            int count = mChannelsY.Count == 0 ? 0 : mChannelsY.Max(channel => GetAxisIndex(channel)) + 1;
            if (mAxes.Count > count)
            {
                mAxes.RemoveRange(count, mAxes.Count - count);
            }
            // The recorded auto-scale values are copied before ResetScale runs, because they are
            // replayed afterwards when they are not to be reset.
            var autoScales = mAxes.Select(axis => new[] { axis.AutoScaleMinimum, axis.AutoScaleMaximum }).ToList();
            foreach (Axis axis in mAxes)
            {
                axis.ResetScale();
                axis.ResetDecimalPlaces();
            }
            foreach (Channel channel in mChannelsY)
            {
                Axis axis = GetAxis(channel);
                // The channel's fixed range is always part of its axis, so the axis covers at
                // least the union of the ranges of the channels on it.
                axis.RegularScale(channel.Minimum);
                axis.RegularScale(channel.Maximum);
                axis.SetDecimalPlaces(channel.DecimalPlaces);
                if (resetAutoScale)
                {
                    // Recomputed from the cached values only, so an alarm raised by a value
                    // already dropped from the cache is cleared here.
                    channel.Alarm = channel.Values.Any(point => channel.IsAlarm(point.Y));
                    foreach (Point point in channel.Values)
                    {
                        axis.AutoScale(point.Y);
                    }
                }
            }
            if (!resetAutoScale)
            {
                // Axes added during the loop above have no recorded values and are skipped by the
                // count bound.
                for (int i = 0; i < autoScales.Count && i < mAxes.Count; i++)
                {
                    // An axis whose recorded minimum is still double.MaxValue is skipped; for the
                    // others, replaying the recorded minimum and maximum restores the span they
                    // had.
                    if (autoScales[i][0] != double.MaxValue)
                    {
                        mAxes[i].AutoScale(autoScales[i][0]);
                        mAxes[i].AutoScale(autoScales[i][1]);
                    }
                }
            }
        }

        /// <summary>
        /// The window ends AutoScrollOffset percent after the newest value while it follows the
        /// data; for example with 10 s and 90 %, a newest value at 25 s gives a window of 16..26 s.
        /// </summary>
        private double GetWindowStart()
        {
            if (!double.IsNaN(mViewStart))
            {
                // A window start fixed by JumpToDataPoint wins until ResetZoom or Clear sets it
                // back to NaN.
                return mViewStart;
            }
            double last = double.NaN;
            foreach (Channel channel in mChannelsY)
            {
                // A comparison with NaN is false, so the first channel with data sets last, and
                // later channels only raise it; the result is the largest newest time of all
                // channels.
                if (channel.Values.Count > 0 && !(channel.Values[channel.Values.Count - 1].X <= last))
                {
                    last = channel.Values[channel.Values.Count - 1].X;
                }
            }
            double lead = mXAxisScaleInterval * mAutoScrollOffset / 100.0;
            // A newest time below the lead keeps the window at 0: with 10 s and 90 %, the lead is
            // 9 s, so a newest value at 5 s still shows 0..10 s.
            return double.IsNaN(last) || last < lead ? 0 : last - lead;
        }

        private void DrawGrid(double width, double height, int columns, int rows, Color color, double thickness, double opacity)
        {
            // One brush with the given opacity is shared by every line of this grid pass.
            var brush = new SolidColorBrush(color) { Opacity = opacity };
            for (int i = 1; i < columns; i++)
            {
                // Only inner lines are drawn: width 400 and 10 columns put lines at 40, 80 and so
                // on up to 360, and none at the edges.
                double x = width * i / columns;
                Scope.Children.Add(new Line { X1 = x, X2 = x, Y1 = 0, Y2 = height, Stroke = brush, StrokeThickness = thickness });
            }
            for (int i = 1; i < rows; i++)
            {
                double y = height * i / rows;
                Scope.Children.Add(new Line { X1 = 0, X2 = width, Y1 = y, Y2 = y, Stroke = brush, StrokeThickness = thickness });
            }
        }

        private void DrawChannel(Channel channel, double start, double width, double height)
        {
            Axis axis = GetAxis(channel);
            // The axis decides the value range; AutoScale picks between its recorded and its fixed
            // limits.
            double minimum = axis.GetMinimum(mAutoScale), maximum = axis.GetMaximum(mAutoScale);
            var line = new Polyline { Stroke = new SolidColorBrush(channel.ScaleBrush), StrokeThickness = channel.LineThickness, Opacity = channel.Opacity };
            Point? previous = null;
            foreach (Point value in channel.Values)
            {
                // Values are scanned in the order they were added, and those outside the window
                // are skipped one by one.
                if (value.X < start || value.X > start + mXAxisScaleInterval)
                {
                    continue;
                }
                Point point = DataPoint.Convert(value, start, start + mXAxisScaleInterval, minimum, maximum, width, height);
                // Discrete plotting holds each value until the next one.
                if (mPlotStyle == PlotStyles.Discrete && previous.HasValue)
                {
                    // Adds a horizontal step before the vertical one: from (10, 50) to (20, 30)
                    // the line goes through (20, 50).
                    line.Points.Add(new Point(point.X, previous.Value.Y));
                }
                line.Points.Add(point);
                previous = point;
                // Values beyond an enabled alarm limit get a marker in the alarm brush even when
                // the channel's markers are turned off.
                if (channel.EllipseVisible || channel.IsAlarm(value.Y))
                {
                    var ellipse = new Ellipse
                    {
                        Width = channel.EllipseSize,
                        Height = channel.EllipseSize,
                        Fill = channel.IsAlarm(value.Y) ? channel.AlarmBrush : new SolidColorBrush(channel.EllipseFill),
                        Stroke = new SolidColorBrush(channel.EllipseStroke),
                        StrokeThickness = channel.EllipseStrokeThickness
                    };
                    // Canvas positions mark the top left corner, so half the size is subtracted to
                    // centre the marker on the point.
                    Canvas.SetLeft(ellipse, point.X - channel.EllipseSize / 2);
                    Canvas.SetTop(ellipse, point.Y - channel.EllipseSize / 2);
                    Scope.Children.Add(ellipse);
                }
            }
            // Inserting at index 0 draws the line beneath everything already on the canvas,
            // including the grid and the channel's markers.
            Scope.Children.Insert(0, line);
        }

        private void DrawLegend()
        {
            Legend.Children.Clear();
            Legend.Visibility = mShowLegend ? Visibility.Visible : Visibility.Collapsed;
            Legend.Background = mLegendBackground;
            Legend.Opacity = mLegendOpacity;
            // The format string is built with the invariant culture ("F3" for 3 places); the value
            // itself is formatted in the current culture, so 12.3456 shows as 12.346 or 12,346.
            string format = "F" + mDecimalPlaces.ToString(System.Globalization.CultureInfo.InvariantCulture);
            foreach (Channel channel in mChannelsY.Where(channel => channel.Enabled))
            {
                string text = channel.Name;
                // A channel without values shows only its name.
                if (channel.Values.Count > 0)
                {
                    text += ": " + channel.Values[channel.Values.Count - 1].Y.ToString(format, System.Globalization.CultureInfo.CurrentCulture) + " " + channel.Unit;
                }
                // The entry takes the alarm brush while the channel's alarm flag is set, even if
                // its newest value is back inside the limits.
                Legend.Children.Add(new TextBlock { Text = text, FontSize = channel.NameFontSize, Foreground = channel.Alarm ? channel.AlarmBrush : new SolidColorBrush(channel.ScaleBrush) });
            }
            // The last entry names the time axis, for example "Time [s]".
            Legend.Children.Add(new TextBlock { Text = mXAxisScaleName + " [" + mXAxisScaleUnit + "]", FontSize = mXAxisScaleNameFontSize, Foreground = mXAxisScaleBrush });
        }
    }
}
