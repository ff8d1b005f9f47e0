/*
 * Traces an area outline from mouse input in a three-state cycle. A click in Waiting starts a new
 * AreaFeature with its first point, moves while Running append points, and a second click adds the
 * last point and finishes. The feature can also end the trace itself through its AutoFinished
 * event. A click after Finished discards the old feature and falls through to start a new one in
 * the same call.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public class AreaMeasureItem : Carotid3DMeasureItem
    {
        public override bool Execute(MouseActionArgs args)
        {
            if (args == null)
            {
                return false;
            }

            switch (DrawingStatus)
            {
                case MeasureDrawingStatus.Finished:
                    switch (args.MouseActionEnum)
                    {
                        case MouseActionEnum.MouseDown:
                            // Unhooking before dropping the feature keeps a discarded outline from
                            // later setting this item back to Finished.
                            if (Feature != null)
                            {
                                ((AreaFeature)Feature).AutoFinished -= OnAreaAutoFinished;
                                Feature = null;
                            }
                            DrawingStatus = MeasureDrawingStatus.Waiting;
                            break;
                        case MouseActionEnum.MouseUp:
                            break;
                        case MouseActionEnum.MouseMove:
                            break;
                    }

                    break;
            }

            // Not an else branch: a click that has just reset a finished item lands here and
            // becomes the first point of the new outline.
            if (DrawingStatus == MeasureDrawingStatus.Waiting)
            {
                switch (args.MouseActionEnum)
                {
                    case MouseActionEnum.MouseDown:
                        if (Feature == null)
                        {
                            Feature = new AreaFeature();
                            ((AreaFeature)Feature).AutoFinished += OnAreaAutoFinished;
                        }

                        Feature.InnerPoints.Add(args.MeasureCarotidPoint);
                        DrawingStatus = MeasureDrawingStatus.Running;
                        // True is returned only when a new outline starts; every other path
                        // returns false.
                        return true;
                    case MouseActionEnum.MouseUp:
                        break;
                    case MouseActionEnum.MouseMove:
                        break;
                }
            }
            else if (DrawingStatus == MeasureDrawingStatus.Running)
            {
                switch (args.MouseActionEnum)
                {
                    case MouseActionEnum.MouseDown:
                        Feature?.InnerPoints.Add(args.MeasureCarotidPoint);
                        DrawingStatus = MeasureDrawingStatus.Finished;
                        break;
                    case MouseActionEnum.MouseUp:
                        break;
                    case MouseActionEnum.MouseMove:
                        Feature?.InnerPoints.Add(args.MeasureCarotidPoint);
                        break;
                }
            }

            return false;
        }

        private void OnAreaAutoFinished(object sender, EventArgs e)
        {
            DrawingStatus = MeasureDrawingStatus.Finished;
        }
    }
}
