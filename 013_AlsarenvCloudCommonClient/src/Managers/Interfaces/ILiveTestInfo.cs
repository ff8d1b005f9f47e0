namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// What a live network test needs to open its stream (an RTC room or RTMP urls).
    /// </summary>
    public interface ILiveTestInfo
    {
    }
}
