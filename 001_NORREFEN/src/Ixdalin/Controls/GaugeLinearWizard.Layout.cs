/*
 * Builds the wizard's controls in code. Each control is created, put on its parent through Add or
 * Caption, sized, and then wired to a handler. InitializeComponent creates the preview panels and
 * the test-value track bar, then the tab control. It asks AddPage for each page, fills each page
 * through its own Initialize...Tab method, and finally sizes the form from the tab control's
 * bounds. Two controls that edit one setting, a track bar and a number box, are built together
 * through Slider, and each of the two gets its own handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using static NORREFEN.Ixdalin.Controls.GaugeWizard;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Layout of the linear gauge wizard in its horizontal form: the preview strip with the test
    /// value below it, then the settings in seven tabs, OK and Cancel below. SetWindowStyle moves
    /// preview, value and tabs for a vertical gauge. Every control is given its range before its
    /// handler is attached.
    /// </summary>
    internal partial class GaugeLinearWizard
    {
        /// <summary>
        /// Pages are created in one order and their tabs added in another; AddRange alone sets the
        /// order of the tab strip, so the numbers in the page field names do not follow the visible
        /// tab order. AddPage must run for every page before AddRange, since AddRange reaches each
        /// tab through the page's Tab. The form size is read from ultraTabControl after it is
        /// placed and sized, so resizing the tab control changes the form's size.
        /// ResumeLayout(false) ends the suspended batch without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();

            pGaugeLinearBackground = Add(this, new System.Windows.Forms.Panel { BorderStyle = BorderStyle.FixedSingle }, 9, 100, 600);
            pGaugeLinearBackground.Height = 128;
            pGaugeLinear = Add(pGaugeLinearBackground, new System.Windows.Forms.Panel(), 102, 28, 403);
            pGaugeLinear.Height = 77;
            trValue = Add(this, new TrackBarDouble(), 9, 231, 600);
            trValue.Height = 45;
            trValue.ValueChanged += trValue_ValueChanged;

            ultraTabControl = Add(this, new UltraTabControl(), 9, 282, 600);
            ultraTabControl.Height = 430;
            ultraTabPageControl1 = AddPage("Scale");
            ultraTabPageControl2 = AddPage("Scale segments");
            ultraTabPageControl8 = AddPage("Color segments");
            ultraTabPageControl3 = AddPage("Value");
            ultraTabPageControl6 = AddPage("Alarm");
            ultraTabPageControl5 = AddPage("Texts");
            ultraTabPageControl4 = AddPage("Background");
            ultraTabControl.Tabs.AddRange(new[] { ultraTabPageControl1.Tab, ultraTabPageControl2.Tab, ultraTabPageControl8.Tab, ultraTabPageControl3.Tab, ultraTabPageControl6.Tab, ultraTabPageControl5.Tab, ultraTabPageControl4.Tab });

            InitializeScaleTab(ultraTabPageControl1);
            InitializeScaleSegmentsTab(ultraTabPageControl2);
            InitializeColorSegmentsTab(ultraTabPageControl8);
            InitializeValueTab(ultraTabPageControl3);
            InitializeAlarmTab(ultraTabPageControl6);
            InitializeTextsTab(ultraTabPageControl5);
            InitializeBackgroundTab(ultraTabPageControl4);

            btnOK = Add(this, new UltraButton { Text = "OK", DialogResult = DialogResult.OK }, 453, 720, 75);
            btnCancel = Add(this, new UltraButton { Text = "Cancel", DialogResult = DialogResult.Cancel }, 534, 720, 75);
            btnOK.Anchor = btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Size = new Size(ultraTabControl.Right + 15, ultraTabControl.Bottom + btnOK.Height + 50);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Linear Gauge Wizard";
            ResumeLayout(false);
        }

        private void InitializeScaleTab(Control page)
        {
            label53 = Caption(page, "Orientation", 8, 10);
            cOrientation = Add(page, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 160, 10, 110);
            cOrientation.SelectedIndexChanged += cOrientation_SelectedIndexChanged;
            chAutoScale = Add(page, new CheckBox { Text = "Auto scale" }, 290, 10, 140);
            chAutoScale.CheckedChanged += chAutoScale_CheckedChanged;

            label5 = Caption(page, "Minimum", 8, 40);
            nuScaleMin = Add(page, new NumericUpDownDouble(), 160, 40, 110);
            nuScaleMin.ValueChanged += nuScaleMin_ValueChanged;
            label13 = Caption(page, "Maximum", 290, 40);
            // Minimum and maximum are separate boxes; nothing in the layout keeps one below the
            // other.
            nuScaleMax = Add(page, new NumericUpDownDouble(), 440, 40, 110);
            nuScaleMax.ValueChanged += nuScaleMax_ValueChanged;

            label3 = Caption(page, "Interval", 8, 70);
            // The interval box gets no range here and keeps the defaults of its type.
            nuScaleInterval = Add(page, new NumericUpDownDouble(), 160, 70, 110);
            nuScaleInterval.ValueChanged += nuScaleInterval_ValueChanged;
            label17 = Caption(page, "Decimal places", 290, 70);
            // Decimal places run from NumericUpDown's default minimum of 0 up to 6.
            nuScaleDecimalPlaces = Add(page, new NumericUpDown { Maximum = 6 }, 440, 70, 110);
            nuScaleDecimalPlaces.ValueChanged += nuScaleDecimalPlaces_ValueChanged;

            label14 = Caption(page, "Unit", 8, 100);
            txtScaleUnit = Add(page, new TextBox(), 160, 100, 110);
            txtScaleUnit.TextChanged += txtScaleUnit_TextChanged;
            label71 = Caption(page, "Description factor", 290, 100);
            // Minimum is set before Maximum in the initializer, and the range allows negative
            // factors down to -1000.
            nuScaleDescriptionConversion = Add(page, new NumericUpDownDouble { Minimum = -1000, Maximum = 1000 }, 440, 100, 110);
            nuScaleDescriptionConversion.ValueChanged += nuScaleDescriptionConversion_ValueChanged;

            label50 = Caption(page, "Color", 8, 130);
            ucScaleColor = Add(page, new UltraColorPicker(), 160, 130, 110);
            ucScaleColor.ValueChanged += ucScaleColor_ValueChanged;
            label15 = Caption(page, "Height", 290, 130);
            // Heights go up to 200; segment width, segment height and value height use the same
            // cap.
            nuScaleHeight = Add(page, new NumericUpDown { Maximum = 200 }, 440, 130, 110);
            nuScaleHeight.ValueChanged += nuScaleheight_ValueChanged;

            label1 = Caption(page, "Transparency", 8, 164);
            // Track bar and number box share the 0..100 range, so every track position has a
            // matching box value.
            Slider(page, 164, trScaleColorTransparency = new TrackBar { Maximum = 100 }, nuScaleColorTransparency = new NumericUpDownDouble { Maximum = 100 });
            label2 = Caption(page, "%", 480, 164);
            trScaleColorTransparency.ValueChanged += trScaleColorTransparency_ValueChanged;
            nuScaleColorTransparency.ValueChanged += nuScaleColorTransparency_ValueChanged;

            label4 = Caption(page, "Length", 8, 200);
            // The number box keeps NumericUpDown's default range of 0 to 100, which matches the
            // track bar's Maximum of 100.
            Slider(page, 200, trScaleLengthPercent = new TrackBar { Maximum = 100 }, nuScaleLength = new NumericUpDown());
            lUnitScaleLength = Caption(page, "%", 480, 200);
            trScaleLengthPercent.ValueChanged += trScaleLengthPercent_ValueChanged;
            nuScaleLength.ValueChanged += nuScaleLength_ValueChanged;
            label6 = Caption(page, "Position along", 8, 236);
            Slider(page, 236, trScaleOriginX = new TrackBar { Maximum = 100 }, nuScalePositionX = new NumericUpDown());
            lUnitScalePositionX = Caption(page, "%", 480, 236);
            trScaleOriginX.ValueChanged += trScaleOriginX_ValueChanged;
            nuScalePositionX.ValueChanged += nuScalePositionX_ValueChanged;
            label16 = Caption(page, "Position across", 8, 272);
            Slider(page, 272, trScaleOriginY = new TrackBar { Maximum = 100 }, nuScalePositionY = new NumericUpDown());
            lUnitScalePositionY = Caption(page, "%", 480, 272);
            trScaleOriginY.ValueChanged += trScaleOriginY_ValueChanged;
            nuScalePositionY.ValueChanged += nuScalePositionY_ValueChanged;

            chScaleDescriptionVisible = Add(page, new CheckBox { Text = "Show description" }, 8, 312, 140);
            chScaleDescriptionVisible.CheckedChanged += chScaleDescriptionVisible_CheckedChanged;
            label18 = Caption(page, "Description color", 290, 312);
            ucScaleDescriptionColor = Add(page, new UltraColorPicker(), 440, 312, 110);
            ucScaleDescriptionColor.ValueChanged += ucScaleDescriptionColor_ValueChanged;
            label60 = Caption(page, "Description side", 8, 342);
            cScaleDescriptionOrientation = Add(page, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 160, 342, 110);
            cScaleDescriptionOrientation.SelectedIndexChanged += cScaleDescriptionOrientation_SelectedIndexChanged;
            label61 = Caption(page, "Description alignment", 290, 342);
            cDescriptionOrientation = Add(page, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 440, 342, 110);
            cDescriptionOrientation.SelectedIndexChanged += cDescriptionOrientation_SelectedIndexChanged;
            label80 = Caption(page, "Description font", 8, 372);
            // The font box is read-only; the font changes only through the button next to it.
            txtScaleDescriptionFont = Add(page, new TextBox { ReadOnly = true }, 160, 372, 350);
            btnScaleDescriptionFont = Add(page, new System.Windows.Forms.Button { Text = "..." }, 516, 371, 34);
            btnScaleDescriptionFont.Click += btnScaleDescriptionFont_Click;
        }

        private void InitializeScaleSegmentsTab(Control page)
        {
            label20 = Caption(page, "Width", 8, 10);
            nuScaleSegmentsWidth = Add(page, new NumericUpDown { Maximum = 200 }, 160, 10, 110);
            nuScaleSegmentsWidth.ValueChanged += nuScaleSegmentsWidth_ValueChanged;
            label19 = Caption(page, "Height", 290, 10);
            nuScaleSegmentsHeight = Add(page, new NumericUpDown { Maximum = 200 }, 440, 10, 110);
            nuScaleSegmentsHeight.ValueChanged += nuScaleSegmentsHeight_ValueChanged;

            label21 = Caption(page, "Color", 8, 40);
            ucScaleSegmentsColor = Add(page, new UltraColorPicker(), 160, 40, 110);
            // This picker is watched through ColorChanged, while the scale colour picker on the
            // first tab is watched through ValueChanged; each is wired to the event its handler is
            // written for.
            ucScaleSegmentsColor.ColorChanged += ucScaleSegmentsColor_ColorChanged;
            label22 = Caption(page, "Transparency", 8, 72);
            Slider(page, 72, trScaleSegmentsColorTransparency = new TrackBar { Maximum = 100 }, nuScaleSegmentsColorTransparency = new NumericUpDownDouble { Maximum = 100 });
            label23 = Caption(page, "%", 480, 72);
            trScaleSegmentsColorTransparency.ValueChanged += trScaleSegmentsColorTransparency_ValueChanged;
            nuScaleSegmentsColorTransparency.ValueChanged += nuScaleSegmentsColorTransparency_ValueChanged;

            chScaleSegmentsBorderVisible = Add(page, new CheckBox { Text = "Border" }, 8, 112, 140);
            chScaleSegmentsBorderVisible.CheckedChanged += chScaleSegmentsBorderVisible_CheckedChanged;
            label24 = Caption(page, "Border color", 8, 142);
            ucScaleSegmentsBorderColor = Add(page, new UltraColorPicker(), 160, 142, 110);
            ucScaleSegmentsBorderColor.ColorChanged += ucScaleSegmentsBorderColor_ColorChanged;
            label25 = Caption(page, "Border transparency", 8, 174);
            Slider(page, 174, trScaleSegmentsBorderColorTransparency = new TrackBar { Maximum = 100 }, nuScaleSegmentsBorderColorTransparency = new NumericUpDownDouble { Maximum = 100 });
            label39 = Caption(page, "%", 480, 174);
            trScaleSegmentsBorderColorTransparency.ValueChanged += trScaleSegmentsBorderColorTransparency_ValueChanged;
            nuScaleSegmentsBorderColorTransparency.ValueChanged += nuScaleSegmentsBorderColorTransparency_ValueChanged;
        }

        private void InitializeColorSegmentsTab(Control page)
        {
            // These check boxes are UltraCheckEditor controls, not CheckBox, and report through
            // their own CheckedChanged.
            ucColorSegmentsVisible = Add(page, new UltraCheckEditor { Text = "Show color segments" }, 8, 8, 200);
            ucColorSegmentsVisible.CheckedChanged += ucColorSegmentsVisible_CheckedChanged;
            ucColorSegmentsBorderVisible = Add(page, new UltraCheckEditor { Text = "Show segment borders" }, 220, 8, 200);
            ucColorSegmentsBorderVisible.CheckedChanged += ucColorSegmentsBorderVisible_CheckedChanged;
            // Column setup is left to the InitializeLayout handler; the handlers below cover
            // editing, row activation and deletion.
            gridColorSegments = Add(page, new UltraGrid(), 8, 36, 582);
            gridColorSegments.Height = 300;
            gridColorSegments.InitializeLayout += gridColorSegments_InitializeLayout;
            gridColorSegments.AfterCellUpdate += gridColorSegments_AfterCellUpdate;
            gridColorSegments.AfterRowActivate += gridColorSegments_AfterRowActivate;
            // Deletion is watched on both sides of the removal, before and after the rows go.
            gridColorSegments.BeforeRowsDeleted += gridColorSegments_BeforeRowsDeleted;
            gridColorSegments.AfterRowsDeleted += gridColorSegments_AfterRowsDeleted;
            gridColorSegments.AfterCellListCloseUp += Grid_AfterCellListCloseUp;
            gridColorSegments.CellChange += Grid_CellChange;
            gridColorSegments.Error += Grid_Error;
            gridColorSegments.KeyDown += Grid_KeyDown;
            btnAddColorSegment = Add(page, new UltraButton { Text = "Add" }, 434, 342, 75);
            btnAddColorSegment.Click += btnAddColorSegment_Click;
            btnColorSegmentDelete = Add(page, new UltraButton { Text = "Delete" }, 515, 342, 75);
            btnColorSegmentDelete.Click += btnColorSegmentDelete_Click;
        }

        private void InitializeValueTab(Control page)
        {
            label46 = Caption(page, "Color", 8, 10);
            ucValueColor = Add(page, new UltraColorPicker(), 160, 10, 110);
            ucValueColor.ColorChanged += ucValueColor_ColorChanged;
            label48 = Caption(page, "Height", 290, 10);
            nuValueHeight = Add(page, new NumericUpDown { Maximum = 200 }, 440, 10, 110);
            nuValueHeight.ValueChanged += nuValueHeight_ValueChanged;
            label47 = Caption(page, "Transparency", 8, 44);
            // Same 0..100 pairing as the other transparency sliders.
            Slider(page, 44, trValueColorTransparency = new TrackBar { Maximum = 100 }, nuValueColorTransparency = new NumericUpDownDouble { Maximum = 100 });
            label79 = Caption(page, "%", 480, 44);
            trValueColorTransparency.ValueChanged += trValueColorTransparency_ValueChanged;
            nuValueColorTransparency.ValueChanged += nuValueColorTransparency_ValueChanged;
            label32 = Caption(page, "Value alignment", 8, 84);
            cValueOrientation = Add(page, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 160, 84, 110);
            cValueOrientation.SelectedIndexChanged += cValueOrientation_SelectedIndexChanged;
            chThermometerMode = Add(page, new CheckBox { Text = "Thermometer" }, 8, 116, 140);
            chThermometerMode.CheckedChanged += chThermometerMode_CheckedChanged;
        }

        private void InitializeAlarmTab(Control page)
        {
            chAlarmLowActive = Add(page, new CheckBox { Text = "Low alarm" }, 8, 10, 140);
            chAlarmLowActive.CheckedChanged += chAlarmLowActive_CheckedChanged;
            label34 = Caption(page, "Color", 290, 10);
            ucAlarmLowColor = Add(page, new UltraColorPicker(), 440, 10, 110);
            ucAlarmLowColor.ColorChanged += ucAlarmLowColor_ColorChanged;
            label44 = Caption(page, "Low limit", 8, 40);
            // The alarm limit pairs use the double variants and get no range here, unlike the
            // percent pairs on the other tabs.
            Slider(page, 40, trAlarmLow = new TrackBarDouble(), nuAlarmLow = new NumericUpDownDouble());
            trAlarmLow.ValueChanged += trAlarmLow_ValueChanged;
            nuAlarmLow.ValueChanged += nuAlarmLow_ValueChanged;

            chAlarmHighActive = Add(page, new CheckBox { Text = "High alarm" }, 8, 80, 140);
            chAlarmHighActive.CheckedChanged += chAlarmHighActive_CheckedChanged;
            label45 = Caption(page, "Color", 290, 80);
            ucAlarmHighColor = Add(page, new UltraColorPicker(), 440, 80, 110);
            // The high colour picker reports through ValueChanged, the low one above through
            // ColorChanged.
            ucAlarmHighColor.ValueChanged += ucAlarmHighColor_ValueChanged;
            label40 = Caption(page, "High limit", 8, 110);
            Slider(page, 110, trAlarmHigh = new TrackBarDouble(), nuAlarmHigh = new NumericUpDownDouble());
            trAlarmHigh.ValueChanged += trAlarmHigh_ValueChanged;
            nuAlarmHigh.ValueChanged += nuAlarmHigh_ValueChanged;

            chAlarmBlinking = Add(page, new CheckBox { Text = "Blinking" }, 8, 150, 140);
            chAlarmBlinking.CheckedChanged += chAlarmBlinking_CheckedChanged;
            label31 = Caption(page, "Layer transparency", 8, 180);
            Slider(page, 180, trAlarmLayerColorTransparency = new TrackBar { Maximum = 100 }, nuAlarmLayerColorTransparency = new NumericUpDownDouble { Maximum = 100 });
            label49 = Caption(page, "%", 480, 180);
            trAlarmLayerColorTransparency.ValueChanged += trAlarmLayerColorTransparency_ValueChanged;
            nuAlarmLayerColorTransparency.ValueChanged += nuAlarmLayerColorTransparency_ValueChanged;

            label59 = Caption(page, "Frontier style", 8, 220);
            // Both frontier combo boxes are drop-down lists, so only listed items can be chosen;
            // no items are added here.
            cAlarmFrontiersStyle = Add(page, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 160, 220, 110);
            cAlarmFrontiersStyle.SelectedIndexChanged += cAlarmFrontiersStyle_SelectedIndexChanged;
            label43 = Caption(page, "Dash style", 290, 220);
            cAlarmFrontiersDashStyle = Add(page, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 440, 220, 110);
            cAlarmFrontiersDashStyle.SelectedIndexChanged += cAlarmFrontiersDashStyle_SelectedIndexChanged;

            label42 = Caption(page, "Frontier transparency", 8, 256);
            Slider(page, 256, trAlarmFrontiersColorTransparency = new TrackBar { Maximum = 100 }, nuAlarmFrontiersColorTransparency = new NumericUpDownDouble { Maximum = 100 });
            label41 = Caption(page, "%", 480, 256);
            trAlarmFrontiersColorTransparency.ValueChanged += trAlarmFrontiersColorTransparency_ValueChanged;
            nuAlarmFrontiersColorTransparency.ValueChanged += nuAlarmFrontiersColorTransparency_ValueChanged;
            label33 = Caption(page, "Frontier height", 8, 292);
            // Frontier height and width pairs run 0 to 50, and their unit caption is px rather
            // than %.
            Slider(page, 292, trAlarmFrontiersHeight = new TrackBar { Maximum = 50 }, nuAlarmFrontiersHeight = new NumericUpDownDouble { Maximum = 50 });
            label38 = Caption(page, "px", 480, 292);
            trAlarmFrontiersHeight.ValueChanged += trAlarmFrontiersHeight_ValueChanged;
            nuAlarmFrontiersHeight.ValueChanged += nuAlarmFrontiersHeight_ValueChanged;
            label54 = Caption(page, "Frontier width", 8, 328);
            Slider(page, 328, trAlarmFrontiersWidth = new TrackBar { Maximum = 50 }, nuAlarmFrontiersWidth = new NumericUpDownDouble { Maximum = 50 });
            label73 = Caption(page, "px", 480, 328);
            trAlarmFrontiersWidth.ValueChanged += trAlarmFrontiersWidth_ValueChanged;
            nuAlarmFrontiersWidth.ValueChanged += nuAlarmFrontiersWidth_ValueChanged;
        }

        private void InitializeTextsTab(Control page)
        {
            // Each group box is 130 high; the three boxes are given 4, 136 and 268, steps of 132.
            groupBox1 = Add(page, new GroupBox { Text = "Channel name", Height = 130 }, 8, 4, 582);
            chChannelDescriptionVisible = Add(groupBox1, new CheckBox { Text = "Visible" }, 8, 18, 100);
            chChannelDescriptionVisible.CheckedChanged += chVisibleChannelDescription_CheckedChanged;
            label62 = Caption(groupBox1, "Text", 120, 18);
            txtChannelDescription = Add(groupBox1, new TextBox(), 160, 18, 200);
            txtChannelDescription.TextChanged += txtChannelDescription_TextChanged;
            txtChannelDescriptionFont = Add(groupBox1, new TextBox { ReadOnly = true }, 370, 18, 160);
            btnChannelDescriptionFont = Add(groupBox1, new System.Windows.Forms.Button { Text = "..." }, 536, 17, 34);
            btnChannelDescriptionFont.Click += btnChannelDescriptionFont_Click;
            label66 = Caption(groupBox1, "Position X", 8, 50);
            // Inside a group box the pairs use the box as parent, so their coordinates count from
            // the box, not from the page.
            Slider(groupBox1, 50, trChannelDescriptionX = new TrackBar { Maximum = 100 }, nuChannelDescriptionX = new NumericUpDown());
            lUnitChannelDescriptionX = Caption(groupBox1, "%", 480, 50);
            label67 = Caption(groupBox1, "Position Y", 8, 88);
            Slider(groupBox1, 88, trChannelDescriptionY = new TrackBar { Maximum = 100 }, nuChannelDescriptionY = new NumericUpDown());
            lUnitChannelDescriptionY = Caption(groupBox1, "%", 480, 88);
            trChannelDescriptionX.ValueChanged += trChannelDescriptionX_ValueChanged;
            trChannelDescriptionY.ValueChanged += trChannelDescriptionY_ValueChanged;
            nuChannelDescriptionX.ValueChanged += nuChannelDescriptionX_ValueChanged;
            nuChannelDescriptionY.ValueChanged += nuChannelDescriptionY_ValueChanged;

            groupBox2 = Add(page, new GroupBox { Text = "Channel unit", Height = 130 }, 8, 136, 582);
            chCannelUnitVisible = Add(groupBox2, new CheckBox { Text = "Visible" }, 8, 18, 100);
            chCannelUnitVisible.CheckedChanged += chCannelUnitVisible_CheckedChanged;
            label63 = Caption(groupBox2, "Text", 120, 18);
            txtChannelUnit = Add(groupBox2, new TextBox(), 160, 18, 200);
            txtChannelUnit.TextChanged += txtChannelUnit_TextChanged;
            txtChannelUnitFont = Add(groupBox2, new TextBox { ReadOnly = true }, 370, 18, 160);
            btnChannelUnitFont = Add(groupBox2, new System.Windows.Forms.Button { Text = "..." }, 536, 17, 34);
            btnChannelUnitFont.Click += btnChannelUnitFont_Click;
            label68 = Caption(groupBox2, "Position X", 8, 50);
            Slider(groupBox2, 50, trChannelUnitX = new TrackBar { Maximum = 100 }, nuChannelUnitX = new NumericUpDown());
            lUnitChannelUnitX = Caption(groupBox2, "%", 480, 50);
            label69 = Caption(groupBox2, "Position Y", 8, 88);
            Slider(groupBox2, 88, trChannelUnitY = new TrackBar { Maximum = 100 }, nuChannelUnitY = new NumericUpDown());
            lUnitChannelUnitY = Caption(groupBox2, "%", 480, 88);
            trChannelUnitX.ValueChanged += trChannelUnitX_ValueChanged;
            trChannelUnitY.ValueChanged += trChannelUnitY_ValueChanged;
            nuChannelUnitX.ValueChanged += nuChannelUnitX_ValueChanged;
            nuChannelUnitY.ValueChanged += nuChannelUnitY_ValueChanged;

            // The value group has no text box, only the font box and its button next to the Font
            // caption.
            groupBox3 = Add(page, new GroupBox { Text = "Value", Height = 130 }, 8, 268, 582);
            chValueVisible = Add(groupBox3, new CheckBox { Text = "Visible" }, 8, 18, 100);
            chValueVisible.CheckedChanged += chValueVisible_CheckedChanged;
            label77 = Caption(groupBox3, "Font", 120, 18);
            txtValueFont = Add(groupBox3, new TextBox { ReadOnly = true }, 370, 18, 160);
            btnValueFont = Add(groupBox3, new System.Windows.Forms.Button { Text = "..." }, 536, 17, 34);
            btnValueFont.Click += btnValueFont_Click;
            label64 = Caption(groupBox3, "Position X", 8, 50);
            Slider(groupBox3, 50, trValuePositionX = new TrackBar { Maximum = 100 }, nuValuePositionX = new NumericUpDown());
            lUnitValuePositionsX = Caption(groupBox3, "%", 480, 50);
            label65 = Caption(groupBox3, "Position Y", 8, 88);
            Slider(groupBox3, 88, trValuePositionY = new TrackBar { Maximum = 100 }, nuValuePositionY = new NumericUpDown());
            lUnitValuePositionsY = Caption(groupBox3, "%", 480, 88);
            trValuePositionX.ValueChanged += trValuePositionX_ValueChanged;
            trValuePositionY.ValueChanged += trValuePositionY_ValueChanged;
            nuValuePositionX.ValueChanged += nuValuePositionX_ValueChanged;
            nuValuePositionY.ValueChanged += nuValuePositionsY_ValueChanged;
        }

        private void InitializeBackgroundTab(Control page)
        {
            // The page itself also reports MouseEnter, apart from the pictures on it.
            page.MouseEnter += ultraTabPageControl4_MouseEnter;
            // Each array element assigns its field and yields the same PictureBox, so the array
            // and the five fields refer to the same objects.
            var pictures = new[]
            {
                picBackground1 = new System.Windows.Forms.PictureBox(), picBackground2 = new System.Windows.Forms.PictureBox(), picBackground3 = new System.Windows.Forms.PictureBox(),
                picBackground4 = new System.Windows.Forms.PictureBox(), picBackground5 = new System.Windows.Forms.PictureBox()
            };
            for (int i = 0; i < pictures.Length; i++)
            {
                // The pictures are given 8, 78, 148, 218 and 288, steps of 70, and each is set 64
                // high just below.
                Add(page, pictures[i], 8, 8 + i * 70, 400);
                pictures[i].Height = 64;
                pictures[i].SizeMode = PictureBoxSizeMode.Zoom;
                pictures[i].Cursor = Cursors.Hand;
                // All five pictures share one MouseEnter and one Click handler, so the handlers
                // can tell them apart only by sender.
                pictures[i].MouseEnter += picBackground_MouseEnter;
                pictures[i].Click += picBackground_Click;
            }
        }

        /// <summary>
        /// Returns the page so that the caller can keep it in a field and fill it.
        /// </summary>
        private UltraTabPageControl AddPage(string text)
        {
            var page = new UltraTabPageControl();
            // The tab is linked to the page through TabPage but not added to the tab control here;
            // InitializeComponent adds all tabs in one AddRange call.
            new UltraTab { Text = text }.TabPage = page;
            // The page joins the tab control's Controls at once, before its tab is in Tabs.
            ultraTabControl.Controls.Add(page);
            return page;
        }
    }
}
