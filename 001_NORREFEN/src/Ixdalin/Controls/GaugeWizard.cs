/*
 * Declares a Windows Forms dialog for gauge settings. It holds two segment DataTables, a few state
 * flags, a Gauge instance, and the tab pages, grids, spinners, track bars, color pickers, combo
 * boxes and picture boxes that make up its layout. Its only behaviour is the Gauge property. That
 * property pushes the form's MeasurementStateType onto the held gauge, clears the gauge's docking
 * and forces an immediate repaint before returning it. Callers should read Gauge only once the
 * state is final, because every read applies the current state and repaints again.
 */
using Infragistics.Win;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    internal partial class GaugeWizard : Form
    {
        #region Variables
        /// <summary>
        /// Created empty with the form, so this reference is non-null from construction, but it
        /// starts with no columns and no rows. It is a different instance from
        /// dtValueFollowSegments, so rows added to one table never appear in the other.
        /// </summary>
        DataTable dtColorSegments = new DataTable();
        /// <summary>
        /// Second, independent table, also created empty at construction; its schema and rows must
        /// be set up before anything reads columns from it.
        /// </summary>
        DataTable dtValueFollowSegments = new DataTable();
        /// <summary>
        /// No access modifier is given, so the field is private. It starts false explicitly.
        /// </summary>
        bool bDelete = false;
        /// <summary>
        /// Not initialized here, so it holds the enum's default value until assigned. Whatever
        /// value it has at the moment Gauge is read is the one copied onto the gauge.
        /// </summary>
        MeasurementStateTypes MeasurementStateType;
        /// <summary>
        /// Null until assigned. While it is null, the Gauge property returns null and applies no
        /// state, docking or repaint.
        /// </summary>
        Gauge uiGauge;
        /// <summary>
        /// Without an initializer this starts false, like bMaximumInitialized below. The two are
        /// separate fields, so one bound can be marked initialized while the other is still false.
        /// </summary>
        bool bMinimumInitialized;
        bool bMaximumInitialized;
        #endregion


        #region Controls
        /// <summary>
        /// Typed as the IContainer interface and not initialized here, so it is null until
        /// something assigns a container to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox picHeader;
        private System.Windows.Forms.TrackBar trScaleRadius;
        private System.Windows.Forms.TrackBar trScaleAngleDegrees;
        private System.Windows.Forms.TrackBar trScaleDegreesStart;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lUnitScaleRadius;
        private System.Windows.Forms.Label lUnitScaleAngleDegrees;
        private System.Windows.Forms.Label lUnitScaleDegreesStart;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        /// <summary>
        /// Tab control for the dialog's pages. ultraTabSharedControlsPage1 and the numbered
        /// UltraTabPageControl fields below are declared separately, and the number in each page's
        /// name does not follow declaration order (7 and 5 appear after 4).
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label lUnitOriginY;
        private System.Windows.Forms.Label lUnitOriginX;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker cArrowColor;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.CheckBox chArrowShow;
        /// <summary>
        /// Uses the NumericUpDownDouble type, as do nuScaleMin, nuScaleInterval,
        /// nuScaleDescriptionConversion and several alarm spinners. nuScaleDecimalPlaces and the
        /// position spinners use the framework NumericUpDown instead, so changing a field between
        /// the two types means checking every place its value is read or assigned.
        /// </summary>
        private System.Windows.Forms.NumericUpDownDouble nuScaleMax;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lUnitArrowLength;
        private System.Windows.Forms.NumericUpDownDouble nuScaleMin;
        private System.Windows.Forms.TrackBar trOriginX;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TrackBar trArrowLength;
        private System.Windows.Forms.TrackBar trOriginY;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown nuScaleDecimalPlaces;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.CheckBox chScaleDescriptionShow;
        private System.Windows.Forms.Label label18;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TrackBar trValueFollowSegments;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TrackBar trValueFollowSegmentWidth;
        private System.Windows.Forms.TrackBar trValueFollowSegmentRadius;
        private System.Windows.Forms.Label lUnitValueFollowSegmentWidth;
        private System.Windows.Forms.Label lUnitValueFollowSegmentRadius;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucValueFollowSegmentVisible;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucColorSegmentsVisible;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.NumericUpDown nuValueFollowSegmentGaps;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.NumericUpDown nuValueFollowBorderWidth;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private Infragistics.Win.Misc.UltraButton btnAddColorSegment;
        private Infragistics.Win.Misc.UltraButton btnColorSegmentDelete;
        /// <summary>
        /// Grid for color segments. gridValueFollowSegments on the next line is a separate grid,
        /// and each has its own add and delete buttons declared nearby.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid gridColorSegments;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridValueFollowSegments;
        private Infragistics.Win.Misc.UltraButton btnValueFollowSegmentDelete;
        private Infragistics.Win.Misc.UltraButton btnValueFollowSegmentAdd;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker cValueFollowBorderColor;
        private System.Windows.Forms.Label label25;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ultraColorPicker2;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Label label50;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ucScaleDescriptionColor;
        /// <summary>
        /// picBackground1 through picBackground17 are seventeen separate PictureBox fields, not an
        /// array. Code that must touch all of them has to name each one, and they are declared out
        /// of numeric order.
        /// </summary>
        private System.Windows.Forms.PictureBox picBackground1;
        private System.Windows.Forms.PictureBox picBackground2;
        private System.Windows.Forms.PictureBox picBackground11;
        private System.Windows.Forms.PictureBox picBackground10;
        private System.Windows.Forms.PictureBox picBackground9;
        private System.Windows.Forms.PictureBox picBackground8;
        private System.Windows.Forms.PictureBox picBackground7;
        private System.Windows.Forms.PictureBox picBackground6;
        private System.Windows.Forms.PictureBox picBackground5;
        private System.Windows.Forms.PictureBox picBackground4;
        private System.Windows.Forms.PictureBox picBackground3;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.PictureBox picBackground12;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.TrackBar trArrowColorTransparency;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.ComboBox cArrowDashStyle;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl7;
        private System.Windows.Forms.Label lUnitAlarmFrontiersHeight;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ucAlarmHighColor;
        private System.Windows.Forms.Label label66;
        /// <summary>
        /// trAlarmHigh and trAlarmLow use TrackBarDouble, unlike the plain TrackBar used for
        /// radius, angle, origin and position settings. Each has a matching NumericUpDownDouble
        /// spinner, nuAlarmHigh and nuAlarmLow, declared further down.
        /// </summary>
        private System.Windows.Forms.TrackBarDouble trAlarmHigh;
        private System.Windows.Forms.ComboBox cAlarmFrontiersDashStyle;
        private System.Windows.Forms.TrackBar trAlarmFrontiersHeight;
        private System.Windows.Forms.TrackBar trAlarmFrontiersColorTransparency;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.Label label72;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ucAlarmLowColor;
        private System.Windows.Forms.CheckBox chAlarmHighActive;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.CheckBox chAlarmLowActive;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.TrackBarDouble trAlarmLow;
        private System.Windows.Forms.Label lUnitAlarmFrontiersRadius;
        private System.Windows.Forms.TrackBar trAlarmFrontiersRadius;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.CheckBox chAlarmBlinking;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TrackBar trAlarmLayerColorTransparency;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.ComboBox cAlarmFrontiersStyle;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.ComboBox cArrowStyle;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.NumericUpDown nuArrowLineWidth;
        private System.Windows.Forms.Label lUnitAlarmFrontiersWidth;
        private System.Windows.Forms.TrackBar trAlarmFrontiersWidth;
        private System.Windows.Forms.Label label59;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.TrackBar trChannelUnitY;
        private System.Windows.Forms.TrackBar trChannelUnitX;
        private System.Windows.Forms.Button btnChannelUnitFont;
        private System.Windows.Forms.TextBox txtChannelUnitFont;
        private System.Windows.Forms.CheckBox chCannelUnitVisible;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.TextBox txtChannelUnit;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.CheckBox chValueVisible;
        private System.Windows.Forms.Button btnValueFont;
        private System.Windows.Forms.TextBox txtValueFont;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.TrackBar trValuePositionY;
        private System.Windows.Forms.TrackBar trValuePositionX;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Button btnChannelDescriptionFont;
        private System.Windows.Forms.TextBox txtChannelDescriptionFont;
        private System.Windows.Forms.CheckBox chChannelDescriptionVisible;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.TextBox txtChannelDescription;
        private System.Windows.Forms.TrackBar trChannelDescriptionY;
        private System.Windows.Forms.TrackBar trChannelDescriptionX;
        private System.Windows.Forms.Panel pGauge;
        /// <summary>
        /// Another TrackBarDouble, declared next to the chAutoScale check box and separate from the
        /// alarm track bars.
        /// </summary>
        private System.Windows.Forms.TrackBarDouble trValue;
        private System.Windows.Forms.CheckBox chAutoScale;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.NumericUpDownDouble nuScaleDescriptionConversion;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.NumericUpDownDouble nuScaleInterval;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label38;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ucScaleIntervalColor;
        private System.Windows.Forms.PictureBox picBackground16;
        private System.Windows.Forms.PictureBox picBackground15;
        private System.Windows.Forms.PictureBox picBackground14;
        private System.Windows.Forms.PictureBox picBackground13;
        /// <summary>
        /// Combo box field whose name uses an underscore, unlike the other combo boxes such as
        /// cArrowStyle and cAlarmFrontiersStyle. References to it must use this exact name.
        /// </summary>
        private System.Windows.Forms.ComboBox combo_RotateType;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.NumericUpDownDouble nuArrowColorTransparency;
        private System.Windows.Forms.NumericUpDown nuOriginY;
        private System.Windows.Forms.NumericUpDown nuScaleDegreesStart;
        private System.Windows.Forms.NumericUpDown nuScaleAngleDegrees;
        private System.Windows.Forms.NumericUpDown nuScaleRadius;
        private System.Windows.Forms.NumericUpDown nuOriginX;
        private System.Windows.Forms.NumericUpDown nuArrowLength;
        private System.Windows.Forms.NumericUpDown nuValuePositionY;
        private System.Windows.Forms.NumericUpDown nuValuePositionX;
        private System.Windows.Forms.Label lUnitValuePositionsY;
        private System.Windows.Forms.Label lUnitValuePositionsX;
        private System.Windows.Forms.NumericUpDown nuChannelUnitY;
        private System.Windows.Forms.NumericUpDown nuChannelUnitX;
        private System.Windows.Forms.Label lUnitChannelUnitY;
        private System.Windows.Forms.Label lUnitChannelUnitX;
        private System.Windows.Forms.NumericUpDown nuChannelDescriptionY;
        private System.Windows.Forms.NumericUpDown nuChannelDescriptionX;
        private System.Windows.Forms.Label lUnitChannelDescriptionY;
        private System.Windows.Forms.Label lUnitChannelDescriptionX;
        private System.Windows.Forms.NumericUpDownDouble nuAlarmLow;
        private System.Windows.Forms.NumericUpDownDouble nuAlarmHigh;
        private System.Windows.Forms.NumericUpDownDouble nuAlarmLayerColorTransparency;
        private System.Windows.Forms.NumericUpDownDouble nuAlarmFrontiersWidth;
        private System.Windows.Forms.NumericUpDownDouble nuAlarmFrontiersColorTransparency;
        private System.Windows.Forms.NumericUpDownDouble nuAlarmFrontiersHeight;
        private System.Windows.Forms.NumericUpDown nuAlarmFrontiersRadius;
        private System.Windows.Forms.NumericUpDown nuValueFollowSegments;
        private System.Windows.Forms.NumericUpDownDouble nuValueFollowSegmentRadius;
        private System.Windows.Forms.NumericUpDown nuValueFollowSegmentWidth;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Button btnScaleDescriptionFont;
        private System.Windows.Forms.TextBox txtScaleDescriptionFont;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.PictureBox picBackground17;
        #endregion


        #region Method

        /// <summary>
        /// Read-only, with a getter and no setter, so callers cannot swap the gauge through this
        /// property. The held instance changes only by assigning uiGauge.
        /// </summary>
        public Gauge Gauge
        {
            // Each read has side effects on the gauge. It sets the state, resets docking and
            // repaints, so reading the property twice repeats all three steps.
            get
            {
                // Null guard. With no gauge held, the getter skips every update and returns null,
                // so callers must check the result before using it.
                if (uiGauge != null)
                {
                    // Copies the form's current state onto the gauge on every read. If
                    // MeasurementStateType changes between two reads, the second read overwrites
                    // what the first one applied. It is set before Update so the repaint draws
                    // with the new state.
                    uiGauge.MeasurementStateType = MeasurementStateType;
                    
                    // DockStyle.None releases any edge or fill docking. The gauge is then laid out
                    // by its own Location and Size rather than being stretched to its parent.
                    // Without this, a gauge docked to Fill would resize to fill any container it
                    // is later placed in.
                    uiGauge.Dock = DockStyle.None;
                    // Control.Update makes pending invalidated regions repaint synchronously
                    // before the getter continues. The caller therefore gets a gauge already drawn
                    // with the new state and docking rather than one waiting for the next paint
                    // message.
                    uiGauge.Update();

                }

                // Returns uiGauge itself, the same field the form keeps. It is null if no gauge
                // was assigned, otherwise the gauge just updated above.
                return uiGauge;
            }
        }
        #endregion


    }
}
