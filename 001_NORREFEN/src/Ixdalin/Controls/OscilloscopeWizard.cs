/*
 * Dialog for editing an oscilloscope's general, cursor, scale, scope, legend, channel,
 * sample-point and alarm settings, with a live preview. The constructor takes the instance
 * returned by CloneControl and docks it in pnl_Control as the preview. InitializeGUI then loads
 * its values into the spinners, color pickers and three grids. Each ValueChanged, ColorChanged and
 * grid AfterCellUpdate handler writes straight back into that working instance, and grid rows are
 * matched to ChannelsY by position. Deleting a channel records its starting index in
 * RemovedChannels. SetPropertiesToControl then removes those channels from a given oscilloscope,
 * copies across every value that differs, and reports whether anything changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Forms;
using System.Globalization;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;

using NORREFEN.Ixdalin.XamlControls;

namespace NORREFEN.Ixdalin.Controls
{
    internal partial class OscilloscopeWizard : Form
    {
        /// <summary>
        /// Working instance shown as the preview and edited by every handler in this form. It is
        /// null when CloneControl's result is not an Oscilloscope; InitializeGUI then shows an
        /// error control and disables the tabs.
        /// </summary>
        private Oscilloscope mOscilloscope;

        /// <summary>
        /// Backing table for GridAlarm. It has one row per entry of mOscilloscope.ChannelsY, in the
        /// same order, and is rebuilt by CreateDataTableAlarm.
        /// </summary>
        private System.Data.DataTable Alarm;

        /// <summary>
        /// Drop-down items for the Channels grid's "Axis" column, holding the 1-based axis numbers.
        /// The same instance is assigned as the column's ValueList, so refilling it in
        /// UpdateAxesList changes the drop-down without rebinding.
        /// </summary>
        private ValueList AxesList = new ValueList();

        /// <summary>
        /// Backing table for GridSamplepoints, one row per channel in ChannelsY order.
        /// CreateDataTableSamplepoints rebuilds it after a channel is deleted so row indices still
        /// match channel indices.
        /// </summary>
        private DataTable Samplepoints;

        /// <summary>
        /// Backing table for GridChannels. Unlike the other two tables it is not rebuilt after a
        /// deletion; the grid removes its own row, and BeforeRowsDeleted removes the matching
        /// channel.
        /// </summary>
        private DataTable Channels;
        /// <summary>
        /// Indices into OriginalChannelOrder of the channels deleted in this dialog.
        /// SetPropertiesToControl uses them to pick out the same channels on the target
        /// oscilloscope.
        /// </summary>
        private List<int> RemovedChannels = new List<int>();
        /// <summary>
        /// ChannelsY of the working instance as it stood when the Channels table was first built.
        /// Each deleted channel's starting position, and the target channel matching each surviving
        /// channel, is found by looking it up here.
        /// </summary>
        private List<NORREFEN.Ixdalin.XamlControls.Channel> OriginalChannelOrder = new List<NORREFEN.Ixdalin.XamlControls.Channel>();

        #region Misc

        /// <summary>
        /// Initializes a new instance of the <see cref="OscilloscopeWizard"/> class.
        /// </summary>
        public OscilloscopeWizard(Oscilloscope control)
        {
            InitializeComponent();

            // Bound before mOscilloscope is assigned. Binding can raise SelectedIndexChanged, and
            // cbox_PlotStyle_SelectedIndexChanged is the only handler here that checks
            // mOscilloscope for null. InitializeGUI needs the binding in place so that setting
            // SelectedItem to the current PlotStyle finds a matching item.
            cbox_PlotStyle.DataSource = Enum.GetValues(typeof(PlotStyles));

            // The dialog opens on the Channels tab rather than the first tab.
            ultraTabControl.SelectedTab = ultraTabPage_Channels.Tab;

            // The as-cast gives null when CloneControl returns something other than an
            // Oscilloscope. Every later step branches on that null.
            mOscilloscope = System.Windows.Forms.ControlPropertyStore.CloneControl(control) as Oscilloscope;

            // Must run after InitializeComponent, because it sets bounds and values on the
            // designer-created controls and adds the preview to pnl_Control.
            InitializeGUI();
        }

        /// <summary>
        /// Draws the preview once the form has loaded. It is skipped when no working instance could
        /// be made, because pnl_Control then holds only the error control.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (mOscilloscope != null)
            {
                mOscilloscope.Draw();
            }
        }


        #endregion

        #region General

        /// <summary>
        /// Prepares the working instance for use as a preview and copies each of its settings into
        /// the matching editor. It also builds the three grid tables. When there is no working
        /// instance, it shows an error control and disables the whole tab control instead. Setting
        /// each Value raises the matching ValueChanged handler, which writes the same value back
        /// into mOscilloscope.
        /// </summary>
        private void InitializeGUI()
        {
            // Lifts the designer's limit so the interval can take any decimal value. This makes
            // the raise-the-maximum check further down a no-op for this spinner.
            num_XAxisScaleInterval.Maximum = decimal.MaxValue;

            if (mOscilloscope != null)
            {

                // None of these preview settings is among the values SetPropertiesToControl
                // copies. The same holds for Dock and the per-channel Alarm flags below, so they
                // affect only the instance shown in this dialog.
                mOscilloscope.InWizard = true;

                mOscilloscope.ContextMenuStrip = null;

                mOscilloscope.TitleVisible = false;

                mOscilloscope.MeasurementStateType = MeasurementStateTypes.Valid;

                mOscilloscope.Name = "wizardOscilloscope";

                // Clears the Alarm flag on every channel of the working instance. The target's
                // flags are untouched because SetPropertiesToControl never copies Alarm.
                foreach (Ixdalin.XamlControls.Channel ch in mOscilloscope.ChannelsY)
                {
                    ch.Alarm = false;
                }

                mOscilloscope.Dock = DockStyle.Fill;
                // Adding the preview here places it on the shared-controls page, which the
                // designer attaches to every tab, so it stays visible whichever tab is selected.
                pnl_Control.Controls.Add(mOscilloscope);



                #region General

                // NumericUpDown throws ArgumentOutOfRangeException when Value lies outside
                // Minimum..Maximum, so each spinner's limit is widened before its value is set.
                // For example, a Cache of 60000 raises the designer maximum of 50000 to 60000, and
                // the value then loads without error. The same pattern repeats for most spinners
                // below.
                if (num_Cache.Maximum < mOscilloscope.Cache)
                {
                    num_Cache.Maximum = mOscilloscope.Cache;
                }
                num_Cache.Value = mOscilloscope.Cache;

                // This spinner has a designer range of 10..90 on both sides, so both limits may
                // widen. A stored offset of 5 lowers Minimum to 5; one of 95 raises Maximum to 95.
                if (num_AutoScrollOffsetX.Minimum > mOscilloscope.AutoScrollOffsetX)
                {
                    num_AutoScrollOffsetX.Minimum = mOscilloscope.AutoScrollOffsetX;
                }
                if (num_AutoScrollOffsetX.Maximum < mOscilloscope.AutoScrollOffsetX)
                {
                    num_AutoScrollOffsetX.Maximum = mOscilloscope.AutoScrollOffsetX;
                }
                num_AutoScrollOffsetX.Value = mOscilloscope.AutoScrollOffsetX;

                // Selects the enum value from the list bound in the constructor; this raises
                // SelectedIndexChanged, which writes the style back.
                cbox_PlotStyle.SelectedItem = mOscilloscope.PlotStyle;

                color_ForeColor.Color = mOscilloscope.PanelForeColor;

                check_ReticleSnapsToPoints.Checked = mOscilloscope.ReticleSnapsToPoints;

                if (num_ReticleSnap.Maximum < (decimal)mOscilloscope.ReticleSnap)
                {
                    num_ReticleSnap.Maximum = (decimal)mOscilloscope.ReticleSnap;
                }
                num_ReticleSnap.Value = (decimal)mOscilloscope.ReticleSnap;

                if (num_Reticle1Thickness.Maximum < (decimal)mOscilloscope.Reticle1Thickness)
                {
                    num_Reticle1Thickness.Maximum = (decimal)mOscilloscope.Reticle1Thickness;
                }
                num_Reticle1Thickness.Value = (decimal)mOscilloscope.Reticle1Thickness;
                color_Reticle1Brush.Color = mOscilloscope.Reticle1Brush;

                color_ReticleInfoBackground.Color = mOscilloscope.ReticleInfoBackground;
                // The spinner shows transparency while the oscilloscope stores opacity. The
                // conversion helper used here is paired with TransparencyToOpacity in the
                // ValueChanged handler.
                num_ReticleInfoTransparency.Value = Convert.OpacityToTransparency(mOscilloscope.ReticleInfoOpacity);

                if (num_Reticle2Thickness.Maximum < (decimal)mOscilloscope.Reticle2Thickness)
                {
                    num_Reticle2Thickness.Maximum = (decimal)mOscilloscope.Reticle2Thickness;
                }
                num_Reticle2Thickness.Value = (decimal)mOscilloscope.Reticle2Thickness;
                color_Reticle2Brush.Color = mOscilloscope.Reticle2Brush;


                // Without this license, the second cursor and the cursor info rows are hidden and
                // the group box is shortened. Their values are still loaded above, and
                // SetPropertiesToControl still compares them.
                if (!Oscilloscope.LicenseSecondMeasurementPointer)
                {
                    // With the designer height of 129, dif becomes 129 - 77 = 52. The
                    // sample-points box then moves up from Top 439 to 387 and grows from 107 to
                    // 159, which fills the freed space.
                    int dif = group_MeasurementPointer.Height;
                    group_MeasurementPointer.Height = 77;
                    dif = dif - group_MeasurementPointer.Height;
                    // BoundsSpecified.Y | BoundsSpecified.Height makes SetBounds ignore the x and
                    // width arguments, so the zeros passed for them have no effect.
                    GroupBoxSamplepoints.SetBounds(0, GroupBoxSamplepoints.Top - dif, 0, GroupBoxSamplepoints.Height + dif, BoundsSpecified.Y | BoundsSpecified.Height);

                    lbl_ReticleInfoBackground.Visible = false;
                    color_ReticleInfoBackground.Visible = false;
                    lbl_ReticleInfoTransparency.Visible = false;
                    num_ReticleInfoTransparency.Visible = false;

                    lbl_Reticle2Thickness.Visible = false;
                    num_Reticle2Thickness.Visible = false;
                    lbl_Reticle2Brush.Visible = false;
                    color_Reticle2Brush.Visible = false;
                }


                // CreateDataTableChannels also fills OriginalChannelOrder. This is its only call,
                // so that list records the channel order as it stands here, before any deletion.
                CreateDataTableSamplepoints();
                CreateDataTableChannels();
                #endregion

                #region Scale

                if (num_DecimalPlaces.Maximum < mOscilloscope.DecimalPlaces)
                {
                    num_DecimalPlaces.Maximum = mOscilloscope.DecimalPlaces;
                }
                num_DecimalPlaces.Value = mOscilloscope.DecimalPlaces;

                if (num_ScaleLineLength.Maximum < (decimal)mOscilloscope.ScaleLineLength)
                {
                    num_ScaleLineLength.Maximum = (decimal)mOscilloscope.ScaleLineLength;
                }
                num_ScaleLineLength.Value = (decimal)mOscilloscope.ScaleLineLength;

                if (num_ScaleSubLineLength.Maximum < (decimal)mOscilloscope.ScaleSubLineLength)
                {
                    num_ScaleSubLineLength.Maximum = (decimal)mOscilloscope.ScaleSubLineLength;
                }
                num_ScaleSubLineLength.Value = (decimal)mOscilloscope.ScaleSubLineLength;

                if (num_ScaleThickness.Maximum < (decimal)mOscilloscope.ScaleThickness)
                {
                    num_ScaleThickness.Maximum = (decimal)mOscilloscope.ScaleThickness;
                }
                num_ScaleThickness.Value = (decimal)mOscilloscope.ScaleThickness;

                check_AutoScale.Checked = mOscilloscope.AutoScale;

                if (num_YAxisScaleSegments.Maximum < mOscilloscope.YAxisScaleSegments)
                {
                    num_YAxisScaleSegments.Maximum = mOscilloscope.YAxisScaleSegments;
                }
                num_YAxisScaleSegments.Value = mOscilloscope.YAxisScaleSegments;

                if (num_YAxisScaleSubSegments.Maximum < mOscilloscope.YAxisScaleSubSegments)
                {
                    num_YAxisScaleSubSegments.Maximum = mOscilloscope.YAxisScaleSubSegments;
                }
                num_YAxisScaleSubSegments.Value = mOscilloscope.YAxisScaleSubSegments;

                color_XAxisScaleBrush.Color = mOscilloscope.XAxisScaleBrush;

                if (num_XAxisScaleInterval.Maximum < (decimal)mOscilloscope.XAxisScaleInterval)
                {
                    num_XAxisScaleInterval.Maximum = (decimal)mOscilloscope.XAxisScaleInterval;
                }
                num_XAxisScaleInterval.Value = (decimal)mOscilloscope.XAxisScaleInterval;
                // The interval spinner follows the oscilloscope's decimal places. With
                // DecimalPlaces 2 it shows two decimals and steps by 1 / 10^2 = 0.01; with 0 it
                // steps by 1. num_DecimalPlaces_ValueChanged repeats this whenever the setting
                // changes.
                num_XAxisScaleInterval.DecimalPlaces = mOscilloscope.DecimalPlaces;
                num_XAxisScaleInterval.Increment = (decimal)(1 / Math.Pow(10, mOscilloscope.DecimalPlaces));

                if (num_XAxisScaleNameFontSize.Maximum < (decimal)mOscilloscope.XAxisScaleNameFontSize)
                {
                    num_XAxisScaleNameFontSize.Maximum = (decimal)mOscilloscope.XAxisScaleNameFontSize;
                }
                num_XAxisScaleNameFontSize.Value = (decimal)mOscilloscope.XAxisScaleNameFontSize;

                if (num_XAxisScaleUnitFontSize.Maximum < (decimal)mOscilloscope.XAxisScaleUnitFontSize)
                {
                    num_XAxisScaleUnitFontSize.Maximum = (decimal)mOscilloscope.XAxisScaleUnitFontSize;
                }
                num_XAxisScaleUnitFontSize.Value = (decimal)mOscilloscope.XAxisScaleUnitFontSize;

                if (num_XAxisScaleSegments.Maximum < mOscilloscope.XAxisScaleSegments)
                {
                    num_XAxisScaleSegments.Maximum = mOscilloscope.XAxisScaleSegments;
                }
                num_XAxisScaleSegments.Value = mOscilloscope.XAxisScaleSegments;

                if (num_XAxisScaleSubSegments.Maximum < mOscilloscope.XAxisScaleSubSegments)
                {
                    num_XAxisScaleSubSegments.Maximum = mOscilloscope.XAxisScaleSubSegments;
                }
                num_XAxisScaleSubSegments.Value = mOscilloscope.XAxisScaleSubSegments;

                #endregion

                #region Scope

                color_ScopeBackground.Color = mOscilloscope.ScopeBackground;

                color_ScopeGridBrush.Color = mOscilloscope.ScopeGridBrush;

                // Same transparency-to-opacity pairing as for the cursor info; the grid and
                // sub-grid transparency spinners are loaded without widening any limit.
                num_ScopeGridTransparency.Value = Convert.OpacityToTransparency(mOscilloscope.ScopeGridOpacity);

                if (num_ScopeGridThickness.Maximum < (decimal)mOscilloscope.ScopeGridThickness)
                {
                    num_ScopeGridThickness.Maximum = (decimal)mOscilloscope.ScopeGridThickness;
                }
                num_ScopeGridThickness.Value = (decimal)mOscilloscope.ScopeGridThickness;

                color_ScopeSubGridBrush.Color = mOscilloscope.ScopeSubGridBrush;

                num_ScopeSubGridTransparency.Value = Convert.OpacityToTransparency(mOscilloscope.ScopeSubGridOpacity);

                if (num_ScopeSubGridThickness.Maximum < (decimal)mOscilloscope.ScopeSubGridThickness)
                {
                    num_ScopeSubGridThickness.Maximum = (decimal)mOscilloscope.ScopeSubGridThickness;
                }
                num_ScopeSubGridThickness.Value = (decimal)mOscilloscope.ScopeSubGridThickness;
                #endregion

                #region Legend

                color_LegendBackground.Color = mOscilloscope.LegendBackground;
                num_LegendTransparency.Value = Convert.OpacityToTransparency(mOscilloscope.LegendOpacity);

                #endregion
                // Built last, after every channel setting has loaded; like the other two tables it
                // reads the channels straight from ChannelsY.
                CreateDataTableAlarm();
            }
            else
            {
                // With no working instance, the panel shows the control from
                // WizardUtilities.CreateOpeningErrorControl and the disabled tabs block every
                // handler that would dereference mOscilloscope.
                pnl_Control.Controls.Add(WizardUtilities.CreateOpeningErrorControl());
                ultraTabControl.Enabled = false;
            }


        }

        /// <summary>
        /// Copies every setting that differs from the working instance onto the given oscilloscope
        /// and returns true if at least one value or channel changed. Deleted channels are removed
        /// first, then the remaining channels are updated in place. The target is expected to hold
        /// its channels in the order recorded in OriginalChannelOrder.
        /// </summary>
        public bool SetPropertiesToControl(Oscilloscope oscilloscope)
        {
            // With no working instance there is nothing to copy, so the target stays unchanged and
            // the result is false.
            if (mOscilloscope == null)
            {
                return false;
            }

            // Each branch below assigns only when the values differ, so an untouched setting is
            // never reassigned on the target.
            bool differences = false;

            if (oscilloscope.Cache != mOscilloscope.Cache)
            {
                oscilloscope.Cache = mOscilloscope.Cache;
                differences = true;
            }
            if (oscilloscope.AutoScrollOffsetX != mOscilloscope.AutoScrollOffsetX)
            {
                oscilloscope.AutoScrollOffsetX = mOscilloscope.AutoScrollOffsetX;
                differences = true;
            }
            if (oscilloscope.PlotStyle != mOscilloscope.PlotStyle)
            {
                oscilloscope.PlotStyle = mOscilloscope.PlotStyle;
                differences = true;
            }
            if (oscilloscope.PanelForeColor != mOscilloscope.PanelForeColor)
            {

                oscilloscope.PanelForeColor = mOscilloscope.PanelForeColor;
                differences = true;
            }
            if (oscilloscope.ReticleSnapsToPoints != mOscilloscope.ReticleSnapsToPoints)
            {
                oscilloscope.ReticleSnapsToPoints = mOscilloscope.ReticleSnapsToPoints;
                differences = true;
            }
            if (oscilloscope.ReticleSnap != mOscilloscope.ReticleSnap)
            {
                oscilloscope.ReticleSnap = mOscilloscope.ReticleSnap;
                differences = true;
            }
            if (oscilloscope.Reticle1Thickness != mOscilloscope.Reticle1Thickness)
            {
                oscilloscope.Reticle1Thickness = mOscilloscope.Reticle1Thickness;
                differences = true;
            }
            if (oscilloscope.Reticle1Brush != mOscilloscope.Reticle1Brush)
            {
                oscilloscope.Reticle1Brush = mOscilloscope.Reticle1Brush;
                differences = true;
            }
            if (oscilloscope.ReticleInfoBackground != mOscilloscope.ReticleInfoBackground)
            {
                oscilloscope.ReticleInfoBackground = mOscilloscope.ReticleInfoBackground;
                differences = true;
            }
            if (oscilloscope.ReticleInfoOpacity != mOscilloscope.ReticleInfoOpacity)
            {
                oscilloscope.ReticleInfoOpacity = mOscilloscope.ReticleInfoOpacity;
                differences = true;
            }
            if (oscilloscope.Reticle2Thickness != mOscilloscope.Reticle2Thickness)
            {
                oscilloscope.Reticle2Thickness = mOscilloscope.Reticle2Thickness;
                differences = true;
            }
            if (oscilloscope.Reticle2Brush != mOscilloscope.Reticle2Brush)
            {
                oscilloscope.Reticle2Brush = mOscilloscope.Reticle2Brush;
                differences = true;
            }

            //remove channels
            List<Channel> removeList = new List<Channel>();
            // The channels are collected first and then removed by reference. Removing by index
            // inside the loop would shift later positions: with starting indices 1 and 3 in a
            // four-channel list, removing index 1 first would leave index 3 out of range.
            foreach (int idx in RemovedChannels)
            {
                removeList.Add(oscilloscope.ChannelsY[idx]);
            }
            foreach (Channel channel in removeList)
            {
                oscilloscope.ChannelsY.Remove(channel);
                differences = true;
            }
            // Pruning the same entries from OriginalChannelOrder makes it line up with the
            // target's shortened ChannelsY. Positions found in it from here on refer to the
            // target's current list.
            removeList.Clear();
            foreach (int idx in RemovedChannels)
            {
                removeList.Add(OriginalChannelOrder[idx]);
            }
            foreach (Channel channel in removeList)
            {
                OriginalChannelOrder.Remove(channel);
            }

            // A snapshot of the target's channels, indexed by the positions found in the pruned
            // OriginalChannelOrder.
            List<Channel> channels = new List<Channel>(oscilloscope.ChannelsY);

            //change channels
            for (int i = 0; i < mOscilloscope.ChannelsY.Count; i++)
            {

                // Finds where this working channel sits in the pruned starting order. Example:
                // with starting channels A, B, C, D and B deleted, RemovedChannels is [1] and the
                // pruned order is A, C, D. Working channel C then gives index 1, which is the
                // target's C after its B was removed.
                int index = OriginalChannelOrder.IndexOf(mOscilloscope.ChannelsY[i]);
                if (channels[index].AxisIndex != mOscilloscope.ChannelsY[i].AxisIndex)
                {
                    channels[index].AxisIndex = mOscilloscope.ChannelsY[i].AxisIndex;
                    differences = true;
                }
                if (channels[index].NameFontSize != mOscilloscope.ChannelsY[i].NameFontSize)
                {
                    channels[index].NameFontSize = mOscilloscope.ChannelsY[i].NameFontSize;
                    differences = true;
                }
                if (channels[index].UnitFontSize != mOscilloscope.ChannelsY[i].UnitFontSize)
                {
                    channels[index].UnitFontSize = mOscilloscope.ChannelsY[i].UnitFontSize;
                    differences = true;
                }
                if (channels[index].Minimum != mOscilloscope.ChannelsY[i].Minimum)
                {
                    channels[index].Minimum = mOscilloscope.ChannelsY[i].Minimum;
                    differences = true;
                }
                if (channels[index].Maximum != mOscilloscope.ChannelsY[i].Maximum)
                {
                    channels[index].Maximum = mOscilloscope.ChannelsY[i].Maximum;
                    differences = true;
                }
                if (channels[index].ScaleBrush != mOscilloscope.ChannelsY[i].ScaleBrush)
                {
                    channels[index].ScaleBrush = mOscilloscope.ChannelsY[i].ScaleBrush;
                    differences = true;
                }
                if (channels[index].LineThickness != mOscilloscope.ChannelsY[i].LineThickness)
                {
                    channels[index].LineThickness = mOscilloscope.ChannelsY[i].LineThickness;
                    differences = true;
                }
                if (channels[index].DecimalPlaces != mOscilloscope.ChannelsY[i].DecimalPlaces)
                {
                    channels[index].DecimalPlaces = mOscilloscope.ChannelsY[i].DecimalPlaces;
                    differences = true;
                }
                if (channels[index].EllipseVisible != mOscilloscope.ChannelsY[i].EllipseVisible)
                {
                    channels[index].EllipseVisible = mOscilloscope.ChannelsY[i].EllipseVisible;
                    differences = true;
                }
                if (channels[index].EllipseFill != mOscilloscope.ChannelsY[i].EllipseFill)
                {
                    channels[index].EllipseFill = mOscilloscope.ChannelsY[i].EllipseFill;
                    differences = true;
                }
                if (channels[index].EllipseSize != mOscilloscope.ChannelsY[i].EllipseSize)
                {
                    channels[index].EllipseSize = mOscilloscope.ChannelsY[i].EllipseSize;
                    differences = true;
                }
                if (channels[index].EllipseStroke != mOscilloscope.ChannelsY[i].EllipseStroke)
                {
                    channels[index].EllipseStroke = mOscilloscope.ChannelsY[i].EllipseStroke;
                    differences = true;
                }
                if (channels[index].EllipseStrokeThickness != mOscilloscope.ChannelsY[i].EllipseStrokeThickness)
                {
                    channels[index].EllipseStrokeThickness = mOscilloscope.ChannelsY[i].EllipseStrokeThickness;
                    differences = true;
                }
                if (channels[index].AlarmLowEnabled != mOscilloscope.ChannelsY[i].AlarmLowEnabled)
                {
                    channels[index].AlarmLowEnabled = mOscilloscope.ChannelsY[i].AlarmLowEnabled;
                    differences = true;
                }
                // The limit is copied unless both sides are NaN. NaN never equals itself, so
                // without these checks a NaN limit would count as a change on every apply. A NaN
                // on only one side counts as a change and is copied.
                if (channels[index].AlarmLow != mOscilloscope.ChannelsY[i].AlarmLow
                    && !(double.IsNaN(channels[index].AlarmLow)
                    && double.IsNaN(mOscilloscope.ChannelsY[i].AlarmLow)))
                {
                    channels[index].AlarmLow = mOscilloscope.ChannelsY[i].AlarmLow;
                    differences = true;
                }
                if (channels[index].AlarmHighEnabled != mOscilloscope.ChannelsY[i].AlarmHighEnabled)
                {
                    channels[index].AlarmHighEnabled = mOscilloscope.ChannelsY[i].AlarmHighEnabled;
                    differences = true;
                }
                if (channels[index].AlarmHigh != mOscilloscope.ChannelsY[i].AlarmHigh
                    && !(double.IsNaN(channels[index].AlarmHigh)
                    && double.IsNaN(mOscilloscope.ChannelsY[i].AlarmHigh)))
                {
                    channels[index].AlarmHigh = mOscilloscope.ChannelsY[i].AlarmHigh;
                    differences = true;
                }
                // Compared with Equals rather than !=. UpdateAlarmValues assigns a newly created
                // SolidColorBrush on every alarm cell edit, so whether an unchanged color counts
                // as a difference depends on how that brush type defines Equals.
                if (!channels[index].AlarmBrush.Equals(mOscilloscope.ChannelsY[i].AlarmBrush))
                {
                    channels[index].AlarmBrush = mOscilloscope.ChannelsY[i].AlarmBrush;
                    differences = true;
                }
            }

            if (oscilloscope.DecimalPlaces != mOscilloscope.DecimalPlaces)
            {
                oscilloscope.DecimalPlaces = mOscilloscope.DecimalPlaces;
                differences = true;
            }
            if (oscilloscope.ScaleLineLength != mOscilloscope.ScaleLineLength)
            {
                oscilloscope.ScaleLineLength = mOscilloscope.ScaleLineLength;
                differences = true;
            }
            if (oscilloscope.ScaleSubLineLength != mOscilloscope.ScaleSubLineLength)
            {
                oscilloscope.ScaleSubLineLength = mOscilloscope.ScaleSubLineLength;
                differences = true;
            }
            if (oscilloscope.ScaleThickness != mOscilloscope.ScaleThickness)
            {
                oscilloscope.ScaleThickness = mOscilloscope.ScaleThickness;
                differences = true;
            }
            if (oscilloscope.AutoScale != mOscilloscope.AutoScale)
            {
                oscilloscope.AutoScale = mOscilloscope.AutoScale;
                differences = true;
            }
            if (oscilloscope.YAxisScaleSegments != mOscilloscope.YAxisScaleSegments)
            {
                oscilloscope.YAxisScaleSegments = mOscilloscope.YAxisScaleSegments;
                differences = true;
            }
            if (oscilloscope.YAxisScaleSubSegments != mOscilloscope.YAxisScaleSubSegments)
            {
                oscilloscope.YAxisScaleSubSegments = mOscilloscope.YAxisScaleSubSegments;
                differences = true;
            }
            if (oscilloscope.XAxisScaleBrush != mOscilloscope.XAxisScaleBrush)
            {
                oscilloscope.XAxisScaleBrush = mOscilloscope.XAxisScaleBrush;
                differences = true;
            }
            if (oscilloscope.XAxisScaleInterval != mOscilloscope.XAxisScaleInterval)
            {
                oscilloscope.XAxisScaleInterval = mOscilloscope.XAxisScaleInterval;
                differences = true;
            }
            // No control in this form edits XAxisScaleName or XAxisScaleUnit. Their values come
            // from whatever the working instance already holds.
            if (oscilloscope.XAxisScaleName != mOscilloscope.XAxisScaleName)
            {
                oscilloscope.XAxisScaleName = mOscilloscope.XAxisScaleName;
                differences = true;
            }
            if (oscilloscope.XAxisScaleNameFontSize != mOscilloscope.XAxisScaleNameFontSize)
            {
                oscilloscope.XAxisScaleNameFontSize = mOscilloscope.XAxisScaleNameFontSize;
                differences = true;
            }
            if (oscilloscope.XAxisScaleUnit != mOscilloscope.XAxisScaleUnit)
            {
                oscilloscope.XAxisScaleUnit = mOscilloscope.XAxisScaleUnit;
                differences = true;
            }
            if (oscilloscope.XAxisScaleUnitFontSize != mOscilloscope.XAxisScaleUnitFontSize)
            {
                oscilloscope.XAxisScaleUnitFontSize = mOscilloscope.XAxisScaleUnitFontSize;
                differences = true;
            }
            if (oscilloscope.XAxisScaleSegments != mOscilloscope.XAxisScaleSegments)
            {
                oscilloscope.XAxisScaleSegments = mOscilloscope.XAxisScaleSegments;
                differences = true;
            }
            if (oscilloscope.XAxisScaleSubSegments != mOscilloscope.XAxisScaleSubSegments)
            {
                oscilloscope.XAxisScaleSubSegments = mOscilloscope.XAxisScaleSubSegments;
                differences = true;
            }
            if (oscilloscope.ScopeBackground != mOscilloscope.ScopeBackground)
            {
                oscilloscope.ScopeBackground = mOscilloscope.ScopeBackground;
                differences = true;
            }
            if (oscilloscope.ScopeGridBrush != mOscilloscope.ScopeGridBrush)
            {
                oscilloscope.ScopeGridBrush = mOscilloscope.ScopeGridBrush;
                differences = true;
            }
            if (oscilloscope.ScopeGridOpacity != mOscilloscope.ScopeGridOpacity)
            {
                oscilloscope.ScopeGridOpacity = mOscilloscope.ScopeGridOpacity;
                differences = true;
            }
            if (oscilloscope.ScopeGridThickness != mOscilloscope.ScopeGridThickness)
            {
                oscilloscope.ScopeGridThickness = mOscilloscope.ScopeGridThickness;
                differences = true;
            }
            if (oscilloscope.ScopeSubGridBrush != mOscilloscope.ScopeSubGridBrush)
            {
                oscilloscope.ScopeSubGridBrush = mOscilloscope.ScopeSubGridBrush;
                differences = true;
            }
            if (oscilloscope.ScopeSubGridOpacity != mOscilloscope.ScopeSubGridOpacity)
            {
                oscilloscope.ScopeSubGridOpacity = mOscilloscope.ScopeSubGridOpacity;
                differences = true;
            }
            if (oscilloscope.ScopeSubGridThickness != mOscilloscope.ScopeSubGridThickness)
            {
                oscilloscope.ScopeSubGridThickness = mOscilloscope.ScopeSubGridThickness;
                differences = true;
            }
            if (oscilloscope.LegendBackground != mOscilloscope.LegendBackground)
            {
                oscilloscope.LegendBackground = mOscilloscope.LegendBackground;
                differences = true;
            }
            if (oscilloscope.LegendOpacity != mOscilloscope.LegendOpacity)
            {
                oscilloscope.LegendOpacity = mOscilloscope.LegendOpacity;
                differences = true;
            }
            // True if any setting was copied or any channel was removed.
            return differences;
        }
        #endregion

        #region UltraGrid common functions

        /// <summary>
        /// Shared by all three grids. When a cell's drop-down list closes, for example a color or
        /// the Axis list, edit mode is left at once so the picked value is committed and
        /// AfterCellUpdate runs without the user leaving the cell.
        /// </summary>
        private void Grid_AfterCellListCloseUp(object sender, CellEventArgs e)
        {
            UltraGrid ultraGrid = sender as UltraGrid;

            if (ultraGrid == null)
            {
                return;
            }

            ultraGrid.PerformAction(UltraGridAction.ExitEditMode);
        }

        /// <summary>
        /// For bool columns, each toggle leaves edit mode immediately. This commits the checkbox
        /// and triggers AfterCellUpdate, so the preview follows each click. Cells of other types
        /// are committed by Enter or by leaving the cell.
        /// </summary>
        private void Grid_CellChange(object sender, CellEventArgs e)
        {
            UltraGrid ultraGrid = sender as UltraGrid;

            if (ultraGrid == null)
            {
                return;
            }

            if (e.Cell.Column.DataType == typeof(bool))
            {
                ultraGrid.PerformAction(UltraGridAction.ExitEditMode);
            }
        }

        /// <summary>
        /// Replaces the grid's error text for the active cell with a message built from its
        /// column's MinValue and MaxValue. These bounds come from the InitializeLayout handlers and
        /// from UpdateChannelsActiveRow and UpdateAlarmActiveRow.
        /// </summary>
        private void Grid_Error(object sender, ErrorEventArgs e)
        {
            UltraGrid ultraGrid = sender as UltraGrid;

            if (ultraGrid == null)
            {
                return;
            }

            if (ultraGrid.ActiveCell == null)
            {
                return;
            }

            UltraGridColumn ultraGridColumn = ultraGrid.ActiveCell.Column;

            // With no bounds on the column, the grid's own error text is left unchanged.
            if (ultraGridColumn.MinValue == null && ultraGridColumn.MaxValue == null)
            {
                return;
            }

            // For example, a Size column bounded 0.0 to 20.0 gives "The value must be between 0
            // and 20." An "Axis Minimum" column that has only a MaxValue of 100 gives the "equal
            // to or less than 100" message.
            if (ultraGridColumn.MinValue != null && ultraGridColumn.MaxValue != null)
            {
                e.ErrorText = string.Format(CultureInfo.CurrentCulture, "The value must be between {0} and {1}.", ultraGridColumn.MinValue, ultraGridColumn.MaxValue);
            }
            else if (ultraGridColumn.MinValue != null)
            {
                e.ErrorText = string.Format(CultureInfo.CurrentCulture, "The value must be equal to or greater than {0}.", ultraGridColumn.MinValue);
            }
            else if (ultraGridColumn.MaxValue != null)
            {
                e.ErrorText = string.Format(CultureInfo.CurrentCulture, "The value must be equal to or less than {0}.", ultraGridColumn.MaxValue);
            }
        }

        /// <summary>
        /// Enter commits the active cell for the listed column types, which triggers the grid's
        /// AfterCellUpdate and the matching update method. Other keys, and columns of other types,
        /// keep the grid's default handling.
        /// </summary>
        private void Grid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            UltraGrid ultraGrid = sender as UltraGrid;

            if (ultraGrid == null)
            {
                return;
            }

            if (ultraGrid.ActiveCell == null)
            {
                return;
            }

            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                // These types cover the text, number and color columns of the three tables; bool
                // cells are committed in Grid_CellChange instead.
                if (ultraGrid.ActiveCell.Column.DataType == typeof(string) ||
                    ultraGrid.ActiveCell.Column.DataType == typeof(int) ||
                    ultraGrid.ActiveCell.Column.DataType == typeof(UInt32) ||
                    ultraGrid.ActiveCell.Column.DataType == typeof(byte) ||
                    ultraGrid.ActiveCell.Column.DataType == typeof(System.Drawing.Color) ||
                    ultraGrid.ActiveCell.Column.DataType == typeof(double))
                {
                    ultraGrid.PerformAction(UltraGridAction.ExitEditMode);
                }
            }
        }

        #endregion

        #region General Tab

        /// <summary>
        /// This handler and the others below it have no null check. They are reached only while the
        /// tabs are enabled, which InitializeGUI allows only when mOscilloscope is set.
        /// </summary>
        private void num_Cache_ValueChanged(object sender, System.EventArgs e)
        {
            mOscilloscope.Cache = (int)num_Cache.Value;
        }

        private void num_AutoScrollOffset_ValueChanged(object sender, System.EventArgs e)
        {
            mOscilloscope.AutoScrollOffsetX = (int)num_AutoScrollOffsetX.Value;
        }

        /// <summary>
        /// Needs the null check because the constructor binds the combo box before mOscilloscope is
        /// assigned.
        /// </summary>
        private void cbox_PlotStyle_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (mOscilloscope == null) { return; }

            mOscilloscope.PlotStyle = (PlotStyles)cbox_PlotStyle.SelectedItem;
        }

        private void color_ForeColor_ColorChanged(object sender, System.EventArgs e)
        {
            mOscilloscope.PanelForeColor = color_ForeColor.Color;
        }

        private void check_ReticleSnapsToPoints_CheckedChanged(object sender, System.EventArgs e)
        {
            mOscilloscope.ReticleSnapsToPoints = check_ReticleSnapsToPoints.Checked;
        }

        private void num_ReticleSnap_ValueChanged(object sender, System.EventArgs e)
        {
            mOscilloscope.ReticleSnap = (double)num_ReticleSnap.Value;
        }

        private void num_Reticle1Thickness_ValueChanged(object sender, System.EventArgs e)
        {
            mOscilloscope.Reticle1Thickness = (double)num_Reticle1Thickness.Value;
        }

        private void color_Reticle1Brush_ColorChanged(object sender, System.EventArgs e)
        {
            mOscilloscope.Reticle1Brush = color_Reticle1Brush.Color;
        }

        private void color_ReticleInfoBackground_ColorChanged(object sender, System.EventArgs e)
        {
            mOscilloscope.ReticleInfoBackground = color_ReticleInfoBackground.Color;
        }

        private void num_ReticleInfoTransparency_ValueChanged(object sender, System.EventArgs e)
        {
            // The spinner holds transparency, while the oscilloscope property holds opacity.
            mOscilloscope.ReticleInfoOpacity = Convert.TransparencyToOpacity(num_ReticleInfoTransparency.Value);
        }

        private void num_Reticle2Thickness_ValueChanged(object sender, System.EventArgs e)
        {
            mOscilloscope.Reticle2Thickness = (double)num_Reticle2Thickness.Value;
        }

        private void color_Reticle2Brush_ColorChanged(object sender, System.EventArgs e)
        {
            mOscilloscope.Reticle2Brush = color_Reticle2Brush.Color;
        }

        #region Samplepoints

        /// <summary>
        /// Rebuilds the sample-points table from the working channels and binds it to
        /// GridSamplepoints. Row i always describes ChannelsY[i]. It runs once from InitializeGUI
        /// and again after each channel deletion so the positions stay matched.
        /// </summary>
        private void CreateDataTableSamplepoints()
        {
            //reset data
            if (Samplepoints != null)
            {
                // Empties the previous table before it is replaced.
                Samplepoints.Rows.Clear();
            }

            //initialize data table
            Samplepoints = new DataTable();

            Samplepoints.Locale = System.Globalization.CultureInfo.CurrentCulture;

            Samplepoints.Columns.Add("Channel", typeof(string));
            Samplepoints.Columns.Add("Visible", typeof(bool));
            Samplepoints.Columns.Add("Color", typeof(System.Drawing.Color));
            Samplepoints.Columns.Add("Size", typeof(double));
            Samplepoints.Columns.Add("Border Color", typeof(System.Drawing.Color));
            Samplepoints.Columns.Add("Border Thickness", typeof(double));
            // The table rejects nulls, so a cell can't be left empty. The unguarded casts in
            // UpdateSamplepointsValues depend on that.
            foreach (DataColumn column in Samplepoints.Columns)
            {
                column.AllowDBNull = false;
            }

            // WPF colors are turned into System.Drawing.Color values for the grid's color cells;
            // UpdateSamplepointsValues converts them back.
            foreach (Channel channel in mOscilloscope.ChannelsY)
            {
                Samplepoints.Rows.Add(channel.Name,
                    channel.EllipseVisible,
                    NORREFEN.TechnologyConverter.ToColor(channel.EllipseFill),
                    channel.EllipseSize,
                    NORREFEN.TechnologyConverter.ToColor(channel.EllipseStroke),
                    channel.EllipseStrokeThickness);

            }
            // Detaches the old table before binding the new one. The rebind runs
            // GridSamplepoints_InitializeLayout again, which sets the column bounds on the new
            // columns.
            GridSamplepoints.DataSource = null;
            GridSamplepoints.DataSource = Samplepoints;
        }

        /// <summary>
        /// Writes every sample-point cell of the active row back to the channel at the same index
        /// and redraws the preview. All five properties are written even when only one cell
        /// changed.
        /// </summary>
        private void UpdateSamplepointsValues()
        {
            if (mOscilloscope == null)
                return;

            if (GridSamplepoints.ActiveRow != null)
            {
                // The row index is used directly as a ChannelsY index, which holds because the
                // table is built in ChannelsY order and rebuilt after each deletion.
                mOscilloscope.ChannelsY[GridSamplepoints.ActiveRow.Index].EllipseVisible = (bool)GridSamplepoints.ActiveRow.Cells["Visible"].Value;
                mOscilloscope.ChannelsY[GridSamplepoints.ActiveRow.Index].EllipseFill = NORREFEN.TechnologyConverter.ToColor((System.Drawing.Color)GridSamplepoints.ActiveRow.Cells["Color"].Value);
                mOscilloscope.ChannelsY[GridSamplepoints.ActiveRow.Index].EllipseSize = (double)GridSamplepoints.ActiveRow.Cells["Size"].Value;
                mOscilloscope.ChannelsY[GridSamplepoints.ActiveRow.Index].EllipseStroke = NORREFEN.TechnologyConverter.ToColor((System.Drawing.Color)GridSamplepoints.ActiveRow.Cells["Border Color"].Value);
                mOscilloscope.ChannelsY[GridSamplepoints.ActiveRow.Index].EllipseStrokeThickness = (double)GridSamplepoints.ActiveRow.Cells["Border Thickness"].Value;

                // Redraws the preview so the new markers show at once.
                mOscilloscope.Refresh();
            }
        }

        /// <summary>
        /// Makes the channel name read-only and sets the bounds that the grid enforces and
        /// Grid_Error reports: size 0–20 and border thickness 0–10.
        /// </summary>
        private void GridSamplepoints_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            UltraGridBand band = e.Layout.Bands[0];
            band.Columns["Channel"].CellActivation = Activation.NoEdit;


            band.Columns["Size"].MinValue = 0.0;
            band.Columns["Size"].MaxValue = 20.0;

            band.Columns["Border Thickness"].MinValue = 0.0;
            band.Columns["Border Thickness"].MaxValue = 10.0;
        }

        /// <summary>
        /// Runs after any committed cell edit, including those forced by Grid_CellChange,
        /// Grid_AfterCellListCloseUp and Grid_KeyDown.
        /// </summary>
        private void GridSamplepoints_AfterCellUpdate(object sender, CellEventArgs e)
        {
            UpdateSamplepointsValues();
        }

        #endregion

        #region Channels

        /// <summary>
        /// Builds the Channels table and binds it to GridChannels. It also records the starting
        /// channel order that deletions and SetPropertiesToControl rely on. The Axis column exists
        /// only when the shared-axis license is present, so every later use of it is guarded by the
        /// same license check.
        /// </summary>
        private void CreateDataTableChannels()
        {
            //reset data
            if (Channels != null)
            {
                Channels.Rows.Clear();
            }
            //initialize data table
            Channels = new DataTable();

            Channels.Locale = System.Globalization.CultureInfo.CurrentCulture;

            Channels.Columns.Add("Name", typeof(string));
            // Because Axis is column 2 only under the license, the two Rows.Add calls below pass
            // values in different positions and must keep matching the columns added here.
            if (Oscilloscope.LicenseSharedAxis)
            {
                Channels.Columns.Add("Axis", typeof(int));
            }
            Channels.Columns.Add("Axis Minimum", typeof(double));
            Channels.Columns.Add("Axis Maximum", typeof(double));
            Channels.Columns.Add("Axis Decimal Places", typeof(int));
            Channels.Columns.Add("Axis Font Size", typeof(double));
            Channels.Columns.Add("Signal Scale Color", typeof(System.Drawing.Color));
            Channels.Columns.Add("Signal Line Thickness", typeof(double));
            foreach (DataColumn column in Channels.Columns)
            {
                column.AllowDBNull = false;
            }

            // Filled before binding, so GridChannels_InitializeLayout can attach a populated list
            // to the Axis column.
            UpdateAxesList();

            foreach (Channel channel in mOscilloscope.ChannelsY)
            {
                if (Oscilloscope.LicenseSharedAxis)
                {
                    // Shown 1-based: an AxisIndex of 0 appears as axis 1, and UpdateChannelsValues
                    // subtracts 1 again.
                    Channels.Rows.Add(channel.Name,
                        channel.AxisIndex + 1,
                        channel.Minimum,
                        channel.Maximum,
                        channel.DecimalPlaces,
                        channel.NameFontSize,
                        NORREFEN.TechnologyConverter.ToColor(channel.ScaleBrush),
                        channel.LineThickness);
                }
                else
                {
                    Channels.Rows.Add(channel.Name,
                        channel.Minimum,
                        channel.Maximum,
                        channel.DecimalPlaces,
                        channel.NameFontSize,
                        NORREFEN.TechnologyConverter.ToColor(channel.ScaleBrush),
                        channel.LineThickness);
                }
            }
            GridChannels.DataSource = null;
            GridChannels.DataSource = Channels;

            // Appends to the list instead of replacing it. This method has one caller, so the list
            // holds each starting channel once.
            for (int i = 0; i < mOscilloscope.ChannelsY.Count; i++)
            {
                this.OriginalChannelOrder.Add(mOscilloscope.ChannelsY[i]);
            }

            // With no channels the Channels tab is disabled, since there is nothing to edit or
            // delete.
            ultraTabPage_Channels.Enabled = GridChannels.Rows.Count > 0;
        }

        /// <summary>
        /// Writes every cell of the active channel row back to the channel at the same index and
        /// redraws the preview.
        /// </summary>
        private void UpdateChannelsValues()
        {
            if (mOscilloscope == null)
                return;

            if (GridChannels.ActiveRow != null)
            {
                if (Oscilloscope.LicenseSharedAxis)
                {
                    // Converts the 1-based grid value back to the 0-based AxisIndex; axis 3 in the
                    // grid becomes AxisIndex 2.
                    mOscilloscope.ChannelsY[GridChannels.ActiveRow.Index].AxisIndex = (int)GridChannels.ActiveRow.Cells["Axis"].Value - 1;
                }
                mOscilloscope.ChannelsY[GridChannels.ActiveRow.Index].Minimum = (double)GridChannels.ActiveRow.Cells["Axis Minimum"].Value;
                mOscilloscope.ChannelsY[GridChannels.ActiveRow.Index].Maximum = (double)GridChannels.ActiveRow.Cells["Axis Maximum"].Value;
                mOscilloscope.ChannelsY[GridChannels.ActiveRow.Index].DecimalPlaces = (int)GridChannels.ActiveRow.Cells["Axis Decimal Places"].Value;
                // One grid column drives both font sizes, so they always end up equal after an
                // edit here.
                mOscilloscope.ChannelsY[GridChannels.ActiveRow.Index].NameFontSize = (double)GridChannels.ActiveRow.Cells["Axis Font Size"].Value;
                mOscilloscope.ChannelsY[GridChannels.ActiveRow.Index].UnitFontSize = (double)GridChannels.ActiveRow.Cells["Axis Font Size"].Value;
                mOscilloscope.ChannelsY[GridChannels.ActiveRow.Index].ScaleBrush = NORREFEN.TechnologyConverter.ToColor((System.Drawing.Color)GridChannels.ActiveRow.Cells["Signal Scale Color"].Value);
                mOscilloscope.ChannelsY[GridChannels.ActiveRow.Index].LineThickness = (double)GridChannels.ActiveRow.Cells["Signal Line Thickness"].Value;

                mOscilloscope.Refresh();
            }

        }

        /// <summary>
        /// Makes each bound depend on the other cell of the active row. For a row with minimum 0
        /// and maximum 100, "Axis Minimum" may not exceed 100 and "Axis Maximum" may not go below
        /// 0. These are column-level bounds, so they are refreshed whenever the active row or its
        /// values change.
        /// </summary>
        private void UpdateChannelsActiveRow()
        {
            if (GridChannels.ActiveRow != null)
            {
                UltraGridBand band = GridChannels.DisplayLayout.Bands[0];
                band.Columns["Axis Minimum"].MaxValue = GridChannels.ActiveRow.Cells["Axis Maximum"].Value;
                band.Columns["Axis Maximum"].MinValue = GridChannels.ActiveRow.Cells["Axis Minimum"].Value;
            }
        }

        /// <summary>
        /// Refills the Axis drop-down with 1..Axes.Count; three axes give the items 1, 2 and 3.
        /// Without the shared-axis license the list is left untouched, because no Axis column
        /// exists.
        /// </summary>
        private void UpdateAxesList()
        {
            if (Oscilloscope.LicenseSharedAxis)
            {
                this.AxesList.ValueListItems.Clear();
                // The list is cleared before this check, so without a working instance the
                // drop-down ends up empty.
                if (mOscilloscope == null)
                    return;
                for (int i = 1; i <= mOscilloscope.Axes.Count; i++)
                {
                    this.AxesList.ValueListItems.Add(new ValueListItem(i));
                }
            }
        }

        /// <summary>
        /// Deletes the active channel after a confirmation and then selects a neighbouring row. The
        /// channel itself is removed in GridChannels_BeforeRowsDeleted, which the row deletion
        /// raises.
        /// </summary>
        private void btn_RemoveChannel_Click(object sender, EventArgs e)
        {
            if (GridChannels.ActiveRow == null)
            {
                return;
            }

            // Anything other than Yes leaves the grid and channels unchanged.
            if (CustomMessageBox.ShowSync(WindowTypes.QuestionWindow, HeaderImages.Question,
                                             "Are you sure you want to delete the selected channel?",
                                             string.Empty, false, false) != DialogResult.Yes)
            {
                return;
            }

            // Saved before deletion, because the active row no longer exists afterwards.
            int rowIndex = GridChannels.ActiveRow.Index;

            // The false argument suppresses the grid's own delete prompt, since the user has
            // already confirmed above.
            GridChannels.ActiveRow.Delete(false);

            // Keeps the selection near the deleted row. With three rows, deleting index 2 leaves
            // two rows, so rowIndex is clamped to 1 and the new last row becomes active. When no
            // rows remain, nothing is selected.
            if (GridChannels.Rows.Count > 0)
            {
                if (rowIndex >= GridChannels.Rows.Count)
                {
                    rowIndex = GridChannels.Rows.Count - 1;
                }

                GridChannels.ActiveRow = GridChannels.Rows[rowIndex];
            }
        }

        /// <summary>
        /// Makes the name read-only and sets the column bounds that Grid_Error reports. Axis
        /// Minimum and Axis Maximum get their bounds per row from UpdateChannelsActiveRow instead.
        /// </summary>
        private void GridChannels_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            UltraGridBand band = e.Layout.Bands[0];
            band.Columns["Name"].CellActivation = Activation.NoEdit;

            if (Oscilloscope.LicenseSharedAxis)
            {
                if (mOscilloscope != null)
                {
                    // Caps the Axis value at the number of axes, matching the 1-based items in
                    // AxesList.
                    band.Columns["Axis"].MaxValue = mOscilloscope.Axes.Count;
                }
                band.Columns["Axis"].MinValue = 1;
                band.Columns["Axis"].ValueList = this.AxesList;
                band.Columns["Axis"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            }
            band.Columns["Axis Decimal Places"].MinValue = 0;
            band.Columns["Axis Decimal Places"].MaxValue = 10;

            band.Columns["Axis Font Size"].MinValue = 8.0;
            band.Columns["Axis Font Size"].MaxValue = 72.0;

            band.Columns["Signal Line Thickness"].MinValue = 1.0;
            band.Columns["Signal Line Thickness"].MaxValue = 10.0;
        }

        /// <summary>
        /// Pushes the row into the preview first. Recomputing the min/max bounds afterwards lets
        /// the bounds reflect the value just committed.
        /// </summary>
        private void GridChannels_AfterCellUpdate(object sender, CellEventArgs e)
        {
            UpdateChannelsValues();

            UpdateChannelsActiveRow();
        }

        /// <summary>
        /// The min/max bounds are column-wide, so they are recomputed for each newly activated row.
        /// </summary>
        private void GridChannels_AfterRowActivate(object sender, System.EventArgs e)
        {
            UpdateChannelsActiveRow();
        }

        /// <summary>
        /// Keeps the working channels in step with the grid as rows are deleted. For each row it
        /// records the channel's starting index, then removes the channel at the row's position
        /// from ChannelsY. The sample-point and alarm tables are positional, so both are rebuilt
        /// afterwards, and the axis list is refreshed.
        /// </summary>
        private void GridChannels_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            foreach (UltraGridRow row in e.Rows)
            {
                // A row with no matching channel only produces an error message and is skipped.
                if (row.Index < mOscilloscope.ChannelsY.Count)
                {
                    // A negative result means the channel is missing from the starting order; the
                    // error is shown, and the channel is still removed below without being
                    // recorded.
                    int idx = this.OriginalChannelOrder.IndexOf(mOscilloscope.ChannelsY[row.Index]);
                    if (idx < 0)
                    {
                        CustomMessageBox.ShowAsync(WindowTypes.ErrorWindow, HeaderImages.Error,
                                                "An unexpected error has occured.",
                                                "No original index can be found for the channel '"
                                                + mOscilloscope.ChannelsY[row.Index].ToString()
                                                + "'.",
                                                true, true);
                    }
                    else
                    {
                        RemovedChannels.Add(idx);
                    }
                    // Removing by the row's position keeps ChannelsY aligned with the grid rows,
                    // which will lose the same row.
                    mOscilloscope.ChannelsY.RemoveAt(row.Index);
                }
                else
                {
                    CustomMessageBox.ShowAsync(WindowTypes.ErrorWindow, HeaderImages.Error,
                                            "An unexpected error has occured.",
                                            "The row index '" + row.Index.ToString(System.Globalization.CultureInfo.InvariantCulture)
                                            + "' is greater or equal than the channel count '"
                                            + mOscilloscope.ChannelsY.Count.ToString(System.Globalization.CultureInfo.InvariantCulture) + "'.",
                                            true, true);

                }

            }
            // Rebuilding uses the shortened ChannelsY, so sample-point and alarm row i again
            // matches channel i.
            UpdateAxesList();
            CreateDataTableSamplepoints();
            this.CreateDataTableAlarm();
        }
        #endregion

        #region Scale

        #region General

        /// <summary>
        /// Besides setting the oscilloscope's decimal places, this keeps the interval spinner's
        /// display and step in line. A value of 3 gives a step of 1 / 10^3 = 0.001.
        /// </summary>
        private void num_DecimalPlaces_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.DecimalPlaces = (int)num_DecimalPlaces.Value;
            num_XAxisScaleInterval.DecimalPlaces = mOscilloscope.DecimalPlaces;
            num_XAxisScaleInterval.Increment = (decimal)(1 / Math.Pow(10, mOscilloscope.DecimalPlaces));
        }

        private void num_ScaleLineLength_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.ScaleLineLength = (double)num_ScaleLineLength.Value;
        }

        private void num_ScaleSubLineLength_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.ScaleSubLineLength = (double)num_ScaleSubLineLength.Value;
        }

        private void num_ScaleThickness_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.ScaleThickness = (double)num_ScaleThickness.Value;
        }

        private void check_AutoScale_CheckedChanged(object sender, System.EventArgs e)
        {
            mOscilloscope.AutoScale = check_AutoScale.Checked;
        }

        private void num_YAxisScaleSegments_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.YAxisScaleSegments = (int)num_YAxisScaleSegments.Value;
        }

        private void num_YAxisScaleSubSegments_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.YAxisScaleSubSegments = (int)num_YAxisScaleSubSegments.Value;
        }

        private void color_XAxisScaleBrush_ColorChanged(object sender, EventArgs e)
        {
            mOscilloscope.XAxisScaleBrush = color_XAxisScaleBrush.Color;
        }

        private void num_XAxisScaleInterval_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.XAxisScaleInterval = (double)num_XAxisScaleInterval.Value;
        }

        private void num_XAxisScaleNameFontSize_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.XAxisScaleNameFontSize = (double)num_XAxisScaleNameFontSize.Value;
        }

        private void num_XAxisScaleUnitFontSize_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.XAxisScaleUnitFontSize = (double)num_XAxisScaleUnitFontSize.Value;
            // The only Scale handler that also redraws the preview explicitly.
            mOscilloscope.Refresh();
        }

        private void num_XAxisScaleSegments_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.XAxisScaleSegments = (int)num_XAxisScaleSegments.Value;
        }

        private void num_XAxisScaleSubSegments_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.XAxisScaleSubSegments = (int)num_XAxisScaleSubSegments.Value;
        }

        #endregion

        #endregion

        #region Scope

        #region General

        /// <summary>
        /// After the background changes, both cursor pickers are reloaded from the oscilloscope.
        /// They then show the Reticle1Brush and Reticle2Brush values it holds after the assignment.
        /// </summary>
        private void color_ScopeBackground_ColorChanged(object sender, EventArgs e)
        {
            mOscilloscope.ScopeBackground = color_ScopeBackground.Color;
            color_Reticle1Brush.Color = mOscilloscope.Reticle1Brush;
            color_Reticle2Brush.Color = mOscilloscope.Reticle2Brush;
        }

        private void color_ScopeGridBrush_ColorChanged(object sender, EventArgs e)
        {
            mOscilloscope.ScopeGridBrush = color_ScopeGridBrush.Color;
        }

        private void num_ScopeGridTransparency_ValueChanged(object sender, EventArgs e)
        {
            // Transparency is stored on the oscilloscope as opacity, as for the sub-grid, legend
            // and cursor info below.
            mOscilloscope.ScopeGridOpacity = Convert.TransparencyToOpacity(num_ScopeGridTransparency.Value);
        }

        private void num_ScopeGridThickness_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.ScopeGridThickness = (double)num_ScopeGridThickness.Value;
        }

        private void color_ScopeSubGridBrush_ColorChanged(object sender, EventArgs e)
        {
            mOscilloscope.ScopeSubGridBrush = color_ScopeSubGridBrush.Color;
        }

        private void num_ScopeSubGridTransparency_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.ScopeSubGridOpacity = Convert.TransparencyToOpacity(num_ScopeSubGridTransparency.Value);
        }

        private void num_ScopeSubGridThickness_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.ScopeSubGridThickness = (double)num_ScopeSubGridThickness.Value;
        }
        #endregion

        #endregion

        #region Legend

        private void color_LegendBackground_ColorChanged(object sender, EventArgs e)
        {
            mOscilloscope.LegendBackground = color_LegendBackground.Color;
        }

        private void num_LegendTransparency_ValueChanged(object sender, EventArgs e)
        {
            mOscilloscope.LegendOpacity = Convert.TransparencyToOpacity(num_LegendTransparency.Value);
        }
        #endregion

        #region Alarm

        /// <summary>
        /// Rebuilds the alarm table from the working channels and binds it to GridAlarm. Row i
        /// describes ChannelsY[i]. It is called at startup and after each channel deletion.
        /// </summary>
        private void CreateDataTableAlarm()
        {
            //reset data
            if (Alarm != null)
            {
                Alarm.Rows.Clear();
            }

            //initialize data table
            Alarm = new DataTable();

            Alarm.Locale = System.Globalization.CultureInfo.CurrentCulture;

            Alarm.Columns.Add("Channel", typeof(string));
            Alarm.Columns.Add("Alarm Low Enabled", typeof(bool));
            Alarm.Columns.Add("Alarm Low", typeof(double));
            Alarm.Columns.Add("Alarm High Enabled", typeof(bool));
            Alarm.Columns.Add("Alarm High", typeof(double));
            Alarm.Columns.Add("Alarm Color", typeof(System.Drawing.Color));

            //enforce the limitations of the dataset for user input data
            foreach (DataColumn column in Alarm.Columns)
            {
                column.AllowDBNull = false;
            }

            // The alarm brush becomes a System.Drawing.Color for the grid's color column;
            // UpdateAlarmValues turns it back into a brush.
            foreach (Channel channel in mOscilloscope.ChannelsY)
            {
                Alarm.Rows.Add(channel.Name,
                    channel.AlarmLowEnabled,
                    channel.AlarmLow,
                    channel.AlarmHighEnabled,
                    channel.AlarmHigh,
                    NORREFEN.TechnologyConverter.ToColor(channel.AlarmBrush));
            }
            // Detaching first, then binding the new table, runs GridAlarm_InitializeLayout again
            // on the new columns.
            GridAlarm.DataSource = null;
            GridAlarm.DataSource = Alarm;

        }

        /// <summary>
        /// Writes every alarm cell of the active row back to the channel at the same index and
        /// redraws the preview.
        /// </summary>
        private void UpdateAlarmValues()
        {
            if (mOscilloscope == null)
                return;

            if (GridAlarm.ActiveRow != null)
            {
                mOscilloscope.ChannelsY[GridAlarm.ActiveRow.Index].AlarmLowEnabled = (bool)GridAlarm.ActiveRow.Cells["Alarm Low Enabled"].Value;

                // The cast needs a non-null double, which AllowDBNull = false on every column
                // guarantees.
                mOscilloscope.ChannelsY[GridAlarm.ActiveRow.Index].AlarmLow = (double)GridAlarm.ActiveRow.Cells["Alarm Low"].Value;

                mOscilloscope.ChannelsY[GridAlarm.ActiveRow.Index].AlarmHighEnabled = (bool)GridAlarm.ActiveRow.Cells["Alarm High Enabled"].Value;

                mOscilloscope.ChannelsY[GridAlarm.ActiveRow.Index].AlarmHigh = (double)GridAlarm.ActiveRow.Cells["Alarm High"].Value;

                // A new brush is created on every alarm edit, even when the color cell itself did
                // not change.
                mOscilloscope.ChannelsY[GridAlarm.ActiveRow.Index].AlarmBrush = new SolidColorBrush(NORREFEN.TechnologyConverter.ToColor((System.Drawing.Color)GridAlarm.ActiveRow.Cells["Alarm Color"].Value));

                mOscilloscope.Refresh();
            }
        }

        /// <summary>
        /// Bounds each alarm limit by the other limit of the active row: with low 10 and high 90,
        /// low may not exceed 90 and high may not go below 10. It is called only from
        /// GridAlarm_AfterRowActivate.
        /// </summary>
        private void UpdateAlarmActiveRow()
        {
            if (GridAlarm.ActiveRow != null)
            {
                UltraGridBand band = GridAlarm.DisplayLayout.Bands[0];
                band.Columns["Alarm Low"].MaxValue = GridAlarm.ActiveRow.Cells["Alarm High"].Value;
                band.Columns["Alarm High"].MinValue = GridAlarm.ActiveRow.Cells["Alarm Low"].Value;
            }
        }

        /// <summary>
        /// Only the channel name is made read-only; the two limit bounds come from
        /// UpdateAlarmActiveRow instead of being set here.
        /// </summary>
        private void GridAlarm_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            UltraGridBand band = e.Layout.Bands[0];
            band.Columns["Channel"].CellActivation = Activation.NoEdit;
        }

        /// <summary>
        /// Runs after any committed alarm cell, including checkbox toggles committed at once by
        /// Grid_CellChange.
        /// </summary>
        private void GridAlarm_AfterCellUpdate(object sender, CellEventArgs e)
        {
            UpdateAlarmValues();
        }

        /// <summary>
        /// Recomputes the low/high column bounds for the newly active alarm row.
        /// </summary>
        private void GridAlarm_AfterRowActivate(object sender, EventArgs e)
        {
            UpdateAlarmActiveRow();
        }

        #endregion

        #endregion
    }
}
