// stubs/Host — a finger on a drawing canvas (SkiaSharp's SKCanvasView, e.g. the image display page's measure canvas)
// on the text screen: while the canvas takes touches, `type N x,y x,y ...` presses at the first point (in the
// canvas's pixels), moves through the others and releases at the last; one point is a tap.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Stubs.Host.Mobile
{
    public static class CanvasTouch
    {
        public static IEnumerable<ScreenItem> Render(View view)
        {
            var canvas = (SKCanvasView)view;
            if (!canvas.EnableTouchEvents)
                yield break;
            yield return new ScreenItem
            {
                Text = $"canvas {canvas.Width:0} x {canvas.Height:0}: type N x,y x,y ... to touch it",
                Type = text => Touch(canvas, text),
            };
        }

        static void Touch(SKCanvasView canvas, string text)
        {
            var points = text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(','))
                .Where(p => p.Length == 2).Select(p => new SKPoint(
                    float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture))).ToList();
            if (points.Count == 0)
            {
                Console.WriteLine("(points are x,y x,y ...)");
                return;
            }
            canvas.SendTouch(SKTouchAction.Pressed, points[0]);
            foreach (var point in points.Skip(1))
                canvas.SendTouch(SKTouchAction.Moved, point);
            canvas.SendTouch(SKTouchAction.Released, points[points.Count - 1]);
        }
    }
}
