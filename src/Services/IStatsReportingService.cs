/*
 * Stats reporting contract with a synchronous Start and an awaitable SendStatsAsync.
 */
using System.Threading.Tasks;

namespace SyreVik.Services
{
    public interface IStatsReportingService
    {
        void Start();
        Task SendStatsAsync();
    }
}
