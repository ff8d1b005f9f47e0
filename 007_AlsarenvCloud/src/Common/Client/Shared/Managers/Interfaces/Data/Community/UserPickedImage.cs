/*
 * Tracks an image the user picked for a chat table, keeping its original path fixed. The absolute
 * and relative paths of the stored copy and of its preview stay settable, to be filled after
 * creation.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    internal class UserPickedImage : IFileStorage
    {
        public UserPickedImage(string id, string originalImagePath, string chatTableId)
        {
            Id = id;
            OriginalImagePath = originalImagePath;
            ChatTableId = chatTableId;
        }

        public string ChatTableId { get; }

        public string OriginalImagePath { get; }

        public string Id { get; }

        public string AbsoluteNewImagePath { get; set; }

        public string RelativeNewImagePath { get; set; }

        public string AbsolutePreviewImagePath { get; set; }

        public string RelativePreviewImagePath { get; set; }
    }
}
