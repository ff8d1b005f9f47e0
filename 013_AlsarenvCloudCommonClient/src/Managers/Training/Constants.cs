namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    /// <summary>
    /// Words of the text protocol CoursePushLive speaks with the push app over its pipes ("Key=Value" lines and bare
    /// commands). Each word is its own name.
    /// </summary>
    internal static class Constants
    {
        public const string AudioIndex = "AudioIndex";

        public const string BackgroundPath = "BackgroundPath";

        public const string Camera = "Camera";

        public const string CameraDeviceId = "CameraDeviceId";

        public const string CameraRegion = "CameraRegion";

        public const string CameraSize = "CameraSize";

        public const string CaptureCard = "CaptureCard";

        public const string EnableCamera = "EnableCamera";

        public const string EnableScreen = "EnableScreen";

        public const string EnableTerminal = "EnableTerminal";

        public const string Error = "Error";

        public const string False = "False";

        public const string GuestPullStatus = "GuestPullStatus";

        public const string ImageRate = "ImageRate";

        public const string IsMute = "IsMute";

        public const string Kill = "Kill";

        public const string Mix = "Mix";

        public const string PreviewCamera = "PreviewCamera";

        public const string PreviewTerminal = "PreviewTerminal";

        public const string StartCamera = "StartCamera";

        public const string StartMix = "StartMix";

        public const string StartPreviewCamera = "StartPreviewCamera";

        public const string StartPreviewTerminal = "StartPreviewTerminal";

        public const string StartPush = "StartPush";

        public const string StopCamera = "StopCamera";

        public const string StopMix = "StopMix";

        public const string StopPreviewCamera = "StopPreviewCamera";

        public const string StopPreviewTerminal = "StopPreviewTerminal";

        public const string StopPush = "StopPush";

        public const string Terminal = "Terminal";

        public const string TerminalDeviceId = "TerminalDeviceId";

        public const string TerminalInfo = "TerminalInfo";

        public const string TerminalLiveDataSourceType = "TerminalLiveDataSourceType";

        public const string TerminalResolution = "TerminalResolution";

        public const string TerminalSize = "TerminalSize";

        public const string TerminalStatus = "TerminalStatus";

        public const string TrainingPushAppLog = "TrainingPushAppLog";

        public const string True = "True";
    }
}
