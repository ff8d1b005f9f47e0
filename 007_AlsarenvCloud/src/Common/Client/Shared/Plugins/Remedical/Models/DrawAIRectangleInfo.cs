/*
 * Data holder grouping image width and height, an AI diagnosis result and a length-per-pixel
 * scale, with no behavior.
 */
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Models
{
    public class DrawAIRectangleInfo
    {
        public double ImageWidth { get; set; }

        public double ImageHeight { get; set; }

        public AIDiagResultInfo AIDiagResultInfo { get; set; }

        public double LengthPerPixel { get; set; }
    }
}
