/*
 * Recording lifecycle: waiting, recording video, then finished.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public enum RecordState
    {
        Waiting,
        VideoRecording,
        VideoFinished
    }
}
