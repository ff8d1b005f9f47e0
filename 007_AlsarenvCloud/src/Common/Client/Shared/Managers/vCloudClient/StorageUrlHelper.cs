/*
 * Caches the storage server URLs for chat, course, carotid and default storage in static fields
 * shared by every caller. Each getter contacts the server over the given ClientLeaf only while its
 * cached value is null or empty. A reply that fails to convert leaves the cache unset, so the next
 * call retries. Exceptions from Send are not caught here and reach the caller. ClearCachStorageUrl
 * resets all four values so that later calls fetch them again.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Client.Carotid;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    internal class StorageUrlHelper
    {
        /// <summary>
        /// All four fields start as null. After ClearCachStorageUrl they hold empty strings, which
        /// the getters treat the same as null.
        /// </summary>
        private static string _chatStorageServerUrl = null;
        private static string _courseStorageServerUrl = null;
        private static string _carotidStorageServerUrl = null;
        private static string _defaultStorageServerUrl = null;


        /// <summary>
        /// Chat and default storage send the same GetStorageServerRequest and read the same result
        /// type, but they keep separate caches. The first call of each therefore still sends its
        /// own request.
        /// </summary>
        public static string GetChatStorageServerUrl(ClientLeaf clientLeaf)
        {
            if (string.IsNullOrEmpty(_chatStorageServerUrl))
            {
                using (var request = MessagePool.GetMessage<GetStorageServerRequest>())
                {
                    var resultMessage = clientLeaf.Send(request);
                    var result = GetStorageServerResult.Convert(resultMessage);
                    if (result != null)
                    {
                        _chatStorageServerUrl = result.ServerUrl;
                    }
                }
            }
            return _chatStorageServerUrl;
        }

        /// <summary>
        /// Once a URL is set, it is returned without contacting the server, even when a different
        /// clientLeaf is passed later.
        /// </summary>
        public static string GetCourseStorageServerUrl(ClientLeaf clientLeaf)
        {
            if (string.IsNullOrEmpty(_courseStorageServerUrl))
            {
                using (var request = MessagePool.GetMessage<GetCourseStorageServerRequest>())
                {
                    var resultMessage = clientLeaf.Send(request);
                    var result = GetCourseStorageServerResult.Convert(resultMessage);
                    if (result != null)
                    {
                        _courseStorageServerUrl = result.ServerUrl;
                    }
                }
            }
            return _courseStorageServerUrl;
        }
        public static string GetCarotidStorageServerUrl(ClientLeaf clientLeaf)
        {
            if (string.IsNullOrEmpty(_carotidStorageServerUrl))
            {
                using (var request = MessagePool.GetMessage<GetCarotidStorageUrlRequest>())
                {
                    var resultMessage = clientLeaf.Send(request);
                    // Unlike the other getters, this one checks for a null reply before calling
                    // Convert.
                    if (resultMessage != null)
                    {
                        var result = GetCarotidStorageUrlResult.Convert(resultMessage);
                        if (result != null)
                        {
                            _carotidStorageServerUrl = result.StorageServerUrl;
                        }
                    }
                }
            }
            return _carotidStorageServerUrl;
        }
        /// <summary>
        /// If the server returns an empty ServerUrl, it is stored but still counts as missing, so
        /// every call repeats the request.
        /// </summary>
        public static string GetDefaultStorageServerUrl(ClientLeaf clientLeaf)
        {
            if (string.IsNullOrEmpty(_defaultStorageServerUrl))
            {
                using (var request = MessagePool.GetMessage<GetStorageServerRequest>())
                {
                    var resultMessage = clientLeaf.Send(request);
                    var result = GetStorageServerResult.Convert(resultMessage);
                    if (result != null)
                    {
                        _defaultStorageServerUrl = result.ServerUrl;
                    }
                }
            }
            return _defaultStorageServerUrl;
        }

        /// <summary>
        /// Writes empty strings rather than null. Either way string.IsNullOrEmpty makes each getter
        /// fetch again on its next call.
        /// </summary>
        public static void ClearCachStorageUrl()
        {
            _chatStorageServerUrl = string.Empty;
            _courseStorageServerUrl = string.Empty;
            _defaultStorageServerUrl = string.Empty;
            _carotidStorageServerUrl = string.Empty;
        }
    }
}
