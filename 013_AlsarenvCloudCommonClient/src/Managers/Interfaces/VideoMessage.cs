/*
 * Status code wrapping a video result: a success flag, error text, and the enabled state and size
 * of both terminal and camera, each held as a DeviceContent. It is unrelated to the chat
 * VideoMessage.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class VideoMessage
    {
        public int Status { get; set; }

        public VideoContent Content { get; set; } 
    }

    public class VideoContent
    {
        public bool IsSuccess { get; set; }

        public string Error { get; set; }

        public DeviceContent Terminal { get; set; }

        public DeviceContent Camera { get; set; }
    }

    public class DeviceContent
    {
        public  bool IsEnabled { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

    }
}
