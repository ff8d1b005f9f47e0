// Stands in for ZXing.Net.Mobile and ZXing.Net.Mobile.Forms (ZXingScannerView, MobileBarcodeScanningOptions,
// CameraResolution). This machine has no camera: the view decodes the frames it is handed (ScanImage, an encoded
// image or BGRA32 pixels) with ZXing.Net as set by Options, and raises OnScanResult for a code found while IsScanning
// and IsAnalyzing.
using System.Collections.Generic;
using SkiaSharp;
using Stubs.Packages;
using Xamarin.Forms;
using ZXing.Mobile;

[assembly: XmlnsDefinition("clr-namespace:ZXing.Net.Mobile.Forms;assembly=ZXing.Net.Mobile.Forms", "ZXing.Net.Mobile.Forms")]

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public static readonly BindableProperty IsScanningProperty = Bindable.Create<ZXingScannerView, bool>(nameof(IsScanning));
        public static readonly BindableProperty IsAnalyzingProperty = Bindable.Create<ZXingScannerView, bool>(nameof(IsAnalyzing), true);

        public delegate void ScanResultDelegate(Result result);

        public event ScanResultDelegate OnScanResult;

        public bool IsScanning { get => (bool)GetValue(IsScanningProperty); set => SetValue(IsScanningProperty, value); }
        public bool IsAnalyzing { get => (bool)GetValue(IsAnalyzingProperty); set => SetValue(IsAnalyzingProperty, value); }
        public MobileBarcodeScanningOptions Options { get; set; } = new MobileBarcodeScanningOptions();

        /// <summary>
        /// A camera frame as an encoded image (PNG, JPEG…): decoded with SkiaSharp, then scanned as
        /// ScanImage(pixels, width, height) does.
        /// </summary>
        public Result ScanImage(byte[] encodedImage)
        {
            using (var decoded = SKBitmap.Decode(encodedImage))
            using (var bitmap = decoded?.Copy(SKColorType.Bgra8888))
                return bitmap == null ? null : ScanImage(bitmap.Bytes, bitmap.Width, bitmap.Height);
        }

        /// <summary>
        /// A camera frame as BGRA32 pixels: while IsScanning and IsAnalyzing, looks for a code with ZXing.Net as set by
        /// Options (the frame's size is the one resolution offered to Options.CameraResolutionSelector), raises
        /// OnScanResult for a code found and returns it, or null.
        /// </summary>
        public Result ScanImage(byte[] bgra32Pixels, int width, int height)
        {
            if (!IsScanning || !IsAnalyzing)
                return null;
            Options.CameraResolutionSelector?.Invoke(new List<CameraResolution> { new CameraResolution { Width = width, Height = height } });
            var reader = new BarcodeReaderGeneric { AutoRotate = Options.AutoRotate ?? false };
            reader.Options.TryHarder = Options.TryHarder ?? false;
            reader.Options.TryInverted = Options.TryInverted ?? false;
            if (Options.PossibleFormats?.Count > 0)
                reader.Options.PossibleFormats = Options.PossibleFormats;
            var result = reader.Decode(new RGBLuminanceSource(bgra32Pixels, width, height, RGBLuminanceSource.BitmapFormat.BGRA32));
            if (result != null)
                OnScanResult?.Invoke(result);
            return result;
        }
    }
}

namespace ZXing.Mobile
{
    public delegate CameraResolution CameraResolutionSelectorDelegate(List<CameraResolution> availableResolutions);

    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public bool? TryHarder { get; set; }
        public bool? TryInverted { get; set; }
        public bool? AutoRotate { get; set; }
        public bool UseNativeScanning { get; set; }
        public int InitialDelayBeforeAnalyzingFrames { get; set; }
        public CameraResolutionSelectorDelegate CameraResolutionSelector { get; set; }
    }

    public class CameraResolution
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
