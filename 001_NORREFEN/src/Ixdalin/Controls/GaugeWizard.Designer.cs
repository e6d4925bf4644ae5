using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    partial class GaugeWizard : Form
    {
        #region INTERFACE_UI_EventHandlers

        /// <summary>
        /// nuScaleRadius_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuScaleRadius_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.ScaleRadius = (uint)nuScaleRadius.Value;

                if (trScaleRadius != null)
                {
                    trScaleRadius.ValueChanged -= trScaleRadius_ValueChanged;
                    trScaleRadius.Value = (int)nuScaleRadius.Value;
                    trScaleRadius.ValueChanged += trScaleRadius_ValueChanged;
                }
            }
        }
         
        /// <summary>
        /// nuOriginXY_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nuOriginXY_ValueChanged(object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.ScalePositionPercent = new Point((int)nuOriginX.Value, (int)nuOriginY.Value);

                if (trOriginX != null && trOriginY != null)
                {
                    trOriginX.ValueChanged -= trOriginXY_ValueChanged;
                    trOriginX.Value = (int)nuOriginX.Value;
                    trOriginX.ValueChanged += trOriginXY_ValueChanged;

                    trOriginY.ValueChanged -= trOriginXY_ValueChanged;
                    trOriginY.Value = (int)nuOriginY.Value;
                    trOriginY.ValueChanged += trOriginXY_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuArrowLength_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuArrowLength_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.ArrowLength = (uint)nuArrowLength.Value;

                if (trArrowLength != null)
                {
                    trArrowLength.ValueChanged -= trArrowLength_ValueChanged;
                    trArrowLength.Value = (int)nuArrowLength.Value;
                    trArrowLength.ValueChanged += trArrowLength_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuArrowColorTransparency_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuArrowColorTransparency_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.ArrowColorAlpha = NORREFEN.Convert.TransparencyToAlpha((Double)nuArrowColorTransparency.Value);

                if (trArrowColorTransparency != null)
                {
                    trArrowColorTransparency.ValueChanged -= trArrowColorTransparency_ValueChanged;
                    trArrowColorTransparency.Value = (int)nuArrowColorTransparency.Value;
                    trArrowColorTransparency.ValueChanged += trArrowColorTransparency_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuChannelDescriptionX_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuChannelDescriptionX_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.ChannelNamePositionPercent = new Point((int)nuChannelDescriptionX.Value, uiGauge.ChannelNamePositionPercent.Y);

                if (trChannelDescriptionX != null)
                {
                    trChannelDescriptionX.ValueChanged -= trChannelDescriptionX_ValueChanged;
                    trChannelDescriptionX.Value = (int)nuChannelDescriptionX.Value;
                    trChannelDescriptionX.ValueChanged += trChannelDescriptionX_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuChannelDescriptionY_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuChannelDescriptionY_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.ChannelNamePositionPercent = new Point(uiGauge.ChannelNamePositionPercent.X, (int)nuChannelDescriptionY.Value);

                if (trChannelDescriptionY != null)
                {
                    trChannelDescriptionY.ValueChanged -= trChannelDescriptionY_ValueChanged;
                    trChannelDescriptionY.Value = (int)nuChannelDescriptionY.Value;
                    trChannelDescriptionY.ValueChanged += trChannelDescriptionY_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuValuePositionX_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuValuePositionX_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.ValueTextPositionPercent = new Point((int)nuValuePositionX.Value, uiGauge.ValueTextPositionPercent.Y);

                if (trValuePositionX != null)
                {
                    trValuePositionX.ValueChanged -= trValuePositionX_ValueChanged;
                    trValuePositionX.Value = (int)nuValuePositionX.Value;
                    trValuePositionX.ValueChanged += trValuePositionX_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuValuePositionY_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuValuePositionY_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.ValueTextPositionPercent = new Point(uiGauge.ValueTextPositionPercent.X, (int)nuValuePositionY.Value);

                if (trValuePositionY != null)
                {
                    trValuePositionY.ValueChanged -= trValuePositionY_ValueChanged;
                    trValuePositionY.Value = (int)nuValuePositionY.Value;
                    trValuePositionY.ValueChanged += trValuePositionY_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuChannelUnitX_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuChannelUnitX_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.ChannelUnitPositionPercent = new Point((int)nuChannelUnitX.Value, uiGauge.ChannelUnitPositionPercent.Y);

                if (trChannelUnitX != null)
                {
                    trChannelUnitX.ValueChanged -= trChannelUnitX_ValueChanged;
                    trChannelUnitX.Value = (int)nuChannelUnitX.Value;
                    trChannelUnitX.ValueChanged += trChannelUnitX_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuChannelUnitY_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuChannelUnitY_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.ChannelUnitPositionPercent = new Point(uiGauge.ChannelUnitPositionPercent.X, (int)nuChannelUnitY.Value);

                if (trChannelUnitY != null)
                {
                    trChannelUnitY.ValueChanged -= trChannelUnitY_ValueChanged;
                    trChannelUnitY.Value = (int)nuChannelUnitY.Value;
                    trChannelUnitY.ValueChanged += trChannelUnitY_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuAlarmLow_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuAlarmLow_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                if (trAlarmLow.Value > trAlarmHigh.Value)
                {
                    trAlarmLow.Value = trAlarmHigh.Value;
                }

                if (nuAlarmLow.Value > nuAlarmHigh.Value)
                {
                    nuAlarmLow.Value = nuAlarmHigh.Value;
                }

                uiGauge.AlarmLow = nuAlarmLow.Value;

                if (trAlarmLow != null)
                {
                    trAlarmLow.ValueChanged -= trAlarmLow_ValueChanged;
                    trAlarmLow.Value = (double)nuAlarmLow.Value;
                    trAlarmLow.ValueChanged += trAlarmLow_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuAlarmHigh_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuAlarmHigh_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                if (trAlarmHigh.Value < trAlarmLow.Value)
                {
                    trAlarmHigh.Value = GetCorrectedAlarmRange(trAlarmLow.Value);
                }

                if (nuAlarmHigh.Value < nuAlarmLow.Value)
                {
                    nuAlarmHigh.Value = GetCorrectedAlarmRange(nuAlarmLow.Value);
                }

                uiGauge.AlarmHigh = nuAlarmHigh.Value;

                if (trAlarmHigh != null)
                {
                    trAlarmHigh.ValueChanged -= trAlarmHigh_ValueChanged;
                    trAlarmHigh.Value = (double)nuAlarmHigh.Value;
                    trAlarmHigh.ValueChanged += trAlarmHigh_ValueChanged;
                }
            }
        }
      
        /// <summary>
        /// Returns the high alarm value to use when it falls below the low alarm, kept within the scale.
        /// </summary>
        double GetCorrectedAlarmRange(double alarmlowValue)
        {
            if (alarmlowValue >= nuScaleMin.Value && alarmlowValue <= nuScaleMax.Value)
            {
                return nuAlarmLow.Value;
            }
            else if (alarmlowValue < nuScaleMin.Value)
            {
                return nuScaleMin.Value;
            }
            else
                return nuScaleMax.Value;
        }

        /// <summary>
        /// nuAlarmLayerColorTransparency_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuAlarmLayerColorTransparency_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                
                uiGauge.AlarmLayerColorAlpha = NORREFEN.Convert.TransparencyToAlpha((Double)nuAlarmLayerColorTransparency.Value);

                if (trAlarmLayerColorTransparency != null)
                {
                    trAlarmLayerColorTransparency.ValueChanged -= trAlarmLayerColorTransparency_ValueChanged;
                    trAlarmLayerColorTransparency.Value = (int)nuAlarmLayerColorTransparency.Value;
                    trAlarmLayerColorTransparency.ValueChanged += trAlarmLayerColorTransparency_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuAlarmFrontiersWidth_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuAlarmFrontiersWidth_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.AlarmFrontiersWidth = (uint)nuAlarmFrontiersWidth.Value;

                if (trAlarmFrontiersWidth != null)
                {
                    trAlarmFrontiersWidth.ValueChanged -= trAlarmFrontiersWidth_ValueChanged;
                    trAlarmFrontiersWidth.Value = (int)nuAlarmFrontiersWidth.Value;
                    trAlarmFrontiersWidth.ValueChanged += trAlarmFrontiersWidth_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuAlarmFrontiersColorTransparency_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuAlarmFrontiersColorTransparency_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.AlarmFrontiersColorAlpha = NORREFEN.Convert.TransparencyToAlpha(nuAlarmFrontiersColorTransparency.Value);

                if (trAlarmFrontiersColorTransparency != null)
                {
                    trAlarmFrontiersColorTransparency.ValueChanged -= trAlarmFrontiersColorTransparency_ValueChanged;
                    trAlarmFrontiersColorTransparency.Value = (int)nuAlarmFrontiersColorTransparency.Value;
                    trAlarmFrontiersColorTransparency.ValueChanged += trAlarmFrontiersColorTransparency_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuAlarmFrontiersHeight_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        void nuAlarmFrontiersHeight_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.AlarmFrontiersHeight = (uint)nuAlarmFrontiersHeight.Value;

                if (trAlarmFrontiersHeight != null)
                {
                    trAlarmFrontiersHeight.ValueChanged -= trAlarmFrontiersHeight_ValueChanged;
                    trAlarmFrontiersHeight.Value = (int)nuAlarmFrontiersHeight.Value;
                    trAlarmFrontiersHeight.ValueChanged += trAlarmFrontiersHeight_ValueChanged;
                }
            }
        }

        /// <summary>
        /// nuAlarmFrontiersRadius_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void nuAlarmFrontiersRadius_ValueChanged(Object sender, EventArgs e)
        {
            if (uiGauge != null)
            {
                uiGauge.AlarmFrontiersRadius = (uint)nuAlarmFrontiersRadius.Value;

                if (trAlarmFrontiersRadius != null)
                {
                    trAlarmFrontiersRadius.ValueChanged -= trAlarmFrontiersRadius_ValueChanged;
                    trAlarmFrontiersRadius.Value = (int)nuAlarmFrontiersRadius.Value;
                    trAlarmFrontiersRadius.ValueChanged += trAlarmFrontiersRadius_ValueChanged;
                }
            }
        }

        #endregion INTERFACE_UI_EventHandlers
        void ApplyScaleDecimalPlaces()
        {
            nuScaleMin.DecimalPlaces = uiGauge.ScaleDecimalPlaces;
            nuScaleMin.Increment = 1.0 / Math.Pow(10, uiGauge.ScaleDecimalPlaces);

            nuScaleMax.DecimalPlaces = uiGauge.ScaleDecimalPlaces;
            nuScaleMax.Increment = 1.0 / Math.Pow(10, uiGauge.ScaleDecimalPlaces);

            nuScaleInterval.DecimalPlaces = uiGauge.ScaleDecimalPlaces;
            nuScaleInterval.Increment = 1.0 / Math.Pow(10, uiGauge.ScaleDecimalPlaces);
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
