namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    /// <summary>
    /// 专门用于内膜检测的
    /// </summary>
    public class IntimaDetectionFeature : AutoMeasureFeature
    {
        /// <inheritdoc />
        public IntimaDetectionFeature():base("Intima Detection")
        {
           
        }
    }
}
