namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features.ResultNode
{
    public class CarotidIMTNode : CarotidBaseNode
    {
        /// <inheritdoc />
        public CarotidIMTNode(AutoMeasureFeature measureFeature) : base(measureFeature.Description, measureFeature)
        {
        }
    }
}
