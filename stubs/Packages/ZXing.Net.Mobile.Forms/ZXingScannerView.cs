// Stands in for ZXing.Net.Mobile and ZXing.Net.Mobile.Forms (ZXingScannerView, MobileBarcodeScanningOptions,
// CameraResolution). This machine has no camera: the view decodes the images it is handed (ScanImage) with ZXing.Net,
// as set by Options, and raises OnScanResult for a code found while IsScanning and IsAnalyzing.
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
        /// A camera frame: decodes the encoded image (PNG, JPEG…) and returns the code found, or null. The image's size
        /// is the one resolution offered to Options.CameraResolutionSelector.
        /// </summary>
        public Result ScanImage(byte[] encodedImage)
        {
            if (!IsScanning || !IsAnalyzing)
                return null;
            using (var decoded = SKBitmap.Decode(encodedImage))
            using (var bitmap = decoded?.Copy(SKColorType.Bgra8888))
            {
                if (bitmap == null)
                    return null;
                Options.CameraResolutionSelector?.Invoke(new List<CameraResolution> { new CameraResolution { Width = bitmap.Width, Height = bitmap.Height } });
                var reader = new BarcodeReaderGeneric { AutoRotate = Options.AutoRotate ?? false };
                reader.Options.TryHarder = Options.TryHarder ?? false;
                reader.Options.TryInverted = Options.TryInverted ?? false;
                if (Options.PossibleFormats?.Count > 0)
                    reader.Options.PossibleFormats = Options.PossibleFormats;
                var source = new RGBLuminanceSource(bitmap.Bytes, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32);
                var result = reader.Decode(source);
                if (result != null)
                    OnScanResult?.Invoke(result);
                return result;
            }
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
