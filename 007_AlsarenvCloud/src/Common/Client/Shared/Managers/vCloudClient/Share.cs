/*
 * Wraps the share-related requests of a client connection: building a share link with its title,
 * text and image, texting a share to mobile numbers, and reading whether texting is allowed.
 * Initialize must run first, because it hands over the ClientLeaf that every request is sent
 * through. Each call takes a request from MessagePool inside a using block, sends it and converts
 * the reply to a typed result. When the conversion yields null, or when an exception is thrown and
 * logged, the method returns null, so callers must handle null.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Share;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Messages.Client.Share;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    internal class Share : IShare
    {
        private ClientLeaf _clientLeaf;
        private string _accountId;

        /// <summary>
        /// Clears the account id and drops the leaf reference without disposing the ClientLeaf,
        /// which stays with whoever passed it in. Later request calls then fail on the null leaf,
        /// and their try blocks turn that into a logged error and a null result.
        /// </summary>
        public void Dispose()
        {
            _accountId = string.Empty;
            _clientLeaf = null;
        }

        /// <summary>
        /// Must be called before any request method, since every send goes through the leaf stored
        /// here.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;
            _accountId = accountId;
        }

        #region - Get ShareInfoAsync -
        /// <summary>
        /// Sends the share type, key, language and short-link flag. It returns a ShareInfo built
        /// from the reply's Url, Title, Text and ImageUrl only when GetShareInfoSuccess.Convert
        /// gives a non-null result, and otherwise returns null.
        /// </summary>
        public async Task<ShareInfo> GetShareInfoAsync(vCloud.Protocol.Infrastructures.ShareType shareType, string primaryKey, string language, bool isShortLink=false)
        {
            try
            {
                // The using block disposes the pooled request on every exit, including the return
                // from inside it and a thrown exception.
                using (var request = MessagePool.GetMessage<GetShareInfoRequest>())
                {
                    request.ShareType = shareType;
                    request.PrimaryKey = primaryKey;
                    request.Language = language;
                    request.IsShortLink = isShortLink;

                    var result = await _clientLeaf.SendAsync(request);
                    var get = GetShareInfoSuccess.Convert(result);
                    if (get != null)
                    {
                        var info = new ShareInfo();
                        info.Url = get.Url;
                        info.Title = get.Title;
                        info.Text = get.Text;
                        info.ImageUrl = get.ImageUrl;
                        return info;
                    }

                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Share Info error {e}");
            }
            return null;
        }

        #endregion

        #region - Send SentMessageAsync -
        /// <summary>
        /// Follows the same pattern as GetShareInfoAsync. It passes the number list into the
        /// request without checking it, so an empty list is sent as it is, and it maps only Status
        /// and ResultCode from the reply.
        /// </summary>
        public async Task<SmsShareInfo> SendMessageAsync(System.Collections.Generic.IEnumerable<string> mobileNumbers,
            vCloud.Protocol.Infrastructures.ShareType shareType, string primaryKey, string language)
        {
            try
            {
                using (var request = MessagePool.GetMessage<SendMessagesRequest>())
                {
                    request.MobileNumbers = mobileNumbers;
                    request.ShareType = shareType;
                    request.PrimaryKey = primaryKey;
                    request.Language = language;
                    var result = await _clientLeaf.SendAsync(request);
                    var get = SendMessagesResult.Convert(result);
                    if (get != null)
                    {
                        return new SmsShareInfo(get.Status, get.ResultCode);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SendMessage error {e}");
            }
            return null;
        }

        #endregion

        #region - GetShareSetting -
        /// <summary>
        /// Uses the synchronous Send instead of SendAsync and sets no request fields. The reply's
        /// IsAllowTexting flag becomes the returned ShareSetting.
        /// </summary>
        public ShareSetting GetShareSetting()
        {
            try
            {
                using (var request = MessagePool.GetMessage<GetShareSettingRequest>())
                {
                    var result = _clientLeaf.Send(request);
                    var get = GetShareSettingResult.Convert(result);
                    if (get != null)
                    {
                        var info = new ShareSetting(get.IsAllowTexting);
                        return info;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetShareSetting error {e}");
            }
            return null;
        }

       
        #endregion
    }
}
