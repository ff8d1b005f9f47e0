/*
 * Downloads full-size images by token on a sequence executor, stores each as image data through
 * the local data manager and reports success or failure with FullImageReceived. Enqueue gives the
 * caller a fresh TransferId and queues a context. ReceiveFullImage later runs with that context
 * and raises the event with the same id. There is no deduplication: every call queues a download.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Storage;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class ReceiveFullImageQueue
    {
        private readonly SequenceExecutor<ReceiveDataContext> _receiveImageQueue =
            new SequenceExecutor<ReceiveDataContext>("Receive full image queue");

        private readonly ILocalDataManager _localDataManager;
        private readonly IvCloudClientManager _vCloudClientManager;

        public ReceiveFullImageQueue()
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        /// <summary>
        /// Returns before any download happens; the result arrives later through FullImageReceived
        /// carrying this TransferId.
        /// </summary>
        public TransferId Enqueue(string chatTableId, string messageId, string imageToken)
        {
            var transferId = new TransferId();
            var receiveDataContext = new ReceiveDataContext(transferId, messageId, chatTableId, imageToken, DownloadDataType.Image);
            _receiveImageQueue.Add(ReceiveFullImage, receiveDataContext);
            return transferId;
        }

        /// <summary>
        /// Returns true on every path; outcomes reach callers only through the event.
        /// </summary>
        private bool ReceiveFullImage(ReceiveDataContext arg)
        {
            var transferId = arg.TransferId;
            var chatTableId = arg.ChatTableId;
            var tokenId = TokenConvertHelper.GetFileTokenValue(arg.Token);
            try
            {
                // Resolved on each run, unlike the managers captured in the constructor.
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                // Downloads into the platform's download cache folder, passing 10000 where the
                // general file queue passes 0.
                var buffer =Alsaren.vCloud.Common.Storage.Download.DownloadHelper.GetFile(arg.Token, platformManager.DownloadFileCacheFolder, null, null, 10000);
                byte[] byteList = new byte[0];
                // Only in-memory and file-backed results yield bytes; anything else leaves the
                // empty array and reports ReceiveFail.
                if (buffer is Alsaren.IUS.Common.IO.ByteBuffer)
                {
                    byteList = (buffer as Alsaren.IUS.Common.IO.ByteBuffer).GetBytes();
                }
                else if (buffer is Alsaren.IUS.Common.IO.FileBuffer)
                {
                    var filebuffer = buffer as Alsaren.IUS.Common.IO.FileBuffer;
                    // The whole file is read into memory, then the cached file is deleted.
                    byteList = filebuffer.ReadBytes(0, filebuffer.Size);
                    filebuffer.DeleteFile();
                    Logger.WriteLineWarn(" Get file size large than 4M(ReceiveFullImage) tokenId " + tokenId + " ,it shoud be fileBuffer");
                }
                if (byteList.Any())
                {
                    var fullImage = new ImageDownloadData(chatTableId, tokenId, byteList);
                    _localDataManager.Store(fullImage);
                    FullImageReceived?.Invoke(this, new MessageData(transferId, MessageStatus.ReceiveSuccess));
                }
                else
                {
                    FullImageReceived?.Invoke(this, new MessageData(transferId, MessageStatus.ReceiveFail));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Receive full image failed, ex:{ex}.");
                FullImageReceived?.Invoke(this, new MessageData(transferId, MessageStatus.ReceiveFail));
            }
            return true;
        }

        #region Events

        public event EventHandler<MessageData> FullImageReceived;

        #endregion
    }
}
