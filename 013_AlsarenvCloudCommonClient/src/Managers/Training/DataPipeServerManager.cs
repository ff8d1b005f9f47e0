/*
 * Keeps one shared registry of named data pipelines, reached through the lazily created Instance.
 * StartPipe registers a new pipeline only if its name is free and returns null otherwise; StopPipe
 * unregisters a pipeline and hands it back; Resize applies only to image pipelines; Dispose tears
 * down whatever is still registered.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class DataPipeServerManager : System.IDisposable
    {
        /// <summary>
        /// Keys are pipe names, so each name maps to at most one live pipeline.
        /// </summary>
        private ConcurrentDictionary<string, PipeLine> _pipLines;

        private static DataPipeServerManager _instance;

        public static DataPipeServerManager Instance
        {
            get
            {
                return _instance ?? (_instance = new DataPipeServerManager());
            }
        }

        private DataPipeServerManager()
        {
            _pipLines = new ConcurrentDictionary<string, PipeLine>();
        }
        
        public ImageDataPipeLine StartPipe(string pipeName, int width, int height)
        {
            var pipeline = new ImageDataPipeLine(pipeName, width, height);
            if (_pipLines.TryAdd(pipeName, pipeline))
            {
                return pipeline;
            }
            return null;
        }

        public PipeLine StartPipe(string pipeName, int dataLen)
        {
            var pipeline = new PipeLine(pipeName, dataLen);
            if (_pipLines.TryAdd(pipeName, pipeline))
            {
                return pipeline;
            }
            return null;
        }

        /// <summary>
        /// The removed pipeline is returned without being disposed, so the caller then owns it; an
        /// unknown name gives null.
        /// </summary>
        public PipeLine StopPipe(string pipeName)
        {
            PipeLine pipeline;
            if (_pipLines.TryRemove(pipeName, out pipeline))
            {
                return pipeline;
            }
            return null;
        }

        /// <summary>
        /// Returns false both for an unknown name and for a pipeline that is not an
        /// ImageDataPipeLine.
        /// </summary>
        public bool Resize(string pipeName, int width, int height)
        {
            PipeLine pipeline;
            if (_pipLines.TryGetValue(pipeName, out pipeline))
            {
                var imgPipeline = pipeline as ImageDataPipeLine;
                if (imgPipeline != null)
                {
                    imgPipeline.Resize(width, height);
                    return true;
                }
            }
            return false;
        }

        public void Dispose()
        {
            // Only pipelines still registered are disposed here, not those already taken out by
            // StopPipe.
            foreach (var pipe in _pipLines.Values) {
                pipe.Dispose();
            }
            _pipLines.Clear();
        }
    }
}
