/*
 * Downloads the full-size image for a chat message and stores it locally, reporting each result
 * through FullImageReceived. Enqueue builds a ReceiveDataContext fixed to the Image type with a
 * new TransferId, adds it to a SequenceExecutor with ReceiveFullImage as its handler, and returns
 * the id for matching against later events. The handler splits the token into a server path and a
 * token id, fetches over TCP and reads either buffer kind into bytes. It stores non-empty results
 * as ImageDownloadData. Its managers are resolved from AppManager when the queue is constructed.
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
    public class ReceiveFullImageQueue
    {
        /// <summary>
        /// Each processed context raises this once, carrying its TransferId with ReceiveSuccess or
        /// ReceiveFail.
        /// </summary>
        public event EventHandler<MessageData> FullImageReceived;

        private readonly ILocalDataManager _localDataManager;

        private readonly IvCloudClientManager _vCloudClientManager;

        /// <summary>
        /// Unlike the file queue's DynamicExecutor, requests go into a SequenceExecutor, which
        /// offers no ActivateWorker entry point here.
        /// </summary>
        private readonly SequenceExecutor<ReceiveDataContext> _receiveImageQueue = new SequenceExecutor<ReceiveDataContext>("Receive full image queue");

        public ReceiveFullImageQueue()
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        public TransferId Enqueue(string chatTableId, string messageId, string imageToken)
        {
            var transferId = new TransferId();

            var receiveDataContext = new ReceiveDataContext(transferId, messageId, chatTableId, imageToken, DownloadDataType.Image);

            _receiveImageQueue.Add(ReceiveFullImage, receiveDataContext);

            return transferId;
        }

        private bool ReceiveFullImage(ReceiveDataContext arg)
        {
            var transferId = arg.TransferId;

            var chatTableId = arg.ChatTableId;

            var serverPath = MessageBaseParameter.GetStorageServerPathFromToken(arg.Token);

            // Parsing runs before the try block, so a bad token throws out of the handler without
            // a ReceiveFail event.
            var tokenId = MessageBaseParameter.GetTokenIdFromToken(arg.Token);

            try
            {
                /*Tcp get file*/
                var tcpCreator = new TcpCreator(serverPath);
                // Passes 10000 as the last argument, where ReceiveFileDataQueue passes 0 for the
                // same call.
                var iBuffer = StorageHelper.GetFile(tcpCreator, tokenId, null, null, 10000);
               
                // Remains empty if the returned buffer is neither a ByteBuffer nor a FileBuffer,
                // which then reports ReceiveFail.
                var originalData = new byte[] {};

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
                        // Deletion comes after ReadBytes, because the bytes have to be in memory
                        // before the backing file goes away.
                        fileBuffer.DeleteFile();
                        Logger.WriteLineWarn($" Get file size large than 4M(ReceiveFullImage) tokenId {tokenId} ,it shoud be fileBuffer");
                    }
                }
                // Only non-empty data is stored; an empty result, such as a zero-length file, is
                // reported as ReceiveFail.
                if (originalData.Any())
                {
                    var imageDownloadData = new ImageDownloadData(chatTableId, tokenId, originalData);

                    _localDataManager.Store(imageDownloadData);

                    FullImageReceived?.Invoke(this, new MessageData(transferId, Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.MessageStatus.ReceiveSuccess));
                }
                else
                {
                    FullImageReceived?.Invoke(this, new MessageData(transferId, Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.MessageStatus.ReceiveFail));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Receive full image failed, ex:{ex}.");

                FullImageReceived?.Invoke(this, new MessageData(transferId, Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.MessageStatus.ReceiveFail));
            }

            // Returns true even after a failure; the outcome reaches callers only through
            // FullImageReceived.
            return true;
        }
    }
}
