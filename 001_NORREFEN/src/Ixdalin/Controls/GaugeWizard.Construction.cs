/*
 * Builds the gauge editing wizard. The constructor clones the gauge it is given, hosts the clone
 * in pGauge as a live preview, and loads every editor control from it, widening editor limits
 * wherever the source values fall outside them. The event handlers then write edits back onto the
 * clone and refresh it. The scale minimum and maximum handlers keep the bounds of the value
 * trackbar, the alarm editors and the opposite scale limit consistent with each other. The color
 * segment grid is bound to a DataTable rebuilt from the clone's ScaleColorSegments list, with row
 * index equal to list index, so edits, additions and deletions reach that list by position.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

using NORREFEN.Ixdalin.Controls.Properties;

namespace NORREFEN.Ixdalin.Controls
{
    internal partial class GaugeWizard : Form
    {
        /// <summary>
        /// Every control is loaded from the clone, so nothing is written to the gauge passed in. If
        /// the clone cannot be made, only an error control is shown and the tabs are disabled.
        /// </summary>
        public GaugeWizard(Gauge control)
        {
            InitializeComponent();

            // Both scale editors are first opened to the full double range so that any stored
            // ScaleMax or ScaleMin can be assigned; the scale handlers then narrow each editor
            // against the other.
            nuScaleMax.Maximum = double.MaxValue;
            nuScaleMax.Minimum = double.MinValue;

            nuScaleMin.Maximum = double.MaxValue;
            nuScaleMin.Minimum = double.MinValue;

            // The combos are bound to enum value arrays, and a selection is made later by setting
            // Text to the enum member's ToString name.
            cAlarmFrontiersDashStyle.DataSource = Enum.GetValues(typeof(DashStyle));
            cArrowDashStyle.DataSource = Enum.GetValues(typeof(DashStyle));

            cAlarmFrontiersStyle.DataSource = Enum.GetValues(typeof(AlarmFrontierStyles));
            cArrowStyle.DataSource = Enum.GetValues(typeof(ValueStyles));

            combo_RotateType.DataSource  = Enum.GetValues(typeof(RotateTypes));

            //Clona el control de apoyo
            uiGauge = ControlPropertyStore.CloneControl(control) as Gauge;
            // A null result from the cast, whether the clone is missing or is not a Gauge, leads
            // to the error branch at the end of the constructor.
            if (uiGauge != null)
            {
                uiGauge.InWizard = true;                //Se encuentra dentro del wizard
                uiGauge.ContextMenuStrip = null;        //Se le elimina el contectmenu

                //Se cambia el estado a valido
                this.MeasurementStateType = uiGauge.MeasurementStateType;
                uiGauge.MeasurementStateType = MeasurementStateTypes.Valid;

                cArrowDashStyle.Text = uiGauge.ArrowDashStyle.ToString();
                cArrowStyle.Text = uiGauge.ArrowStyle.ToString();

                uiGauge.Dock = DockStyle.Fill;
                pGauge.Controls.Add(uiGauge);
                uiGauge.Show();

                //Se configura de acuerdo con el propio control
                trScaleDegreesStart.Maximum = control.ScaleAngleStart > 360 ? control.ScaleAngleStart : 360;
                nuScaleDegreesStart.Maximum = control.ScaleAngleStart > 360 ? control.ScaleAngleStart : 360;
                // trScaleDegreesStart_ValueChanged copies the trackbar value into
                // nuScaleDegreesStart, and that numeric box shares the same maximum.
                trScaleDegreesStart.Value = uiGauge.ScaleAngleStart;

                trScaleAngleDegrees.Maximum = control.ScaleAngleDegrees > 360 ? (int)control.ScaleAngleDegrees : 360;
                nuScaleAngleDegrees.Maximum = control.ScaleAngleDegrees > 360 ? (int)control.ScaleAngleDegrees : 360;
                trScaleAngleDegrees.Value = (int)uiGauge.ScaleAngleDegrees;

                // The radius limit is the larger of the source radius and the gauge Resolution,
                // truncated to int. The arrow length, follow-segment width and alarm frontier
                // radius below use the same rule.
                trScaleRadius.Maximum = (control.ScaleRadius > uiGauge.Resolution ? (int)control.ScaleRadius : (int)uiGauge.Resolution);
                nuScaleRadius.Maximum = (control.ScaleRadius > uiGauge.Resolution ? (int)control.ScaleRadius : (int)uiGauge.Resolution);
                trScaleRadius.Value = (int)uiGauge.ScaleRadius;

                //Transparencia del arrow
                nuArrowColorTransparency.Value = Convert.AlphaToTransparency(uiGauge.ArrowColorAlpha);

                // Origin and text positions are held as percentage points, one trackbar per axis.
                Point ptOriginPercent = uiGauge.ScalePositionPercent;
                trOriginX.Value = ptOriginPercent.X;
                trOriginY.Value = ptOriginPercent.Y;

                trArrowLength.Maximum = (control.ArrowLength > uiGauge.Resolution ? (int)control.ArrowLength : (int)uiGauge.Resolution);
                nuArrowLength.Maximum = (control.ArrowLength > uiGauge.Resolution ? (int)control.ArrowLength : (int)uiGauge.Resolution);
                trArrowLength.Value = (int)uiGauge.ArrowLength;

                txtScaleDescriptionFont.Text = uiGauge.ScaleDescriptionFont.ToString();

                chArrowShow.Checked = uiGauge.ArrowVisible;
                cArrowColor.Color = uiGauge.ArrowColor;

                chScaleDescriptionShow.Checked = uiGauge.ScaleDescriptionVisible;

                // The numeric limits are only widened outward to include the source line width, so
                // the designer limits stay unless the stored width lies beyond them.
                if (nuArrowLineWidth.Minimum > control.ArrowLineWidth)
                {
                    nuArrowLineWidth.Minimum = (decimal)control.ArrowLineWidth;
                }
                if (nuArrowLineWidth.Maximum < control.ArrowLineWidth)
                {
                    nuArrowLineWidth.Maximum = (decimal)control.ArrowLineWidth;
                }
                nuArrowLineWidth.Value = (decimal)uiGauge.ArrowLineWidth;

                //Valor, nombre y unidad.
                chChannelDescriptionVisible.Checked = uiGauge.ChannelNameVisible;
                chCannelUnitVisible.Checked = uiGauge.ChannelUnitVisible;
                chValueVisible.Checked = uiGauge.ValueTextVisible;
                chAutoScale.Checked = uiGauge.AutoScale;

                txtChannelDescription.Text = uiGauge.ChannelName;
                txtChannelUnit.Text = uiGauge.ChannelUnit;
                txtChannelDescriptionFont.Text = uiGauge.ChannelNameFont.ToString();
                txtChannelUnitFont.Text = uiGauge.ChannelUnitFont.ToString();
                txtValueFont.Text = uiGauge.ValueTextFont.ToString();

                //Locaciones del texto
                trChannelDescriptionX.Value = uiGauge.ChannelNamePositionPercent.X;
                trChannelDescriptionY.Value = uiGauge.ChannelNamePositionPercent.Y;
                trChannelUnitX.Value = uiGauge.ChannelUnitPositionPercent.X;
                trChannelUnitY.Value = uiGauge.ChannelUnitPositionPercent.Y;
                trValuePositionX.Value = uiGauge.ValueTextPositionPercent.X;
                trValuePositionY.Value = uiGauge.ValueTextPositionPercent.Y;

                // The four alarm editors stay in initialization mode while the scale limits load,
                // because the scale handlers rewrite the Minimum and Maximum of these same
                // editors.
                nuAlarmLow.BeginInit();
                nuAlarmHigh.BeginInit();
                trAlarmLow.BeginInit();
                trAlarmHigh.BeginInit();

                // Each scale assignment, once handled, narrows the opposite editor by one decimal
                // step, so the loaded maximum bounds the minimum that is assigned next.
                nuScaleMax.Value = uiGauge.ScaleMax;
                nuScaleMin.Value = uiGauge.ScaleMin;

                nuAlarmLow.EndInit();
                nuAlarmHigh.EndInit();
                trAlarmLow.EndInit();
                trAlarmHigh.EndInit();

                trValue.Value = uiGauge.Value;

                // The value is clamped to the editor's maximum. For example, a gauge with 8
                // decimal places and an editor maximum of 6 shows 6.
                nuScaleDecimalPlaces.Value = uiGauge.ScaleDecimalPlaces > nuScaleDecimalPlaces.Maximum ? nuScaleDecimalPlaces.Maximum : uiGauge.ScaleDecimalPlaces;

                ApplyScaleDecimalPlaces();

                //Obtener los datos de las segmentos de colores
                if (nuScaleDescriptionConversion.Minimum > control.ScaleDescriptionConversion)
                {
                    nuScaleDescriptionConversion.Minimum = control.ScaleDescriptionConversion;
                }
                if (nuScaleDescriptionConversion.Maximum < control.ScaleDescriptionConversion)
                {
                    nuScaleDescriptionConversion.Maximum = control.ScaleDescriptionConversion;
                }
                nuScaleDescriptionConversion.Value = uiGauge.ScaleDescriptionConversion;

                // The interval maximum is opened before the value is set, so any stored interval
                // fits.
                nuScaleInterval.Maximum = double.MaxValue;
                nuScaleInterval.Value = uiGauge.ScaleInterval;

                ucValueFollowSegmentVisible.Checked = uiGauge.ValueFollowSegmentsVisible;
                ucColorSegmentsVisible.Checked = uiGauge.ScaleColorSegmentsVisble;

                // The segment count limit is 100 unless the source count is higher. For example,
                // 150 segments give a maximum of 150.
                trValueFollowSegments.Maximum = (control.ValueFollowSegmentsCount > 100 ? (int)control.ValueFollowSegmentsCount : 100);
                nuValueFollowSegments.Maximum = (control.ValueFollowSegmentsCount > 100 ? (int)control.ValueFollowSegmentsCount : 100);
                trValueFollowSegments.Value = (int)uiGauge.ValueFollowSegmentsCount;

                // The follow-segment radius defaults to half the Resolution, so a Resolution of
                // 400 gives 200. The chained assignment sets both limits, and any source radius
                // beyond them widens both the numeric box and, through WizardUtilities, the
                // trackbar.
                nuValueFollowSegmentRadius.Maximum = trValueFollowSegmentRadius.Maximum = (int)uiGauge.Resolution / 2;
                if (nuValueFollowSegmentRadius.Maximum < control.ValueFollowSegmentsRadius)
                {
                    WizardUtilities.SetTrackBarMaximum(nuValueFollowSegmentRadius.Maximum = control.ValueFollowSegmentsRadius, trValueFollowSegmentRadius);
                }
                if (nuValueFollowSegmentRadius.Minimum > control.ValueFollowSegmentsRadius)
                {
                    WizardUtilities.SetTrackBarMinimum(nuValueFollowSegmentRadius.Minimum = control.ValueFollowSegmentsRadius, trValueFollowSegmentRadius);
                }
                trValueFollowSegmentRadius.Value = (int)uiGauge.ValueFollowSegmentsRadius;

                trValueFollowSegmentWidth.Maximum = (control.ValueFollowSegmentsRadiusWidth > uiGauge.Resolution ? (int)control.ValueFollowSegmentsRadiusWidth : (int)uiGauge.Resolution);
                nuValueFollowSegmentWidth.Maximum = (control.ValueFollowSegmentsRadiusWidth > uiGauge.Resolution ? (int)control.ValueFollowSegmentsRadiusWidth : (int)uiGauge.Resolution);
                trValueFollowSegmentWidth.Value = (int)uiGauge.ValueFollowSegmentsRadiusWidth;

                nuValueFollowSegmentGaps.Value = (int)uiGauge.ValueFollowSegmentsGap;
                nuValueFollowBorderWidth.Value = (int)uiGauge.ValueFollowSegmentsBorderWidth;
                cValueFollowBorderColor.Color = uiGauge.ValueFollowSegmentsBorderColor;

                ucScaleDescriptionColor.Value = uiGauge.ScaleDescriptionColor;
                ucScaleIntervalColor.Value = uiGauge.ScaleIntervalColor;

                //Alarma
                nuAlarmLow.ValueChanged -= new System.EventHandler(this.nuAlarmLow_ValueChanged);
                // The bounds are widened before the assignment so that an alarm outside the
                // current range still loads. For example, with limits 0..100 and AlarmLow 120,
                // both maxima become 120.
                if (trAlarmLow.Maximum < control.AlarmLow)
                {
                    trAlarmLow.Maximum = nuAlarmLow.Maximum = control.AlarmLow;
                }
                if (trAlarmLow.Minimum > control.AlarmLow)
                {
                    trAlarmLow.Minimum = nuAlarmLow.Minimum = control.AlarmLow;
                }
                // The alarm values are read from the gauge passed in, while most other settings
                // are read from the clone.
                trAlarmLow.Value = control.AlarmLow;
                nuAlarmLow.ValueChanged += new System.EventHandler(this.nuAlarmLow_ValueChanged);

                if (trAlarmHigh.Maximum < control.AlarmHigh)
                {
                    trAlarmHigh.Maximum = nuAlarmHigh.Maximum = control.AlarmHigh;
                }
                if (trAlarmHigh.Minimum > control.AlarmHigh)
                {
                    trAlarmHigh.Minimum = nuAlarmHigh.Minimum = control.AlarmHigh;
                }
                trAlarmHigh.Value = control.AlarmHigh;

                //Stilos
                cAlarmFrontiersDashStyle.Text = uiGauge.AlarmFrontiersDashStyle.ToString();
                cAlarmFrontiersStyle.Text = uiGauge.AlarmFrontiersStyle.ToString();

                chAlarmLowActive.Checked = uiGauge.AlarmLowEnabled;
                chAlarmHighActive.Checked = uiGauge.AlarmHighEnabled;
                chAlarmBlinking.Checked = uiGauge.AlarmBlinking;

                ucAlarmLowColor.Color = uiGauge.AlarmLowColor;
                ucAlarmHighColor.Color = uiGauge.AlarmHighColor;

                // The frontier height and width follow the same widen-then-assign pattern, with
                // the minimum checked before the maximum.
                if (trAlarmFrontiersHeight.Minimum > control.AlarmFrontiersHeight)
                {
                    WizardUtilities.SetTrackBarMinimum(nuAlarmFrontiersHeight.Minimum = control.AlarmFrontiersHeight, trAlarmFrontiersHeight);
                }
                if (trAlarmFrontiersHeight.Maximum < control.AlarmFrontiersHeight)
                {
                    WizardUtilities.SetTrackBarMaximum(nuAlarmFrontiersHeight.Maximum = control.AlarmFrontiersHeight, trAlarmFrontiersHeight);
                }
                trAlarmFrontiersHeight.Value = (int)uiGauge.AlarmFrontiersHeight;

                if (trAlarmFrontiersWidth.Minimum > control.AlarmFrontiersWidth)
                {
                    WizardUtilities.SetTrackBarMinimum(nuAlarmFrontiersWidth.Minimum = control.AlarmFrontiersWidth, trAlarmFrontiersWidth);
                }
                if (trAlarmFrontiersWidth.Maximum < control.AlarmFrontiersWidth)
                {
                    WizardUtilities.SetTrackBarMaximum(nuAlarmFrontiersWidth.Maximum = control.AlarmFrontiersWidth, trAlarmFrontiersWidth);
                }
                trAlarmFrontiersWidth.Value = (int)uiGauge.AlarmFrontiersWidth;

                trAlarmFrontiersRadius.Maximum = (control.AlarmFrontiersRadius > uiGauge.Resolution ? (int)control.AlarmFrontiersRadius : (int)uiGauge.Resolution);
                nuAlarmFrontiersRadius.Maximum = (control.AlarmFrontiersRadius > uiGauge.Resolution ? (int)control.AlarmFrontiersRadius : (int)uiGauge.Resolution);
                trAlarmFrontiersRadius.Value = (int)uiGauge.AlarmFrontiersRadius;


                //Transparencia de la frontera (estilo flecha)
                nuAlarmFrontiersColorTransparency.Value = Convert.AlphaToTransparency(uiGauge.AlarmFrontiersColorAlpha);

                //LayerAlarm
                nuAlarmLayerColorTransparency.Value = Convert.AlphaToTransparency(uiGauge.AlarmLayerColorAlpha);


                //Obtener los datos de las segmentos de colores
                CreateDataTableColorSegments();
                if (gridColorSegments.Rows.Count > 0)
                {
                    gridColorSegments.ActiveRow = gridColorSegments.Rows[0];
                }

                //Obtener los datos de las segmentos de Valores
                CreateDataTableValueFollowSegments();
                if (gridValueFollowSegments.Rows.Count > 0)
                {
                    gridValueFollowSegments.ActiveRow = gridValueFollowSegments.Rows[0];
                }
                // The handler is called directly once every editor is loaded. This applies the
                // current minimum to trValue, nuScaleMax, the alarm ranges and the value follow
                // segments. sender and e are not read, so null is passed.
                nuScaleMin_ValueChanged(null, null);

                //Establezco las imagenes de fondo.
                picBackground1.Image = Resources.Gauge1;
                picBackground1.Tag = 1;
                picBackground2.Image = Resources.Gauge2;
                picBackground2.Tag = 2;
                picBackground3.Image = Resources.Gauge3;
                picBackground3.Tag = 3;
                picBackground4.Image = Resources.Gauge4;
                picBackground4.Tag = 4;
                picBackground5.Image = Resources.Gauge5;
                picBackground5.Tag = 5;
                picBackground6.Image = Resources.Gauge6;
                picBackground6.Tag = 6;
                picBackground7.Image = Resources.Gauge7;
                picBackground7.Tag = 7;
                picBackground8.Image = Resources.Gauge8;
                picBackground8.Tag = 8;
                picBackground9.Image = Resources.Gauge9;
                picBackground9.Tag = 9;
                picBackground10.Image = Resources.Gauge10;
                picBackground10.Tag = 10;
                picBackground11.Image = Resources.Gauge11;
                picBackground11.Tag = 11;
                picBackground12.Image = Resources.Gauge12;
                picBackground12.Tag = 12;
                picBackground13.Image = Resources.Gauge13;
                picBackground13.Tag = 13;
                picBackground14.Image = Resources.Gauge14;
                picBackground14.Tag = 14;
                picBackground15.Image = Resources.Gauge15;
                picBackground15.Tag = 15;
                picBackground16.Image = Resources.Gauge16;
                picBackground16.Tag = 16;
                picBackground17.Image = Resources.GaugeEmpty;
                picBackground17.Tag = 0;

                // The rotate combo is selected by matching the enum member name, as with the other
                // enum combos.
                combo_RotateType.Text = uiGauge.GaugeImageRotate.ToString();

            }
            else
            {
                // When cloning fails, the preview panel shows an error control and the tab control
                // is disabled.
                pGauge.Controls.Add(WizardUtilities.CreateOpeningErrorControl());
                ultraTabControl1.Enabled = false;
            }
        }

        private void chArrowShow_CheckedChanged(object sender, EventArgs e)
        {
            uiGauge.ArrowVisible = chArrowShow.Checked;
        }

        private void cArrowColor_ColorChanged(object sender, EventArgs e)
        {
            // The new color is read from the picker's Value, which is unboxed to Color.
            uiGauge.ArrowColor = (Color)cArrowColor.Value;
        }

        private void nuScaleMin_ValueChanged(object sender, EventArgs e)
        {
            // The flag stops this handler from running again inside itself while it changes linked
            // limits, and it is cleared at the end.
            if (!bMinimumInitialized)
            {
                bMinimumInitialized = true;

                // The step is one unit of the last shown decimal place. For example, 2 places give
                // 0.01, so a minimum of 10 stops nuScaleMax from going below 10.01.
                double scalePow = 1.0 / Math.Pow(10, (double)uiGauge.ScaleDecimalPlaces);

                uiGauge.ScaleMin = nuScaleMin.Value;
                trValue.Minimum = nuScaleMin.Value;
                nuScaleMax.Minimum = nuScaleMin.Value + scalePow;

                // The chained assignment runs right to left, so the low and high alarm trackbars
                // and numeric boxes all get the full scale range.
                trAlarmLow.Maximum = trAlarmHigh.Maximum = nuAlarmLow.Maximum = nuAlarmHigh.Maximum = uiGauge.ScaleMax;
                trAlarmLow.Minimum = trAlarmHigh.Minimum = nuAlarmLow.Minimum = nuAlarmHigh.Minimum = uiGauge.ScaleMin;

                UpdateValueFollowSegments();

                bMinimumInitialized = false;
            }
        }

        private void nuScaleMax_ValueChanged(object sender, EventArgs e)
        {
            if (!bMaximumInitialized)
            {
                // This mirrors the minimum handler: the flag blocks nested runs while the maximum
                // updates its linked limits.
                bMaximumInitialized = true;

                double scalePow = 1.0 / Math.Pow(10, (double)uiGauge.ScaleDecimalPlaces);

                uiGauge.ScaleMax = nuScaleMax.Value;
                trValue.Maximum = nuScaleMax.Value;
                // For example, a maximum of 100 with 1 decimal place lets the minimum reach 99.9
                // at most.
                nuScaleMin.Maximum = nuScaleMax.Value - scalePow;

                trAlarmLow.Maximum = trAlarmHigh.Maximum = nuAlarmLow.Maximum = nuAlarmHigh.Maximum = uiGauge.ScaleMax;
                trAlarmLow.Minimum = trAlarmHigh.Minimum = nuAlarmLow.Minimum = nuAlarmHigh.Minimum = uiGauge.ScaleMin;

                UpdateValueFollowSegments();
                bMaximumInitialized = false;
            }

        }

        private void nuScaleDecimalPlaces_ValueChanged(object sender, EventArgs e)
        {
            // The null check covers the event firing before the clone is assigned, or after
            // cloning failed.
            if (uiGauge != null)
            {
                // The cast to byte relies on the editor's limits keeping the value within range.
                uiGauge.ScaleDecimalPlaces = (byte)nuScaleDecimalPlaces.Value;

                ApplyScaleDecimalPlaces();
            }
        }

        private void chScaleDescriptionShow_CheckedChanged(object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.ScaleDescriptionVisible = chScaleDescriptionShow.Checked;
            }
        }

        /// <summary>
        /// The trackbar handlers only copy their value into the paired numeric box. The constructor
        /// gives each pair matching maxima, so the copy stays in range.
        /// </summary>
        private void trScaleDegreesStart_ValueChanged(object sender, EventArgs e)
        {
            nuScaleDegreesStart.Value = trScaleDegreesStart.Value;
        }

        private void trScaleAngleDegrees_ValueChanged(object sender, EventArgs e)
        {
            nuScaleAngleDegrees.Value = trScaleAngleDegrees.Value;
        }

        private void trScaleRadius_ValueChanged(object sender, EventArgs e)
        {
            nuScaleRadius.Value = trScaleRadius.Value;
        }

        /// <summary>
        /// One handler serves both axes and rewrites both numeric boxes from whichever trackbar
        /// changed.
        /// </summary>
        private void trOriginXY_ValueChanged(object sender, EventArgs e)
        {
            nuOriginX.Value = trOriginX.Value;
            nuOriginY.Value = trOriginY.Value;
        }

        private void trArrowLength_ValueChanged(object sender, EventArgs e)
        {
            nuArrowLength.Value = trArrowLength.Value;
        }

        private void trValue_ValueChanged(object sender, EventArgs e)
        {
            // The scale handlers keep trValue's range equal to ScaleMin..ScaleMax, so the value
            // passed on lies on the scale.
            uiGauge.Value = trValue.Value;
        }

        /// <summary>
        /// Este método crea el DataTable con los datos de las segmentos de colores.
        /// </summary>
        private void CreateDataTableColorSegments()
        {
            //Se limpia, si existe
            if (dtColorSegments != null)
            {
                // The old table's rows are emptied before a new table replaces it on each call.
                dtColorSegments.Rows.Clear();
            }

            dtColorSegments = new DataTable("ColorSegments");
            // The table takes the current culture for its locale.
            dtColorSegments.Locale = CultureInfo.CurrentCulture;

            // The column order matches the argument order of Rows.Add below. The column names are
            // also used by UpdateColorSegmentsValues, UpdateColorSegmentsActiveRow and
            // gridColorSegments_InitializeLayout.
            dtColorSegments.Columns.Add("Visible", typeof(bool));
            dtColorSegments.Columns.Add("Start", typeof(int));
            dtColorSegments.Columns.Add("End", typeof(int));
            dtColorSegments.Columns.Add("OuterPosition", typeof(uint));
            dtColorSegments.Columns.Add("Width", typeof(uint));
            dtColorSegments.Columns.Add("Color", typeof(Color));
            dtColorSegments.Columns.Add("Transparency", typeof(Double));

            // No column allows nulls, so every cell holds a value of its column type. The unboxing
            // casts in UpdateColorSegmentsValues rely on this.
            foreach (DataColumn column in dtColorSegments.Columns)
            {
                column.AllowDBNull = false;
            }

            // One row is added per segment in list order, so row index equals list index. The edit
            // and delete code depends on this.
            foreach (ColorSegment cs in uiGauge.ScaleColorSegments)
            {
                // Transparency is rounded to a whole number before it is stored.
                dtColorSegments.Rows.Add(cs.Visible, cs.ValueStart, cs.ValueEnd, cs.OuterPosition, cs.Width, cs.Color, Math.Round(Convert.AlphaToTransparency(cs.ColorAlpha)));
            }

            // The DataSource is cleared and then set again so that the grid binds to the freshly
            // built table.
            gridColorSegments.DataSource = null;
            gridColorSegments.DataSource = dtColorSegments;
            uiGauge.Refresh();
        }

        /// <summary>
        /// The method copies every cell of the active row onto the segment at the same index,
        /// converting Transparency back to alpha. It does nothing without an active row or while
        /// bDelete is set during list removal.
        /// </summary>
        private void UpdateColorSegmentsValues()
        {
            //Sincroniza lo que hay en la grilla con el arreglo original del control de Ixdalin.
            if (uiGauge != null && (uiGauge.ScaleColorSegments != null) && (gridColorSegments.ActiveRow != null) && !bDelete)
            {
                // Each cast must match its column type: Start and End unbox as int, OuterPosition
                // and Width as uint, and Transparency as Double.
                uiGauge.ScaleColorSegments[gridColorSegments.ActiveRow.Index].Visible = (bool)gridColorSegments.ActiveRow.Cells["Visible"].Value;
                uiGauge.ScaleColorSegments[gridColorSegments.ActiveRow.Index].ValueStart = (int)gridColorSegments.ActiveRow.Cells["Start"].Value;
                uiGauge.ScaleColorSegments[gridColorSegments.ActiveRow.Index].ValueEnd = (int)gridColorSegments.ActiveRow.Cells["End"].Value;
                uiGauge.ScaleColorSegments[gridColorSegments.ActiveRow.Index].OuterPosition = (uint)gridColorSegments.ActiveRow.Cells["OuterPosition"].Value;
                uiGauge.ScaleColorSegments[gridColorSegments.ActiveRow.Index].Width = (uint)gridColorSegments.ActiveRow.Cells["Width"].Value;
                uiGauge.ScaleColorSegments[gridColorSegments.ActiveRow.Index].Color = (System.Drawing.Color)gridColorSegments.ActiveRow.Cells["Color"].Value;
                uiGauge.ScaleColorSegments[gridColorSegments.ActiveRow.Index].ColorAlpha = Convert.TransparencyToAlpha((Double)gridColorSegments.ActiveRow.Cells["Transparency"].Value);

                uiGauge.Refresh();
            }
        }

        /// <summary>
        /// The Start maximum and End minimum are set per column, not per row, so they are
        /// recomputed each time a row activates or a cell changes. For example, a row with Start 20
        /// and End 80 gives a Start maximum of 80 and an End minimum of 20.
        /// </summary>
        private void UpdateColorSegmentsActiveRow()
        {
            //Asigna el min y el max de los valores según los valores del activo
            if (gridColorSegments.ActiveRow != null)
            {

                gridColorSegments.DisplayLayout.Bands[0].Columns["Start"].MaxValue = (Double)(int)gridColorSegments.ActiveRow.Cells["End"].Value;
                gridColorSegments.DisplayLayout.Bands[0].Columns["End"].MinValue = (Double)(int)gridColorSegments.ActiveRow.Cells["Start"].Value;
            }
        }

        /// <summary>
        /// A new segment spans the whole scale, truncated to int. For example, a scale of
        /// -0.5..99.9 gives a segment of 0..99.
        /// </summary>
        private void btnAddColorSegment_Click(object sender, EventArgs e)
        {
            ColorSegment csg = new ColorSegment();

            csg.ValueStart = (int)uiGauge.ScaleMin;
            csg.ValueEnd = (int)uiGauge.ScaleMax;

            uiGauge.ScaleColorSegments.Add(csg);

            // The table is rebuilt from the list, and the last row, which is the new segment, is
            // activated.
            CreateDataTableColorSegments();
            if (gridColorSegments.Rows.Count > 0)
            {
                gridColorSegments.ActiveRow = gridColorSegments.Rows[gridColorSegments.Rows.Count - 1];
            }

        }

        private void btnColorSegmentDelete_Click(object sender, EventArgs e)
        {
            if (gridColorSegments.ActiveRow != null)
            {
                // The segment is deleted only when the question is answered Yes.
                if (CustomMessageBox.ShowSync(WindowTypes.QuestionWindow, HeaderImages.Question, "Are you sure you want to delete the selected color segment?", String.Empty, false, false)
                     == DialogResult.Yes)
                {
                    int index = gridColorSegments.ActiveRow.Index;

                    // Passing false skips the grid's own confirmation prompt. The delete raises
                    // BeforeRowsDeleted, which removes the matching segment from the list.
                    gridColorSegments.ActiveRow.Delete(false);

                    if (gridColorSegments.Rows.Count > 0)
                    {
                        // When the deleted row was the last one, the selection moves to the new
                        // last row. For example, deleting index 2 of 3 rows leaves 2 rows and
                        // activates index 1.
                        if (index >= gridColorSegments.Rows.Count)
                        {
                            index = gridColorSegments.Rows.Count - 1;
                        }
                        gridColorSegments.ActiveRow = gridColorSegments.Rows[index];
                    }
                }
            }
            uiGauge.Refresh();
        }

        private void gridColorSegments_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Transparency is edited as 0..100. OuterPosition and Width are bounded by the gauge
            // Resolution, and OuterPosition starts at 1.
            e.Layout.Bands[0].Columns["Transparency"].MaxValue = 100;
            e.Layout.Bands[0].Columns["Transparency"].MinValue = 0;
            e.Layout.Bands[0].Columns["OuterPosition"].MaxValue = uiGauge.Resolution;
            e.Layout.Bands[0].Columns["OuterPosition"].MinValue = 1;
            e.Layout.Bands[0].Columns["Width"].MaxValue = uiGauge.Resolution;
            e.Layout.Bands[0].Columns["Width"].MinValue = 0;
        }

        /// <summary>
        /// After a cell edit, the row is written into its segment first, and then the Start/End
        /// limits are recomputed from the possibly changed values.
        /// </summary>
        private void gridColorSegments_AfterCellUpdate(object sender, CellEventArgs e)
        {
            UpdateColorSegmentsValues();
            UpdateColorSegmentsActiveRow();
        }

        private void gridColorSegments_AfterRowActivate(object sender, EventArgs e)
        {
            UpdateColorSegmentsActiveRow();
        }

        private void gridColorSegments_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            // Clearing the active row first makes UpdateColorSegmentsValues do nothing while rows
            // are being removed.
            gridColorSegments.ActiveRow = null;

            if ((uiGauge != null) && (uiGauge.ScaleColorSegments != null))
            {
                int[] indexes = new int[e.Rows.Length];
                for (int i = 0; i < e.Rows.Length; i++)
                {
                    indexes[i] = e.Rows[i].Index;
                }

                // The indexes are removed from highest to lowest so that each removal leaves the
                // remaining indexes valid. For example, rows 1 and 3 are removed as 3 and then 1.
                Array.Sort(indexes);
                for (int i = indexes.Length - 1; i >= 0; i--)
                {
                    // bDelete is held true around each removal so that UpdateColorSegmentsValues
                    // skips while the list is changing.
                    bDelete = true;
                    uiGauge.ScaleColorSegments.RemoveAt(indexes[i]);
                    bDelete = false;
                }
            }
        }

        private void gridColorSegments_AfterRowsDeleted(object sender, EventArgs e)
        {
            //Si se eliminan todos los rows, hay que volver a crear la tabla, ya que
            //si no queda así inicializada y se puede ir un poco "pendejo"
            if (dtColorSegments.Rows.Count == 0)
            {
                // An emptied table is rebuilt from the now empty segment list, which gives the
                // grid a fresh table to bind to.
                CreateDataTableColorSegments();
            }
        }

    }//Fin clase GaugeWizard
}//Fin namespace
