/*
 * Wraps a display engine picked by data type and opened on a file path, reading its image count,
 * basic data and extended data once at construction. Image bytes are fetched from the engine on
 * each request. Dispose raises Disposing and then closes the engine, while the finalizer closes it
 * without raising the event.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Vid2
{
    public class DisplayChannel : IDisposable
    {
        /// <summary>
        /// Maps each supported type to a factory taking the file path; any other type makes the
        /// constructor throw.
        /// </summary>
        private static readonly Dictionary<VidType, Func<string, IDisplayEngine>> EngineCreators;

        static DisplayChannel()
        {
            EngineCreators = new Dictionary<VidType, Func<string, IDisplayEngine>>();
            EngineCreators.Add(VidType.Temperature, (s) => new VidDisplayEngine(s));
            EngineCreators.Add(VidType.Ppg, (s) => new VidDisplayEngine(s));
            EngineCreators.Add(VidType.TemperatureThirdPartyVid, (s) => new ThirdPartVidDisplayEngine(s));
            EngineCreators.Add(VidType.PpgThirdPartyVid, (s) => new ThirdPartVidDisplayEngine(s));
        }

        public DisplayChannel(VidType dataType, string filePath)
        {
            // A new GUID as 32 uppercase hex digits without hyphens, also returned by ToString.
            ChannelId = Guid.NewGuid().ToString("N").ToUpper();
            if (!EngineCreators.ContainsKey(dataType)) throw new KeyNotFoundException($"Can not find engine creator of {dataType}");
            Engine = EngineCreators[dataType].Invoke(filePath);
            ImageCount = Engine.ImageCount;
            BasicData = Engine.BasicData;
            ExtendedData = Engine.ExtendedData;
        }

        ~DisplayChannel()
        {
            Dispose(false);
        }

        private bool _disposed = false;

        public event EventHandler Disposing;

        public IDisplayEngine Engine { get; }
        public string ChannelId { get; }
        public byte[] BasicData { get; }
        public int ImageCount { get; }

        public byte[] ExtendedData { get; }

        public byte[] GetImageData(int index) => Engine.GetImageData(index);

        protected void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                Engine?.Close();
            }
            // Close runs at most once across Dispose and the finalizer.
            _disposed = true;
        }

        public void Dispose()
        {
            // Fires on every Dispose call, including repeated ones, before the engine is closed.
            OnDisposing();
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public override string ToString()
        {
            return ChannelId;
        }

        protected virtual void OnDisposing()
        {
            Disposing?.Invoke(this, EventArgs.Empty);
        }
    }
}
