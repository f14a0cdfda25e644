/*
 * Builds the program's services once at startup, registers them with Splat's Locator, then starts
 * the browser engine, the background jobs and the first window. The command-line options are
 * parsed first because AppSettings and the browser view model both take them. The services are
 * created by hand in dependency order, so each constructor receives instances that already exist.
 * Utilities are registered as single constants, while view models and views are registered as
 * factories, so each window opened gets a new pair.
 */
using CefSharp;
using CefSharp.Wpf;
using ReactiveUI;
using Splat;
using SyreVik.Config;
using SyreVik.Pages.Browser;
using SyreVik.Pages.Info;
using SyreVik.Services;
using SyreVik.Setup.CommandLineParser;
using SyreVik.Utility;
using System;
using System.IO;
using System.Windows;

namespace SyreVik
{
    /// <summary>
    /// Registers the program's classes with the Locator, starts the browser and the background
    /// jobs, and opens the main window; closing it ends the program.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Null when the arguments do not parse; AppSettings and BrowserViewModel both accept a
            // null here.
            Options? options = Options.Parse(e.Args);
            IMutableDependencyResolver resolver = Locator.CurrentMutable;

            IFileUtility fileUtility = new FileUtility();
            IDebugUtility debugUtility = new DebugUtility();
            IWindowsVersionUtility windowsVersionUtility = new WindowsVersionUtility();
            IAppSettings appSettings = new AppSettings(fileUtility, debugUtility, options);
            IStatsReportingService statsReportingService = new StatsReportingService(appSettings, windowsVersionUtility);
            IAutoUpdaterUtility autoUpdaterUtility = new AutoUpdaterUtility(appSettings);
            IProcessUtility processUtility = new ProcessUtility();
            IWindowService windowService = new WindowService();

            resolver.RegisterConstant(fileUtility);
            resolver.RegisterConstant(debugUtility);
            resolver.RegisterConstant(windowsVersionUtility);
            resolver.RegisterConstant(appSettings);
            resolver.RegisterConstant(statsReportingService);
            resolver.RegisterConstant(autoUpdaterUtility);
            resolver.RegisterConstant(processUtility);
            resolver.RegisterConstant(windowService);
            // The factory captures the instances created above, so each BrowserViewModel shares
            // them with the rest of the program.
            resolver.Register(() => new BrowserViewModel(appSettings, windowService, processUtility, autoUpdaterUtility, statsReportingService, options));
            resolver.Register(() => new InfoViewModel());
            // Registered under IViewFor<T> so that ReactiveUI's view locator, which WindowService
            // uses, can find the window for a given view model.
            resolver.Register(() => new BrowserView(), typeof(IViewFor<BrowserViewModel>));
            resolver.Register(() => new InfoView(), typeof(IViewFor<InfoViewModel>));

            // F9's reset empties this folder.
            string cachePath = Path.Combine(fileUtility.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MineFen", "SyreVik");
            // Runs before the first window is opened below.
            Cef.Initialize(new CefSettings { CachePath = cachePath });

            statsReportingService.Start();
            autoUpdaterUtility.Start();

            // Returns at once because the window is modeless; WindowService keeps it in its open
            // list until it closes.
            windowService.ShowModelessForm<BrowserViewModel>();
        }
    }
}
