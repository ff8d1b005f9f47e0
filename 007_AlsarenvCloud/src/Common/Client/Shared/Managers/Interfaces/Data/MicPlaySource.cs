/*
 * Tells whether microphone playback comes from training or from live talking.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum MicPlaySource
    {
        Training,
        LiveTalking
    }
}
