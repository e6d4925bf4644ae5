namespace NORREFEN.Ixdalin.WindowsFormsIntegration
{
    using System.Windows;

    public partial class ElementHost
    {
        /// <summary>
        /// The hosted WPF element changed its size: an auto-sized host lays itself out again.
        /// </summary>
        private void childFrameworkElement_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.AutoSize)
            {
                this.PerformLayout();
            }
        }
    }
}
