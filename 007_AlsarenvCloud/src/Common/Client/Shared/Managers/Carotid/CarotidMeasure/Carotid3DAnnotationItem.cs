/*
 * Base for annotation tools, kept apart from measurement tools.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
  public abstract class Carotid3DAnnotationItem : Carotid3DMeasureItem
  {
    protected Carotid3DAnnotationItem()
    {
    }
  }
}
