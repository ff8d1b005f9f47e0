/*
 * Tracks audio the user recorded for a chat table, keeping its original path fixed and leaving the
 * stored absolute and relative paths settable.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    internal class UserRecordAudio : IFileStorage
    {
        public UserRecordAudio(string id, string originalAudioPath, string chatTableId)
        {
            Id = id;
            OriginalAudioPath = originalAudioPath;
            ChatTableId = chatTableId;
        }

        public string ChatTableId { get; }

        public string Id { get; }

        public string OriginalAudioPath { get; }

        public string AbsoluteAudioPath { get; set; }

        public string RelativeAudioPath { get; set; }
    }
}
