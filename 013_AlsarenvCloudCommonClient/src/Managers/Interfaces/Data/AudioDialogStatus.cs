/*
 * States of the audio recording dialog, including too-long or too-short recordings and a pending
 * cancel.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 录音对话框状态
    /// </summary>
    public enum AudioDialogStatus
    {
        Recording,
        AudioTimeTooLong,
        AudioTimeTooShort,
        ReadyToCancel
    }
}
