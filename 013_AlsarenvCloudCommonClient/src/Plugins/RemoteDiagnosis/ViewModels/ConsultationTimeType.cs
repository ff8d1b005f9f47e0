/*
 * Pairs a display description with a flag telling whether it refers to creation time; only holds
 * values.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class ConsultationTimeType
    {
        public bool IsCreateTime { get; set; }
        public string Description { get; set; }

        public ConsultationTimeType(bool isCreateTime, string description)
        {
            IsCreateTime = isCreateTime;
            Description = description;
        }
    }
}
