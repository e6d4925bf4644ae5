namespace NORREFEN.Ixdalin.Controls
{
    using System.Windows.Forms;

    internal static class WizardUtilities
    {
        // Sets the TrackBars min value so it does not cause an argument out of range exception
        public static void SetTrackBarMinimum(double value, params TrackBar[] trackBars)
        {
            foreach (TrackBar trackBar in trackBars)
            {
                // Any value outside the int range, even a large positive one, gives the lowest
                // possible minimum rather than being rejected by the TrackBar.
                if (value < int.MinValue || value > int.MaxValue)
                {
                    trackBar.Minimum = int.MinValue;
                }
                else
                {
                    // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
                    trackBar.Minimum = (int)value;
                }
            }
        }

        // Sets the TrackBars max value so it does not cause an argument out of range exception
        public static void SetTrackBarMaximum(double value, params TrackBar[] trackBars)
        {
            foreach (TrackBar trackBar in trackBars)
            {
                // Any value outside the int range, even a large negative one, gives the highest
                // possible maximum.
                if (value < int.MinValue || value > int.MaxValue)
                {
                    trackBar.Maximum = int.MaxValue;
                }
                else
                {
                    trackBar.Maximum = (int)value;
                }
            }
        }

        internal static Control CreateOpeningErrorControl()
        {
            Label errorTextLabel = new Label();
            errorTextLabel.Text = "An error occured while opening the wizard. Please try again.";
            errorTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            errorTextLabel.ForeColor = System.Drawing.Color.Red;
            // Filling the parent centres the message in the space the wizard would have used.
            errorTextLabel.Dock = DockStyle.Fill;

            return errorTextLabel;
        }
    }
}
