namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Remedical
{
    /// <summary>
    /// 会诊记录item
    /// </summary>
    public class ConsultationRecordItem: ImageItem
    {
        /// <summary>
        /// 大图id 用于点击
        /// </summary>
        public string LargeToken { get; set; }
    }
}
