/*
 * Shared string keys and numeric limits for voice recording, declared as const. Each use site
 * therefore gets the value copied in at build time, and changing one requires rebuilding the
 * assemblies that reference it.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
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
        /// Declared as float, unlike the other limits, so it can hold 0.6 seconds.
        /// </summary>
        public const float AudioMinDurationInSeconds = 0.6f;

        public const int DetectVolumeMilliSeconds = 10;

        public const int DialogDismissDelay = 800;
    }
}
