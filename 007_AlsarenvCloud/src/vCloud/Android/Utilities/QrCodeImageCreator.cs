/*
 * Renders text as a QR code bitmap of the requested pixel size and returns it as PNG bytes in a
 * memory stream rewound to the start.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using ZXing;
using ZXing.Mobile;
using ZXing.Common;
using System.Collections.Generic;
using System.IO;
using Android.Graphics;

namespace vCloud.Android.Utilities
{
    public class QrCodeImageCreator : IQrCodeImageCreator
    {
        public Stream CreateImage(int width, int height, string content)
        {
            // The UTF-8 character set lets non-ASCII content be encoded.
            var options = new Dictionary<EncodeHintType, object>
            {
                {EncodeHintType.CHARACTER_SET,"UTF-8"}
            };

            var writer = new BarcodeWriter();
            BitMatrix encode = new MultiFormatWriter().encode(
                content,
                BarcodeFormat.QR_CODE,
                width, height,
                options);
            Bitmap qrCodeBitmap = writer.Write(encode);
            MemoryStream stream = new MemoryStream();
            // PNG is lossless, so the quality argument has no effect.
            qrCodeBitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
            stream.Position = 0;
            return stream;
        }
    }
}
