/*
 * Settings contract of read-write strings for the environment, protocol, base and sandbox URLs,
 * update feed, and stats URL and credentials.
 */
namespace SyreVik.Config
{
    public interface IAppSettings
    {
        string Environment { get; set; }
        string Protocol { get; set; }
        string BaseUrl { get; set; }
        string SandboxUrl { get; set; }
        string UpdateFeed { get; set; }
        string StatsUrl { get; set; }
        string StatsUsername { get; set; }
        string StatsPassword { get; set; }
    }
}
