/*
 * A flat set of public string constants, grouped by blank lines, that other code can use instead
 * of repeating literal names. Because they are const, each value is copied into every referencing
 * assembly at compile time, so changing a value means rebuilding those callers. Most values equal
 * the constant's own name, and the few that differ are noted at their groups.
 */
namespace Alsaren.IUS.Common.Utilities.ConfigHelper
{
    /// <summary>
    /// Has no instance members, so only its constants are of use.
    /// </summary>
    public class ParameterConstant
    {
        /// <summary>
        /// No two constants in this class share a value, so none of them can be mistaken for
        /// another by string comparison.
        /// </summary>
        public const string ConnectInfo = "ConnectInfo";
        public const string GeneralInfo = "GeneralInfo";
        public const string SystemInfo = "SystemInfo";

        public const string ReportInfo = "ReportInfo";
        public const string UserCommonSetting = "UserCommonSetting";
        public const string UserSetting = "UserSetting";
        public const string DeviceInfo = "DeviceInfo";
        public const string SystemDeviceInfo = "SystemDeviceInfo";
        public const string DemoTerminalInfos = "DemoTerminalInfos";
        public const string Training = "Training";
        public const string MessagePool = "MessagePool";


        public const string Server = "Server";
        public const string ConnectionTimeout = "ConnectionTimeout";
        public const string AlwaysShowGuideWindowAfterLogon = "AlwaysShowGuideWindowAfterLogon";
        public const string AutoPlayCine = "AutoPlayCine";
        public const string AutoDivideVideo = "AutoDivideVideo";
        public const string AIDiagnosis = "AIDiagnosis";
        public const string CacheSize = "CacheSize";
        public const string CineInterval = "CineInterval";
        public const string CinePlayMode = "CinePlayMode";
        public const string PreviewImagesAutoGrouping = "PreviewImagesAutoGrouping";
        public const string SearchInterval = "SearchInterval";
        public const string DiagnoseTermSource = "DiagnoseTermSource";
        public const string ImageProcessingPriorType = "ImageProcessingPriorType";
        public const string Language = "Language";
        public const string StorageDisks = "StorageDisks";
        public const string Contact = "Contact";
        public const string Copyright = "Copyright";
        public const string License = "License";
        public const string ReportExportFormat = "ReportExportFormat";
        public const string ReportStorage = "ReportStorage";
        public const string DefaultReportTemplates = "DefaultReportTemplates";

        public const string DateFormat = "DateFormat";
        public const string AutoFinishRecord = "AutoFinishRecord";
        public const string NoLongerShownSettingPage = "NoLongerShownSettingPage";
        public const string DateTimeFormat = "DateTimeFormat";
        public const string NameFormat = "NameFormat";
        /// <summary>
        /// This name and DefaultReportTemplates above differ only by the trailing s, so picking the
        /// wrong one still compiles.
        /// </summary>
        public const string DefaultReportTemplate = "DefaultReportTemplate";
        public const string RetainLocalReportsAfterFinishRecord = "RetainLocalReportsAfterFinishRecord";
        public const string EnlargeImageWhenMoveOverImage = "EnlargeImageWhenMoveOverImage";

        public const string MIC = "MIC";
        public const string MICVolume = "MICVolume";
        /// <summary>
        /// The value matches the name character for character, so any change to its spelling also
        /// changes the string that other code compares against.
        /// </summary>
        public const string MICAutSetAensitivity = "MICAutSetAensitivity";
        public const string PlayMICViaSpeaker = "PlayMICViaSpeaker";
        public const string CollectPCSpeaker = "CollectPCSpeaker";
        public const string Speaker = "Speaker";
        public const string SpeakerVolume = "SpeakerVolume";
        public const string CameraEnabled = "CameraEnabled";
        public const string Camera = "Camera";

        public const string CaptureCardEnabled = "CaptureCardEnabled";
        public const string CaptureCard = "CaptureCard";
        public const string CaptureCardCrossbarInput = "CaptureCardCrossbarInput";
        /// <summary>
        /// These two values differ from their names: "S-Video" contains a hyphen and "Composite"
        /// drops the CrossbarInput suffix.
        /// </summary>
        public const string SVideoCrossbarInput = "S-Video";
        public const string CompositeCrossbarInput = "Composite";

        /// <summary>
        /// Mirrors the MIC, Speaker and Camera names above with a System prefix, and the two sets
        /// are separate strings.
        /// </summary>
        public const string SystemMIC = "SystemMIC";
        public const string SystemMICVolume = "SystemMICVolume";
        public const string SystemMICAutSetAensitivity = "SystemMICAutSetAensitivity";
        public const string SystemSpeaker = "SystemSpeaker";
        public const string SystemSpeakerVolume = "SystemSpeakerVolume";
        public const string SystemCamera = "SystemCamera";

        /// <summary>
        /// Unlike the name-equals-value pattern elsewhere, the first value is a non-ASCII string
        /// and the second is all upper case.
        /// </summary>
        public const string XingLingHui = "杏聆荟";
        public const string Fenritor = "FENRITOR";
        public const string IgnoreGuide = "IgnoreGuide";
        public const string TerminalLiveDataSourceType = "TerminalLiveDataSourceType";
        public const string EnableNewMessageNote = "EnableNewMessageNote";
        public const string StartupAutoRun = "StartupAutoRun";
        public const string VersionNumber = "VersionNumber";

        public const string ChinaServer = "ChinaServer";
        public const string GermanyServer = "GermanyServer";

        public const string HttpServerInfo = "HttpServerInfo";
        public const string HttpServerAddress = "HttpServerAddress";
        public const string HttpClientUser = "HttpClientUser";

        /// <summary>
        /// The value is "IsCached" rather than the constant's name, so the string itself carries no
        /// MessagePool prefix.
        /// </summary>
        public const string MessagePoolIsCached = "IsCached";
        public const string MaximumMessageOfEachType = "MaximumMessageOfEachType";
        public const string MaximumMessagesOfSpecialType = "MaximumMessagesOfSpecialType";

        public const string VideoBufferSize = "VideoBufferSize";
        public const string AudioBufferSize = "AudioBufferSize";

        public const string MaxLiveUsLimit = "MaxLiveUsLimit";
    }
}
