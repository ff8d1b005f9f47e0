/*
 * States of audio recording: normal, recording, or about to cancel.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 录音状态
    /// </summary>
    public enum RecordAudioStatus
    {
        Normal,
        Recording,
        ReadyToCancel
    }
}
