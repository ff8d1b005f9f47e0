/*
 * Holds a time-motion coordinate plus a BaseLine value and converts it to and from bytes. ToBytes
 * appends BaseLine after the min, max and sweep speed doubles written by the time-motion parent.
 * FromBytes checks for a Doppler type byte, then reads min, max, sweep speed and baseline in that
 * order before calling the constructor.
 */
using System;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenDopplerPhysicalCoordinate : AlsarenTimeMotionPhysicalCoordinate
    {
        /// <summary>
        /// Get-only, so it is set once in the constructor and never changes afterwards.
        /// </summary>
        public double BaseLine { get; }

        public AlsarenDopplerPhysicalCoordinate(double sweepSpeed, double max, double min, double baseLine)
            : base(sweepSpeed, max, min)
        {
            Type = PhysicalCoordinateType.Doppler;
            BaseLine = baseLine;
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
                w.WriteDouble(BaseLine);
                bytes = ms.ToArray();
            }
            return bytes;
        }

        public static AlsarenPhysicalCoordinate FromBytes(byte[] bytes)
        {
            AlsarenPhysicalCoordinate result;
            using (var ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                var r = new AlsarenStreamReader(ms);
                var coordinateType = (PhysicalCoordinateType)r.ReadByte();
                if (coordinateType != PhysicalCoordinateType.Doppler)
                {
                    throw new InvalidCastException(string.Format("Type not matched, target type:{0}, source type:{1}",
                        PhysicalCoordinateType.Doppler, coordinateType));
                }
                // The stored order is min, max, sweep speed, the reverse of the constructor's
                // sweepSpeed, max, min parameters, so the locals are passed back reordered.
                var min = r.ReadDouble();
                var max = r.ReadDouble();
                var sweepSpeed = r.ReadDouble();
                var baseLine = r.ReadDouble();
                result = new AlsarenDopplerPhysicalCoordinate(sweepSpeed, max, min, baseLine);
            }
            return result;
        }
    }
}
