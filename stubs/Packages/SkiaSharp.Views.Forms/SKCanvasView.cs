// Stands in for SkiaSharp.Views.Forms (SKCanvasView): InvalidateSurface paints, through SkiaSharp, onto a surface the
// size of the view and keeps the picture in Snapshot; SendTouch delivers a touch when EnableTouchEvents is on.
using System;
using Stubs.Packages;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:SkiaSharp.Views.Forms;assembly=SkiaSharp.Views.Forms", "SkiaSharp.Views.Forms")]

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        public static readonly BindableProperty EnableTouchEventsProperty = Bindable.Create<SKCanvasView, bool>(nameof(EnableTouchEvents));

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;
        public event EventHandler<SKTouchEventArgs> Touch;

        public bool EnableTouchEvents { get => (bool)GetValue(EnableTouchEventsProperty); set => SetValue(EnableTouchEventsProperty, value); }

        /// <summary>The picture of the last paint, or null before one.</summary>
        public SKImage Snapshot { get; private set; }

        public void InvalidateSurface()
        {
            var width = (int)Math.Ceiling(Width > 0 ? Width : WidthRequest);
            var height = (int)Math.Ceiling(Height > 0 ? Height : HeightRequest);
            if (width <= 0 || height <= 0)
                return;
            var info = new SKImageInfo(width, height);
            using (var surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                Snapshot?.Dispose();
                Snapshot = surface.Snapshot();
            }
        }

        /// <summary>A touch at <paramref name="location"/> (in surface pixels); returns whether a handler took it.</summary>
        public bool SendTouch(SKTouchAction action, SKPoint location)
        {
            if (!EnableTouchEvents)
                return false;
            var args = new SKTouchEventArgs(action, location);
            Touch?.Invoke(this, args);
            return args.Handled;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        internal SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public class SKTouchEventArgs : EventArgs
    {
        internal SKTouchEventArgs(SKTouchAction actionType, SKPoint location)
        {
            ActionType = actionType;
            Location = location;
        }

        public SKTouchAction ActionType { get; }
        public SKPoint Location { get; }
        public bool Handled { get; set; }
    }

    public enum SKTouchAction { Pressed, Moved, Released }
}
