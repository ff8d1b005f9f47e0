/*
 * Converts a carotid type, a probe and a list of visuals to and from one byte array. The layout is
 * one type byte, the probe as one framed block, one count byte, and then one framed block per
 * visual. FromBytes reads the fields back in that same order, so the two methods must change
 * together.
 */
using System.Collections.Generic;
using System.IO;
using Alsaren.vCloud.Common.Vid2.Visuals;

namespace Alsaren.vCloud.Common.Vid2
{
    public class AlsarenCarotid3DPhysicalData
    {
        public CarotidType CarotidType { get; }

        public IList<AlsarenVisual> AlsarenVisuals { get; }
        public AlsarenProbe AlsarenProbe { get; }

        public AlsarenCarotid3DPhysicalData(CarotidType carotidType,AlsarenProbe alsarenProbe, IList<AlsarenVisual> alsarenVisuals)
        {
            AlsarenProbe = alsarenProbe;
            AlsarenVisuals = alsarenVisuals;
            CarotidType = carotidType;
            
        }

        public byte[] ToBytes()
        {
            using (var stream = new MemoryStream())
            {
                var writer = new AlsarenStreamWriter(stream);
                // The enum is stored as a single byte, so only values from 0 to 255 round-trip.
                writer.WriteByte((byte)CarotidType);
                writer.WriteBytes(AlsarenProbe.ToBytes());
                // The count is cast to a byte, so only up to 255 visuals round-trip; 300 visuals
                // would write a count of 44.
                writer.WriteByte((byte)AlsarenVisuals.Count);
                foreach (var visual in AlsarenVisuals)
                {
                    writer.WriteBytes(visual.ToBytes());
                }
                return stream.ToArray();
            }
        }

        public static AlsarenCarotid3DPhysicalData FromBytes(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                stream.Position = 0;
                var reader = new AlsarenStreamReader(stream);
                var carotidtype = (CarotidType)reader.ReadByte();
                var data = reader.ReadBytes();
                var probe = AlsarenProbe.FromBytes(data);
                // The count byte tells the loop how many framed visual blocks to read after the
                // probe.
                var visualCount = reader.ReadByte();
                var visuals = new List<AlsarenVisual>();
                for (var i = 0; i < visualCount; i++)
                {
                    var visualData = reader.ReadBytes();
                    var visual = AlsarenVisual.FromBytes(visualData);
                    visuals.Add(visual);
                }
                return new AlsarenCarotid3DPhysicalData(carotidtype,probe, visuals);
            }
        }
    }
}
