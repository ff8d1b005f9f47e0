namespace Alsaren.IUS.Common.Interfaces
{
    /// <summary>
    /// 影像來源類型.
    /// </summary>
    public enum ImageType
    {
        /// <summary>
        /// Local.
        /// </summary>
        Local = 1,
        /// <summary>
        /// OB.
        /// </summary>
        Ob,
        /// <summary>
        /// WorkSheet上的影像.
        /// </summary>
        WorkSheet,
        /// <summary>
        /// Remote.
        /// </summary>
        Remote,
        /// <summary>
        /// 電子簽章.
        /// </summary>
        DigitalSignature,
        /// <summary>
        /// AI Diagnosis.
        /// </summary>
        AIDiagnosis,
        // Members the client logic (013) uses.
        RemoteImage,
        LocalImage,
        WorkSheetImage,
        ObGraphImage,
        AIDiagnosisImage,
        RawImageBase64,
        ExamImage,
        ExamVideo,
        OBChart,
        OBImage,
        Capture,
    }
}
