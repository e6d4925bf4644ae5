/*
 * Event handlers that copy each edited value from the wizard's fields onto the uiGaugeLinear
 * control being configured, so the gauge updates while the user edits. Every handler does nothing
 * until uiGaugeLinear is set. Most numeric-field handlers write their value to a gauge property,
 * then copy the same value into a paired trackbar. While doing so they detach that trackbar's
 * ValueChanged handler, so the two controls stay in step without the trackbar's handler running
 * for a change that came from the numeric field. ApplyScaleDecimalPlaces adjusts the manual scale
 * fields to the gauge's decimal places, and Dispose releases the designer's component container.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Assistant de configuration pour le GaugeLinear.
    /// </summary>
    internal partial class GaugeLinearWizard : Form
    {
        /// <summary>
        /// Modification de la police d'affichage de la valeur du signal.
        /// </summary>
        private void btnValueFont_Click(object sender, EventArgs e)
        {
            // When no gauge is attached, the button does nothing and no dialog is shown.
            if (uiGaugeLinear != null)
            {
                FontDialog ofd = new FontDialog();
                // Preselects the gauge's current value font, so the dialog opens on the current
                // setting.
                ofd.Font = uiGaugeLinear.ValueTextFont;
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The gauge and the text box change only on OK; cancelling leaves both as they
                    // were.
                    uiGaugeLinear.ValueTextFont = ofd.Font;
                    // The text box shows the font's ToString() text, read back from the gauge
                    // after it has been assigned.
                    txtValueFont.Text           = uiGaugeLinear.ValueTextFont.ToString();
                }
            }
        }

        /// <summary>
        /// Modification de la description de la voie de mesure.
        /// </summary>
        private void txtChannelDescription_TextChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Runs on every keystroke and writes the trimmed text, so typing "  Pressure "
                // gives the gauge "Pressure". Inner spaces are kept.
                uiGaugeLinear.ChannelName = txtChannelDescription.Text.Trim();
            }
        }

        /// <summary>
        /// Modification de l'unité de la voie de mesure.
        /// </summary>
        private void txtChannelUnit_TextChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Same trimming as the description field; a field holding only spaces sets an
                // empty unit.
                uiGaugeLinear.ChannelUnit = txtChannelUnit.Text.Trim();
            }
        }

        /// <summary>
        /// Modification du mode de la barre.
        /// </summary>
        private void chThermometerMode_CheckedChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // The check box state is copied as is. Nothing else in the form is changed here.
                uiGaugeLinear.ThermometerMode = chThermometerMode.Checked;
            }
        }

        /// <summary>
        /// Modification du mode d'échelle.
        /// </summary>
        private void chAutoScale_CheckedChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Only the gauge's flag is set here. The manual scale fields are not enabled or
                // disabled by this handler.
                uiGaugeLinear.AutoScale = chAutoScale.Checked;
            }
        }

        /// <summary>
        /// Modification du nombre de décimal de la description des segments d'échelle.
        /// </summary>
        private void nuScaleDescriptionConversion_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // The (int) cast cuts off any fraction of the field's decimal value, so 2.9 would
                // be written as 2.
                uiGaugeLinear.ScaleDescriptionConversion = (int)nuScaleDescriptionConversion.Value;
            }
        }

        /// <summary>
        /// Modification de la position horizontal du segment d'échelle.
        /// </summary>
        private void nuScalePositionX_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // The X field follows the gauge's length axis. When horizontal, it drives
                // ScalePositionPercent.X. When vertical, it drives Y. For example, vertical with
                // the field at 30 and the current point (10, 50) gives (10, 30).
                if (uiGaugeLinear.Orientation == System.Windows.Forms.Orientation.Horizontal)
                {
                    uiGaugeLinear.ScalePositionPercent = new Point((int)nuScalePositionX.Value, uiGaugeLinear.ScalePositionPercent.Y);
                }
                else
                {
                    uiGaugeLinear.ScalePositionPercent = new Point(uiGaugeLinear.ScalePositionPercent.X, (int)nuScalePositionX.Value);
                }
                // The trackbar receives the raw field value whatever the orientation. Only the
                // gauge property is swapped between X and Y.
                if (trScaleOriginX != null)
                {
                    // Detaching first keeps trScaleOriginX_ValueChanged from running while the
                    // trackbar is set from this field. It is reattached right after, so later user
                    // moves of the trackbar are still handled.
                    trScaleOriginX.ValueChanged -= new EventHandler(trScaleOriginX_ValueChanged);
                    trScaleOriginX.Value = (int)nuScalePositionX.Value;
                    trScaleOriginX.ValueChanged += new EventHandler(trScaleOriginX_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification de la position verticale du segment d'échelle.
        /// </summary>
        private void nuScalePositionY_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Mirror of the X handler. When horizontal, the Y field sets
                // ScalePositionPercent.Y. When vertical, it sets X, keeping the other coordinate.
                if (uiGaugeLinear.Orientation == System.Windows.Forms.Orientation.Horizontal)
                {
                    uiGaugeLinear.ScalePositionPercent = new Point(uiGaugeLinear.ScalePositionPercent.X, (int)nuScalePositionY.Value);
                }
                else
                {
                    uiGaugeLinear.ScalePositionPercent = new Point((int)nuScalePositionY.Value, uiGaugeLinear.ScalePositionPercent.Y);
                }
                if (trScaleOriginY != null)
                {
                    // Same detach, set and reattach sequence as the X field, here for
                    // trScaleOriginY.
                    trScaleOriginY.ValueChanged -= new EventHandler(trScaleOriginY_ValueChanged);
                    trScaleOriginY.Value = (int)nuScalePositionY.Value;
                    trScaleOriginY.ValueChanged += new EventHandler(trScaleOriginY_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification de la longueur du segment d'échelle.
        /// </summary>
        private void nuScaleLength_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // The (uint) conversion of a decimal throws OverflowException for negative values,
                // so the field's minimum must stay at zero or above.
                uiGaugeLinear.ScaleLengthPercent = (uint)nuScaleLength.Value;
                if (trScaleLengthPercent != null)
                {
                    // The trackbar is updated with its handler detached, so only the gauge's
                    // length and the trackbar change here.
                    trScaleLengthPercent.ValueChanged -= new EventHandler(trScaleLengthPercent_ValueChanged);
                    trScaleLengthPercent.Value = (int)nuScaleLength.Value;
                    trScaleLengthPercent.ValueChanged += new EventHandler(trScaleLengthPercent_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification du niveau de transparence de la couleur du segment d'échelle.
        /// </summary>
        private void nuScaleColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // The field holds a transparency level, and NORREFEN.Convert.TransparencyToAlpha
                // turns it into the alpha given to the gauge. The trackbar below receives the
                // untouched transparency value, not the alpha.
                uiGaugeLinear.ScaleColorAlpha = NORREFEN.Convert.TransparencyToAlpha(nuScaleColorTransparency.Value);
                if (trScaleColorTransparency != null)
                {
                    trScaleColorTransparency.ValueChanged -= new EventHandler(trScaleColorTransparency_ValueChanged);
                    trScaleColorTransparency.Value = (int)nuScaleColorTransparency.Value;
                    trScaleColorTransparency.ValueChanged += new EventHandler(trScaleColorTransparency_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification du niveau de transparence de la couleur des segments d'échelle.
        /// </summary>
        private void nuScaleSegmentsColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Same transparency-to-alpha step, here for the colour of the scale intervals.
                uiGaugeLinear.ScaleIntervalColorAlpha = NORREFEN.Convert.TransparencyToAlpha(nuScaleSegmentsColorTransparency.Value);
                if (trScaleSegmentsColorTransparency != null)
                {
                    trScaleSegmentsColorTransparency.ValueChanged -= new EventHandler(trScaleSegmentsColorTransparency_ValueChanged);
                    trScaleSegmentsColorTransparency.Value = (int)nuScaleSegmentsColorTransparency.Value;
                    trScaleSegmentsColorTransparency.ValueChanged += new EventHandler(trScaleSegmentsColorTransparency_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification du niveau de transparence de la bordure des segments d'échelle.
        /// </summary>
        private void nuScaleSegmentsBorderColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Same conversion, applied to the interval border alpha; the trackbar again gets
                // the raw transparency.
                uiGaugeLinear.ScaleIntervalBorderColorAlpha = NORREFEN.Convert.TransparencyToAlpha(nuScaleSegmentsBorderColorTransparency.Value);
                if (trScaleSegmentsBorderColorTransparency != null)
                {
                    trScaleSegmentsBorderColorTransparency.ValueChanged -= new EventHandler(trScaleSegmentsBorderColorTransparency_ValueChanged);
                    trScaleSegmentsBorderColorTransparency.Value = (int)nuScaleSegmentsBorderColorTransparency.Value;
                    trScaleSegmentsBorderColorTransparency.ValueChanged += new EventHandler(trScaleSegmentsBorderColorTransparency_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification de la position horizontal de la description de la voie de mesure.
        /// </summary>
        private void nuChannelDescriptionX_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // A Point is rebuilt with the new X and the gauge's current Y, so the vertical
                // position is kept. For example, (20, 75) with the field at 40 becomes (40, 75).
                uiGaugeLinear.ChannelNamePositionPercent = new Point((int)nuChannelDescriptionX.Value, uiGaugeLinear.ChannelNamePositionPercent.Y);
                if (trChannelDescriptionX != null)
                {
                    trChannelDescriptionX.ValueChanged -= new EventHandler(trChannelDescriptionX_ValueChanged);
                    trChannelDescriptionX.Value = (int)nuChannelDescriptionX.Value;
                    trChannelDescriptionX.ValueChanged += new EventHandler(trChannelDescriptionX_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification de la position verticale de la description de la voie de mesure.
        /// </summary>
        private void nuChannelDescriptionY_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Keeps the current X and replaces Y with the field value.
                uiGaugeLinear.ChannelNamePositionPercent = new Point(uiGaugeLinear.ChannelNamePositionPercent.X, (int)nuChannelDescriptionY.Value);
                if (trChannelDescriptionY != null)
                {
                    trChannelDescriptionY.ValueChanged -= new EventHandler(trChannelDescriptionY_ValueChanged);
                    trChannelDescriptionY.Value = (int)nuChannelDescriptionY.Value;
                    trChannelDescriptionY.ValueChanged += new EventHandler(trChannelDescriptionY_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification de la position horizontal de l'unité de la voie de mesure.
        /// </summary>
        private void nuChannelUnitX_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Unit label position: the new X and the existing Y, the same pattern as the
                // channel name.
                uiGaugeLinear.ChannelUnitPositionPercent = new Point((int)nuChannelUnitX.Value, uiGaugeLinear.ChannelUnitPositionPercent.Y);
                if (trChannelUnitX != null)
                {
                    trChannelUnitX.ValueChanged -= new EventHandler(trChannelUnitX_ValueChanged);
                    trChannelUnitX.Value = (int)nuChannelUnitX.Value;
                    trChannelUnitX.ValueChanged += new EventHandler(trChannelUnitX_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification de la position verticale de l'unité de la voie de mesure.
        /// </summary>
        private void nuChannelUnitY_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Unit label position: the existing X and the new Y.
                uiGaugeLinear.ChannelUnitPositionPercent = new Point(uiGaugeLinear.ChannelUnitPositionPercent.X, (int)nuChannelUnitY.Value);
                if (trChannelUnitY != null)
                {
                    trChannelUnitY.ValueChanged -= new EventHandler(trChannelUnitY_ValueChanged);
                    trChannelUnitY.Value = (int)nuChannelUnitY.Value;
                    trChannelUnitY.ValueChanged += new EventHandler(trChannelUnitY_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification de la position horizontale de la valeur du signal.
        /// </summary>
        private void nuValuePositionX_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Value text position: the new X and the current Y.
                uiGaugeLinear.ValueTextPositionPercent = new Point((int)nuValuePositionX.Value, uiGaugeLinear.ValueTextPositionPercent.Y);
                if (trValuePositionX != null)
                {
                    trValuePositionX.ValueChanged -= new EventHandler(trValuePositionX_ValueChanged);
                    trValuePositionX.Value = (int)nuValuePositionX.Value;
                    trValuePositionX.ValueChanged += new EventHandler(trValuePositionX_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification de la position verticale de la valeur du signal.
        /// </summary>
        private void nuValuePositionsY_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Value text position: the current X and the new Y from nuValuePositionY.
                uiGaugeLinear.ValueTextPositionPercent = new Point(uiGaugeLinear.ValueTextPositionPercent.X, (int)nuValuePositionY.Value);
                if (trValuePositionY != null)
                {
                    trValuePositionY.ValueChanged -= new EventHandler(trValuePositionY_ValueChanged);
                    trValuePositionY.Value = (int)nuValuePositionY.Value;
                    trValuePositionY.ValueChanged += new EventHandler(trValuePositionY_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification du seuil bas d'alarme.
        /// </summary>
        private void nuAlarmLow_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Keeps the low threshold from exceeding the high one. The trackbar pair and the
                // numeric pair are clamped separately, before the gauge is written.
                if (trAlarmLow.Value > trAlarmHigh.Value) trAlarmLow.Value = trAlarmHigh.Value;
                // Example: low 12 and high 10 sets the low field to 10, so the gauge below
                // receives AlarmLow = 10.
                if (nuAlarmLow.Value > nuAlarmHigh.Value) nuAlarmLow.Value = nuAlarmHigh.Value;

                // The decimal value is written without conversion, so alarm thresholds keep their
                // fractional part.
                uiGaugeLinear.AlarmLow = nuAlarmLow.Value;
                if (trAlarmLow != null)
                {
                    trAlarmLow.ValueChanged -= new EventHandler(trAlarmLow_ValueChanged);
                    // Resynchronises the low trackbar with the possibly clamped field value, with
                    // its handler detached.
                    trAlarmLow.Value = nuAlarmLow.Value;
                    trAlarmLow.ValueChanged += new EventHandler(trAlarmLow_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification du seuil haut d'alarme.
        /// </summary>
        private void nuAlarmHigh_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Mirror of the low handler: the high threshold is not allowed below the low one,
                // on the trackbars and on the numeric fields.
                if (trAlarmHigh.Value < trAlarmLow.Value) trAlarmHigh.Value = trAlarmLow.Value;
                // Example: high 5 and low 8 raises the high field to 8 before AlarmHigh is
                // written.
                if (nuAlarmHigh.Value < nuAlarmLow.Value) nuAlarmHigh.Value = nuAlarmLow.Value;

                uiGaugeLinear.AlarmHigh = nuAlarmHigh.Value;
                if (trAlarmHigh != null)
                {
                    trAlarmHigh.ValueChanged -= new EventHandler(trAlarmHigh_ValueChanged);
                    // The high trackbar takes the final field value, after any clamping.
                    trAlarmHigh.Value = nuAlarmHigh.Value;
                    trAlarmHigh.ValueChanged += new EventHandler(trAlarmHigh_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification du niveau de transparence de la couleur du plot d'alarme.
        /// </summary>
        private void nuAlarmFrontiersColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Transparency is converted to alpha for the alarm markers; the trackbar keeps the
                // transparency scale.
                uiGaugeLinear.AlarmFrontiersColorAlpha = NORREFEN.Convert.TransparencyToAlpha(nuAlarmFrontiersColorTransparency.Value);
                if (trAlarmFrontiersColorTransparency != null)
                {
                    trAlarmFrontiersColorTransparency.ValueChanged -= new EventHandler(trAlarmFrontiersColorTransparency_ValueChanged);
                    trAlarmFrontiersColorTransparency.Value = (int)nuAlarmFrontiersColorTransparency.Value;
                    trAlarmFrontiersColorTransparency.ValueChanged += new EventHandler(trAlarmFrontiersColorTransparency_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification du niveau de transparence de la couleur de la barre d'alarme.
        /// </summary>
        private void nuAlarmLayerColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Same conversion for the alarm layer colour.
                uiGaugeLinear.AlarmLayerColorAlpha = NORREFEN.Convert.TransparencyToAlpha(nuAlarmLayerColorTransparency.Value);
                if (trAlarmLayerColorTransparency != null)
                {
                    trAlarmLayerColorTransparency.ValueChanged -= new EventHandler(trAlarmLayerColorTransparency_ValueChanged);
                    trAlarmLayerColorTransparency.Value = (int)nuAlarmLayerColorTransparency.Value;
                    trAlarmLayerColorTransparency.ValueChanged += new EventHandler(trAlarmLayerColorTransparency_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification de la hauteur du plot d'alarme.
        /// </summary>
        private void nuAlarmFrontiersHeight_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Same non-negative requirement as the scale length: the (uint) conversion throws
                // on a negative value.
                uiGaugeLinear.AlarmFrontiersHeight = (uint)nuAlarmFrontiersHeight.Value;
                if (trAlarmFrontiersHeight != null)
                {
                    trAlarmFrontiersHeight.ValueChanged -= new EventHandler(trAlarmFrontiersHeight_ValueChanged);
                    trAlarmFrontiersHeight.Value = (int)nuAlarmFrontiersHeight.Value;
                    trAlarmFrontiersHeight.ValueChanged += new EventHandler(trAlarmFrontiersHeight_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification de la largeur du plot d'alarme.
        /// </summary>
        private void nuAlarmFrontiersWidth_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // The width is converted to uint as well, so the field must stay non-negative.
                uiGaugeLinear.AlarmFrontiersWidth = (uint)nuAlarmFrontiersWidth.Value;
                if (trAlarmFrontiersWidth != null)
                {
                    trAlarmFrontiersWidth.ValueChanged -= new EventHandler(trAlarmFrontiersWidth_ValueChanged);
                    trAlarmFrontiersWidth.Value = (int)nuAlarmFrontiersWidth.Value;
                    trAlarmFrontiersWidth.ValueChanged += new EventHandler(trAlarmFrontiersWidth_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification du niveau de transparence de la couleur de la barre.
        /// </summary>
        private void nuValueColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                // Alpha for the bar's value colour, derived from the transparency field in the
                // same way as the other colours.
                uiGaugeLinear.ValueColorAlpha = NORREFEN.Convert.TransparencyToAlpha(nuValueColorTransparency.Value);
                if (trValueColorTransparency != null)
                {
                    trValueColorTransparency.ValueChanged -= new EventHandler(trValueColorTransparency_ValueChanged);
                    trValueColorTransparency.Value = (int)nuValueColorTransparency.Value;
                    trValueColorTransparency.ValueChanged += new EventHandler(trValueColorTransparency_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Modification de la police d'affichage des valeurs d'échelle.
        /// </summary>
        private void btnScaleDescriptionFont_Click(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                FontDialog ofd = new FontDialog();
                // The dialog opens on the gauge's current scale label font.
                ofd.Font = uiGaugeLinear.ScaleDescriptionFont;
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Applied only on OK. The text box then shows the font text read back from the
                    // gauge.
                    uiGaugeLinear.ScaleDescriptionFont = ofd.Font;
                    txtScaleDescriptionFont.Text = uiGaugeLinear.ScaleDescriptionFont.ToString();
                }
            }
        }


        /// <summary>  
        /// Met à jour le nombre de décimaux maximum autorisés dans les champs du mode manuel  
        /// en fonction du nombre de décimaux de l'échelle.  
        /// </summary>  
        private void ApplyScaleDecimalPlaces()
        {
            // Uses uiGaugeLinear with no null check, so this may only be called once the gauge is
            // attached.
            nuScaleMin.DecimalPlaces = uiGaugeLinear.ScaleDecimalPlaces;
            // The step is one unit of the last shown decimal: 10 to the power of minus the decimal
            // places. For example, 2 places gives 1 / 100 = 0.01, and 0 places gives 1.
            nuScaleMin.Increment = 1.0 / Math.Pow(10, uiGaugeLinear.ScaleDecimalPlaces);
            nuScaleMax.DecimalPlaces = uiGaugeLinear.ScaleDecimalPlaces;
            nuScaleMax.Increment = 1.0 / Math.Pow(10, uiGaugeLinear.ScaleDecimalPlaces);
            // The interval field gets the same precision and step as the minimum and maximum, so
            // all three move in matching steps.
            nuScaleInterval.DecimalPlaces = uiGaugeLinear.ScaleDecimalPlaces;
            nuScaleInterval.Increment = 1.0 / Math.Pow(10, uiGaugeLinear.ScaleDecimalPlaces);
        }

        /// <summary>
        /// Destruction du controle Assistant de configuration.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created parts. It is released only on an explicit
            // Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Called in both cases, so the Form base class can release its own resources.
            base.Dispose(disposing);
        }
    }
}
