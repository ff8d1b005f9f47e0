/*
 * An auto-range measure item set to IMTType.Ant; its mouse handling is inherited unchanged from
 * AutoRangeMeasureItem.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public class AntMeasureItem : AutoRangeMeasureItem
    {
        public AntMeasureItem()
            : base(IMTType.Ant)
        {
        }
    }
}
