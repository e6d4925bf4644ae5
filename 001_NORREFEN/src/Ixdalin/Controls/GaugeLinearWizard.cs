/*
 * A Windows Forms dialog for editing a linear gauge, built from Infragistics tabs, color pickers
 * and a grid plus standard and custom numeric boxes and track bars. The constructor gets a gauge
 * instance from ControlPropertyStore.CloneControl, docks it into the preview panel and loads every
 * editor control from that instance's properties. Two fields carry state between the constructor
 * and the GaugeLinear property: uiGaugeLinear and the saved MeasurementStateType. The preview is
 * forced to the Valid state and DockStyle.Fill, and the property puts the saved state and
 * DockStyle.None back whenever it is read. When the instance is not a GaugeLinear, an error
 * control takes its place and editing is switched off. SetWindowStyle arranges the layout by
 * orientation and screen DPI, and the mouse-enter handlers draw a border around the background
 * picture under the pointer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Forms;

using System.Data;
using System.Resources;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Excel;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.Misc;
using NORREFEN.Ixdalin.Controls.Properties;

namespace NORREFEN.Ixdalin.Controls
{
    internal partial class GaugeLinearWizard : Form
    {
        DataTable dtColorSegments;
        bool bDelete;
        /// <summary>
        /// Holds the gauge's measurement state as read in the constructor, before the preview is
        /// forced to Valid, so the GaugeLinear property can put the real state back.
        /// </summary>
        MeasurementStateTypes MeasurementStateType;

        /// <summary>
        /// Returns the edited gauge with its saved measurement state restored and its docking reset
        /// to None, which undoes the preview settings made in the constructor. Returns null when
        /// the constructor could not get a GaugeLinear, and then nothing is restored.
        /// </summary>
        public GaugeLinear GaugeLinear
        {
            get
            {
                if (uiGaugeLinear != null)
                {
                    uiGaugeLinear.MeasurementStateType = MeasurementStateType;
                    uiGaugeLinear.Dock = DockStyle.None;
                }

                return uiGaugeLinear;
            }
        }

        /// <summary>
        /// The gauge shown in the preview panel; every editor control is loaded from it. It is null
        /// when the cast in the constructor fails.
        /// </summary>
        GaugeLinear uiGaugeLinear;
        bool bMinimumInitialized;
        bool bMaximumInitialized;
        /// <summary>
        /// Set to true in the constructor while the alignment lists are rebound and the auto-scale
        /// and thermometer boxes are loaded, and cleared before the alignment indices are chosen.
        /// </summary>
        bool bChangedOrientationEnums;

        IContainer components;
        System.Windows.Forms.PictureBox pictureBox1;
        System.Windows.Forms.Label label7;
        System.Windows.Forms.Label label11;
        System.Windows.Forms.Label label12;
        UltraTabControl ultraTabControl;
        UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        UltraTabPageControl ultraTabPageControl1;
        UltraTabPageControl ultraTabPageControl2;
        UltraTabPageControl ultraTabPageControl4;
        System.Windows.Forms.Label label10;
        System.Windows.Forms.Label label8;
        System.Windows.Forms.Label label9;
        UltraButton btnOK;
        UltraButton btnCancel;
        UltraButton btnAddColorSegment;
        UltraButton btnColorSegmentDelete;
        UltraGrid gridColorSegments;
        UltraColorPicker ultraColorPicker2;
        System.Windows.Forms.Label label35;
        System.Windows.Forms.Panel panel8;
        System.Windows.Forms.Label label36;
        System.Windows.Forms.Panel panel9;
        System.Windows.Forms.Label label37;
        System.Windows.Forms.Panel panel10;
        System.Windows.Forms.Panel panel11;
        System.Windows.Forms.PictureBox picBackground1;
        System.Windows.Forms.PictureBox picBackground2;
        System.Windows.Forms.PictureBox picBackground5;
        System.Windows.Forms.PictureBox picBackground4;
        System.Windows.Forms.PictureBox picBackground3;
        System.Windows.Forms.Label label51;
        System.Windows.Forms.Panel panel12;
        UltraTabPageControl ultraTabPageControl8;
        System.Windows.Forms.TrackBarDouble trValue;
        System.Windows.Forms.Panel pGaugeLinearBackground;
        System.Windows.Forms.Panel pGaugeLinear;
        System.Windows.Forms.Label label50;
        UltraColorPicker ucScaleColor;
        System.Windows.Forms.CheckBox chScaleDescriptionVisible;
        System.Windows.Forms.Label label18;
        System.Windows.Forms.NumericUpDown nuScaleDecimalPlaces;
        System.Windows.Forms.Label label17;
        System.Windows.Forms.NumericUpDownDouble nuScaleMin;
        System.Windows.Forms.NumericUpDownDouble nuScaleMax;
        System.Windows.Forms.Label label5;
        System.Windows.Forms.Label label13;
        System.Windows.Forms.TrackBar trScaleColorTransparency;
        UltraColorPicker ucScaleDescriptionColor;
        System.Windows.Forms.Label label2;
        System.Windows.Forms.Label label1;
        System.Windows.Forms.TrackBar trScaleLengthPercent;
        System.Windows.Forms.Label label4;
        System.Windows.Forms.TrackBar trScaleOriginX;
        System.Windows.Forms.Label label6;
        System.Windows.Forms.TrackBar trScaleOriginY;
        System.Windows.Forms.Label label14;
        System.Windows.Forms.TextBox txtScaleUnit;
        System.Windows.Forms.Label label15;
        System.Windows.Forms.NumericUpDown nuScaleHeight;
        System.Windows.Forms.Label label16;
        System.Windows.Forms.NumericUpDown nuScaleSegmentsHeight;
        System.Windows.Forms.Label label20;
        System.Windows.Forms.NumericUpDown nuScaleSegmentsWidth;
        System.Windows.Forms.Label label19;
        System.Windows.Forms.Label label21;
        System.Windows.Forms.Label label22;
        UltraColorPicker ucScaleSegmentsColor;
        System.Windows.Forms.TrackBar trScaleSegmentsColorTransparency;
        System.Windows.Forms.Label label23;
        System.Windows.Forms.Label label24;
        UltraColorPicker ucScaleSegmentsBorderColor;
        System.Windows.Forms.TrackBar trScaleSegmentsBorderColorTransparency;
        System.Windows.Forms.CheckBox chScaleSegmentsBorderVisible;
        System.Windows.Forms.Label label25;
        UltraCheckEditor ucColorSegmentsVisible;
        System.Windows.Forms.TrackBar trAlarmFrontiersColorTransparency;
        System.Windows.Forms.Label label39;
        UltraColorPicker ucAlarmLowColor;
        System.Windows.Forms.CheckBox chAlarmLowActive;
        System.Windows.Forms.Label label34;
        System.Windows.Forms.ComboBox cAlarmFrontiersDashStyle;
        System.Windows.Forms.Label label43;
        System.Windows.Forms.Label label42;
        System.Windows.Forms.TrackBar trAlarmFrontiersHeight;
        System.Windows.Forms.Label label44;
        System.Windows.Forms.TrackBarDouble trAlarmLow;
        UltraTabPageControl ultraTabPageControl3;
        UltraTabPageControl ultraTabPageControl6;
        System.Windows.Forms.NumericUpDown nuValueHeight;
        System.Windows.Forms.Label label48;
        System.Windows.Forms.Label label46;
        System.Windows.Forms.Label label47;
        UltraColorPicker ucValueColor;
        System.Windows.Forms.TrackBar trValueColorTransparency;
        System.Windows.Forms.Label lUnitScaleLength;
        System.Windows.Forms.Label lUnitScalePositionY;
        System.Windows.Forms.Label lUnitScalePositionX;
        System.Windows.Forms.ComboBox cScaleDescriptionOrientation;
        System.Windows.Forms.Label label60;
        UltraCheckEditor ucColorSegmentsBorderVisible;
        System.Windows.Forms.CheckBox chAlarmBlinking;
        System.Windows.Forms.Label label59;
        System.Windows.Forms.ComboBox cAlarmFrontiersStyle;
        System.Windows.Forms.Label label31;
        System.Windows.Forms.TrackBar trAlarmLayerColorTransparency;
        System.Windows.Forms.Label label49;
        System.Windows.Forms.TrackBar trAlarmFrontiersWidth;
        System.Windows.Forms.Label label53;
        System.Windows.Forms.ComboBox cOrientation;
        System.Windows.Forms.Label label32;
        System.Windows.Forms.ComboBox cValueOrientation;
        System.Windows.Forms.Label label61;
        System.Windows.Forms.ComboBox cDescriptionOrientation;
        System.Windows.Forms.Label label54;
        UltraTabPageControl ultraTabPageControl5;
        System.Windows.Forms.GroupBox groupBox1;
        System.Windows.Forms.CheckBox chChannelDescriptionVisible;
        System.Windows.Forms.Label label62;
        System.Windows.Forms.TextBox txtChannelDescription;
        System.Windows.Forms.Button btnChannelDescriptionFont;
        System.Windows.Forms.TextBox txtChannelDescriptionFont;
        System.Windows.Forms.GroupBox groupBox2;
        System.Windows.Forms.Button btnChannelUnitFont;
        System.Windows.Forms.TextBox txtChannelUnitFont;
        System.Windows.Forms.CheckBox chCannelUnitVisible;
        System.Windows.Forms.Label label63;
        System.Windows.Forms.TextBox txtChannelUnit;
        System.Windows.Forms.Label label68;
        System.Windows.Forms.Label label69;
        System.Windows.Forms.Label lUnitChannelUnitY;
        System.Windows.Forms.Label lUnitChannelUnitX;
        System.Windows.Forms.TrackBar trChannelUnitY;
        System.Windows.Forms.TrackBar trChannelUnitX;
        System.Windows.Forms.Label label66;
        System.Windows.Forms.Label label67;
        System.Windows.Forms.Label lUnitChannelDescriptionY;
        System.Windows.Forms.Label lUnitChannelDescriptionX;
        System.Windows.Forms.TrackBar trChannelDescriptionY;
        System.Windows.Forms.TrackBar trChannelDescriptionX;
        System.Windows.Forms.GroupBox groupBox3;
        System.Windows.Forms.CheckBox chValueVisible;
        System.Windows.Forms.Button btnValueFont;
        System.Windows.Forms.TextBox txtValueFont;
        System.Windows.Forms.Label label64;
        System.Windows.Forms.Label label65;
        System.Windows.Forms.Label lUnitValuePositionsY;
        System.Windows.Forms.Label lUnitValuePositionsX;
        System.Windows.Forms.TrackBar trValuePositionY;
        System.Windows.Forms.TrackBar trValuePositionX;
        System.Windows.Forms.Label label75;
        System.Windows.Forms.Label label72;
        System.Windows.Forms.Label label77;
        System.Windows.Forms.CheckBox chThermometerMode;
        System.Windows.Forms.Label label70;
        System.Windows.Forms.Label label78;
        System.Windows.Forms.NumericUpDownDouble nuScaleDescriptionConversion;
        System.Windows.Forms.CheckBox chAutoScale;
        System.Windows.Forms.Label label71;
        System.Windows.Forms.Label label3;
        System.Windows.Forms.NumericUpDownDouble nuScaleInterval;
        System.Windows.Forms.NumericUpDown nuScalePositionX;
        System.Windows.Forms.NumericUpDown nuScaleLength;
        System.Windows.Forms.NumericUpDown nuScalePositionY;
        System.Windows.Forms.NumericUpDownDouble nuScaleColorTransparency;
        System.Windows.Forms.NumericUpDownDouble nuScaleSegmentsBorderColorTransparency;
        System.Windows.Forms.NumericUpDownDouble nuScaleSegmentsColorTransparency;
        System.Windows.Forms.NumericUpDown nuChannelDescriptionX;
        System.Windows.Forms.NumericUpDown nuValuePositionY;
        System.Windows.Forms.NumericUpDown nuValuePositionX;
        System.Windows.Forms.NumericUpDown nuChannelUnitX;
        System.Windows.Forms.NumericUpDown nuChannelUnitY;
        System.Windows.Forms.NumericUpDown nuChannelDescriptionY;
        System.Windows.Forms.NumericUpDownDouble nuAlarmLow;
        System.Windows.Forms.NumericUpDownDouble nuAlarmLayerColorTransparency;
        System.Windows.Forms.NumericUpDownDouble nuAlarmFrontiersColorTransparency;
        System.Windows.Forms.NumericUpDownDouble nuAlarmFrontiersWidth;
        System.Windows.Forms.NumericUpDownDouble nuAlarmFrontiersHeight;
        System.Windows.Forms.Label label79;
        System.Windows.Forms.Label label55;
        System.Windows.Forms.NumericUpDownDouble nuValueColorTransparency;
        System.Windows.Forms.Label label80;
        System.Windows.Forms.Button btnScaleDescriptionFont;
        System.Windows.Forms.TextBox txtScaleDescriptionFont;
        System.Windows.Forms.Label label56;
        System.Windows.Forms.Label label58;
        System.Windows.Forms.Label label57;
        System.Windows.Forms.Label label33;
        System.Windows.Forms.Label label41;
        System.Windows.Forms.Label label73;
        System.Windows.Forms.NumericUpDownDouble nuAlarmHigh;
        UltraColorPicker ucAlarmHighColor;
        System.Windows.Forms.Label label45;
        System.Windows.Forms.TrackBarDouble trAlarmHigh;
        System.Windows.Forms.Label label40;
        System.Windows.Forms.CheckBox chAlarmHighActive;
        System.Windows.Forms.Label label38;
        System.Windows.Forms.Label label74;
        System.Windows.Forms.Panel panel2;

        /// <summary>
        /// The order of steps matters: InitializeComponent creates every control field used below,
        /// so nothing may touch them before it runs. The enum-bound combo boxes also need their
        /// DataSource before their Text is set further down, or there is no entry to match.
        /// </summary>
        public GaugeLinearWizard(GaugeLinear control)
        {
            InitializeComponent();

            cAlarmFrontiersDashStyle.DataSource = Enum.GetValues(typeof(DashStyle));
            cScaleDescriptionOrientation.DataSource = Enum.GetValues(typeof(System.Windows.Forms.Orientation));
            cAlarmFrontiersStyle.DataSource = Enum.GetValues(typeof(AlarmFrontierStyles));
            cOrientation.DataSource = Enum.GetValues(typeof(System.Windows.Forms.Orientation));

            #region Linear
            // The "as" cast yields null for any result that is not a GaugeLinear, and in that case
            // the else branch shows an error control instead of a preview.
            uiGaugeLinear = ControlPropertyStore.CloneControl(control) as GaugeLinear;
            if (uiGaugeLinear != null)
            {
                // The preview gets no context menu. Its measurement state is saved in the field
                // and then replaced by Valid, and the GaugeLinear getter later restores the saved
                // state.
                uiGaugeLinear.InWizard = true;
                uiGaugeLinear.ContextMenuStrip = null;
                MeasurementStateType = uiGaugeLinear.MeasurementStateType;
                uiGaugeLinear.MeasurementStateType = MeasurementStateTypes.Valid;

                // Fill makes the gauge take up the whole preview panel; the GaugeLinear getter
                // sets docking back to None when the gauge is handed out.
                uiGaugeLinear.Dock = DockStyle.Fill;
                pGaugeLinear.Controls.Add(uiGaugeLinear);
                uiGaugeLinear.Show();

                ucColorSegmentsVisible.Checked = uiGaugeLinear.ScaleColorSegmentsVisible;
                ucColorSegmentsBorderVisible.Checked = uiGaugeLinear.ScaleColorSegmentsBorderVisible;

                //Scale
                nuScaleMax.Maximum = double.MaxValue;
                // With the line above, both scale limit inputs are opened to the full double
                // range, so any stored ScaleMax or ScaleMin can be assigned without first falling
                // outside the input's range.
                nuScaleMax.Minimum = double.MinValue;
                nuScaleMin.Maximum = double.MaxValue;
                nuScaleMin.Minimum = double.MinValue;

                // The four alarm inputs and track bars stay between BeginInit and EndInit while
                // both scale limits are written. Each init call is paired with its EndInit, and
                // the maximum is assigned before the minimum.
                nuAlarmLow.BeginInit();
                nuAlarmHigh.BeginInit();

                trAlarmLow.BeginInit();
                trAlarmHigh.BeginInit();

                nuScaleMax.Value = uiGaugeLinear.ScaleMax;
                nuScaleMin.Value = uiGaugeLinear.ScaleMin;

                nuAlarmLow.EndInit();
                nuAlarmHigh.EndInit();

                trAlarmLow.EndInit();
                trAlarmHigh.EndInit();

                // The value track bar starts at the gauge's current value, so the preview first
                // shows the stored reading.
                trValue.Value = uiGaugeLinear.Value;

                // Setting Text on a combo box bound to Enum.GetValues picks the entry whose text
                // matches the enum name, for example "Horizontal" in the orientation list.
                cAlarmFrontiersDashStyle.Text = uiGaugeLinear.AlarmFrontiersDashStyle.ToString();
                cAlarmFrontiersStyle.Text = uiGaugeLinear.AlarmFrontiersStyle.ToString();
                cScaleDescriptionOrientation.Text = uiGaugeLinear.ScaleDescriptionOrientation.ToString();
                cOrientation.Text = uiGaugeLinear.Orientation.ToString();

                chChannelDescriptionVisible.Checked = uiGaugeLinear.ChannelNameVisible;
                chCannelUnitVisible.Checked = uiGaugeLinear.ChannelUnitVisible;
                chValueVisible.Checked = uiGaugeLinear.ValueTextVisible;

                // The font text boxes only show each Font's ToString text; no Font is read back
                // from them in this constructor.
                txtScaleDescriptionFont.Text = uiGaugeLinear.ScaleDescriptionFont.ToString();

                txtChannelDescription.Text = uiGaugeLinear.ChannelName;
                txtChannelUnit.Text = uiGaugeLinear.ChannelUnit;
                txtChannelDescriptionFont.Text = uiGaugeLinear.ChannelNameFont.ToString();
                txtChannelUnitFont.Text = uiGaugeLinear.ChannelUnitFont.ToString();
                txtValueFont.Text = uiGaugeLinear.ValueTextFont.ToString();

                // The name, unit and value-text positions are stored as percentages of the gauge,
                // and each X or Y part is loaded into its own track bar.
                trChannelDescriptionX.Value = uiGaugeLinear.ChannelNamePositionPercent.X;
                trChannelDescriptionY.Value = uiGaugeLinear.ChannelNamePositionPercent.Y;

                trChannelUnitX.Value = uiGaugeLinear.ChannelUnitPositionPercent.X;
                trChannelUnitY.Value = uiGaugeLinear.ChannelUnitPositionPercent.Y;

                trValuePositionX.Value = uiGaugeLinear.ValueTextPositionPercent.X;
                trValuePositionY.Value = uiGaugeLinear.ValueTextPositionPercent.Y;

                bChangedOrientationEnums = true;

                // The alignment lists depend on orientation. A horizontal gauge gets the
                // vertical-alignment enums and a vertical gauge gets the horizontal ones. Any
                // other Orientation value leaves both lists unbound.
                switch (uiGaugeLinear.Orientation)
                {
                    case System.Windows.Forms.Orientation.Horizontal:
                        cDescriptionOrientation.DataSource = Enum.GetValues(typeof(ScaleDescriptionVerticalAlignment));
                        cValueOrientation.DataSource = Enum.GetValues(typeof(ValueVerticalAlignment));
                        break;
                    case System.Windows.Forms.Orientation.Vertical:
                        cDescriptionOrientation.DataSource = Enum.GetValues(typeof(ScaleDescriptionHorizontalAlignment));
                        cValueOrientation.DataSource = Enum.GetValues(typeof(ValueHorizontalAlignment));
                        break;
                }

                chAutoScale.Checked = uiGaugeLinear.AutoScale;
                chThermometerMode.Checked = uiGaugeLinear.ThermometerMode;

                bChangedOrientationEnums = false;

                // The enum is cast to an index. This only matches the right entry while the enum's
                // values run 0, 1, 2 and so on in order, because Enum.GetValues lists the values
                // sorted by value.
                cDescriptionOrientation.SelectedIndex = (int)uiGaugeLinear.ScaleDescriptionAlignment;
                cValueOrientation.SelectedIndex = (int)uiGaugeLinear.ValueAlignment;

                //Limits
                chAlarmLowActive.Checked = uiGaugeLinear.AlarmLowEnabled;
                // The alarm flags, colors and blinking option are copied from the gauge before the
                // alarm ranges below are adjusted.
                chAlarmHighActive.Checked = uiGaugeLinear.AlarmHighEnabled;
                ucAlarmLowColor.Color = uiGaugeLinear.AlarmLowColor;
                ucAlarmHighColor.Color = uiGaugeLinear.AlarmHighColor;
                chAlarmBlinking.Checked = uiGaugeLinear.AlarmBlinking;


                // nuAlarmLow_ValueChanged is detached while the low alarm value is loaded, so that
                // handler does not run during loading; it is attached again right after.
                nuAlarmLow.ValueChanged -= new EventHandler(nuAlarmLow_ValueChanged);
                // If the stored low alarm lies outside the track bar's range, that bound is moved
                // to the value on both the track bar and the numeric box. For example, with a
                // range of 0 to 100 and AlarmLow 150, both maximums become 150 and the assignment
                // below lands inside the range.
                if (trAlarmLow.Maximum < control.AlarmLow)
                    trAlarmLow.Maximum = nuAlarmLow.Maximum = control.AlarmLow;
                if (trAlarmLow.Minimum > control.AlarmLow)
                    trAlarmLow.Minimum = nuAlarmLow.Minimum = control.AlarmLow;

                trAlarmLow.Value = control.AlarmLow;
                nuAlarmLow.ValueChanged += new EventHandler(nuAlarmLow_ValueChanged);

                // The same widening is done for the high alarm, with no handler detached this
                // time.
                if (trAlarmHigh.Maximum < control.AlarmHigh)
                    trAlarmHigh.Maximum = nuAlarmHigh.Maximum = control.AlarmHigh;
                if (trAlarmHigh.Minimum > control.AlarmHigh)
                    trAlarmHigh.Minimum = nuAlarmHigh.Minimum = control.AlarmHigh;
                trAlarmHigh.Value = control.AlarmHigh;

                // The alarm frontier height follows the same widening rule. The assignment
                // expression both sets the numeric box bound and passes the value on to
                // WizardUtilities, so the numeric box and the track bar get the same new bound.
                if (trAlarmFrontiersHeight.Minimum > control.AlarmFrontiersHeight)
                    WizardUtilities.SetTrackBarMinimum(nuAlarmFrontiersHeight.Minimum = control.AlarmFrontiersHeight, trAlarmFrontiersHeight);
                if (trAlarmFrontiersHeight.Maximum < control.AlarmFrontiersHeight)
                    WizardUtilities.SetTrackBarMaximum(nuAlarmFrontiersHeight.Maximum = control.AlarmFrontiersHeight, trAlarmFrontiersHeight);
                // The cast to int drops any fraction, so a stored height of 2.7 shows as 2 on the
                // track bar.
                trAlarmFrontiersHeight.Value = (int)uiGaugeLinear.AlarmFrontiersHeight;

                if (trAlarmFrontiersWidth.Minimum > control.AlarmFrontiersWidth)
                    WizardUtilities.SetTrackBarMinimum(nuAlarmFrontiersWidth.Minimum = control.AlarmFrontiersWidth, trAlarmFrontiersWidth);
                if (trAlarmFrontiersWidth.Maximum < control.AlarmFrontiersWidth)
                    WizardUtilities.SetTrackBarMaximum(nuAlarmFrontiersWidth.Maximum = control.AlarmFrontiersWidth, trAlarmFrontiersWidth);
                trAlarmFrontiersWidth.Value = (int)uiGaugeLinear.AlarmFrontiersWidth;


                // The gauge stores alpha values while these inputs show transparency, so each is
                // converted with NORREFEN.Convert.AlphaToTransparency before it is shown.
                nuAlarmFrontiersColorTransparency.Value = NORREFEN.Convert.AlphaToTransparency(uiGaugeLinear.AlarmFrontiersColorAlpha);
                nuAlarmLayerColorTransparency.Value = NORREFEN.Convert.AlphaToTransparency(uiGaugeLinear.AlarmLayerColorAlpha);

                //Scale
                ucScaleColor.Color = uiGaugeLinear.ScaleColor;
                nuScaleColorTransparency.Value = NORREFEN.Convert.AlphaToTransparency(uiGaugeLinear.ScaleColorAlpha);

                // The decimal places are capped at the input's maximum. For example, a stored 7
                // with a maximum of 4 shows as 4. ApplyScaleDecimalPlaces runs afterward, once the
                // capped value is in place.
                nuScaleDecimalPlaces.Value = uiGaugeLinear.ScaleDecimalPlaces > nuScaleDecimalPlaces.Maximum ? nuScaleDecimalPlaces.Maximum :
                                                                                 uiGaugeLinear.ScaleDecimalPlaces;
                ApplyScaleDecimalPlaces();
                // The interval's upper bound is raised to double.MaxValue first, so a large stored
                // interval fits.
                nuScaleInterval.Maximum = double.MaxValue;
                nuScaleInterval.Value = uiGaugeLinear.ScaleInterval;

                // The conversion input's range is widened to include the stored value, the same
                // way as the alarm ranges above.
                if (nuScaleDescriptionConversion.Minimum > control.ScaleDescriptionConversion)
                    nuScaleDescriptionConversion.Minimum = control.ScaleDescriptionConversion;
                if (nuScaleDescriptionConversion.Maximum < control.ScaleDescriptionConversion)
                    nuScaleDescriptionConversion.Maximum = control.ScaleDescriptionConversion;
                nuScaleDescriptionConversion.Value = uiGaugeLinear.ScaleDescriptionConversion;

                // The height maximum is at least 200 and grows to the stored height when that is
                // larger. For example, a ScaleHeight of 250 gives a maximum of 250 and one of 120
                // keeps 200; the cast to int drops any fraction.
                nuScaleHeight.Maximum = control.ScaleHeight > 200 ? (int)control.ScaleHeight : 200;
                nuScaleHeight.Value = uiGaugeLinear.ScaleHeight;

                // Segment width, segment height and, further down, value height follow the same
                // at-least-200 rule for their maximums.
                nuScaleSegmentsWidth.Maximum = control.ScaleIntervalWidth > 200 ? (int)control.ScaleIntervalWidth : 200;
                nuScaleSegmentsWidth.Value = uiGaugeLinear.ScaleIntervalWidth;

                nuScaleSegmentsHeight.Maximum = control.ScaleIntervalHeight > 200 ? (int)control.ScaleIntervalHeight : 200;
                nuScaleSegmentsHeight.Value = uiGaugeLinear.ScaleIntervalHeight;

                ucScaleSegmentsColor.Color = uiGaugeLinear.ScaleIntervalColor;
                nuScaleSegmentsColorTransparency.Value = NORREFEN.Convert.AlphaToTransparency(uiGaugeLinear.ScaleIntervalColorAlpha);

                chScaleSegmentsBorderVisible.Checked = uiGaugeLinear.ScaleIntervalBorderVisible;
                ucScaleSegmentsBorderColor.Color = uiGaugeLinear.ScaleIntervalBorderColor;
                nuScaleSegmentsBorderColorTransparency.Value = NORREFEN.Convert.AlphaToTransparency(uiGaugeLinear.ScaleIntervalBorderColorAlpha);

                chScaleDescriptionVisible.Checked = uiGaugeLinear.ScaleDescriptionVisible;
                ucScaleDescriptionColor.Color = uiGaugeLinear.ScaleDescriptionColor;
                // The two origin track bars follow the orientation. Horizontal maps X to X and Y
                // to Y, while vertical swaps them: with a position of (10, 80), a vertical gauge
                // shows 80 on trScaleOriginX and 10 on trScaleOriginY.
                trScaleOriginX.Value = (uiGaugeLinear.Orientation == System.Windows.Forms.Orientation.Horizontal) ? uiGaugeLinear.ScalePositionPercent.X : uiGaugeLinear.ScalePositionPercent.Y;
                trScaleOriginY.Value = (uiGaugeLinear.Orientation == System.Windows.Forms.Orientation.Horizontal) ? uiGaugeLinear.ScalePositionPercent.Y : uiGaugeLinear.ScalePositionPercent.X;
                txtScaleUnit.Text = uiGaugeLinear.ScaleUnit;
                trScaleLengthPercent.Value = (int)uiGaugeLinear.ScaleLengthPercent;

                ucValueColor.Color = uiGaugeLinear.ValueColor;
                nuValueColorTransparency.Value = NORREFEN.Convert.AlphaToTransparency(uiGaugeLinear.ValueColorAlpha);
                nuValueHeight.Maximum = control.ValueHeight > 200 ? (int)control.ValueHeight : 200;
                nuValueHeight.Value = uiGaugeLinear.ValueHeight;

                // The color-segment grid is filled here, and when it has any rows the first one is
                // made active.
                CreateDataTableColorSegments();

                if (gridColorSegments.Rows.Count > 0)
                {
                    gridColorSegments.ActiveRow = gridColorSegments.Rows[0];
                }

                // Each background picture gets its image from the resources and an integer Tag: 1
                // to 4 for the four gauge images and 0 for the empty one.
                picBackground1.Image = global::NORREFEN.Ixdalin.Controls.Properties.Resources.GaugeLinear1;
                picBackground1.Tag = 1;

                picBackground2.Image = global::NORREFEN.Ixdalin.Controls.Properties.Resources.GaugeLinear2;
                picBackground2.Tag = 2;

                picBackground3.Image = global::NORREFEN.Ixdalin.Controls.Properties.Resources.GaugeLinear3;
                picBackground3.Tag = 3;

                picBackground4.Image = global::NORREFEN.Ixdalin.Controls.Properties.Resources.GaugeLinear4;
                picBackground4.Tag = 4;

                picBackground5.Image = global::NORREFEN.Ixdalin.Controls.Properties.Resources.GaugeLinearEmpty;
                picBackground5.Tag = 0;
                #endregion
            }
            else
            {
                // With no gauge to edit, the preview shows WizardUtilities' error control. The
                // chained assignment disables the value track bar, the preview panel and the whole
                // tab control in one statement.
                pGaugeLinear.Controls.Add(WizardUtilities.CreateOpeningErrorControl());
                trValue.Enabled = pGaugeLinear.Enabled = ultraTabControl.Enabled = false;
            }
        }

        /// <summary>
        /// Lays out the tab control, preview panels and value track bar for the gauge's
        /// orientation. Every position and size is a factor multiplied by the screen DPI, so the
        /// layout scales with it; at 96 DPI, 1.25 × x gives 120 pixels. The method reads
        /// uiGaugeLinear.Orientation without a null check.
        /// </summary>
        void SetWindowStyle()
        {
            float x, y;

            // The DPI values are read from a Graphics created for this form, and the using block
            // disposes it once both values are stored.
            using (Graphics g = CreateGraphics())
            {
                x = g.DpiX;
                y = g.DpiY;
            }

            // For a vertical gauge, the tabs sit to the right of a tall preview and the value
            // track bar runs vertically at the height of the tab control.
            if (uiGaugeLinear.Orientation == System.Windows.Forms.Orientation.Vertical)
            {
                this.ultraTabControl.Location = new System.Drawing.Point((int)(2.0416666666666665 * x), (int)(1.0416666666666667 * y));
                this.pGaugeLinearBackground.Size = new System.Drawing.Size((int)(1.25 * x), this.ultraTabControl.Height);
                this.pGaugeLinear.Size = new System.Drawing.Size((int)(0.83333333333333337 * x), (int)(3.2291666666666665 * y));
                this.pGaugeLinear.Location = new System.Drawing.Point((int)(0.20833333333333334 * x), (int)(0.20833333333333334 * y));

                this.trValue.Location = new System.Drawing.Point((int)(1.5625 * x), (int)(1.0416666666666667 * y));
                this.trValue.Orientation = System.Windows.Forms.Orientation.Vertical;
                this.trValue.Size = new System.Drawing.Size((int)(0.41666666666666669 * x), this.ultraTabControl.Height);
                // The form size comes from the tab control's right and bottom edges plus the OK
                // button's height and a fixed margin, so it has to be computed after the tab
                // control has been placed.
                this.Size = new System.Drawing.Size(this.ultraTabControl.Right + 15, this.ultraTabControl.Bottom + btnOK.Height + 50);
            }
            else
            {
                // For a horizontal gauge, the tabs sit below a wide preview and a horizontal value
                // track bar that spans the tab control's width.
                this.ultraTabControl.Location = new System.Drawing.Point((int)(0.09375 * x), (int)(2.9375 * y));
                this.pGaugeLinearBackground.Size = new System.Drawing.Size(this.ultraTabControl.Width, (int)(1.3333333333333333 * y));
                this.pGaugeLinear.Size = new System.Drawing.Size((int)(4.1979166666666661 * x), (int)(0.80208333333333337 * y));
                this.pGaugeLinear.Location = new System.Drawing.Point((int)(1.0625 * x), (int)(0.29166666666666669 * y));

                this.trValue.Location = new System.Drawing.Point((int)(0.09375 * x), (int)(2.40625 * y));
                this.trValue.Orientation = System.Windows.Forms.Orientation.Horizontal;
                this.trValue.Size = new System.Drawing.Size(this.ultraTabControl.Width, (int)(0.46875 * y));
                this.Size = new System.Drawing.Size(this.ultraTabControl.Right + 15, this.ultraTabControl.Bottom + btnOK.Height + 50);
            }
        }

        #region udEvents
        /// <summary>
        /// Removes the border from all five background pictures, so at most one of them shows a
        /// border after a mouse-enter handler runs.
        /// </summary>
        private void ResetBackgroundBorderStyle()
        {
            this.picBackground1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.picBackground2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.picBackground3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.picBackground4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.picBackground5.BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        /// <summary>
        /// When the pointer enters the tab page itself, it has left any picture, so every highlight
        /// is cleared.
        /// </summary>
        private void ultraTabPageControl4_MouseEnter(object sender, EventArgs e)
        {
            ResetBackgroundBorderStyle();
        }

        /// <summary>
        /// Clears all borders first and then draws a single border on the picture being entered.
        /// The cast of sender to PictureBox means this handler may only be attached to PictureBox
        /// controls.
        /// </summary>
        private void picBackground_MouseEnter(object sender, EventArgs e)
        {
            ResetBackgroundBorderStyle();

            PictureBox pb = (PictureBox)sender;
            pb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        #endregion
    }
}
