using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    /// <summary>
    /// A video the user picked to send: stored copied into the chat table folder, with its first frame.
    /// </summary>
    public class UserPickedVideo : IFileStorage
    {
        public UserPickedVideo(string id, string originalVideoPath, string chatTableId)
        {
            Id = id;
            OriginalVideoPath = originalVideoPath;
            ChatTableId = chatTableId;
        }
        public string ChatTableId { get; }
        public string OriginalVideoPath { get; }
        public string Id { get; }
        public string AbsoluteNewVideoPath { get; set; }
        public string RelativeNewVideoPath { get; set; }
        public byte[] OriginalBuffer { get; set; }
        public string FirstFrameImagePath { get; set; }
        public byte[] FirstFrameImage { get; set; }
    }
}
