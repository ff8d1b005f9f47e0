/*
 * Recording control states: normal, recording, or about to cancel.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum RecordAudioStatus
    {
        Normal,
        Recording,
        ReadyToCancel
    }
}
