/*
 * Shared string keys and numeric limits for recording voice messages: the strings name prompts and
 * outcomes, and the numbers give a volume level cap, clip length limits in seconds and delays.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class AudioConstant
    {
        public const string Volume = "volume";
        public const string SlideUpToCancel = "SlideUpToCancel";
        public const string ReleaseToCancel = "ReleaseToCancel";
        public const string ReleaseToSend = "ReleaseToSend";
        public const string AudioTimeTooShort = "AudioTimeTooShort";
        public const string AudioTimeTooLong = "AudioTimeTooLong";
        public const string HoldToTalk = "HoldToTalk";
        public const string PrepareRecordAudioFailed = "PrepareRecordAudioFailed";

        public const int MaxVolumeLevel = 5;
        public const int AudioMaxDurationInSeconds = 60;
        /// <summary>
        /// A double literal cast to float still counts as a constant expression, so the field can
        /// be const.
        /// </summary>
        public const float AudioMinDurationInSeconds = (float)0.6;
        public const int DetectVolumeMilliSeconds = 10;
        public const int DialogDismissDelay = 800;
    }
}
