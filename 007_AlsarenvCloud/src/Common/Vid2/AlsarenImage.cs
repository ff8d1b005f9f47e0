/*
 * Represents one frame: its index, its size, its encoded image bytes and a list of visuals, in the
 * byte layout AlsarenImageData uses to store each frame. ToBytes writes the index, a one-byte
 * visual count, each visual as a length-prefixed block, width and height as shorts, then the
 * length-prefixed image data; FromBytes reads them back in the same order. AlsarenImageUpdater
 * replaces the image bytes of an existing frame through the IImageDataContainer interface, because
 * the public property's setter is private.
 */
using System.Collections.Generic;
using System.IO;
using Alsaren.vCloud.Common.Vid2.Visuals;

namespace Alsaren.vCloud.Common.Vid2
{
    public class AlsarenImageUpdater
    {
        private readonly IImageDataContainer _imageDataContainer;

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

        /// <summary>
        /// The explicit implementation exposes a setter for the privately set property only to code
        /// that holds the object as IImageDataContainer, as AlsarenImageUpdater does.
        /// </summary>
        byte[] IImageDataContainer.ImageData
        {
            get => ImageData;
            set => ImageData = value;
        }

        public AlsarenImage(int index, int width, int height, byte[] imageData)
        {
            Visuals = new List<AlsarenVisual>();

            Index = index;
            Width = width;
            Height = height;
            ImageData = imageData;
        }

        public byte[] ToBytes()
        {
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                var writer = new AlsarenStreamWriter(stream);
                writer.WriteInt(Index);
                // The count occupies one byte, so it reads back in the range 0 to 255, and Width
                // and Height below are narrowed to 16-bit shorts.
                writer.WriteByte((byte) Visuals.Count);
                foreach (var visual in Visuals)
                {
                    writer.WriteBytes(visual.ToBytes());
                }

                writer.WriteShort((short) Width);
                writer.WriteShort((short) Height);
                writer.WriteBytes(ImageData);
                bytes = stream.ToArray();
            }

            return bytes;
        }

        public static AlsarenImage FromBytes(byte[] bytes)
        {
            AlsarenImage image;
            using (var stream = new MemoryStream(bytes))
            {
                stream.Position = 0;
                var reader = new AlsarenStreamReader(stream);
                var index = reader.ReadInt();
                var visualCount = reader.ReadByte();
                var visuals = new List<AlsarenVisual>();
                for (var i = 0; i < visualCount; i++)
                {
                    // Every visual is parsed through AlsarenVisual.FromBytes, which reads the
                    // subtype from the block itself.
                    var visual = AlsarenVisual.FromBytes(reader.ReadBytes());
                    visuals.Add(visual);
                }

                var width = reader.ReadShort();
                var height = reader.ReadShort();
                var imageData = reader.ReadBytes();
                // Visuals are collected first and added after construction because the constructor
                // always starts with an empty list and the property has no setter.
                image = new AlsarenImage(index, width, height, imageData);
                foreach (var visual in visuals)
                {
                    image.Visuals.Add(visual);
                }
            }

            return image;
        }
    }
}
