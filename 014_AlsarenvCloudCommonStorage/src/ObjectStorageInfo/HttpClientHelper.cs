using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using Alsaren.IUS.Common.Log;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo
{
    /// <summary>
    /// Sends the object-storage HTTP requests over one shared HttpClient and turns the responses
    /// into the values the callers need.
    /// </summary>
    public static class HttpClientHelper
    {
        private static readonly HttpClient Client = new HttpClient();

        private static readonly Dictionary<string, string> MimeTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" }, { ".png", "image/png" }, { ".gif", "image/gif" },
            { ".bmp", "image/bmp" }, { ".mp4", "video/mp4" }, { ".mp3", "audio/mpeg" }, { ".pdf", "application/pdf" },
            { ".json", "application/json" }, { ".txt", "text/plain" }, { ".xml", "text/xml" }, { ".zip", "application/zip" },
        };

        /// <summary>
        /// When set, a failed transfer throws to the caller instead of ending as a false result.
        /// </summary>
        public static bool IsFinalAgreement { get; set; }

        /// <summary>
        /// MIME type of an extension given with its dot (".jpg"); unknown ones are binary.
        /// </summary>
        public static string GetMimeType(string extension)
        {
            return extension != null && MimeTypes.TryGetValue(extension, out var mimeType) ? mimeType : "application/octet-stream";
        }

        public static bool ExecuteRequest(HttpRequestMessage request)
        {
            return ExecuteRequest(request, GetBooleanResult);
        }

        public static T ExecuteRequest<T>(HttpRequestMessage request, Func<HttpResponseMessage, T> getResult, bool isKeepAlive = false,
            CancellationTokenSource cancelTokenSource = null)
        {
            request.Headers.ConnectionClose = !isKeepAlive;
            var token = cancelTokenSource?.Token ?? CancellationToken.None;
            using (var response = Client.SendAsync(request, token).GetAwaiter().GetResult())
            {
                return getResult(response);
            }
        }

        /// <summary>
        /// Sends the queued requests one by one; a successful response goes to the entry's
        /// CompleteWorker, a failure to its ExceptionWorker. True when every request succeeded.
        /// </summary>
        public static bool ExecuteRequestQueue(ConcurrentQueue<QueueRequestEntity> queueItems)
        {
            var allSucceeded = true;
            while (queueItems.TryDequeue(out var entity))
            {
                try
                {
                    using (entity.Request)
                    using (var response = Client.SendAsync(entity.Request).GetAwaiter().GetResult())
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            throw new HttpRequestException($"{entity.Request.Method} {entity.Request.RequestUri} returned {(int)response.StatusCode}");
                        }
                        entity.CompleteWorker?.Invoke(new QueueWorkItem
                        {
                            QueueCount = entity.QueueCount,
                            QueueIndex = entity.QueueIndex,
                            ProgressCallback = entity.ProgressCallback,
                            FileInfo = entity.FileInfo,
                            Response = response
                        });
                    }
                }
                catch (Exception ex)
                {
                    allSucceeded = false;
                    Logger.WriteLineError($"Queued request failed {ex}");
                    entity.ExceptionWorker?.Invoke(ex);
                    if (IsFinalAgreement) throw;
                }
            }
            return allSucceeded;
        }

        public static bool GetBooleanResult(HttpResponseMessage response)
        {
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Content-Length of a successful response; 0 when the object is missing.
        /// </summary>
        public static long GetLengthResult(HttpResponseMessage response)
        {
            return response.IsSuccessStatusCode ? response.Content.Headers.ContentLength ?? 0 : 0;
        }

        /// <summary>
        /// The body of a successful response, read into memory; null on failure.
        /// </summary>
        public static Stream GetStreamResult(HttpResponseMessage response)
        {
            return response.IsSuccessStatusCode ? new MemoryStream(response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult()) : null;
        }

        public static T GetJsonDataResult<T>(HttpResponseMessage response)
        {
            return response.IsSuccessStatusCode
                ? JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult())
                : default(T);
        }
    }
}
