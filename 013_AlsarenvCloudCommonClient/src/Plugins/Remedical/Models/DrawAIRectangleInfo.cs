/*
 * Plain data holder grouping an image's width and height, a length-per-pixel scale and an AI
 * diagnosis result; it has no behavior of its own.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.Models
{
    public class DrawAIRectangleInfo
    {
        public double ImageWidth { get; set; }
        public double ImageHeight { get; set; }
        public AIDiagResultInfo AIDiagResultInfo { get; set; }
        public double LengthPerPixel { get; set; }
    }
}
