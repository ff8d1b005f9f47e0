namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.Models
{
    /// <summary>
    /// Statistics area selected. Remedical is zero and is therefore the default.
    /// </summary>
    public enum DataStatisticsType
    {
        /// <summary>
        /// 诊治中心
        /// </summary>
        Remedical,

        /// <summary>
        /// 远程会诊
        /// </summary>
        RemoteDiagnosis,

        /// <summary>
        /// 远程询证
        /// </summary>
        RemoteDiagnosisQC,
    }
}
