/*
 * Builds a viewport from a configuration section whose items hold the l, r, t and b edges as
 * numbers and a display mode under "format". Keys the switch does not know are ignored, a missing
 * key leaves its property at 0 or the enum default, and a repeated key lets the later item win.
 */
using System.Collections.Generic;
using System.Globalization;
using Alsaren.IUS.Common.Configuration;
using Alsaren.vCloud.Common.Vid2.Visuals;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure
{
    public class LayoutViewPort
    {
        public double Left { get; }

        public double Right { get; }

        public double Top { get; }

        public double Bottom { get; }

        public AlsarenDisplayMode DisplayMode { get; }

        public LayoutViewPort(ConfigSection section)
        {
            foreach (KeyValuePair<string, string> keyValuePair in section.Items)
            {
                switch (keyValuePair.Key)
                {
                    case "l":
                        // double.Parse uses the invariant culture and throws on malformed text.
                        Left = double.Parse(keyValuePair.Value, CultureInfo.InvariantCulture);
                        break;
                    case "r":
                        Right = double.Parse(keyValuePair.Value, CultureInfo.InvariantCulture);
                        break;
                    case "t":
                        Top = double.Parse(keyValuePair.Value, CultureInfo.InvariantCulture);
                        break;
                    case "b":
                        Bottom = double.Parse(keyValuePair.Value, CultureInfo.InvariantCulture);
                        break;
                    case "format":
                        // Enum.Parse is case-sensitive here and throws for a name that is not a
                        // member of AlsarenDisplayMode; a numeric string is accepted as the
                        // underlying value.
                        DisplayMode = (AlsarenDisplayMode)System.Enum.Parse(typeof(AlsarenDisplayMode), keyValuePair.Value);
                        break;
                }
            }
        }
    }
}
