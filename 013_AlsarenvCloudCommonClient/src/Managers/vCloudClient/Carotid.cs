/*
 * Loads carotid 3D model data for a terminal record and downloads the files it refers to.
 * Initialize keeps the ClientLeaf for a blocking model request and sets a foreign-server flag from
 * the default server name in the configuration. Only the path-based GetFile passes that flag on to
 * DownloadHelper. GetCarotid3DModel sends one request, and MessageToCarotid3D turns a success
 * reply into CarotidItem values.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Client.Carotid;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class Carotid: ICarotid
    {
        #region Members

        /// <summary>
        /// Null before Initialize and after Dispose. GetCarotid3DModel checks it, and whether it is
        /// closed, before sending.
        /// </summary>
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Stays false unless the default server name is GermanyServer, BrazilServer or
        /// RomaniaServer.
        /// </summary>
        private bool _isForeignServer;
        #endregion

        #region ICarotid Implements
      
        /// <summary>
        /// accountId is accepted here but not stored.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;

            var serverConfigManager = AppManager.Instance.GetManager<IClientServerConfigManager>();
            // Without a server config, the flag keeps its default of false.
            if (serverConfigManager.ServerConfig != null)
            {
                var serverName = serverConfigManager.ServerConfig.DedaultServerUrl.ServerName;
                if(serverName == "GermanyServer" || serverName == "BrazilServer" || serverName == "RomaniaServer")
                {
                    _isForeignServer = true;
                }
            }
           

        }

        /// <summary>
        /// Uses the blocking Send, not SendAsync. A missing or closed leaf, a null reply or any
        /// logged exception gives an empty list, the same as a record with no models.
        /// </summary>
        public IEnumerable<CarotidItem> GetCarotid3DModel(string terminalRecordId)
        {
            try
            {
                if (_clientLeaf != null && !_clientLeaf.IsClosed)
                {
                    using (var request = MessagePool.GetMessage<GetCarotid3DModelRequest>())
                    {
                        request.TerminalRecordId = terminalRecordId;
                        var resultMessage = _clientLeaf.Send(request);
                        if (resultMessage != null)
                        {
                            return MessageToCarotid3D(resultMessage);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.WriteLineError($"Can't get Carotid3D Model Files: {ex}");
            }
            return new List<CarotidItem>();
        }

        /// <summary>
        /// 获取文件
        /// </summary>
        /// <param name="fileName">文件标识</param>
        /// <param name="filePath">要保存到本地的文件保存路径（本地绝对路径）</param>
        public void GetFile(string fileName,string filePath)
        {
            // Writes the download to filePath with the foreign-server flag. Nothing is returned,
            // and this method does not catch exceptions.
            DownloadHelper.GetFile(fileName, filePath,null, null,_isForeignServer);
        }


        /// <summary>
        /// Returns the whole file in memory without the foreign-server flag. A result that is
        /// neither buffer type gives an empty array.
        /// </summary>
        public byte[] GetFile(string fileToken)
        {
            var fileByte = new byte[0];
            var buffer = DownloadHelper.GetFile(fileToken, fileCacchePath: "",null,null);
            var byteBuffer = buffer as ByteBuffer;
            if (byteBuffer != null)
            {
                fileByte = byteBuffer.GetBytes();
            }
            else
            {
                var fileBuffer = buffer as FileBuffer;
                if (fileBuffer != null)
                {
                    // A FileBuffer is read fully from offset 0, and its file is then deleted, so
                    // the bytes exist only in the returned array.
                    fileByte = fileBuffer.ReadBytes(0, fileBuffer.Size);
                    fileBuffer.DeleteFile();
                    Logger.WriteLineWarn(" Get file size large than 4M(Carotid) fileName " + fileToken+ " ,it shoud be fileBuffer");
                }
            }
            return fileByte;
        }



        /// <summary>
        /// Only the leaf is dropped; the server flag keeps its value.
        /// </summary>
        public void Dispose()
        {
            _clientLeaf = null;
        }
        #endregion


        #region Private Method

        /// <summary>
        /// A reply that does not convert to GetCarotid3DModelSuccess gives an empty list. Otherwise
        /// it gives one item per model, in reply order, with the AI measure image token string
        /// parsed into tokens by Deparse.
        /// </summary>
        private IList<CarotidItem> MessageToCarotid3D(Message carotid3DMessageResult)
        {
            var resultItemList = new List<CarotidItem>();
            var carotid3DModelSuccess = GetCarotid3DModelSuccess.Convert(carotid3DMessageResult);
            if (carotid3DModelSuccess != null)
            {
                foreach (var carotid3dmessage in carotid3DModelSuccess.Carotid3DModels)
                {
                    var surfaceFileToken = carotid3dmessage.SurfaceFileToken;
                    var mdlFileToken = carotid3dmessage.MdlFileToken;
                    var carotidMeasureImageTokens = CarotidAIImageTokenParser.Deparse(carotid3dmessage.CarotidAIMeasureImageToken);
                    var carotidItem = new CarotidItem(carotid3dmessage.TerminalDataId,
                        carotid3dmessage.TerminalRecordId,
                        surfaceFileToken,
                        mdlFileToken,
                        carotidMeasureImageTokens,
                        carotid3dmessage.CarotidAIMeasureResult
                        );
           
                    resultItemList.Add(carotidItem);
                }
            }
            return resultItemList;
        }
        #endregion
    }
}
