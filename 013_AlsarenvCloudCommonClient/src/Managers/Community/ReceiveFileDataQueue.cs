/*
 * Downloads chat attachments by token on background executors, stores them locally and reports
 * each outcome through FileDataReceived. Enqueue wraps a request in a ReceiveDataContext with a
 * fresh TransferId. It routes mp4 requests to a video executor and every other type to a general
 * one, and the executor later calls ReceiveContextData with that context. ReceiveContextData
 * fetches the bytes, wraps them as audio, image or video download data and hands them to the local
 * data manager. It then raises the event with the TransferId the caller received, so callers match
 * results by that id.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Common.Storage.Download;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class ReceiveFileDataQueue
    {
        /// <summary>
        /// Holds audio and image requests; DownloadDataImmediatelly acts only on this executor.
        /// </summary>
        private readonly DynamicExecutor<ReceiveDataContext> _receiveDataQueue =
            new DynamicExecutor<ReceiveDataContext>("Receive file queue");

        /// <summary>
        /// Video requests run on their own executor, apart from audio and image requests.
        /// </summary>
        private readonly DynamicExecutor<ReceiveDataContext> _receiveDataQueueVideo =
           new DynamicExecutor<ReceiveDataContext>("Receive file queue video");

        /// <summary>
        /// Maps a message id to the TransferId of the mp4 request queued for it, so repeat requests
        /// get the same id back.
        /// </summary>
        private readonly ConcurrentDictionary<string, TransferId> _videoTransferIds =
            new ConcurrentDictionary<string, TransferId>();

        private readonly ILocalDataManager _localDataManager;
        private readonly IPlatformManager _platformManager;
        private readonly IvCloudClientManager _vCloudClientManager;

        /// <summary>
        /// Managers are resolved from AppManager once, here, and reused for every download.
        /// </summary>
        public ReceiveFileDataQueue()
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        public void DownloadDataImmediatelly(string messageId)
        {
            _receiveDataQueue.ActivateWorker(messageId);
        }

        /// <summary>
        /// Every call builds a new TransferId; for non-mp4 types each call is queued even if the
        /// same message is already pending.
        /// </summary>
        public TransferId Enqueue(string chatTableId, string messageId, string token, DownloadDataType downloadDataType)
        {
            var transferId = new TransferId();
            var receiveDataContext = new ReceiveDataContext(transferId, messageId, chatTableId, token, downloadDataType);
            if(downloadDataType == DownloadDataType.mp4)
            {
                // A second mp4 request for a message already in the video queue adds no work; the
                // caller gets the TransferId of the pending request, whose event is still raised.
                if(!_receiveDataQueueVideo.ContainsWorker(messageId))
                {
                    // Recorded before queuing so that a duplicate arriving once the worker exists
                    // can find the id.
                    _videoTransferIds[messageId] = transferId;
                    _receiveDataQueueVideo.Add(ReceiveContextData, receiveDataContext);
                    return transferId;
                }
                TransferId pendingTransferId;
                if (_videoTransferIds.TryGetValue(messageId, out pendingTransferId))
                {
                    return pendingTransferId;
                }
            }
            else
            {
                _receiveDataQueue.Add(ReceiveContextData, receiveDataContext);
            }
          
            return transferId;
        }

        /// <summary>
        /// The executor runs this for each queued context, and it returns true on every path,
        /// failure included; failures surface only as ReceiveFail events.
        /// </summary>
        private bool ReceiveContextData(ReceiveDataContext arg)
        {
            var transferId = arg.TransferId;
            var chatTableId = arg.ChatTableId;
            var tokenId = TokenConvertHelper.GetFileTokenValue(arg.Token);
            try
            {
                //空间获取缓存
                byte[] byteList = new byte[0];
                string path = System.IO.Path.Combine(_platformManager.VCloudFolder, "DownloadFileCacheFolder");
                // The result may be held in memory or in a file; any other result leaves byteList
                // empty and leads to ReceiveFail.
                var buffe = DownloadHelper.GetFile(arg.Token, path, null, null,0);
                if (buffe is Alsaren.IUS.Common.IO.ByteBuffer)
                {
                    byteList = (buffe as Alsaren.IUS.Common.IO.ByteBuffer).GetBytes();
                }
                else if (buffe is Alsaren.IUS.Common.IO.FileBuffer)
                {
                    var buffer=  buffe as Alsaren.IUS.Common.IO.FileBuffer;
                    // A file-backed result is read whole into memory, and its file is deleted once
                    // read.
                    byteList = buffer.ReadBytes(0, buffer.Size);
                    buffer.DeleteFile();
                    Logger.WriteLineWarn(" Get file size large than 4M(ReceiveContextData) tokenId "+ tokenId+" ,it shoud be fileBuffer");
                }
                // An empty download counts as a failure, as does any exception thrown on the way.
                if (byteList.Any())
                {
                    DownloadDataBase downloadedData = null;
                    switch (arg.DataType)
                    {
                        case DownloadDataType.Wav:
                            downloadedData = new AudioDownloadData(chatTableId, tokenId, byteList);
                            break;
                        case DownloadDataType.Image:
                            downloadedData = new ImageDownloadData(chatTableId, tokenId, byteList);
                            break;
                        case DownloadDataType.mp4:
                            downloadedData = new VideoDownloadData(chatTableId, tokenId,byteList);
                            break;
                    }
                    // Store runs before ReceiveSuccess is raised.
                    _localDataManager.Store(downloadedData);
                    FileDataReceived?.Invoke(this, new MessageData(transferId, MessageStatus.ReceiveSuccess));
                }
                else
                {
                    FileDataReceived?.Invoke(this, new MessageData(transferId, MessageStatus.ReceiveFail));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Receive context data failed, ex:{ex}.");
                FileDataReceived?.Invoke(this, new MessageData(transferId, MessageStatus.ReceiveFail));
            }
            return true;
        }

        #region Events

        /// <summary>
        /// Raised from ReceiveContextData, so handlers run on whichever thread the executor uses to
        /// run that method.
        /// </summary>
        public event EventHandler<MessageData> FileDataReceived;

        #endregion
    }
}
