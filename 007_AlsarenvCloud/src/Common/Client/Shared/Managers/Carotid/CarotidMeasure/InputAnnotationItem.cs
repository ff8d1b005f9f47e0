/*
 * Places a text-input annotation at a mouse press. Execute returns true on that press with a
 * finished AnnotationInputFeature. Each later press resets the tool and, in the same call, creates
 * a new feature, because the Waiting check is not an else-if.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
  public class InputAnnotationItem : Carotid3DAnnotationItem
  {
    public override bool Execute(MouseActionArgs args)
    {
      if (args == null)
      {
        return false;
      }

      if (DrawingStatus == MeasureDrawingStatus.Finished)
      {
        if (args.MouseActionEnum == MouseActionEnum.MouseDown)
        {
          Feature = null;
          DrawingStatus = MeasureDrawingStatus.Waiting;
        }
      }

      if (DrawingStatus == MeasureDrawingStatus.Waiting)
      {
        if (args.MouseActionEnum == MouseActionEnum.MouseDown)
        {
          Feature = new AnnotationInputFeature(args.MeasureCarotidPoint);
          DrawingStatus = MeasureDrawingStatus.Finished;
          return true;
        }
      }

      return false;
    }
  }
}
