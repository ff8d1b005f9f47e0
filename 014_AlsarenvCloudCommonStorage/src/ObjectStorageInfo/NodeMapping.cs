/*
 * Rewrites storage URLs between a node's default, CDN and inner host names. NodeMappingInilization
 * fills a shared static dictionary in which each of a node's three host strings points to the same
 * StorageNodeInfo, so a URL containing any of them can be mapped to any other. The three
 * Do*Mapping methods find the first dictionary key contained in the URL, replace every occurrence
 * of it with the chosen host, log the result and return it. A URL with no known host comes back
 * unchanged, so mapping before initialization changes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo
{
    public static class NodeMapping
    {
        /// <summary>
        /// 存储节点字典
        /// </summary>
        private static Dictionary<string, StorageNodeInfo> _storageNodeInfos = new Dictionary<string, StorageNodeInfo>();

        /// <summary>
        /// 映射初始化
        /// </summary>
        /// <param name="storageNodes"></param>
        public static void NodeMappingInilization(IList<StorageNodeItem> storageNodes)
        {
            if (storageNodes == null)
            {
                return;
            }

            foreach (var storageNodeItem in storageNodes)
            {
                var storageNodeInfo = storageNodeItem.StorageNodeInfo;
                if (storageNodeInfo != null)
                {
                    // A host already present keeps its first node, so a later node reusing that
                    // string, or a repeated call with the same list, adds nothing.
                    if (!_storageNodeInfos.ContainsKey(storageNodeInfo.Default))
                    {
                        _storageNodeInfos.Add(storageNodeInfo.Default, storageNodeInfo);
                    }
                    if (!_storageNodeInfos.ContainsKey(storageNodeInfo.CDN))
                    {
                        _storageNodeInfos.Add(storageNodeInfo.CDN, storageNodeInfo);
                    }
                    if (!_storageNodeInfos.ContainsKey(storageNodeInfo.Inner))
                    {
                        _storageNodeInfos.Add(storageNodeInfo.Inner, storageNodeInfo);
                    }
                }
            }
        }

        /// <summary>
        /// CDN节点映射
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="forceHttp">从cdn下载图片，是否强制https转换为http</param>
        /// <returns></returns>
        public static string DoCDNMapping(string url, bool forceHttp = false)
        {
            // Matching is by substring, so when one key is contained in another, whichever the
            // enumeration yields first wins.
            string hostInUrl = _storageNodeInfos.Keys.FirstOrDefault(x => url.Contains(x));
            if (hostInUrl != null)
            {
                string s = url.Replace(hostInUrl, _storageNodeInfos[hostInUrl].CDN);
                if (forceHttp && s.StartsWith("https://", System.StringComparison.OrdinalIgnoreCase))
                {
                    // Only the scheme is changed, and only when forceHttp is set.
                    s = "http://" + s.Substring("https://".Length);
                }
                Logger.WriteLineInfo("url：" + url + " DoCDNMapping result:" + s);
                return s;
            }
            // No known host was found, so the input is returned as given, without logging.
            return url;
        }

        /// <summary>
        /// 内网后处理
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string DoInnerMapping(string url)
        {
            string hostInUrl = _storageNodeInfos.Keys.FirstOrDefault(x => url.Contains(x));
            if (hostInUrl != null)
            {
                // Same lookup as the CDN mapping, but the match is replaced with the node's Inner
                // host.
                var ret = url.Replace(hostInUrl, _storageNodeInfos[hostInUrl].Inner);
                Logger.WriteLineInfo("url：" + url + " DoInnerMapping result:" + ret);
                return ret;
            }
            return url;
        }

        /// <summary>
        /// 默认后处理
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string DoDefaultMapping(string url)
        {
            string hostInUrl = _storageNodeInfos.Keys.FirstOrDefault(x => url.Contains(x));
            if (hostInUrl != null)
            {
                // The match is replaced with the node's Default host, which turns a CDN or inner
                // URL back into the default form.
                var ret = url.Replace(hostInUrl, _storageNodeInfos[hostInUrl].Default);
                Logger.WriteLineInfo("url：" + url + " DoDefaultMapping result:" + ret);
                return ret;
            }
            return url;
        }
    }
}
