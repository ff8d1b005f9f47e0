/*
 * Provides RTC video by deriving from VideoProvider, with a Dispose override that releases
 * nothing.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    /// <summary>
    /// RTC（即时通信） 视讯的数据提供者。
    /// </summary>
    public class RtcVideoProvider : VideoProvider
    {
        public override void Dispose()
        {
        }
    }
}
