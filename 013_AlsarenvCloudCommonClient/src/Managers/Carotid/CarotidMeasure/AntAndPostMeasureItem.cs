/*
 * An auto-range measure item set to IMTType.Both; all its mouse handling is inherited from
 * AutoRangeMeasureItem.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public class AntAndPostMeasureItem : AutoRangeMeasureItem
    {
        public AntAndPostMeasureItem()
            : base(IMTType.Both)
        {
        }
    }
}
