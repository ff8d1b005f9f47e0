/*
 * Checks the vid image data format end to end: a file created with a probe, extended data and two
 * images must reopen with the same contents. A file cut to half its length must fail to open.
 * Carotid extended data written under a comma-decimal culture must read back under the invariant
 * culture. Each file test writes to a random temp path and deletes it at the end.
 */
using System.Globalization;
using System.IO;
using Alsaren.vCloud.Common.Vid2;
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
            // The read-back below starts only after this using block has disposed the writer.
            using (var data = new AlsarenImageData(path, OperationMode.Create))
            {
                data.AddProbe(new AlsarenProbe("C5-2", AlsarenProbeType.Convex, app, 30));
                data.AddExtendedData(new byte[] { 7, 8 });
                data.AddImage(new AlsarenImage(0, 4, 2, new byte[] { 1, 2, 3 }));
                data.AddImage(new AlsarenImage(1, 4, 2, new byte[] { 4, 5 }));
            }
            using (var data = new AlsarenImageData(path, OperationMode.Open))
            {
                Assert.Equal(2, data.ImageCount);
                Assert.Equal("C5-2", data.Probe.Name);
                Assert.Equal("Abdomen", data.Probe.Application.ApplicationName);
                Assert.Equal(new byte[] { 7, 8 }, data.ExtendedData);
                // Index 1 is the second image added, so its data is { 4, 5 }, not the first
                // image's { 1, 2, 3 }.
                Assert.Equal(new byte[] { 4, 5 }, data.GetImage(1).ImageData);
            }
            File.Delete(path);
        }

        [Fact]
        public void VidFileCutShortIsRefusedOnOpen()
        {
            // A download cut off halfway leaves such a file; the display channel deletes a cached file it cannot open
            // and downloads it again.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".vid");
            var app = new AlsarenApplication("abd", "abd0", "Abdomen", "General", false);
            using (var data = new AlsarenImageData(path, OperationMode.Create))
            {
                data.AddProbe(new AlsarenProbe("C5-2", AlsarenProbeType.Convex, app, 30));
                data.AddImage(new AlsarenImage(0, 4, 2, new byte[] { 1, 2, 3 }));
            }
            // OpenWrite keeps the existing bytes, so SetLength drops the second half of the valid
            // file.
            using (var file = File.OpenWrite(path))
                file.SetLength(file.Length / 2);
            // ThrowsAny passes for any exception type, since the exact error on a truncated file
            // is not pinned down.
            Assert.ThrowsAny<System.Exception>(() => new AlsarenImageData(path, OperationMode.Open));
            File.Delete(path);
        }

        [Fact]
        public void CarotidScanDistanceWrittenWithDecimalCommaIsReadBackElsewhere()
        {
            var culture = CultureInfo.CurrentCulture;
            // German culture writes 12.5 as "12,5". Reading it back under the invariant culture
            // only succeeds if the byte format ignores the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            var bytes = new AlsarenCarotidExtendedData(12.5f, default, default).ToBytes();
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var read = AlsarenCarotidExtendedData.FromBytes(bytes);
            // The culture is restored before the assert, so a failing comparison still leaves the
            // original culture in place.
            CultureInfo.CurrentCulture = culture;
            Assert.Equal(12.5f, read.ScanDistance);
        }
    }
}
