/*
 * Builds a StraightLineFeature from two presses. The first press sets both start and current point
 * and returns true so the caller stores the line. Moves update CurrentPoint as a live preview. The
 * second press sets EndPoint and finishes the line, returning false because the stored instance is
 * updated in place.
 */
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
  public class StraightLineMeasureItem : Carotid3DMeasureItem
  {
    public override bool Execute(MouseActionArgs args)
    {
      if (args == null)
      {
        return false;
      }

      // The Waiting check below is not an else-if. A press while Finished therefore resets and
      // starts a new line in the same call.
      if (DrawingStatus == MeasureDrawingStatus.Finished)
      {
        switch (args.MouseActionEnum)
        {
          case MouseActionEnum.MouseUp:
          case MouseActionEnum.MouseMove:
            break;
          case MouseActionEnum.MouseDown:
            Feature = null;
            DrawingStatus = MeasureDrawingStatus.Waiting;
            break;
        }
      }
      if (DrawingStatus == MeasureDrawingStatus.Waiting)
      {
        switch (args.MouseActionEnum)
        {
          case MouseActionEnum.MouseUp:
          case MouseActionEnum.MouseMove:
            break;
          case MouseActionEnum.MouseDown:
            // An existing Feature is moved to the press point instead of replaced; only StartPoint
            // and CurrentPoint are reset, not EndPoint.
            if (Feature == null)
            {
              Feature = new StraightLineFeature(args.MeasureCarotidPoint, args.MeasureCarotidPoint);
            }
            else
            {
              ((StraightLineFeature)Feature).StartPoint = args.MeasureCarotidPoint;
              ((StraightLineFeature)Feature).CurrentPoint = args.MeasureCarotidPoint;
            }
            DrawingStatus = MeasureDrawingStatus.Running;
            return true;
        }
      }
      else if (DrawingStatus == MeasureDrawingStatus.Running)
      {
        switch (args.MouseActionEnum)
        {
          case MouseActionEnum.MouseUp:
            
            {
              break;
            }
          case MouseActionEnum.MouseMove:
            
            {
              // Moves change only CurrentPoint, leaving EndPoint untouched until the closing
              // press.
              if (Feature != null)
              {
                ((StraightLineFeature)Feature).CurrentPoint = args.MeasureCarotidPoint;
              }

              break;
            }

          case MouseActionEnum.MouseDown:
            
            {
              // The closing press sets EndPoint but not CurrentPoint, which keeps the last move
              // position.
              if (Feature != null)
              {
                ((StraightLineFeature)Feature).EndPoint = args.MeasureCarotidPoint;
              }
              DrawingStatus = MeasureDrawingStatus.Finished;
              break;
            }
        }
      }

      return false;
    }
  }
}
