/*
 * A click-type measure item; each Execute replaces Feature with a new IntimaDetectionFeature and
 * discards any previous one.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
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
