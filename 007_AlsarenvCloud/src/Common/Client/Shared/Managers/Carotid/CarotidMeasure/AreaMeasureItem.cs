/*
 * Drives the drawing of an area from mouse events through the Waiting, Running and Finished
 * states. While waiting, a press or release creates the area feature and adds its first point.
 * While running, moves add outline points, and a press adds the last point and finishes the area.
 * The feature can also end the drawing itself through its AutoFinished event.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
    public class AreaMeasureItem : Carotid3DMeasureItem
    {
        public override bool Execute(MouseActionArgs args)
        {
            if (args == null)
            {
                return false;
            }

            if (DrawingStatus == MeasureDrawingStatus.Finished)
            {
                //如果刚画完Area，再画,会重置Feature      
                switch (args.MouseActionEnum)
                {
                    case MouseActionEnum.MouseUp:
                        // Releasing the click that closed the area keeps the finished area.
                        break;
                    case MouseActionEnum.MouseDown:
                        // Unsubscribing before dropping the old feature stops its AutoFinished
                        // event from finishing the new drawing.
                        if (Feature != null)
                        {
                            ((AreaFeature)Feature).AutoFinished -= OnAreaAutoFinished;
                            Feature = null;
                        }
                        // Falling through to the Waiting branch below in this same call makes this
                        // press also start the new area with its first point.
                        DrawingStatus = MeasureDrawingStatus.Waiting;
                        break;
                }
            }

            if (DrawingStatus == MeasureDrawingStatus.Waiting)
            {
                switch (args.MouseActionEnum)
                {
                    case MouseActionEnum.MouseDown:
                    case MouseActionEnum.MouseUp:
                        if (Feature == null)
                        {
                            Feature = new AreaFeature();
                            ((AreaFeature)Feature).AutoFinished += OnAreaAutoFinished;
                        }
                        Feature.InnerPoints.Add(args.MeasureCarotidPoint);

                        DrawingStatus = MeasureDrawingStatus.Running;
                        // True only here, when a drawing starts; every other path returns false.
                        return true;
                }
            }
            else if (DrawingStatus == MeasureDrawingStatus.Running)
            {
                switch (args.MouseActionEnum)
                {
                    case MouseActionEnum.MouseUp:
                        break;
                    case MouseActionEnum.MouseMove:
                        // The null-conditional adds tolerate a Running state that has no feature.
                        Feature?.InnerPoints.Add(args.MeasureCarotidPoint);
                        break;
                    case MouseActionEnum.MouseDown:
                        Feature?.InnerPoints.Add(args.MeasureCarotidPoint);
                        DrawingStatus = MeasureDrawingStatus.Finished;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Lets the feature end the drawing itself, without a final press.
        /// </summary>
        private void OnAreaAutoFinished(object sender, EventArgs e)
        {
            DrawingStatus = MeasureDrawingStatus.Finished;
        }
    }
}
