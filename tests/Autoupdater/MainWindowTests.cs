/*
 * Runs the Autoupdater's MainWindow on Avalonia's headless platform, which needs no display, and
 * checks the title and width its markup sets.
 */
using Avalonia;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Ixdalin.License.Autoupdater.Views;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(NORREFEN.Tests.Autoupdater.TestApp))]

namespace NORREFEN.Tests.Autoupdater
{
    public static class TestApp
    {
        /// <summary>
        /// The assembly attribute above points the headless test runner here, and this method
        /// configures the App on the headless platform.
        /// </summary>
        public static AppBuilder BuildAvaloniaApp() =>
            AppBuilder.Configure<Ixdalin.License.Autoupdater.App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
    }

    public class MainWindowTests
    {
        /// <summary>
        /// AvaloniaFact runs the test on the headless application's UI thread.
        /// </summary>
        [AvaloniaFact]
        public void MainWindowLoadsItsMarkupAndShows()
        {
            var window = new MainWindow();
            window.Show();

            Assert.True(window.IsVisible);
            Assert.Equal("License Autoupdater", window.Title);
            Assert.Equal(480, window.Width);
            window.Close();
        }
    }
}
