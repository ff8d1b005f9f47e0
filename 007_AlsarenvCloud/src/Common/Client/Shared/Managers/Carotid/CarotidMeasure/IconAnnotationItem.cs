/*
 * Places an icon annotation where the mouse is released, carrying the data passed to the
 * constructor. Execute returns true on that release with a finished AnnotationIconFeature. A later
 * release resets the tool and, falling into the Waiting check in the same call, places a new icon
 * at once.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
  public class IconAnnotationItem : Carotid3DAnnotationItem
  {
    private readonly object _iconAnnotationData;

    public IconAnnotationItem(object iconAnnotationData)
    {
      _iconAnnotationData = iconAnnotationData;
    }

    public override bool Execute(MouseActionArgs args)
    {
      if (args == null)
      {
        return false;
      }

      if (DrawingStatus == MeasureDrawingStatus.Finished)
      {
        // Only a release resets; presses and moves leave a finished icon alone.
        if (args.MouseActionEnum == MouseActionEnum.MouseUp)
        {
          Feature = null;
          DrawingStatus = MeasureDrawingStatus.Waiting;
        }
      }

      if (DrawingStatus == MeasureDrawingStatus.Waiting)
      {
        if (args.MouseActionEnum == MouseActionEnum.MouseUp)
        {

          Feature = new AnnotationIconFeature(_iconAnnotationData, args.MeasureCarotidPoint);
          DrawingStatus = MeasureDrawingStatus.Finished;
          return true;
        }
      }

      return false;
    }
  }
}
