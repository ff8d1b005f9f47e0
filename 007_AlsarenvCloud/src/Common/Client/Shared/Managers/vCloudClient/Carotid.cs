/*
 * Loads carotid 3D model records for a terminal record over a ClientLeaf and downloads the files
 * they reference from a storage server. GetCarotid3DModel turns the server's reply into
 * CarotidItem objects whose file tokens are cut down to bare file names, ready for GetFile or
 * GetFileAsync. The storage URL is resolved on first use through StorageUrlHelper and cached in a
 * static field, so every instance shares one value and Dispose on any instance clears it for all
 * of them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Protocol.Messages.Client.Carotid;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    public class Carotid : ICarotid
    {
        /// <summary>
        /// Static, so it is shared by all Carotid instances rather than held per connection.
        /// </summary>
        private static string _storageServerUrl;
        private ClientLeaf _clientLeaf;

        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;
        }

        /// <summary>
        /// Never returns null: a missing or closed leaf, a null reply or an exception gives an
        /// empty list, and the exception is logged.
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
                        var result = _clientLeaf.Send(request);
                        if (result != null)
                        {
                            var carotid3DModel = MessageToCarotid3D(result);
                            return carotid3DModel;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Can't get Carotid3D Model Files: {e}");
            }

            return new List<CarotidItem>();
        }
        /// <summary>
        /// Resolves the storage URL first, which can make a blocking server request, and then lets
        /// the helper write the file to filePath.
        /// </summary>
        public void GetFile(string fileName, string filePath)
        {
            var tcp = new TcpCreator(StorageServerUrl());
            StorageHelper.GetFile(tcp, fileName, filePath);
        }

        public async Task<IBuffer> GetFileAsync(string fileName)
        {
            var storageServerUrl = StorageServerUrl();
            var tcp = new TcpCreator(storageServerUrl);
            // The caller gets the raw IBuffer and must handle whichever buffer type comes back.
            return await StorageHelper.GetFileAsync(tcp, fileName, null, null, 0);
        }
        public void Dispose()
        {
            _storageServerUrl = string.Empty;
            _clientLeaf = null;
        }

        /// <summary>
        /// A null, empty or whitespace cache makes it ask the server again; otherwise the cached
        /// value is returned without a request.
        /// </summary>
        public string StorageServerUrl()
        {
            if (string.IsNullOrWhiteSpace(_storageServerUrl))
            {
                _storageServerUrl = GetStorageServerUrl();
            }
            return _storageServerUrl;
        }

        private string GetStorageServerUrl()
        {
            return StorageUrlHelper.GetCarotidStorageServerUrl(_clientLeaf);
        }

        /// <summary>
        /// Items are added in the order the reply lists them; a reply that is not a
        /// GetCarotid3DModelSuccess yields an empty list.
        /// </summary>
        private IList<CarotidItem> MessageToCarotid3D(Message carotid3DMessageResult)
        {
            var carotidItems = new List<CarotidItem>();
            var carotidPlaqueList = GetCarotid3DModelSuccess.Convert(carotid3DMessageResult);
            if (carotidPlaqueList != null)
            {
                foreach (var item in carotidPlaqueList.Carotid3DModels)
                {
                    var surfaceFileToken = GetFileTokenName(item.SurfaceFileToken);
                    var mdlFileToken = GetFileTokenName(item.MdlFileToken);
                    var carotidItem = new CarotidItem(item.TerminalDataId,item.TerminalRecordId,surfaceFileToken,mdlFileToken);
                    carotidItems.Add(carotidItem);
                }
            }
            return carotidItems;
        }

        /// <summary>
        /// Keeps only the part after the slash when the token has exactly one slash, so
        /// "abc/model.bin" becomes "model.bin". A token with no slash, or with two or more such as
        /// "a/b/c", is returned unchanged, as are null and empty tokens.
        /// </summary>
        private string GetFileTokenName(string fileToken)
        {
            var fileName = fileToken;
            if (string.IsNullOrEmpty(fileToken)) return fileName;

            var splitFile = fileToken.Split('/');
            if (splitFile.Length==2)
            {
                fileName = splitFile[1];
            }

            return fileName;
        }
    }
}
