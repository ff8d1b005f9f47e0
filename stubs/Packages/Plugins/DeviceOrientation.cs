// Stands in for the Plugin.DeviceOrientation package (CrossDeviceOrientation): a device held upright that the
// program may turn (setting CurrentOrientation raises OrientationChanged).
using System;
using Plugin.DeviceOrientation.Abstractions;

namespace Plugin.DeviceOrientation.Abstractions
{
    // Both PortraitFlipped and the older name PortraitUpsideDown are used by the app.
    public enum DeviceOrientations { Undefined, Landscape, Portrait, LandscapeFlipped, PortraitFlipped, PortraitUpsideDown = PortraitFlipped }

    public class OrientationChangedEventArgs : EventArgs
    {
        public DeviceOrientations Orientation { get; set; }
    }
}

namespace Plugin.DeviceOrientation
{
    public static class CrossDeviceOrientation
    {
        public static DeviceOrientationImplementation Current { get; } = new DeviceOrientationImplementation();
    }

    public class DeviceOrientationImplementation
    {
        DeviceOrientations orientation = DeviceOrientations.Portrait;

        public event EventHandler<OrientationChangedEventArgs> OrientationChanged;

        public DeviceOrientations CurrentOrientation
        {
            get => orientation;
            set
            {
                orientation = value;
                OrientationChanged?.Invoke(this, new OrientationChangedEventArgs { Orientation = value });
            }
        }
    }
}
