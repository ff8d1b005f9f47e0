/*
 * Exercises the .vid container, AlsarenImageData, and the VidVideoPlayer that plays such files.
 * Files are written with a probe, optional extended data and numbered 4x2 frames, then read back,
 * played, cut short or parsed. WriteVideo makes these temporary files, passing the frame rate as
 * the probe's last argument. Playback tests count VideoFrameDataChanged and PlayEnded events
 * through semaphores with timeouts. The last test checks that carotid extended data written under
 * a decimal-comma culture reads back correctly elsewhere.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Vid2;
using SkiaSharp;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    public class VidFileTests
    {
        [Fact]
        public void VidFileWrittenIsReadBack()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".vid");
            var app = new AlsarenApplication("abd", "abd0", "Abdomen", "General", false);
            using (var data = new AlsarenImageData(path, OperationMode.Create))
            {
                data.AddProbe(new AlsarenProbe("C5-2", AlsarenProbeType.Convex, app, 30));
                data.AddExtendedData(new byte[] { 7, 8 });
                // The images are numbered 0 and 1, so GetImage(1) below must return the second
                // image's bytes, {4, 5}.
                data.AddImage(new AlsarenImage(0, 4, 2, new byte[] { 1, 2, 3 }));
                data.AddImage(new AlsarenImage(1, 4, 2, new byte[] { 4, 5 }));
            }
            using (var data = new AlsarenImageData(path, OperationMode.Open))
            {
                Assert.Equal(2, data.ImageCount);
                Assert.Equal("C5-2", data.Probe.Name);
                Assert.Equal("Abdomen", data.Probe.Application.ApplicationName);
                Assert.Equal(new byte[] { 7, 8 }, data.ExtendedData);
                Assert.Equal(new byte[] { 4, 5 }, data.GetImage(1).ImageData);
            }
            File.Delete(path);
        }

        [Fact]
        public void VideoWithAFrameThatDoesNotDecodePlaysOnToItsEndAndAgainOnStart()
        {
            byte[] png;
            using (var bitmap = new SKBitmap(4, 2))
                png = bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
            // The first frame's bytes {1, 2, 3} are not an image; the second is a real PNG. Frames
            // ending at 1 with PlayEnded raised means the bad frame raised no event and playback
            // went on to the end.
            var path = WriteVideo(30, new byte[] { 1, 2, 3 }, png);
            var frames = 0;
            using (var ended = new SemaphoreSlim(0))
            using (var player = new VidVideoPlayer(path))
            {
                player.VideoFrameDataChanged += (sender, e) => Interlocked.Increment(ref frames);
                player.PlayEnded += (sender, e) => ended.Release();
                player.Start();
                Assert.True(ended.Wait(TimeSpan.FromSeconds(5)));
                Assert.Equal(1, frames);
                // A video played to its end plays again from its first frame.
                player.Start();
                Assert.True(ended.Wait(TimeSpan.FromSeconds(5)));
                player.Stop();
            }
            Assert.Equal(2, frames);
            File.Delete(path);
        }

        [Fact]
        public void GrayscaleVideoFrameComesAsFourBytesAPixelAndClosingThePlayerStopsIt()
        {
            byte[] png;
            // A one-channel 4x2 bitmap, filled with gray 0x80 before it is encoded.
            using (var bitmap = new SKBitmap(4, 2, SKColorType.Gray8, SKAlphaType.Opaque))
            {
                bitmap.Erase(new SKColor(0x80, 0x80, 0x80));
                png = bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
            }
            var path = WriteVideo(10, png, png);
            byte[] frame = null;
            using (var shown = new SemaphoreSlim(0))
            using (var ended = new SemaphoreSlim(0))
            {
                var player = new VidVideoPlayer(path);
                // Keeps only the first frame's data, even if more frames arrive before the
                // dispose.
                player.VideoFrameDataChanged += (sender, e) => { frame = frame ?? e.Data; shown.Release(); };
                player.PlayEnded += (sender, e) => ended.Release();
                player.Start();
                Assert.True(shown.Wait(TimeSpan.FromSeconds(5)));
                // Disposes while playing; PlayEnded must then not arrive within the next second.
                player.Dispose();
                // A player closed while playing plays no further frame from its closed file.
                Assert.False(ended.Wait(TimeSpan.FromSeconds(1)));
            }
            // 4 × 2 pixels at 4 bytes each gives 32 bytes. Bytes 3, 7, 11 and so on are 0xFF
            // alpha, and the other three in each group carry the gray 0x80.
            var expected = new byte[4 * 2 * 4];
            for (var i = 0; i < expected.Length; i++)
                expected[i] = (byte)(i % 4 == 3 ? 0xFF : 0x80);
            Assert.Equal(expected, frame);
            File.Delete(path);
        }

        /// <summary>A 4x2 video file of the given frames, played at fps frames a second.</summary>
        static string WriteVideo(int fps, params byte[][] frames)
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".vid");
            var app = new AlsarenApplication("abd", "abd0", "Abdomen", "General", false);
            using (var data = new AlsarenImageData(path, OperationMode.Create))
            {
                data.AddProbe(new AlsarenProbe("C5-2", AlsarenProbeType.Convex, app, fps));
                // Each frame's index in frames becomes its image number.
                for (var i = 0; i < frames.Length; i++)
                    data.AddImage(new AlsarenImage(i, 4, 2, frames[i]));
            }
            return path;
        }

        [Fact]
        public void VidFileCutShortIsRefusedOnOpen()
        {
            // A download cut off halfway leaves such a file; the display channel deletes a cached file it cannot open
            // and downloads it again.
            var path = WriteVideo(30, new byte[] { 1, 2, 3 });
            // Halves the file's length, for example a 200-byte file becomes 100 bytes.
            using (var file = File.OpenWrite(path))
                file.SetLength(file.Length / 2);
            // Any exception counts as refusing the file.
            Assert.ThrowsAny<System.Exception>(() => new AlsarenImageData(path, OperationMode.Open));
            File.Delete(path);
        }

        [Fact]
        public void CarotidScanDistanceWrittenWithDecimalCommaIsReadBackElsewhere()
        {
            var culture = CultureInfo.CurrentCulture;
            // de-DE writes 12.5 with a decimal comma. The bytes are then read under the invariant
            // culture, which uses a point.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            var bytes = new AlsarenCarotidExtendedData(12.5f, default, default).ToBytes();
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var read = AlsarenCarotidExtendedData.FromBytes(bytes);
            // Puts back the test thread's own culture before asserting.
            CultureInfo.CurrentCulture = culture;
            Assert.Equal(12.5f, read.ScanDistance);
        }
    }
}
