// stubs/Server — stand-in for the vCloud server: what the Mobile app's main page asks for — the file storage that
// uploads go to (the stand-in object storage, StorageServer) and the signature of each file put there.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public static class MainPageHandlers
    {
        private static readonly byte[] SigningKey = Guid.NewGuid().ToByteArray();

        public static void Register(StandInServer server, StartData data, string storageUrl)
        {
            var handlers = server.Handlers;
            // Uploads go to the stand-in storage's "files" bucket, one node (no CDN).
            handlers.Register<GetStorageServerRequest2>((request, leaf) => new GetStorageServerResult2
            {
                ServerUrl = storageUrl,
                StorageType = StorageType.ObjectStorage,
                Config = JsonConvert.SerializeObject(new StorageConfig
                {
                    StorageUploadConfig = new StorageUploadConfig { UrlBucket = storageUrl + "files/", StorageNodes = new List<StorageNode>() },
                    StorageNodeItems = new List<StorageNodeItem>(),
                }),
            });
            handlers.Register<GetAuthorizationRequest>((request, leaf) => LoginHandlers.AccountOf(data, request) == null
                ? (Message)CCR.SessionUnauthenticated
                : new GetAuthorizationResult { Authorization = Sign(request.FileName) });
        }

        // The signature of a file name (HMAC of a key the server makes at its start).
        private static string Sign(string fileName)
        {
            using var hmac = new HMACSHA256(SigningKey);
            return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(fileName ?? string.Empty)));
        }
    }
}
