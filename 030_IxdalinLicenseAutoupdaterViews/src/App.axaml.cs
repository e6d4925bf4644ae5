/*
 * Starts the Avalonia application: Initialize loads the markup paired with App, and once the
 * framework is ready a classic desktop lifetime gets a new MainWindow as its main window.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Ixdalin.License.Autoupdater.Views;

namespace Ixdalin.License.Autoupdater
{
    public partial class App : Application
    {
        public override void Initialize()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public override void OnFrameworkInitializationCompleted()
        {
            // The desktop start shows the main window.
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                desktop.MainWindow = new MainWindow();
            }
            // The base call runs after MainWindow is assigned, so start-up finishes with the
            // window in place.
            base.OnFrameworkInitializationCompleted();
        }
    }
}
