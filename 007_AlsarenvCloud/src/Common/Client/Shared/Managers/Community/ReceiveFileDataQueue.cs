/*
 * Downloads a file named by a token from a storage server, stores it locally as audio or image
 * data, and reports the result through FileDataReceived. Enqueue wraps the request in a
 * ReceiveDataContext with a fresh TransferId, hands it to a DynamicExecutor with
 * ReceiveContextData as its handler, and returns the id at once. When the executor runs the
 * handler, it splits the token, fetches the data over TCP and turns either buffer kind into a byte
 * array. It then passes a typed download object to the local data manager. Both managers come from
 * AppManager in the constructor, so they must be registered before this queue is built.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Storage;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Community
{
    public class ReceiveFileDataQueue
    {
        /// <summary>
        /// Raised once for each processed context, with that context's TransferId and either
        /// ReceiveSuccess or ReceiveFail, so subscribers can match results to the id Enqueue
        /// returned.
        /// </summary>
        public event EventHandler<MessageData> FileDataReceived;

        private readonly ILocalDataManager _localDataManager;

        private readonly IvCloudClientManager _vCloudClientManager;

        /// <summary>
        /// Holds pending download contexts; each Add pairs a context with ReceiveContextData, which
        /// the executor calls to process it.
        /// </summary>
        private readonly DynamicExecutor<ReceiveDataContext> _receiveDataQueue = new DynamicExecutor<ReceiveDataContext>("Receive file queue");

        public ReceiveFileDataQueue()
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        /// <summary>
        /// This method is to download the data immediately.
        /// </summary>
        public void DownloadDataImmediatelly(string messageId)
        {
            // Passes only the message id to the executor; the contexts built in Enqueue carry the
            // same value as their MessageId.
            _receiveDataQueue.ActivateWorker(messageId);
        }

        public TransferId Enqueue(string chatTableId, string messageId, string token, DownloadDataType downloadDataType)
        {
            // A new TransferId is made per call, so enqueuing the same message twice gives two
            // separate transfers and two events.
            var transferId = new TransferId();

            var receiveDataContext = new ReceiveDataContext(transferId, messageId, chatTableId, token, downloadDataType);

            _receiveDataQueue.Add(ReceiveContextData, receiveDataContext);

            return transferId;
        }

        private bool ReceiveContextData(ReceiveDataContext arg)
        {
            var transferId = arg.TransferId;

            var chatTableId = arg.ChatTableId;

            // Server path and token id are both taken from the token outside the try block, so an
            // exception here is not caught below and raises no FileDataReceived event.
            var serverPath = MessageBaseParameter.GetStorageServerPathFromToken(arg.Token);

            var tokenId = MessageBaseParameter.GetTokenIdFromToken(arg.Token);

            try
            {
                // Stays empty when GetFile returns neither a ByteBuffer nor a FileBuffer, which
                // leads to the ReceiveFail branch below.
                var originalData = new byte[] {};

                /*Tcp get file*/
                var tcpCreator = new TcpCreator(serverPath);

                var iBuffer = StorageHelper.GetFile(tcpCreator, tokenId, null, null, 0);

                var byteBuffer = iBuffer as ByteBuffer;
                if (byteBuffer != null)
                {
                    originalData = byteBuffer.GetBytes();
                }
                else
                {
                    var fileBuffer = iBuffer as FileBuffer;
                    if (fileBuffer != null)
                    {
                        originalData = fileBuffer.ReadBytes(0, fileBuffer.Size);
                        // The whole file is read into memory before its backing file is deleted,
                        // so these two calls must keep this order.
                        fileBuffer.DeleteFile();
                        Logger.WriteLineWarn($" Get file size large than 4M(ReceiveContextData) tokenId {tokenId} ,it shoud be fileBuffer");
                    }
                }

                // An empty array, for example from a zero-length download, counts as a failure and
                // is not stored.
                if (originalData.Any())
                {
                    DownloadDataBase downloadData = null;

                    switch (arg.DataType)
                    {
                        case DownloadDataType.Wav:
                            downloadData = new AudioDownloadData(chatTableId, tokenId, originalData);
                            break;
                        case DownloadDataType.Image:
                            downloadData = new ImageDownloadData(chatTableId, tokenId, originalData);
                            break;
                    }

                    _localDataManager.Store(downloadData);

                    FileDataReceived?.Invoke(this, new MessageData(transferId, Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.MessageStatus.ReceiveSuccess));
                }
                else
                {
                    FileDataReceived?.Invoke(this, new MessageData(transferId, Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.MessageStatus.ReceiveFail));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Receive context data failed, ex:{ex}.");

                FileDataReceived?.Invoke(this, new MessageData(transferId, Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.MessageStatus.ReceiveFail));
            }

            // Returns true on every path, including failures, which are reported only through the
            // event.
            return true;
        }
    }
}
