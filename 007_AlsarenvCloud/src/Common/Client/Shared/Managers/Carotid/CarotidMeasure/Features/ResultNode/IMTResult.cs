/*
 * Immutable holder that pairs a display name with a preformatted IMT value string and an optional
 * unit; the two-argument constructor leaves Unit null.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features.ResultNode
{
    public class IMTResult
    {
        public string DisplayName { get;  }

        public string IMTValue { get; }

        public string Unit { get; }

        public IMTResult(string displayName, string imtValue)
        {
            DisplayName = displayName;
            IMTValue = imtValue;
        }

        public IMTResult(string displayName,string imtValue,string unit)
        {
            DisplayName = displayName;
            IMTValue = imtValue;
            Unit = unit;
        }
    }
}
