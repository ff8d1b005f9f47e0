/*
 * Immutable status plus an optional payload object; only UserId can be set after construction.
 */
namespace Alsaren.vCloud.Push.Configuration
{
    public class LiveStatusData
    {
        public LiveStatus Status { get; }

        public string UserId { get; set; }
        public object Param { get; }

        public LiveStatusData(LiveStatus status, object param = null)
        {
            Status = status;
            Param = param;
        }
    }
}
