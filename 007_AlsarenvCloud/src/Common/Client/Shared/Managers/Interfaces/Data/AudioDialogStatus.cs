/*
 * States of an audio recording dialog, including two length-limit warnings.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum AudioDialogStatus
    {
        Recording,
        AudioTimeTooLong,
        AudioTimeTooShort,
        ReadyToCancel
    }
}
