/*
 * Abstract base for tissue coordinates holding a depth range, width and beam position. ToBytes
 * appends DepthStart, DepthEnd, Width and BeamPosition after the bytes from its parent. Every
 * tissue FromBytes reads them back in that order.
 */
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public abstract class AlsarenTissuePhysicalCoordinate : AlsarenPhysicalCoordinate
    {
        public double DepthEnd { get; }
        public double DepthStart { get; }
        public double Width { get; }
        public double BeamPosition { get; }

        protected AlsarenTissuePhysicalCoordinate(double depthEnd, double depthStart, double width, double beamPosition)
        {
            Type = PhysicalCoordinateType.Tissue;
            BeamPosition = beamPosition;
            Width = width;
            DepthStart = depthStart;
            DepthEnd = depthEnd;
        }

        public override byte[] ToBytes()
        {
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                var baseBytes = base.ToBytes();
                ms.Write(baseBytes, 0, baseBytes.Length);
                ms.Position = ms.Length;
                var w = new AlsarenStreamWriter(ms);
                // Start is written before end, although the constructors take depthEnd first.
                w.WriteDouble(DepthStart);
                w.WriteDouble(DepthEnd);
                w.WriteDouble(Width);
                w.WriteDouble(BeamPosition);
                bytes = ms.ToArray();
            }
            return bytes;
        }
    }
}
