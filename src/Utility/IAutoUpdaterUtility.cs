/*
 * Auto-update contract with a Start call and a settable ReportErrors flag.
 */
namespace SyreVik.Utility
{
    public interface IAutoUpdaterUtility
    {
        bool ReportErrors { get; set; }

        void Start();
    }
}
