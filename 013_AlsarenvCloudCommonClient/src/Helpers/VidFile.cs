/*
 * Writes a sequence of frames into an AlsarenImageData file at the given path, wrapping each frame
 * in a B-mode 2D visual with unit physical and logical coordinates. A running counter numbers the
 * frames. A stopwatch started in the constructor measures how long the frames take to arrive.
 * RefreshProbe turns that time into a frame rate stored as the probe, so it is called after the
 * last frame and before Dispose.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Common.Vid2.Visuals;
using Alsaren.IUS.Common.Log;
using SkiaSharp;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display;
using Alsaren.vCloud.Push.Configuration;
using System.Timers;
using Timer = System.Threading.Timer;

namespace Alsaren.vCloud.Common.Client.Helpers
{
	public class VidFile : IDisposable
	{
		public readonly AlsarenImageData _alsarenImageData;
		private readonly AlsarenImageEncoder encoder;
	    private const int DefaultFrameRate = 0;
	    private Stopwatch _stopwatch;
		private int index;
		public VidFile(string targetPath)
		{
		    _stopwatch = new Stopwatch();
		    _stopwatch.Start();
			_alsarenImageData = new AlsarenImageData(targetPath,OperationMode.Clinic);
			encoder = new AlsarenImageEncoder(1f, 1f);
		}
		
		/// <summary>
		/// Takes raw pixel bytes and encodes them to JPEG through GetImage before storing them; the
		/// other overload stores its bytes as given.
		/// </summary>
		public void AddImages(byte[] e, int Width, int Height)
		{
			// Empty data or a nonpositive size returns without adding a frame or advancing the
			// counter.
			if (e == null || e.Length == 0) return;
			if(Width <= 0 || Height <= 0)return;

			AlsarenImage image = new AlsarenImage(index,Width, Height,GetImage(Width,Height, e));
			index++;
			var image2DVisual = new Alsaren2DVisual();

			image2DVisual.Modes.Add(new AlsarenMode("HAR", "HAR", AlsarenModeType.B));

			image2DVisual.ActiveModeType = AlsarenModeType.B;

			var tissue = new AlsarenLinearTVTissuePhysicalCoordinate(1d, 0d, 1d, 0d, 0d);
			var logicalCoordinate = new AlsarenLogicalCoordinate(false, false,
				new AlsarenRect(0d, 0d, 1d, 1d),
				AlsarenUnit.Micrometer, AlsarenUnit.Micrometer);

			image2DVisual.PhysicalCoordinates.Add(AlsarenVisualAreaType.Image, tissue);
			image2DVisual.LogicalCoordinates.Add(AlsarenVisualAreaType.Image, logicalCoordinate);
			image.Visuals.Add(image2DVisual);

			_alsarenImageData.AddImage(image);
		}
		public void AddImages(int Width,int Height, byte[] e)
		{
			if (e == null || e.Length == 0) return;
			if(Width <= 0 || Height <= 0)return;

			AlsarenImage image = new AlsarenImage(index,Width, Height,e);
			index++;
			var image2DVisual = new Alsaren2DVisual();

			image2DVisual.Modes.Add(new AlsarenMode("HAR", "HAR", AlsarenModeType.B));

			image2DVisual.ActiveModeType = AlsarenModeType.B;

			var tissue = new AlsarenLinearTVTissuePhysicalCoordinate(1d, 0d, 1d, 0d, 0d);
			var logicalCoordinate = new AlsarenLogicalCoordinate(false, false,
				new AlsarenRect(0d, 0d, 1d, 1d),
				AlsarenUnit.Micrometer, AlsarenUnit.Micrometer);

			image2DVisual.PhysicalCoordinates.Add(AlsarenVisualAreaType.Image, tissue);
			image2DVisual.LogicalCoordinates.Add(AlsarenVisualAreaType.Image, logicalCoordinate);
			image.Visuals.Add(image2DVisual);

			_alsarenImageData.AddImage(image);
		}
		private byte[] GetImage(int width,int height,byte[] data)
		{
			// The pixels are copied into unmanaged memory because SetPixels points the bitmap at
			// an existing buffer. The bitmap uses the default 4-byte-per-pixel color type, so data
			// is read as width × height × 4 bytes. The buffer is freed only after encoding, the
			// last use of those pixels.
			var pixelDataPtr = Marshal.AllocHGlobal(data.Length);
			Marshal.Copy(data, 0, pixelDataPtr, data.Length);
			using (var bitmapSource = new SKBitmap(width, height, false))
			{
				bitmapSource.SetPixels(pixelDataPtr);

				var pngdata = bitmapSource.Encode(SKEncodedImageFormat.Jpeg, 100).ToArray();
				Marshal.FreeHGlobal(pixelDataPtr);
				return pngdata;
			}
		}
		public void AddProbe(int frame)
		{
			var probe = new AlsarenProbe("ThirdPart", AlsarenProbeType.Linear,
				new AlsarenApplication("ThirdPart", string.Empty, "ThirdPart", "ThirdPart", false), frame);

			_alsarenImageData.AddProbe(probe);
		}

		public void RefreshProbe()
		{
			// Only the first call after construction writes a probe, because that call stops the
			// stopwatch; after Dispose the stopwatch is null and nothing happens.
			if (_stopwatch?.IsRunning == true)
			{
				_stopwatch.Stop();
				if (index > 1)
				{
					// Example: 30 frames over 2000 ms gives picNum 31, and 31 * 1000 / 2000 = 15.5
					// rounds up to 16. Math.Max keeps a zero elapsed time from dividing by zero;
					// with one frame or none, 15 is used.
					var picNum = index + 1;
					var stopTimes = Math.Max(_stopwatch.ElapsedMilliseconds, 1);
					var framingRate = (int)Math.Ceiling(picNum * 1000m / stopTimes);
					AddProbe(framingRate);
				}
				else
				{
					AddProbe(15);
				}
			}
		}

		public void Dispose()
		{
			index = 0;
			_stopwatch = null;
			_alsarenImageData?.Dispose();
		}
	}
}
