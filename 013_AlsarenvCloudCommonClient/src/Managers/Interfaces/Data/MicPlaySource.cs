/*
 * Which feature plays microphone audio: training or live talking.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 麦克风播放来源
    /// </summary>
    public enum MicPlaySource
    {
        Training,
        LiveTalking
    }
}
