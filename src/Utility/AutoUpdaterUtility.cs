/*
 * Wraps the static AutoUpdater behind an interface. ReportErrors reads and writes the updater's
 * shared static flag, and Start checks the feed URL read from the settings at the time of the
 * call.
 */
using AutoUpdaterDotNET;
using SyreVik.Config;

namespace SyreVik.Utility
{
    /// <summary>
    /// Checks the update feed that the settings name.
    /// </summary>
    public class AutoUpdaterUtility : IAutoUpdaterUtility
    {
        private readonly IAppSettings appSettings;

        public AutoUpdaterUtility(IAppSettings appSettings)
        {
            this.appSettings = appSettings;
        }

        public bool ReportErrors
        {
            get => AutoUpdater.ReportErrors;
            set => AutoUpdater.ReportErrors = value;
        }

        public void Start()
        {
            AutoUpdater.Start(appSettings.UpdateFeed);
        }
    }
}
