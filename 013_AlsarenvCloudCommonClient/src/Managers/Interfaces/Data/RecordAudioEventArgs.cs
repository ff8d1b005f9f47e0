/*
 * Event arguments carrying a chat table id, a duration in whole seconds and an audio file path,
 * all set once by the constructor.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class RecordAudioEventArgs: EventArgs
    {
        public string ChatTableId { get; }
        public int DurationInSeconds { get; }
        public string AudioPath { get; }

        public RecordAudioEventArgs(string chatTableId,int durationInSeconds,string audioPath)
        {
            ChatTableId = chatTableId;
            DurationInSeconds = durationInSeconds;
            AudioPath = audioPath;
        }
    }
}
