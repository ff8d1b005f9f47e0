/*
 * Bundles a carotid type, a probe and a list of visuals, and serializes them into one byte array.
 * ToBytes writes the type as one byte, the probe as one block, a one-byte visual count, and then
 * one block per visual. FromBytes reads these fields in the same order and passes each block to
 * AlsarenProbe.FromBytes or AlsarenVisual.FromBytes.
 */
using System.Collections.Generic;
using System.IO;
using Alsaren.vCloud.Common.Vid2.Visuals;

namespace Alsaren.vCloud.Common.Vid2
{
    public class AlsarenCarotid3DPhysicalData
    {
        public CarotidType  CarotidType { get; }
        public IList<AlsarenVisual> AlsarenVisuals { get; }
        public AlsarenProbe AlsarenProbe { get; }

        public AlsarenCarotid3DPhysicalData(CarotidType carotidType,AlsarenProbe alsarenProbe,IList<AlsarenVisual> alsarenVisuals)
        {
            AlsarenProbe = alsarenProbe;
            AlsarenVisuals = alsarenVisuals;
            CarotidType = carotidType;
        }

        public byte[] ToBytes()
        {
            using (var ms = new MemoryStream())
            {
                var writer = new AlsarenStreamWriter(ms);
                writer.WriteByte((byte) CarotidType);
                writer.WriteBytes(AlsarenProbe.ToBytes());
                // The count is a single byte, so this layout holds 0 to 255 visuals; for example,
                // 256 visuals would be counted as 0.
                writer.WriteByte((byte)AlsarenVisuals.Count);
                foreach (var alsarenVisual in AlsarenVisuals)
                {
                    writer.WriteBytes(alsarenVisual.ToBytes());
                }

                return ms.ToArray();
            }
        }

        public static AlsarenCarotid3DPhysicalData FromBytes(byte[] bytes)
        {
            using (var ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                var reader = new AlsarenStreamReader(ms);
                var carotidType = (CarotidType)reader.ReadByte();
                var probe = AlsarenProbe.FromBytes(reader.ReadBytes());
                var visualCount = reader.ReadByte();
                var visuals = new List<AlsarenVisual>();
                // Exactly visualCount blocks are read, so this loop must stay in step with the
                // foreach in ToBytes.
                for (var index = 0; index < visualCount; index++)
                {
                    var visual = AlsarenVisual.FromBytes(reader.ReadBytes());
                    visuals.Add(visual);
                }
                return new AlsarenCarotid3DPhysicalData(carotidType,probe,visuals);
            }
        }
    }
}
