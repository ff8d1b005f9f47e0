namespace Alsaren.vCloud.Mobile.Interface.Audio
{
    /// <summary>
    /// The device's voice recorder behind the hold-to-talk button (set by the platform).
    /// </summary>
    public interface IAudioMediaRecorder
    {
    }
}
