/*
 * Represents one indexed image with its size, raw image data and attached visuals, and serializes
 * it to bytes. ImageData has a private setter, but the explicit IImageDataContainer implementation
 * lets AlsarenImageUpdater replace the data of an existing image. ToBytes writes the index, a
 * one-byte visual count, each visual as a block, width and height as shorts, and then the data
 * block. FromBytes reads the same order and refills Visuals after construction.
 */
using System.Collections.Generic;
using System.IO;
using Alsaren.vCloud.Common.Vid2.Visuals;

namespace Alsaren.vCloud.Common.Vid2
{
    public interface IImageDataContainer
    {
        byte[] ImageData { get; set; }
    }

    public class AlsarenImageUpdater
    {
        private readonly IImageDataContainer _imageDataContainer;

        /// <summary>
        /// The updater holds the image through the interface, which is how Update reaches the
        /// otherwise private setter.
        /// </summary>
        public AlsarenImageUpdater(AlsarenImage image)
        {
            _imageDataContainer = image;
        }

        public void Update(byte[] imageData)
        {
            _imageDataContainer.ImageData = imageData;
        }
    }

    public class AlsarenImage : IImageDataContainer
    {
        public int Index { get; }
        public int Width { get; }
        public int Height { get; }
        public byte[] ImageData { get; private set; }

        public IList<AlsarenVisual> Visuals { get; }

        byte[] IImageDataContainer.ImageData
        {
            get
            {
                return ImageData;
            }
            set
            {
                ImageData = value;
            }
        }

        public AlsarenImage(int index, int width, int height, byte[] imageData)
        {
            // The list is created here and never replaced; callers and FromBytes add visuals to
            // it.
            Visuals = new List<AlsarenVisual>();
            Index = index;
            Width = width;
            Height = height;
            ImageData = imageData;
        }

        public byte[] ToBytes()
        {
            var bytes = new byte[0];
            using (var ms = new MemoryStream())
            {
                var writer = new AlsarenStreamWriter(ms);
                if (writer != null)
                {
                    writer.WriteInt(Index);
                    // The count is stored in one byte, which limits it to 0 to 255 visuals.
                    writer.WriteByte((byte)Visuals.Count);
                    foreach (var visual in Visuals)
                    {
                        var visualBytes = visual?.ToBytes();
                        if (visualBytes != null)
                        {
                            writer.WriteBytes(visualBytes);
                        }
                    }
                    // Width and height are narrowed to short, so values above 32767 do not survive
                    // the round trip; FromBytes widens them back to int.
                    writer.WriteShort((short)Width);
                    writer.WriteShort((short)Height);
                    writer.WriteBytes(ImageData);
                    bytes = ms.ToArray();
                }
            }
            return bytes;
        }
        public static AlsarenImage FromBytes(byte[] bytes)
        {
            AlsarenImage image;
            using (var ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                var reader = new AlsarenStreamReader(ms);
                var 	index = reader.ReadInt();
                var count = reader.ReadByte();
                var visuals = new List<AlsarenVisual>();
                for (var i = 0; i < count; i++)
                {
                    var visual = AlsarenVisual.FromBytes(reader.ReadBytes());
                    visuals.Add(visual);
                }
                var width = reader.ReadShort();
                var height = reader.ReadShort();
                var imageData = reader.ReadBytes();
                image = new AlsarenImage(index, width, height,imageData);
                // Visuals has no setter, so the visuals read from the bytes are appended to the
                // list the constructor created.
                foreach (var visual in visuals)
                {
                    image.Visuals.Add(visual);
                }
            }
            return image;

        }
    }
}
