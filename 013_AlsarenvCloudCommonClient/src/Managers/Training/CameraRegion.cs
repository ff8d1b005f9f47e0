namespace Alsaren.vCloud.Push.Configuration
{
    /// <summary>
    /// Part of the capture card picture that the class camera pushes, or a capture mode of the
    /// ultrasound capture box; sent to the pusher by name.
    /// </summary>
    public enum CameraRegion
    {
        Default,
        LeftTop,
        IUSBIN1080p50fps,
        IUSBIN1080p30fps,
    }
}
