/*
 * Holds a probe's name, type, application and frame rate, and converts them to and from the bytes
 * that AlsarenImageData stores once in its file header. The layout is the name string, the type as
 * one byte, the application as a length-prefixed AlsarenApplication block, then the frame rate as
 * an 8-byte double.
 */
using System.IO;

namespace Alsaren.vCloud.Common.Vid2
{
    public class AlsarenProbe
    {
        public string Name { get; }

        public AlsarenProbeType Type { get; }

        public AlsarenApplication Application { get; }

        public double FrameRate { get; }

        public AlsarenProbe(string name, AlsarenProbeType type, AlsarenApplication application, double frameRate)
        {
            Name = name;
            Type = type;
            Application = application;
            FrameRate = frameRate;
        }

        public byte[] ToBytes()
        {
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                var writer = new AlsarenStreamWriter(stream);
                writer.WriteString(Name);
                writer.WriteByte((byte) Type);
                writer.WriteBytes(Application.ToBytes());
                writer.WriteDouble(FrameRate);
                bytes = stream.ToArray();
            }

            return bytes;
        }

        public static AlsarenProbe FromBytes(byte[] bytes)
        {
            AlsarenProbe probe;
            using (var stream = new MemoryStream(bytes))
            {
                stream.Position = 0;
                var reader = new AlsarenStreamReader(stream);
                var name = reader.ReadString();
                var type = (AlsarenProbeType) reader.ReadByte();
                // The nested block is read with its own length prefix and parsed in a separate
                // stream, so the application's layout can change size without shifting where the
                // frame rate is read.
                var application = AlsarenApplication.FromBytes(reader.ReadBytes());
                var frameRate = reader.ReadDouble();
                probe = new AlsarenProbe(name, type, application, frameRate);
            }

            return probe;
        }
    }
}
