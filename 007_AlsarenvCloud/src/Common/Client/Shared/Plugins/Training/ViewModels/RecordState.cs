/*
 * Progress of a video recording: waiting, recording or finished, with Waiting as the default.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public enum RecordState
    {
        Waiting,
        VideoRecording,
        VideoFinished,
    }
}
