/*
 * Describes a 3D tissue region by its bounds, scale, global offset and indicator, and converts it
 * to and from bytes. The layout is the indicator as one byte, then CmPerPixel, offset X and Y, and
 * the bounds' left, top, right and bottom as doubles. FromBytes reads exactly that sequence.
 * Unlike the coordinate classes, this layout has no leading type byte and FromBytes runs no type
 * check.
 */
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenTissue3DArea
    {
        public AlsarenRect Bounds { get; }
        public double CmPerPixel { get; }
        public AlsarenPoint GlobalOffset { get; }
        public AlsarenAreaIndicator Indicator { get; }

        public AlsarenTissue3DArea(AlsarenRect bounds, double cmPerPixel, AlsarenPoint globalOffset, AlsarenAreaIndicator indicator)
        {
            Indicator = indicator;
            GlobalOffset = globalOffset;
            CmPerPixel = cmPerPixel;
            Bounds = bounds;
        }

        public byte[] ToBytes()
        {
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                var w = new AlsarenStreamWriter(ms);
                // The enum is cast to a byte, so only values that fit in one byte survive the
                // round trip.
                w.WriteByte((byte)Indicator);
                w.WriteDouble(CmPerPixel);
                w.WriteDouble(GlobalOffset.X);
                w.WriteDouble(GlobalOffset.Y);
                w.WriteDouble(Bounds.Left);
                w.WriteDouble(Bounds.Top);
                w.WriteDouble(Bounds.Right);
                w.WriteDouble(Bounds.Bottom);
                bytes = ms.ToArray();
            }
            return bytes;
        }

        public static AlsarenTissue3DArea FromBytes(byte[] tissue3DAreaData)
        {
            AlsarenTissue3DArea tissue3DArea;
            using (var ms = new MemoryStream(tissue3DAreaData))
            {
                var r = new AlsarenStreamReader(ms);
                var indicator = (AlsarenAreaIndicator)r.ReadByte();
                var cmPerPixel = r.ReadDouble();
                var offseetX = r.ReadDouble();
                var offseetY = r.ReadDouble();
                var offsetPoint = new AlsarenPoint(offseetX, offseetY);    //Global Offset.
                var boundsLeft = r.ReadDouble();
                var boundsTop = r.ReadDouble();
                var boundsRight = r.ReadDouble();
                var boundsBottom = r.ReadDouble();
                // Rebuilding through the two-point constructor keeps the edges exactly as stored,
                // even when Right is less than Left, and skips the negative-size check.
                var boundsRect = new AlsarenRect(new AlsarenPoint(boundsLeft, boundsTop), new AlsarenPoint(boundsRight, boundsBottom));
                tissue3DArea = new AlsarenTissue3DArea(boundsRect, cmPerPixel, offsetPoint, indicator);
            }
            return tissue3DArea;
        }
    }
}
