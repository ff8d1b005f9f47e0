namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    /// <summary>
    /// 专门用于检测斑块的
    /// </summary>
    public class PlaqueDetectionFeature: AutoMeasureFeature
    {
        /// <inheritdoc />
        public PlaqueDetectionFeature():base("Plaque Detection")
        {
            
        }
    }
}
