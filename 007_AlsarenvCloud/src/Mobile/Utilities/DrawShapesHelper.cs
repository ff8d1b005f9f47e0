/*
 * Draws measurement shapes with SkiaSharp, both onto a live canvas and onto a copy of an exam
 * image that is then stored locally. The draw manager's shape list feeds DrawShapes, which picks a
 * routine by shape type and drawing state; those routines share one SKPath and build fresh paints
 * from two template paints. The shared IsSaveing flag switches every size between raw pixels and
 * values divided by the draw manager's Scale. Callers reach everything through the lazily created
 * Instance, and the static constructor must set the stroke and text sizes before the first
 * instance copies them.
 */
using System;
using System.IO;
using System.Linq;
using SkiaSharp;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.Utilities
{
    public class DrawShapesHelper
    {
        /// <summary>
        /// Picks the base sizes once per process: on Android they come from DipToPixels (1.3 dip
        /// stroke, 8 dip text), elsewhere they are fixed at a stroke of 4 and a text size of 20,
        /// which reuses DashF2.
        /// </summary>
        static DrawShapesHelper()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                StrokeWidth = DisplayHelper.DipToPixels(1.3f);
                TextPaintSize = DisplayHelper.DipToPixels(8f);
            }
            else
            {
                StrokeWidth = 4;
                TextPaintSize = DashF2;
            }
        }

        /// <summary>
        /// Private so that Instance is the only way to get an object. The draw and platform
        /// managers must already be registered with AppManager when Instance is first read.
        /// </summary>
        private DrawShapesHelper()
        {
            _path = new SKPath();
            _dashLinePaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColors.Yellow,
                StrokeWidth = StrokeWidth,
                PathEffect = SKPathEffect.CreateDash(new[] {DashF1, DashF2}, 0)
            };


            _textPaint = new SKPaint
            {
                IsAntialias = true,
                Color = SKColors.Yellow,
                StrokeWidth = StrokeWidth,
                TextSize = TextPaintSize,
            };
            _drawManager = AppManager.Instance.GetManager<IDrawManager>();
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Field initializers run before this body, so the initializer's 2 is replaced and the
            // cross offset divisor is 1.
            _crossNum = 1;
            _textPaint.Typeface = SKTypeface.FromFile(platformManager.FontFolder);
        }


        /// <summary>
        /// Divisor for CrossGuider.CenterCrossOffset in GetScaledCrossOffset; the constructor sets
        /// it to 1.
        /// </summary>
        private readonly int _crossNum = 2;
        private static DrawShapesHelper _instance;

        public static DrawShapesHelper Instance
        {
            get
            {
                // Builds the instance on first read and returns the same object afterwards.
                return _instance ?? (_instance = new DrawShapesHelper());
            }
        }

        private readonly SKPath _path;
        /// <summary>
        /// Template paints; the Get*Paint methods copy their values into new paints, so callers can
        /// recolor those without changing these templates.
        /// </summary>
        private readonly SKPaint _textPaint;
        private readonly SKPaint _dashLinePaint;

        private const float DashF1 = 5f;
        private const float DashF2 = 20f;
        private static readonly float TextPaintSize;
        private static readonly float StrokeWidth;
        private readonly IDrawManager _drawManager;

        /// <summary>
        /// Decodes imageData and stretches it to width by height, draws every shape from the draw
        /// manager on top, then encodes the snapshot and stores it as a LocalExamImage. It returns
        /// true once stored and false after logging any exception. It does not set IsSaveing, so
        /// the caller decides whether sizes are scaled or raw.
        /// </summary>
        public bool SaveImageToLocal(byte[] imageData, int width, int height, string examId, string examRecordId)
        {
            try
            {
                // Draw Shapes
                using (var surface = SKSurface.Create(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul))//创建空白图片
                {
                    var canvas = surface.Canvas;//准备画布

                    using (var stream = new MemoryStream(imageData))
                    {
                        stream.Seek(0, SeekOrigin.Begin);//偏移量
                        stream.Position = 0;
                        using (var imgstream = new SKManagedStream(stream))
                        {
                            imgstream.Seek(0);

                            using (var bitmap = SKBitmap.Decode(imgstream))
                            {
                                using (var paint = new SKPaint())
                                {
                                    // Destination rectangle is the full surface, so an image of
                                    // another size is stretched to fit.
                                    canvas.DrawBitmap(bitmap, SKRect.Create(width, height), paint);
                                }
                            }
                        }
                    }

                    // Shapes are drawn after the bitmap so that they appear on top of it.
                    foreach (var shape in _drawManager.Shapes)
                    {
                        DrawShapes(canvas, shape);
                    }

                    var image = surface.Snapshot().Encode();
                    var localExamImage = new LocalExamImage(image.ToArray(), examRecordId, examId);
                    // Save To Local
                    var localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
                    localExamImageManager.Store(localExamImage);

                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Save Drawed image Failed: {e}");
                return false;
            }
        }

        /// <summary>
        /// Shapes that are none of these three types are silently skipped.
        /// </summary>
        public void DrawShapes(SKCanvas canvas, IShape shape)
        {
            if (shape is StraightLine line)
            {
                DrawStraightLine(canvas, line);
            }
            else if (shape is TraceArea trace)
            {
                DrawTraceArea(canvas, trace);
            }
            else if (shape is TextRectangle rect)
            {
                DrawTextRect(canvas, rect);
            }
        }

        /// <summary>
        /// When true, paints and offsets use their stored pixel sizes and display values are
        /// printed; when false, sizes are divided by the draw manager's Scale.
        /// </summary>
        public bool IsSaveing { get; set; }

        /// <summary>
        /// Select shows only the start cross. Draw and Adjust add the end cross, line and value
        /// once an end exists. Completed swaps both crosses for X marks. Other states draw nothing.
        /// </summary>
        private void DrawStraightLine(SKCanvas canvas, StraightLine straightLine)
        {
            if (straightLine.State == DrawingShapeState.Select)
            {
                DrawCrossGuider(canvas, straightLine.StartCrossGuider);
            }
            else if (straightLine.State == DrawingShapeState.Draw || straightLine.State == DrawingShapeState.Adjust)
            {
                DrawCrossGuider(canvas, straightLine.StartCrossGuider);
                if (straightLine.EndCrossGuider != null)
                {
                    DrawCrossGuider(canvas, straightLine.EndCrossGuider);
                    DrawLine(canvas, straightLine);
                    DrawDisplayValue(canvas, straightLine);
                }
            }
            else if (straightLine.State == DrawingShapeState.Completed)
            {
                DrawStartEndCross(canvas, straightLine);
                DrawLine(canvas, straightLine);
                DrawDisplayValue(canvas, straightLine);
            }
        }

        /// <summary>
        /// Same state rules as a straight line, plus the traced points and the dashed auto-fill
        /// lines. The Completed branch does not check EndCrossGuider for null, so completed shapes
        /// are expected to have one.
        /// </summary>
        private void DrawTraceArea(SKCanvas canvas, TraceArea traceArea)
        {
            if (traceArea.State == DrawingShapeState.Select)
            {
                DrawCrossGuider(canvas, traceArea.StartCrossGuider);
            }
            else if (traceArea.State == DrawingShapeState.Draw || traceArea.State == DrawingShapeState.Adjust)
            {
                DrawCrossGuider(canvas, traceArea.StartCrossGuider);
                if (traceArea.EndCrossGuider != null)
                {
                    DrawTracePoint(canvas, traceArea);
                    DrawLine(canvas, traceArea);
                    DrawCrossGuider(canvas, traceArea.EndCrossGuider);
                    DrawDisplayValue(canvas, traceArea);
                    DrawAutoFillLines(canvas, traceArea);
                }
            }
            else if (traceArea.State == DrawingShapeState.Completed)
            {
                DrawTracePoint(canvas, traceArea);
                DrawLine(canvas, traceArea);
                DrawStartEndCross(canvas, traceArea);
                DrawDisplayValue(canvas, traceArea);
                DrawAutoFillLines(canvas, traceArea);
            }
        }

        /// <summary>
        /// Only the two annotation states are drawn: green while being selected, yellow while being
        /// moved.
        /// </summary>
        private void DrawTextRect(SKCanvas canvas, TextRectangle textRect)
        {
            if (textRect.State == TextShapeState.SelectToAnnotation)
            {
                DrawRect(canvas, textRect, SKColors.Green);
            }
            else if (textRect.State == TextShapeState.MoveAnnotation)
            {
                DrawRect(canvas, textRect, SKColors.Yellow);
            }
        }

        private void DrawTracePoint(SKCanvas canvas, TraceArea traceArea)
        {
            var textPaint = GetScaledTextPaint();
            var rect = traceArea.RegionRect;
            // Points are stored relative to the region rectangle and are mapped back to canvas
            // coordinates. Their size comes from the text paint's stroke width.
            foreach (var point in traceArea.ScalePoints)
            {
                canvas.DrawPoint(point.GetRealX(rect), point.GetRealY(rect), textPaint);
            }
        }

        /// <summary>
        /// Draws a plus sign whose arms reach offset pixels from the touch point; it is green when
        /// active and otherwise keeps the template's yellow.
        /// </summary>
        private void DrawCrossGuider(SKCanvas canvas, CrossGuider crossGuider)
        {
            var paint = GetScaledTextPaint();
            var x = crossGuider.RealTouchX;
            var y = crossGuider.RealTouchY;
            if (crossGuider.IsActive)
            {
                paint.Color = SKColors.Green;
            }
            var offset = GetScaledCrossOffset();
            canvas.DrawLine(x - offset, y, x + offset, y, paint);
            canvas.DrawLine(x, y - offset, x, y + offset, paint);
        }

        private void DrawAutoFillLines(SKCanvas canvas, TraceArea traceArea)
        {
            var paint = GetScaledDashLinePaint();
            if (traceArea.AutoFillLines.Any())
            {
                foreach (var line in traceArea.AutoFillLines)
                {
                    _path.MoveTo(line.StartPoint.GetRealX(line.Rect), line.StartPoint.GetRealY(line.Rect));
                    _path.LineTo(line.EndPoint.GetRealX(line.Rect), line.EndPoint.GetRealY(line.Rect));
                    canvas.DrawPath(_path, paint);
                    // Reset is needed because the path is shared; without it each segment would
                    // redraw all earlier ones.
                    _path.Reset();
                }
            }
        }

        /// <summary>
        /// Writes the shape's index near its start point, then draws a dashed segment from the
        /// start cross to the end cross.
        /// </summary>
        private void DrawLine(SKCanvas canvas, DrawingShape shape)
        {
            var textPaint = GetScaledTextPaint();
            var dashLinePaint = GetScaledDashLinePaint();
            var indexPoint = GetScaledIndexAnnotationPoint(shape);
            canvas.DrawText(shape.Index.ToString(), indexPoint.X, indexPoint.Y, textPaint);
            _path.MoveTo(shape.StartCrossGuider.RealTouchX, shape.StartCrossGuider.RealTouchY);
            _path.LineTo(shape.EndCrossGuider.RealTouchX, shape.EndCrossGuider.RealTouchY);
            canvas.DrawPath(_path, dashLinePaint);
            _path.Reset();
        }

        private void DrawRect(SKCanvas canvas, TextRectangle shape, SKColor color)
        {
            // Text takes priority; only a blank or whitespace text draws the rectangle, and that
            // rectangle is always yellow whatever color is passed.
            if (!string.IsNullOrWhiteSpace(shape.Text))
            {
                DrawText(canvas, shape, color);
            }
            else
            {
                var paint = GetScaledTextPaint();
                var p = shape.GetAnnotationPoint();
                paint.Color = SKColors.Yellow;
                var x = p.X;
                var y = p.Y;
                // Width and Height are added to the annotation point as raw values, without
                // dividing by Scale.
                var rect = new SKRect(x, y, x + shape.Width, y + shape.Height);
                canvas.DrawRect(rect, paint);
            }
        }

        private void DrawText(SKCanvas canvas, TextRectangle shape, SKColor color)
        {
            var paint = GetScaledTextPaint();
            var p = shape.GetAnnotationPoint();
            paint.Color = color;
            // The annotation point is used as the text baseline, so the text sits above it.
            canvas.DrawText(shape.Text, p.X, p.Y, paint);
        }

        /// <summary>
        /// Prints nothing on screen; it only prints when saving. It uses the unscaled template
        /// paint, and each index gets its own row 40 pixels apart: index 2 puts the baseline 80
        /// pixels below the region's top, 3 pixels in from the left.
        /// </summary>
        private void DrawDisplayValue(SKCanvas canvas, IDrawingShape shape)
        {
            if (IsSaveing)
            {
                canvas.DrawText(shape.DisplayValue, shape.RegionRect.Left + 3, shape.RegionRect.Top + shape.Index * 40, _textPaint);
            }
        }

        /// <summary>
        /// Marks both ends of a finished shape with diagonal X crosses instead of the plus signs
        /// used while drawing.
        /// </summary>
        private void DrawStartEndCross(SKCanvas canvas, DrawingShape shape)
        {
            var paint = GetScaledTextPaint();
            var offset = GetScaledCrossOffset();
            var x = shape.StartCrossGuider.RealTouchX;
            var y = shape.StartCrossGuider.RealTouchY;
            canvas.DrawLine(x - offset, y - offset, x + offset, y + offset, paint);
            canvas.DrawLine(x - offset, y + offset, x + offset, y - offset, paint);

            x = shape.EndCrossGuider.RealTouchX;
            y = shape.EndCrossGuider.RealTouchY;
            canvas.DrawLine(x - offset, y - offset, x + offset, y + offset, paint);
            canvas.DrawLine(x - offset, y + offset, x + offset, y - offset, paint);
        }

        /// <summary>
        /// Places the index label 10 left of and 20 above the start point, and clamps it to 0 so it
        /// stays on the canvas. With Scale 2 and a start of (4, 30), the offsets become -5 and -10,
        /// giving (-1, 20), which is clamped to (0, 20).
        /// </summary>
        private TouchPoint GetScaledIndexAnnotationPoint(IDrawingShape shape)
        {
            var result = new TouchPoint(shape.StartCrossGuider.RealTouchX, shape.StartCrossGuider.RealTouchY);
            var labelOffsetX = IsSaveing ? -10f : -10 / _drawManager.Scale;
            var labelOffsetY = IsSaveing ? -20f : -20 / _drawManager.Scale;
            result.X += labelOffsetX;
            result.Y += labelOffsetY;

            if (result.X < 0)
            {
                result.X = 0;
            }
            if (result.Y < 0)
            {
                result.Y = 0;
            }

            return result;
        }

        /// <summary>
        /// Returns a new paint each call, so callers can change its color freely. On screen the
        /// sizes are divided by Scale: text size 20 at Scale 2 becomes 10.
        /// </summary>
        private SKPaint GetScaledTextPaint()
        {
            var paint = new SKPaint
            {
                IsAntialias = true,
                Color = _textPaint.Color,
                TextSize = IsSaveing ? _textPaint.TextSize : _textPaint.TextSize / _drawManager.Scale,
                StrokeWidth = IsSaveing ? _textPaint.StrokeWidth : _textPaint.StrokeWidth / _drawManager.Scale,
                Typeface = _textPaint.Typeface,
            };
            return paint;
        }

        private SKPaint GetScaledDashLinePaint()
        {
            var paint = new SKPaint
            {
                Color = _dashLinePaint.Color,
                StrokeWidth = IsSaveing ? _dashLinePaint.StrokeWidth : _dashLinePaint.StrokeWidth / _drawManager.Scale,
                Style = _dashLinePaint.Style
            };
            // When saving, the dash pattern made in the constructor is reused. Otherwise the dash
            // and gap are divided by Scale: 5 and 20 at Scale 2 become 2.5 and 10.
            if (IsSaveing)
            {
                paint.PathEffect = _dashLinePaint.PathEffect;
            }
            else
            {
                var f1 = DashF1 / _drawManager.Scale;
                var f2 = DashF2 / _drawManager.Scale;
                paint.PathEffect = SKPathEffect.CreateDash(new[] { f1, f2 }, 0);
            }
            return paint;
        }

        /// <summary>
        /// Half-length of the cross arms; with a divisor of 1 it is CenterCrossOffset itself when
        /// saving, and that value divided by Scale on screen.
        /// </summary>
        private float GetScaledCrossOffset()
        {
            if (IsSaveing)
            {
                return CrossGuider.CenterCrossOffset / _crossNum;
            }
            else
            {
                return CrossGuider.CenterCrossOffset / _crossNum / _drawManager.Scale;
            }
        }
    }
}
