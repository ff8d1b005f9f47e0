/*
 * Sends protocol messages to the server through a ClientLeaf. The leaf is either one the caller
 * supplied or a one-time connection opened from the stored URL for each attempt. AgencySend
 * forwards to AgencyKeepSend, which retries connection-type failures after a pause. It returns
 * null once the retries run out, and on any other exception.
 */
using System;
using System.Threading;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Interface;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.SignatureClient.Connect
{
    /// <summary>
    /// 代理类简单实现,为服务端UFile碎片服务使用
    /// </summary>
    public class SimpleLeafAgency : ILeafAgency
    {
        /// <summary>
        /// 注意:非强尾连接    TokenRequestServerUrl
        /// </summary>
        private string _leafUrl = string.Empty;
        /// <summary>
        /// 代理类简单实现
        /// </summary>
        /// <param name="leafUrl">硬连接url</param>
        public SimpleLeafAgency(string leafUrl)
        {
            // Only this constructor sets the URL; with the other one, Url stays empty and every
            // attempt reuses the supplied leaf.
            _leafUrl = leafUrl;
        }

        private ClientLeaf _clientLeaf;
        /// <summary>
        /// 代理类简单实现
        /// </summary>
        /// <param name="clientLeaf">叶子对象</param>
        public SimpleLeafAgency(ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;
        }
        /// <summary>
        /// 链接Url
        /// </summary>
        public string Url { get { return _leafUrl; } }
        /// <summary>
        /// 代理发送
        /// </summary>
        /// <param name="request">请求体</param>
        /// <returns></returns>
        public Message AgencySend(Message request)
        {
            return AgencyKeepSend(request);
        }
        /// <summary>
        /// 异常重连机制
        /// </summary>
        /// <param name="request">请求内容体</param>
        /// <param name="tryTime">重连接次数</param>
        /// <returns></returns>
        public Message AgencyKeepSend(Message request,int tryTime=3)
        {
            // Each attempt uses the supplied leaf, or else opens a new one-time connection built from the stored URL.
            ClientLeaf leaf = _clientLeaf ?? new ClientLeaf(new LeafIdContext(), LeafMode.OneTime, new TcpCreator(_leafUrl), null);
            try
            {
                // An offline leaf is turned into a NetWorkException so it goes through the same
                // retry path as a failed connect.
                if (!leaf.Online)
                    throw new NetWorkException("AgencyLeaf is offline");

                TransferToken token = leaf.ApplyToken();
                return leaf.Send(token, request, 10000);
            }
            catch (Exception ex)
            {
                // Matching is by simple type name. With the default tryTime of 3, a call makes up
                // to four attempts and sleeps 3 seconds before each of the last three.
                switch (ex.GetType().Name)
                {
                    case "NetWorkException":
                    case "CanNotConnectException":
                    case "NotConnectedException":
                        if (tryTime == 0)
                            return null;
                        Thread.Sleep(3000);
                        return AgencyKeepSend(request, --tryTime);
                    default:
                        return null;
                }
            }
            finally
            {
                // Only a leaf created for this attempt is closed; a supplied leaf stays open for
                // the caller. This finally block runs after any nested retry has returned.
                if (leaf != _clientLeaf)
                    leaf?.Close();
            }
        }
        /// <summary>
        /// 销毁资源
        /// </summary>
        public void Dispose()
        {
        }
    }
}
