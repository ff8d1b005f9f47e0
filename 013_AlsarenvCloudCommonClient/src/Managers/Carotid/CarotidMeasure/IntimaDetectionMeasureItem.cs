/*
 * Click-type measure tool. Its Execute takes no mouse input and sets its feature to a new intima
 * detection feature on each call.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public class IntimaDetectionMeasureItem : Carotid3DMeasureItem
    {
        public IntimaDetectionMeasureItem()
        {
            ItemType = ItemType.Click;
        }

        public override void Execute()
        {
            Feature = new IntimaDetectionFeature();
        }
    }
}
