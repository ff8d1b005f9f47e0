/*
 * Reads a viewport's left, right, top and bottom bounds and its display mode from the keys of a
 * configuration section. RegionRect treats the horizontal and vertical spans as percentages of its
 * width and height. Keys other than l, r, t, b and format are ignored, and a missing key leaves
 * its property at zero or at the enum's default.
 */
using System.Globalization;
using Alsaren.IUS.Common.Configuration;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Vid2.Visuals;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical.Measure
{
    public class LayoutViewPort
    {
        public LayoutViewPort(ConfigSection section)
        {
            foreach (var item in section.Items)
            {
                switch (item.Key)
                {
                    case "l":
                        // double.Parse uses the invariant culture and throws on malformed text.
                        Left = double.Parse(item.Value, CultureInfo.InvariantCulture);
                        break;

                    case "r":
                        Right = double.Parse(item.Value, CultureInfo.InvariantCulture);
                        break;

                    case "t":
                        Top = double.Parse(item.Value, CultureInfo.InvariantCulture);
                        break;

                    case "b":
                        Bottom = double.Parse(item.Value, CultureInfo.InvariantCulture);
                        break;

                    case "format":
                        // Enum.Parse matches the name case-sensitively and throws on an unknown
                        // name.
                        DisplayMode = (AlsarenDisplayMode) System.Enum.Parse(typeof(AlsarenDisplayMode), item.Value);
                        break;
                }
            }
        }

        public double Left { get; }

        public double Right { get; }

        public double Top { get; }

        public double Bottom { get; }

        public AlsarenDisplayMode DisplayMode { get; }
    }
}
