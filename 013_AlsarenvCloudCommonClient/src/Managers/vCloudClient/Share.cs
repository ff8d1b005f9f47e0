/*
 * Wraps the client's share-related server calls. Each method takes a request message from
 * MessagePool, fills it from its arguments, sends it through the stored ClientLeaf with a 10000
 * timeout, converts the reply to its typed result, and maps that into a client-side data object.
 * Initialize must run first, because every call uses the stored leaf. Any exception is logged and
 * turned into a null return, and so is a reply that converts to null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Share;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Share;
using Alsaren.vCloud.Protocol.Messages.Client.Teaching;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    internal class Share : IShare
    {
        /// <summary>
        /// Set by Initialize and cleared by Dispose; every request in this class is sent through
        /// it.
        /// </summary>
        private ClientLeaf _clientLeaf = null;
        private string _accountId;



        /// <summary>
        /// After this, a call dereferences a null leaf inside its try block, so it logs an error
        /// and returns null instead of throwing to the caller.
        /// </summary>
        public void Dispose()
        {
            _accountId = string.Empty;
            _clientLeaf = null;
        }


        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;
            _accountId = accountId;
        }


        public async Task<ShareInfo> GetShareInfoAsync(ShareType shareType, string primaryKey, string language, bool isShortLink = false)
        {
            try
            {
                // The using block disposes the pooled request both on the return inside it and
                // when the send throws.
                using (var request = MessagePool.GetMessage<GetShareInfoRequest>())
                {
                    request.ShareType = shareType;
                    request.PrimaryKey = primaryKey;
                    request.Language = language;
                    request.IsShortLink = isShortLink;

                    // When Convert yields null, control leaves the using block and reaches the
                    // null return after the try.
                    var response = GetShareInfoSuccess.Convert(
                        await _clientLeaf.SendAsync(request, 10000)
                    );

                    if (response != null)
                    {
                        // All four fields are copied straight from the reply; none is checked or
                        // defaulted here.
                        return new ShareInfo
                        {
                            Url = response.Url,
                            Title = response.Title,
                            Text = response.Text,
                            ImageUrl = response.ImageUrl
                        };
                    }
                }
            }
            catch (Exception e)
            {

                Logger.WriteLineError($"Share Info error {e}");
            }
            return null;
        }


        public async Task<ShareInfo> GetBestCaseInfoAsync(string bestCaseInfoId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<FindShareBestCasesByIdsRequest>())
                {
                    // The request looks up cases by a list of ids, so the single id is wrapped in
                    // a one-element array.
                    request.Ids = new[] { bestCaseInfoId };

                    var response = FindShareBestCasesResult.Convert(
                        await _clientLeaf.SendAsync(request, 10000)
                    );

                    if (response != null)
                    {
                        // With no match, FirstOrDefault gives null and the method returns null.
                        // Otherwise only the first case's Title is used, and Url, Text and
                        // ImageUrl stay unset.
                        var bestCase = response.ShareBestCases.FirstOrDefault();
                        if (bestCase != null)
                        {
                            return new ShareInfo
                            {
                                Title = bestCase.Title
                            };
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Share Info error {e}");
            }
            return null;
        }


        public async Task<SmsShareInfo> SendMessageAsync(System.Collections.Generic.IEnumerable<string> mobileNumbers, ShareType shareType, string primaryKey, string language)
        {
            try
            {
                using (var request = MessagePool.GetMessage<SendMessagesRequest>())
                {
                    // The sequence is assigned as it is and is not enumerated or checked here, so
                    // a null or empty list goes to the server unchanged.
                    request.MobileNumbers = mobileNumbers;
                    request.ShareType = shareType;
                    request.PrimaryKey = primaryKey;
                    request.Language = language;


                    var response = SendMessagesResult.Convert(
                        await _clientLeaf.SendAsync(request, 10000)
                    );

                    if (response != null)
                    {
                        // Status and result code are passed through unchanged for the caller to
                        // read.
                        return new SmsShareInfo(response.Status, response.ResultCode);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SendMessage error {e}");
            }
            return null;
        }

        /// <summary>
        /// Unlike the other calls, this one uses the blocking Send, so the calling thread waits for
        /// the reply or the timeout.
        /// </summary>
        public ShareSetting GetShareSetting()
        {
            try
            {
                using (var request = MessagePool.GetMessage<GetShareSettingRequest>())
                {
                    var response = GetShareSettingResult.Convert(
                        _clientLeaf.Send(request, 10000)
                    );

                    if (response != null)
                    {
                        // Only the texting permission flag is carried into the returned setting.
                        return new ShareSetting(response.IsAllowTexting);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetShareSetting error {e}");
            }

            return null;
        }




    }
}
