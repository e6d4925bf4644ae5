/*
 * Builds the gauge wizard dialog in code: InitializeComponent lays out the preview panel, the
 * test-value track bar, a six-tab settings control and the OK and Cancel buttons, then hands each
 * tab page to its own Initialize...Tab method. Those methods place every editor through three
 * static helpers. Add sets the location and an optional width and parents the control. Caption
 * adds an auto-sized label, and Slider puts a track bar and a numeric box side by side on one row.
 * Each editor is stored in a field and gets its change handler right after it is placed. The tabs
 * must be created with AddPage before the pages are filled, because AddPage is what puts each page
 * inside ultraTabControl1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Layout of the gauge wizard: the preview with its test value on the left, the settings in
    /// six tabs on the right (scale, arrow, segments, background, alarm, texts), OK and Cancel
    /// below. Every control is given its range before its handler is attached, so that no handler
    /// runs while the form is built.
    /// </summary>
    internal partial class GaugeWizard
    {
        /// <summary>
        /// The pixel layout assumes a fixed 890 by 610 client area. The 300-pixel preview and the
        /// tab control at x 316 with width 566 end at 882, leaving the same 8-pixel margin on the
        /// right as on the left. The tab control's bottom at 568 (8 + 560) leaves room for the
        /// button row at y 576.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();

            pGauge = Add(this, new System.Windows.Forms.Panel(), 8, 8, 300);
            pGauge.Height = 300;
            pGauge.BorderStyle = BorderStyle.FixedSingle;
            trValue = Add(this, new TrackBarDouble(), 8, 316, 300);
            trValue.ValueChanged += trValue_ValueChanged;

            ultraTabControl1 = Add(this, new UltraTabControl(), 316, 8, 566);
            ultraTabControl1.Height = 560;
            ultraTabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ultraTabPageControl1 = AddPage("Scale");
            ultraTabPageControl2 = AddPage("Arrow");
            ultraTabPageControl3 = AddPage("Segments");
            ultraTabPageControl4 = AddPage("Background");
            ultraTabPageControl7 = AddPage("Alarm");
            ultraTabPageControl5 = AddPage("Texts");
            ultraTabControl1.Tabs.AddRange(new[] { ultraTabPageControl1.Tab, ultraTabPageControl2.Tab, ultraTabPageControl3.Tab, ultraTabPageControl4.Tab, ultraTabPageControl7.Tab, ultraTabPageControl5.Tab });

            InitializeScaleTab(ultraTabPageControl1);
            InitializeArrowTab(ultraTabPageControl2);
            InitializeSegmentsTab(ultraTabPageControl3);
            InitializeBackgroundTab(ultraTabPageControl4);
            InitializeAlarmTab(ultraTabPageControl7);
            InitializeTextsTab(ultraTabPageControl5);

            btnOK = Add(this, new UltraButton { Text = "OK", DialogResult = DialogResult.OK }, 726, 576, 75);
            btnCancel = Add(this, new UltraButton { Text = "Cancel", DialogResult = DialogResult.Cancel }, 807, 576, 75);
            btnOK.Anchor = btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(890, 610);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Gauge Wizard";
            ResumeLayout(false);
        }

        /// <summary>
        /// Scale settings use two columns of label-and-editor pairs for the first five rows, with
        /// captions at x 8 and 290 and editors at 160 and 400. After that come full-width slider
        /// rows 40 pixels apart starting at y 200, each followed by a unit caption at x 480, just
        /// right of the numeric box.
        /// </summary>
        private void InitializeScaleTab(Control page)
        {
            label2 = Caption(page, "Minimum", 8, 10);
            nuScaleMin = Add(page, new NumericUpDownDouble(), 160, 10, 110);
            nuScaleMin.ValueChanged += nuScaleMin_ValueChanged;
            label3 = Caption(page, "Maximum", 290, 10);
            nuScaleMax = Add(page, new NumericUpDownDouble(), 400, 10, 110);
            nuScaleMax.ValueChanged += nuScaleMax_ValueChanged;

            label31 = Caption(page, "Interval", 8, 40);
            nuScaleInterval = Add(page, new NumericUpDownDouble(), 160, 40, 110);
            nuScaleInterval.ValueChanged += nuScaleInterval_ValueChanged;
            label17 = Caption(page, "Decimal places", 290, 40);
            // The decimal places box accepts 0 to 6; its minimum is the NumericUpDown default of
            // 0.
            nuScaleDecimalPlaces = Add(page, new NumericUpDown { Maximum = 6 }, 400, 40, 110);
            nuScaleDecimalPlaces.ValueChanged += nuScaleDecimalPlaces_ValueChanged;

            chAutoScale = Add(page, new CheckBox { Text = "Auto scale" }, 8, 70, 140);
            chAutoScale.CheckedChanged += chAutoScale_CheckedChanged;
            label26 = Caption(page, "Description factor", 290, 70);
            // The description factor is the only scale value given a negative range, -1000 to
            // 1000.
            nuScaleDescriptionConversion = Add(page, new NumericUpDownDouble { Minimum = -1000, Maximum = 1000 }, 400, 70, 110);
            nuScaleDescriptionConversion.ValueChanged += nuScaleDescriptionConversion_ValueChanged;

            chScaleDescriptionShow = Add(page, new CheckBox { Text = "Show description" }, 8, 100, 140);
            chScaleDescriptionShow.CheckedChanged += chScaleDescriptionShow_CheckedChanged;
            label18 = Caption(page, "Description color", 290, 100);
            ucScaleDescriptionColor = Add(page, new UltraColorPicker(), 400, 100, 110);
            ucScaleDescriptionColor.ValueChanged += ucScaleDescriptionColor_ValueChanged;

            label41 = Caption(page, "Description font", 8, 130);
            // The font name box is read-only, so the font changes only through the "..." button
            // beside it. That button is placed at y 129, one pixel above the text box.
            txtScaleDescriptionFont = Add(page, new TextBox { ReadOnly = true }, 160, 130, 310);
            btnScaleDescriptionFont = Add(page, new System.Windows.Forms.Button { Text = "..." }, 476, 129, 34);
            btnScaleDescriptionFont.Click += btnScaleDescriptionFont_Click;

            label34 = Caption(page, "Interval color", 8, 160);
            ucScaleIntervalColor = Add(page, new UltraColorPicker(), 160, 160, 110);
            ucScaleIntervalColor.ValueChanged += ucScaleIntervalColor_ValueChanged;
            // The color segment visibility switch sits on the scale tab, while the segment grid
            // itself is on the Segments tab.
            ucColorSegmentsVisible = Add(page, new UltraCheckEditor { Text = "Show color segments" }, 290, 160, 220);
            ucColorSegmentsVisible.CheckedChanged += ucColorSegmentsVisible_CheckedChanged;

            label7 = Caption(page, "Start angle", 8, 200);
            // Start angle and angle both run 0 to 360 on the bar and on the box, so any whole
            // degree can be entered either way. The bar and the box each get their own handler.
            Slider(page, 200, trScaleDegreesStart = new TrackBar { Maximum = 360 }, nuScaleDegreesStart = new NumericUpDown { Maximum = 360 });
            lUnitScaleDegreesStart = Caption(page, "°", 480, 200);
            trScaleDegreesStart.ValueChanged += trScaleDegreesStart_ValueChanged;
            nuScaleDegreesStart.ValueChanged += nuScaleDegreesStart_ValueChanged;

            label11 = Caption(page, "Angle", 8, 240);
            Slider(page, 240, trScaleAngleDegrees = new TrackBar { Maximum = 360 }, nuScaleAngleDegrees = new NumericUpDown { Maximum = 360 });
            lUnitScaleAngleDegrees = Caption(page, "°", 480, 240);
            trScaleAngleDegrees.ValueChanged += trScaleAngleDegrees_ValueChanged;
            nuScaleAngleDegrees.ValueChanged += nuScaleAngleDegrees_ValueChanged;

            label12 = Caption(page, "Radius", 8, 280);
            Slider(page, 280, trScaleRadius = new TrackBar(), nuScaleRadius = new NumericUpDown());
            lUnitScaleRadius = Caption(page, "px", 480, 280);
            trScaleRadius.ValueChanged += trScaleRadius_ValueChanged;
            nuScaleRadius.ValueChanged += nuScaleRadius_ValueChanged;

            label13 = Caption(page, "Center X", 8, 320);
            // Center X and Y are percentages. The bars run 0 to 100 and the boxes keep the
            // NumericUpDown default maximum of 100, so both controls of a pair have the same upper
            // end.
            Slider(page, 320, trOriginX = new TrackBar { Maximum = 100 }, nuOriginX = new NumericUpDown());
            lUnitOriginX = Caption(page, "%", 480, 320);
            label16 = Caption(page, "Center Y", 8, 360);
            Slider(page, 360, trOriginY = new TrackBar { Maximum = 100 }, nuOriginY = new NumericUpDown());
            lUnitOriginY = Caption(page, "%", 480, 360);
            // The X and Y bars share one handler, and the X and Y boxes share another, so a change
            // on either axis runs the same method for that control kind.
            trOriginX.ValueChanged += trOriginXY_ValueChanged;
            trOriginY.ValueChanged += trOriginXY_ValueChanged;
            nuOriginX.ValueChanged += nuOriginXY_ValueChanged;
            nuOriginY.ValueChanged += nuOriginXY_ValueChanged;
        }

        /// <summary>
        /// Arrow settings place a visibility switch, color, two drop-down lists and line width in a
        /// single label column, followed by the transparency and length slider rows. The drop-down
        /// lists are DropDownList style and are created empty here, so only items later added to
        /// them can be chosen.
        /// </summary>
        private void InitializeArrowTab(Control page)
        {
            chArrowShow = Add(page, new CheckBox { Text = "Show arrow" }, 8, 10, 140);
            chArrowShow.CheckedChanged += chArrowShow_CheckedChanged;
            label15 = Caption(page, "Color", 8, 40);
            cArrowColor = Add(page, new UltraColorPicker(), 160, 40, 110);
            cArrowColor.ColorChanged += cArrowColor_ColorChanged;
            label56 = Caption(page, "Style", 8, 70);
            cArrowStyle = Add(page, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 160, 70, 110);
            cArrowStyle.SelectedIndexChanged += cArrowStyle_SelectedIndexChanged;
            label54 = Caption(page, "Dash style", 8, 100);
            cArrowDashStyle = Add(page, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 160, 100, 110);
            cArrowDashStyle.SelectedIndexChanged += cArrowDashStyle_SelectedIndexChanged;
            label27 = Caption(page, "Line width", 8, 130);
            // Minimum is set first, which already lifts the default Value of 0 to 1. The explicit
            // Value = 1 keeps the start inside the 1 to 20 range, and no event reaches a handler
            // because none is attached yet.
            nuArrowLineWidth = Add(page, new NumericUpDown { Minimum = 1, Maximum = 20, Value = 1 }, 160, 130, 110);
            nuArrowLineWidth.ValueChanged += nuArrowLineWidth_ValueChanged;

            label53 = Caption(page, "Transparency", 8, 170);
            // Transparency pairs an integer TrackBar with a NumericUpDownDouble, both capped at
            // 100 percent. Slider takes any Control for either slot, so the mixed types fit.
            Slider(page, 170, trArrowColorTransparency = new TrackBar { Maximum = 100 }, nuArrowColorTransparency = new NumericUpDownDouble { Maximum = 100 });
            label39 = Caption(page, "%", 480, 170);
            trArrowColorTransparency.ValueChanged += trArrowColorTransparency_ValueChanged;
            nuArrowColorTransparency.ValueChanged += nuArrowColorTransparency_ValueChanged;

            label14 = Caption(page, "Length", 8, 210);
            Slider(page, 210, trArrowLength = new TrackBar(), nuArrowLength = new NumericUpDown());
            lUnitArrowLength = Caption(page, "px", 480, 210);
            trArrowLength.ValueChanged += trArrowLength_ValueChanged;
            nuArrowLength.ValueChanged += nuArrowLength_ValueChanged;
        }

        /// <summary>
        /// Two segment editors are stacked: the color segment grid with its Add and Delete buttons,
        /// then the value-follow grid with its own buttons, then three slider rows and a last row
        /// for gap, border and border color. The color grid ends at y 178 (28 + 150) and its
        /// buttons start at 182; the second grid ends at 350 (240 + 110) and its buttons start at
        /// 354.
        /// </summary>
        private void InitializeSegmentsTab(Control page)
        {
            label5 = Caption(page, "Color segments", 8, 8);
            gridColorSegments = Add(page, new UltraGrid(), 8, 28, 542);
            gridColorSegments.Height = 150;
            // The color grid has its own layout, update, activation and deletion handlers, and its
            // Error event goes to Grid_Error. The value-follow grid below routes Error to its own
            // method, so only the handlers in WireGrid are shared.
            gridColorSegments.InitializeLayout += gridColorSegments_InitializeLayout;
            gridColorSegments.AfterCellUpdate += gridColorSegments_AfterCellUpdate;
            gridColorSegments.AfterRowActivate += gridColorSegments_AfterRowActivate;
            gridColorSegments.BeforeRowsDeleted += gridColorSegments_BeforeRowsDeleted;
            gridColorSegments.AfterRowsDeleted += gridColorSegments_AfterRowsDeleted;
            gridColorSegments.Error += Grid_Error;
            WireGrid(gridColorSegments);
            // Delete ends at 550, the grid's right edge (8 + 542), and Add sits 6 pixels to its
            // left.
            btnAddColorSegment = Add(page, new UltraButton { Text = "Add" }, 394, 182, 75);
            btnAddColorSegment.Click += btnAddColorSegment_Click;
            btnColorSegmentDelete = Add(page, new UltraButton { Text = "Delete" }, 475, 182, 75);
            btnColorSegmentDelete.Click += btnColorSegmentDelete_Click;

            ucValueFollowSegmentVisible = Add(page, new UltraCheckEditor { Text = "Show value follow segments" }, 8, 214, 250);
            ucValueFollowSegmentVisible.CheckedChanged += ucValueFollowSegmentVisible_CheckedChanged;
            gridValueFollowSegments = Add(page, new UltraGrid(), 8, 240, 542);
            gridValueFollowSegments.Height = 110;
            gridValueFollowSegments.InitializeLayout += gridValueFollowSegments_InitializeLayout;
            gridValueFollowSegments.AfterCellUpdate += gridValueFollowSegments_AfterCellUpdate;
            gridValueFollowSegments.AfterRowActivate += gridValueFollowSegments_AfterRowActivate;
            gridValueFollowSegments.BeforeRowsDeleted += gridValueFollowSegments_BeforeRowsDeleted;
            gridValueFollowSegments.AfterRowsDeleted += gridValueFollowSegments_AfterRowsDeleted;
            gridValueFollowSegments.Error += gridValueFollowSegments_Error;
            WireGrid(gridValueFollowSegments);
            btnValueFollowSegmentAdd = Add(page, new UltraButton { Text = "Add" }, 394, 354, 75);
            btnValueFollowSegmentAdd.Click += btnValueFollowSegmentAdd_Click;
            btnValueFollowSegmentDelete = Add(page, new UltraButton { Text = "Delete" }, 475, 354, 75);
            btnValueFollowSegmentDelete.Click += btnValueFollowSegmentDelete_Click;

            label19 = Caption(page, "Segments", 8, 388);
            // The segment count is kept at 1 to 100 on both the bar and the box, so a count of
            // zero cannot be entered through either control.
            Slider(page, 388, trValueFollowSegments = new TrackBar { Minimum = 1, Maximum = 100 }, nuValueFollowSegments = new NumericUpDown { Minimum = 1, Maximum = 100 });
            trValueFollowSegments.ValueChanged += trValueFollowSegments_ValueChanged;
            nuValueFollowSegments.ValueChanged += nuValueFollowSegments_ValueChanged;
            label23 = Caption(page, "Radius", 8, 424);
            Slider(page, 424, trValueFollowSegmentRadius = new TrackBar(), nuValueFollowSegmentRadius = new NumericUpDownDouble());
            lUnitValueFollowSegmentRadius = Caption(page, "px", 480, 424);
            trValueFollowSegmentRadius.ValueChanged += trValueFollowSegmentRadius_ValueChanged;
            nuValueFollowSegmentRadius.ValueChanged += nuValueFollowSegmentRadius_ValueChanged;
            label24 = Caption(page, "Width", 8, 460);
            Slider(page, 460, trValueFollowSegmentWidth = new TrackBar(), nuValueFollowSegmentWidth = new NumericUpDown());
            lUnitValueFollowSegmentWidth = Caption(page, "px", 480, 460);
            trValueFollowSegmentWidth.ValueChanged += trValueFollowSegmentWidth_ValueChanged;
            nuValueFollowSegmentWidth.ValueChanged += nuValueFollowSegmentWidth_ValueChanged;

            label32 = Caption(page, "Gap", 8, 500);
            // Gap and border width share one compact row with 60-pixel boxes, each limited to 0
            // through 20.
            nuValueFollowSegmentGaps = Add(page, new NumericUpDown { Maximum = 20 }, 60, 500, 60);
            nuValueFollowSegmentGaps.ValueChanged += nuValueFollowSegmentGaps_ValueChanged;
            label33 = Caption(page, "Border", 140, 500);
            nuValueFollowBorderWidth = Add(page, new NumericUpDown { Maximum = 20 }, 200, 500, 60);
            nuValueFollowBorderWidth.ValueChanged += nuValueFollowBorderWidth_ValueChanged;
            label25 = Caption(page, "Border color", 280, 500);
            cValueFollowBorderColor = Add(page, new UltraColorPicker(), 380, 500, 110);
            cValueFollowBorderColor.ColorChanged += cValueFollowBorderColor_ColorChanged;
        }

        /// <summary>
        /// This tab builds a picker of 17 background thumbnails and a rotation list. The tab page
        /// itself also reports MouseEnter, separately from the MouseEnter handler the thumbnails
        /// share.
        /// </summary>
        private void InitializeBackgroundTab(Control page)
        {
            page.MouseEnter += ultraTabPageControl4_MouseEnter;
            // The array creates the boxes and also stores each one in its own field through the
            // assignment expressions. That way the loop below can set them up by index, while
            // other code still reaches each one by name.
            var pictures = new[]
            {
                picBackground1 = new System.Windows.Forms.PictureBox(), picBackground2 = new System.Windows.Forms.PictureBox(), picBackground3 = new System.Windows.Forms.PictureBox(),
                picBackground4 = new System.Windows.Forms.PictureBox(), picBackground5 = new System.Windows.Forms.PictureBox(), picBackground6 = new System.Windows.Forms.PictureBox(),
                picBackground7 = new System.Windows.Forms.PictureBox(), picBackground8 = new System.Windows.Forms.PictureBox(), picBackground9 = new System.Windows.Forms.PictureBox(),
                picBackground10 = new System.Windows.Forms.PictureBox(), picBackground11 = new System.Windows.Forms.PictureBox(), picBackground12 = new System.Windows.Forms.PictureBox(),
                picBackground13 = new System.Windows.Forms.PictureBox(), picBackground14 = new System.Windows.Forms.PictureBox(), picBackground15 = new System.Windows.Forms.PictureBox(),
                picBackground16 = new System.Windows.Forms.PictureBox(), picBackground17 = new System.Windows.Forms.PictureBox()
            };
            for (int i = 0; i < pictures.Length; i++)
            {
                // Thumbnails flow six to a row on a 90-pixel pitch with 84-pixel boxes, leaving
                // 6-pixel gaps. For example, index 16 lands in column 16 % 6 = 4 and row 16 / 6 =
                // 2, at x 368 and y 188. The third row's bottom at 272 clears the rotation row at
                // 290.
                Add(page, pictures[i], 8 + (i % 6) * 90, 8 + (i / 6) * 90, 84);
                pictures[i].Height = 84;
                // Zoom scales each image to fit the 84-pixel square while keeping its aspect
                // ratio.
                pictures[i].SizeMode = PictureBoxSizeMode.Zoom;
                pictures[i].Cursor = Cursors.Hand;
                // All thumbnails share one MouseEnter handler and one Click handler, which receive
                // the box concerned as sender.
                pictures[i].MouseEnter += picBackground_MouseEnter;
                pictures[i].Click += picBackground_Click;
            }
            label51 = Caption(page, "Rotation", 8, 290);
            combo_RotateType = Add(page, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 160, 290, 140);
            combo_RotateType.SelectedIndexChanged += combo_RotateType_SelectedIndexChanged;
        }

        /// <summary>
        /// Alarm settings give the low and the high limit each an on switch, a color and a limit
        /// slider. Then come blinking, layer transparency, the frontier style lists and four
        /// frontier slider rows spaced 36 pixels apart.
        /// </summary>
        private void InitializeAlarmTab(Control page)
        {
            chAlarmLowActive = Add(page, new CheckBox { Text = "Low alarm" }, 8, 10, 140);
            chAlarmLowActive.CheckedChanged += chAlarmLowActive_CheckedChanged;
            label73 = Caption(page, "Color", 290, 10);
            ucAlarmLowColor = Add(page, new UltraColorPicker(), 400, 10, 110);
            ucAlarmLowColor.ColorChanged += ucAlarmLowColor_ColorChanged;
            label74 = Caption(page, "Low limit", 8, 40);
            // The limits use TrackBarDouble with NumericUpDownDouble. Slider applies its
            // TrackBar-only settings just when the bar is a TrackBar, so the height of 30 is the
            // one Slider setting these bars always get.
            Slider(page, 40, trAlarmLow = new TrackBarDouble(), nuAlarmLow = new NumericUpDownDouble());
            trAlarmLow.ValueChanged += trAlarmLow_ValueChanged;
            nuAlarmLow.ValueChanged += nuAlarmLow_ValueChanged;

            chAlarmHighActive = Add(page, new CheckBox { Text = "High alarm" }, 8, 80, 140);
            chAlarmHighActive.CheckedChanged += chAlarmHighActive_CheckedChanged;
            label66 = Caption(page, "Color", 290, 80);
            ucAlarmHighColor = Add(page, new UltraColorPicker(), 400, 80, 110);
            // The high alarm color uses ValueChanged, while the low alarm color above uses
            // ColorChanged.
            ucAlarmHighColor.ValueChanged += ucAlarmHighColor_ValueChanged;
            label72 = Caption(page, "High limit", 8, 110);
            Slider(page, 110, trAlarmHigh = new TrackBarDouble(), nuAlarmHigh = new NumericUpDownDouble());
            trAlarmHigh.ValueChanged += trAlarmHigh_ValueChanged;
            nuAlarmHigh.ValueChanged += nuAlarmHigh_ValueChanged;

            chAlarmBlinking = Add(page, new CheckBox { Text = "Blinking" }, 8, 150, 140);
            chAlarmBlinking.CheckedChanged += chAlarmBlinking_CheckedChanged;
            label1 = Caption(page, "Layer transparency", 8, 180);
            Slider(page, 180, trAlarmLayerColorTransparency = new TrackBar { Maximum = 100 }, nuAlarmLayerColorTransparency = new NumericUpDownDouble { Maximum = 100 });
            label55 = Caption(page, "%", 480, 180);
            trAlarmLayerColorTransparency.ValueChanged += trAlarmLayerColorTransparency_ValueChanged;
            nuAlarmLayerColorTransparency.ValueChanged += nuAlarmLayerColorTransparency_ValueChanged;

            label57 = Caption(page, "Frontier style", 8, 220);
            // Like the arrow lists, these DropDownList combos are created empty here.
            cAlarmFrontiersStyle = Add(page, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 160, 220, 110);
            cAlarmFrontiersStyle.SelectedIndexChanged += cAlarmFrontiersStyle_SelectedIndexChanged;
            label58 = Caption(page, "Dash style", 290, 220);
            cAlarmFrontiersDashStyle = Add(page, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 400, 220, 110);
            cAlarmFrontiersDashStyle.SelectedIndexChanged += cAlarmFrontiersDashStyle_SelectedIndexChanged;

            label67 = Caption(page, "Frontier transparency", 8, 256);
            Slider(page, 256, trAlarmFrontiersColorTransparency = new TrackBar { Maximum = 100 }, nuAlarmFrontiersColorTransparency = new NumericUpDownDouble { Maximum = 100 });
            label68 = Caption(page, "%", 480, 256);
            trAlarmFrontiersColorTransparency.ValueChanged += trAlarmFrontiersColorTransparency_ValueChanged;
            nuAlarmFrontiersColorTransparency.ValueChanged += nuAlarmFrontiersColorTransparency_ValueChanged;
            label69 = Caption(page, "Frontier height", 8, 292);
            // Frontier height and width are limited to 0 to 50 on both the bar and the box.
            Slider(page, 292, trAlarmFrontiersHeight = new TrackBar { Maximum = 50 }, nuAlarmFrontiersHeight = new NumericUpDownDouble { Maximum = 50 });
            lUnitAlarmFrontiersHeight = Caption(page, "px", 480, 292);
            trAlarmFrontiersHeight.ValueChanged += trAlarmFrontiersHeight_ValueChanged;
            nuAlarmFrontiersHeight.ValueChanged += nuAlarmFrontiersHeight_ValueChanged;
            label70 = Caption(page, "Frontier width", 8, 328);
            Slider(page, 328, trAlarmFrontiersWidth = new TrackBar { Maximum = 50 }, nuAlarmFrontiersWidth = new NumericUpDownDouble { Maximum = 50 });
            lUnitAlarmFrontiersWidth = Caption(page, "px", 480, 328);
            trAlarmFrontiersWidth.ValueChanged += trAlarmFrontiersWidth_ValueChanged;
            nuAlarmFrontiersWidth.ValueChanged += nuAlarmFrontiersWidth_ValueChanged;
            label71 = Caption(page, "Frontier radius", 8, 364);
            Slider(page, 364, trAlarmFrontiersRadius = new TrackBar(), nuAlarmFrontiersRadius = new NumericUpDown());
            lUnitAlarmFrontiersRadius = Caption(page, "px", 480, 364);
            trAlarmFrontiersRadius.ValueChanged += trAlarmFrontiersRadius_ValueChanged;
            nuAlarmFrontiersRadius.ValueChanged += nuAlarmFrontiersRadius_ValueChanged;
        }

        /// <summary>
        /// Three 170-pixel group boxes on a 174-pixel pitch (y 4, 178 and 352) hold the channel
        /// name, channel unit and value settings. Controls inside each group use coordinates
        /// relative to the group, so the same x and y values repeat in all three.
        /// </summary>
        private void InitializeTextsTab(Control page)
        {
            groupBox1 = Add(page, new GroupBox { Text = "Channel name", Height = 170 }, 8, 4, 542);
            chChannelDescriptionVisible = Add(groupBox1, new CheckBox { Text = "Visible" }, 8, 18, 100);
            chChannelDescriptionVisible.CheckedChanged += chVisibleChannelDescription_CheckedChanged;
            label82 = Caption(groupBox1, "Text", 120, 18);
            txtChannelDescription = Add(groupBox1, new TextBox(), 160, 18, 300);
            txtChannelDescription.TextChanged += txtChannelDescription_TextChanged;
            label79 = Caption(groupBox1, "Font", 8, 48);
            txtChannelDescriptionFont = Add(groupBox1, new TextBox { ReadOnly = true }, 160, 48, 300);
            // The "..." button at x 466 sits 6 pixels right of the 300-pixel font box, which ends
            // at 460, and one pixel higher than it.
            btnChannelDescriptionFont = Add(groupBox1, new System.Windows.Forms.Button { Text = "..." }, 466, 47, 34);
            btnChannelDescriptionFont.Click += btnChannelDescriptionFont_Click;
            label80 = Caption(groupBox1, "Position X", 8, 80);
            // Position bars run 0 to 100 percent, and the boxes use the NumericUpDown default
            // maximum of 100.
            Slider(groupBox1, 80, trChannelDescriptionX = new TrackBar { Maximum = 100 }, nuChannelDescriptionX = new NumericUpDown());
            lUnitChannelDescriptionX = Caption(groupBox1, "%", 480, 80);
            label81 = Caption(groupBox1, "Position Y", 8, 120);
            Slider(groupBox1, 120, trChannelDescriptionY = new TrackBar { Maximum = 100 }, nuChannelDescriptionY = new NumericUpDown());
            lUnitChannelDescriptionY = Caption(groupBox1, "%", 480, 120);
            // Unlike the center pair on the scale tab, X and Y here each have their own bar
            // handler and their own box handler.
            trChannelDescriptionX.ValueChanged += trChannelDescriptionX_ValueChanged;
            trChannelDescriptionY.ValueChanged += trChannelDescriptionY_ValueChanged;
            nuChannelDescriptionX.ValueChanged += nuChannelDescriptionX_ValueChanged;
            nuChannelDescriptionY.ValueChanged += nuChannelDescriptionY_ValueChanged;

            groupBox2 = Add(page, new GroupBox { Text = "Channel unit", Height = 170 }, 8, 178, 542);
            chCannelUnitVisible = Add(groupBox2, new CheckBox { Text = "Visible" }, 8, 18, 100);
            chCannelUnitVisible.CheckedChanged += chCannelUnitVisible_CheckedChanged;
            label63 = Caption(groupBox2, "Text", 120, 18);
            txtChannelUnit = Add(groupBox2, new TextBox(), 160, 18, 300);
            txtChannelUnit.TextChanged += txtChannelUnit_TextChanged;
            label60 = Caption(groupBox2, "Font", 8, 48);
            txtChannelUnitFont = Add(groupBox2, new TextBox { ReadOnly = true }, 160, 48, 300);
            btnChannelUnitFont = Add(groupBox2, new System.Windows.Forms.Button { Text = "..." }, 466, 47, 34);
            btnChannelUnitFont.Click += btnChannelUnitFont_Click;
            label61 = Caption(groupBox2, "Position X", 8, 80);
            Slider(groupBox2, 80, trChannelUnitX = new TrackBar { Maximum = 100 }, nuChannelUnitX = new NumericUpDown());
            lUnitChannelUnitX = Caption(groupBox2, "%", 480, 80);
            label62 = Caption(groupBox2, "Position Y", 8, 120);
            Slider(groupBox2, 120, trChannelUnitY = new TrackBar { Maximum = 100 }, nuChannelUnitY = new NumericUpDown());
            lUnitChannelUnitY = Caption(groupBox2, "%", 480, 120);
            trChannelUnitX.ValueChanged += trChannelUnitX_ValueChanged;
            trChannelUnitY.ValueChanged += trChannelUnitY_ValueChanged;
            nuChannelUnitX.ValueChanged += nuChannelUnitX_ValueChanged;
            nuChannelUnitY.ValueChanged += nuChannelUnitY_ValueChanged;

            // The value group has no text box. Its font row sits at the same y 48 as in the other
            // groups, leaving the row at 18 to the Visible check alone.
            groupBox3 = Add(page, new GroupBox { Text = "Value", Height = 170 }, 8, 352, 542);
            chValueVisible = Add(groupBox3, new CheckBox { Text = "Visible" }, 8, 18, 100);
            chValueVisible.CheckedChanged += chValueVisible_CheckedChanged;
            label77 = Caption(groupBox3, "Font", 8, 48);
            txtValueFont = Add(groupBox3, new TextBox { ReadOnly = true }, 160, 48, 300);
            btnValueFont = Add(groupBox3, new System.Windows.Forms.Button { Text = "..." }, 466, 47, 34);
            btnValueFont.Click += btnValueFont_Click;
            label64 = Caption(groupBox3, "Position X", 8, 80);
            Slider(groupBox3, 80, trValuePositionX = new TrackBar { Maximum = 100 }, nuValuePositionX = new NumericUpDown());
            lUnitValuePositionsX = Caption(groupBox3, "%", 480, 80);
            label65 = Caption(groupBox3, "Position Y", 8, 120);
            Slider(groupBox3, 120, trValuePositionY = new TrackBar { Maximum = 100 }, nuValuePositionY = new NumericUpDown());
            lUnitValuePositionsY = Caption(groupBox3, "%", 480, 120);
            trValuePositionX.ValueChanged += trValuePositionX_ValueChanged;
            trValuePositionY.ValueChanged += trValuePositionY_ValueChanged;
            nuValuePositionX.ValueChanged += nuValuePositionX_ValueChanged;
            nuValuePositionY.ValueChanged += nuValuePositionY_ValueChanged;
        }

        /// <summary>
        /// Creates a page and a tab bound to it through the tab's TabPage property, then parents
        /// the page in ultraTabControl1, which must already exist. The tab is not added to the Tabs
        /// collection here. InitializeComponent adds all the tabs at once through each page's Tab,
        /// which fixes the visible order.
        /// </summary>
        private UltraTabPageControl AddPage(string text)
        {
            var page = new UltraTabPageControl();
            new UltraTab { Text = text }.TabPage = page;
            ultraTabControl1.Controls.Add(page);
            return page;
        }

        /// <summary>
        /// The handlers shared by the segment grids.
        /// </summary>
        private void WireGrid(UltraGrid grid)
        {
            // Both grids attach these same methods, so each call can tell which grid raised it
            // only from the sender argument.
            grid.AfterCellListCloseUp += Grid_AfterCellListCloseUp;
            grid.CellChange += Grid_CellChange;
            grid.KeyDown += Grid_KeyDown;
        }

        /// <summary>
        /// A track bar and the numeric box that shows the same setting, side by side.
        /// </summary>
        internal static void Slider(Control parent, int y, Control trackBar, Control numeric)
        {
            // The pattern test lets callers pass a TrackBarDouble or any other control as the bar;
            // the TrackBar-only settings are skipped for those.
            if (trackBar is TrackBar bar)
            {
                // AutoSize is turned off because a horizontal TrackBar with AutoSize on keeps its
                // own height, which would override the Height of 30 set below. Ticks are hidden as
                // well.
                bar.AutoSize = false;
                bar.TickStyle = TickStyle.None;
            }
            trackBar.Height = 30;
            // Every slider row uses the same columns. The bar starts at x 160 and is 240 wide,
            // ending at 400; the box starts at 405 and is 70 wide, ending at 475; callers put the
            // unit caption at 480. The box sits 2 pixels lower than the bar.
            Add(parent, trackBar, 160, y, 240);
            Add(parent, numeric, 405, y + 2, 70);
        }

        internal static System.Windows.Forms.Label Caption(Control parent, string text, int x, int y)
        {
            // A width of 0 makes Add leave the width alone, so AutoSize fits the label to its
            // text. The 3-pixel drop lowers the caption relative to an editor placed at the same
            // y.
            return Add(parent, new System.Windows.Forms.Label { Text = text, AutoSize = true }, x, y + 3, 0);
        }

        internal static T Add<T>(Control parent, T control, int x, int y, int width) where T : Control
        {
            // Returns the control as its own type T, so callers can create, place and store a
            // typed field in one expression. A width of zero or less leaves the control's width
            // unchanged, which Caption relies on.
            control.Location = new Point(x, y);
            if (width > 0)
            {
                control.Width = width;
            }
            // The control joins its parent only after its location and width are set.
            parent.Controls.Add(control);
            return control;
        }
    }
}
