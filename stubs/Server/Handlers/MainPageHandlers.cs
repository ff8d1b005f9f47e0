// stubs/Server — stand-in for the vCloud server: what the Mobile app's main page asks for — the file storage that
// uploads go to (the stand-in object storage, StorageServer) and the signature of each file put there; Home's banners
// and publicity (Handlers/main-page.json: their pictures, drawn from their name and colour, are put in the storage when
// first asked for; the publicity text is StartData's); the Terms of Use and Privacy Policy pages (main-page.json, put
// at the home page domain, the storage); the upgrade check (StartData.Upgrade: the version offered and
// its description; the package, made up for that version, is put in the storage when first offered).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using Alsaren.vCloud.Protocol.Messages.Client.FrontPage.LectureContest;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;
using Alsaren.vCloud.Protocol.Messages.Upgrade;
using Newtonsoft.Json;
using SkiaSharp;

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

            var home = JsonConvert.DeserializeObject<MainPageData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Handlers", "main-page.json")));
            // The pictures are stored once; each answer gets messages of its own (sending a message fills it in place).
            var bannerTokens = new Lazy<List<string>>(() => home.Banners.Select(b => Store(storageUrl, "frontpage_" + b.Id + ".png", Picture(b))).ToList());
            // The home page domain (the storage) serves the account documents at their names: /UsageProtocol, /PrivacyPolicy.
            using (var client = new HttpClient())
                foreach (var document in home.Documents)
                    client.PutAsync(storageUrl + document.Key, new StringContent(document.Value)).Result.EnsureSuccessStatusCode();
            var publicityToken = new Lazy<string>(() => home.PublicityPicture == null ? string.Empty
                : Store(storageUrl, "frontpage_" + home.PublicityPicture.Id + ".png", Picture(home.PublicityPicture)));
            handlers.Register<GetUpgradeInfoRequest>((request, leaf) => UpgradeInfo(data, request, storageUrl));
            handlers.Register<GetVersionDescriptionRequest>((request, leaf) => VersionDescription(data, request));
            handlers.Register<FindBannersRequest>((request, leaf) => new FindBannersResult
            {
                Banners = home.Banners.Select((b, i) => new BannerInfoMessage
                {
                    Id = b.Id, Name = b.Name, Sort = b.Sort, CreateTime = DateTime.UtcNow, BindingId = string.Empty,
                    ImageToken = bannerTokens.Value[i],
                }).ToList(),
            });
            handlers.Register<FindHomePagePublicityInfoRequest>((request, leaf) => new HomePagePublicityInfoMessage
            {
                ImageToken = publicityToken.Value, Text1 = data.Publicity?.Text1, Text2 = data.Publicity?.Text2,
            });
        }

        private static Message UpgradeInfo(StartData data, GetUpgradeInfoRequest request, string storageUrl)
        {
            var offer = data.Upgrade;
            if (offer == null || request.Platform != UpgradePlatform.Android)
                return new GetUpgradeInfoResult { NewVersion = request.CurrentVersion, UpgradeUrl = string.Empty, Description = string.Empty,
                    FileListUrl = string.Empty, UpgradeConfig = string.Empty };
            var name = $"vCloudUpgrade_{offer.Version}.apk";
            var package = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat($"vCloud {offer.Version} for Android\n", 40000)));
            var token = offer.Tokens.GetOrAdd(name, n => Store(storageUrl, n, package));
            return new GetUpgradeInfoResult
            {
                NewVersion = offer.Version, UpgradeUrl = token, StorageType = StorageType.ObjectStorage,
                UpgadeType = offer.Forced ? UpgradeTypeEnum.Force : UpgradeTypeEnum.Optional,
                Description = string.Empty, FileListUrl = string.Empty, UpgradeConfig = string.Empty,
            };
        }

        // The offered version's description in each language, as the app reads it (JSON, each text DES-encrypted).
        private static Message VersionDescription(StartData data, GetVersionDescriptionRequest request)
        {
            var offer = data.Upgrade;
            var descriptions = offer != null && offer.Version == request.VersionStr ? offer.Descriptions : new Dictionary<string, string>();
            return new GetVersionDescriptionResult
            {
                Description = JsonConvert.SerializeObject(descriptions.Select(d => new { Language = d.Key, Content = DesBuilder.Encrypt(d.Value) })),
            };
        }

        // Puts a file in the storage's "files" bucket; returns its token (an object storage token, as uploads get).
        private static string Store(string storageUrl, string name, byte[] content)
        {
            var url = storageUrl + "files/" + name;
            using (var client = new HttpClient())
                client.PutAsync(url, new ByteArrayContent(content)).Result.EnsureSuccessStatusCode();
            return $"{(int)StorageType.ObjectStorage}!U${url}";
        }

        private static byte[] Picture(PictureData picture)
        {
            using var surface = SKSurface.Create(new SKImageInfo(640, 240));
            surface.Canvas.Clear(SKColor.Parse(picture.Color));
            using var paint = new SKPaint { Color = SKColors.White, TextSize = 48, IsAntialias = true };
            surface.Canvas.DrawText(picture.Name, 32, 136, paint);
            using var image = surface.Snapshot();
            using var png = image.Encode(SKEncodedImageFormat.Png, 100);
            return png.ToArray();
        }

        // The signature of a file name (HMAC of a key the server makes at its start).
        private static string Sign(string fileName)
        {
            using var hmac = new HMACSHA256(SigningKey);
            return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(fileName ?? string.Empty)));
        }
    }

    public class MainPageData
    {
        public List<PictureData> Banners { get; set; } = new List<PictureData>();
        public PictureData PublicityPicture { get; set; }
        /// <summary>The account documents' pages (HTML) by name.</summary>
        public Dictionary<string, string> Documents { get; set; } = new Dictionary<string, string>();
    }

    public class PictureData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public int Sort { get; set; }
    }

    public class UpgradeData
    {
        public string Version { get; set; }
        public bool Forced { get; set; }
        /// <summary>Language (as the app names it: English, Chinese, ...) → description.</summary>
        public Dictionary<string, string> Descriptions { get; set; } = new Dictionary<string, string>();
        [JsonIgnore]
        public System.Collections.Concurrent.ConcurrentDictionary<string, string> Tokens { get; } =
            new System.Collections.Concurrent.ConcurrentDictionary<string, string>();
    }
}
