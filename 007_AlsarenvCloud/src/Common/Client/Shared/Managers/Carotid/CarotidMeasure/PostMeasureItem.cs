/*
 * Auto-range measure tool fixed to the Post IMT type; all behaviour is inherited.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
  public class PostMeasureItem : AutoRangeMeasureItem
  {
    public PostMeasureItem() : base(IMTType.Post)
    {
    }
  }
}
