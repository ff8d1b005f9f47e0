/*
 * Tests the object storage client against small local servers and one parsed listing. The first
 * test runs an in-memory HTTP store on an HttpListener. It keeps PUT bodies by URL path, answers
 * HEAD with the stored length, and answers GET with the requested byte range as a 206. The second
 * test reads ranges through StorageServer, which serves files from a temp folder. The third parses
 * a JSON listing with HttpClientHelper to check that large time values survive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    public class ObjectStorageTests
    {
        [Fact]
        public void ObjectUploadedByPutIsDownloadedBackInRangedChunks()
        {
            // The background loop and the test thread share the store and the PUT counter without
            // locking.
            var objects = new Dictionary<string, byte[]>();
            var puts = 0;
            // The port is random in [20000, 40000) so that repeated runs rarely collide; a taken
            // port makes Start throw.
            var port = new Random().Next(20000, 40000);
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // Requests are handled one at a time; when Stop is called at the end, the blocked
            // GetContext throws and this task ends.
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    var ctx = listener.GetContext();
                    var key = ctx.Request.Url.AbsolutePath;
                    // The lookup happens before the method check, so a PUT overwrites any old
                    // value, while HEAD and GET on an unknown path fall to the 404 branch.
                    objects.TryGetValue(key, out var data);
                    if (ctx.Request.HttpMethod == "PUT")
                    {
                        var body = new MemoryStream();
                        ctx.Request.InputStream.CopyTo(body);
                        objects[key] = body.ToArray();
                        puts++;
                    }
                    else if (data == null) ctx.Response.StatusCode = 404;
                    else if (ctx.Request.HttpMethod == "HEAD") ctx.Response.ContentLength64 = data.Length;
                    else
                    {
                        // Parses a header such as "bytes=0-1048575": Substring(6) drops "bytes=",
                        // and both bounds must be present for long.Parse.
                        var range = ctx.Request.Headers["Range"].Substring(6).Split('-').Select(long.Parse).ToArray();
                        // Clamps the end to the last byte, e.g. a request for 4999000-5999999 on
                        // 5,000,000 bytes gives end 4999999 and writes 1000 bytes.
                        var end = Math.Min(range[1], data.Length - 1);
                        ctx.Response.StatusCode = 206;
                        ctx.Response.OutputStream.Write(data, (int)range[0], (int)(end - range[0] + 1));
                    }
                    ctx.Response.Close();
                }
            });

            var url = $"http://127.0.0.1:{port}/bucket/20260101_10_abc.dat";
            // (byte)(i * 7) wraps modulo 256, so byte values depend on position and a misplaced
            // range changes the downloaded bytes.
            var content = Enumerable.Range(0, 5_000_000).Select(i => (byte)(i * 7)).ToArray();
            var storage = ObjectStorageSingle.Instance;
            var octet = new MediaTypeHeaderValue("application/octet-stream");
            Assert.True(storage.UploadFile(content, octet, url, new Dictionary<string, string>(), null));
            Assert.True(storage.UploadFile(content, octet, url, new Dictionary<string, string>(), null));
            Assert.Equal(1, puts); // the second upload sees the same length and is skipped
            Assert.Equal(content, storage.GetFile(url));
            // The 404 path must come back as an empty array, not null or an exception.
            Assert.Empty(storage.GetFile($"http://127.0.0.1:{port}/bucket/missing.dat"));
            listener.Stop();
        }

        [Fact]
        public void RangedGetFileAndDownloadFileGiveThatRangeOfTheObject()
        {
            // A fresh folder for each run; the "N" format gives 32 hex digits with no hyphens.
            var folder = Path.Combine(Path.GetTempPath(), "ranged-" + Guid.NewGuid().ToString("N"));
            using var server = new StorageServer(new Random().Next(20000, 40000), folder);
            // The file holds bytes 0..99, each equal to its own offset.
            File.WriteAllBytes(Path.Combine(folder, "a.dat"), Enumerable.Range(0, 100).Select(i => (byte)i).ToArray());
            // Bytes 10..29, 20 in all, so the call with 10 and 30 treats 30 as an exclusive end.
            var range = Enumerable.Range(10, 20).Select(i => (byte)i).ToArray();
            Assert.Equal(range, ObjectStorageSingle.Instance.GetFile(server.Url + "a.dat", 10, 30));
            // The "copy" subfolder does not exist yet, so a true result means the download created
            // it.
            Assert.True(ObjectStorageSingle.Instance.DownloadFile(Path.Combine(folder, "copy", "a.dat"), server.Url + "a.dat", 10, 30));
            Assert.Equal(range, File.ReadAllBytes(Path.Combine(folder, "copy", "a.dat")));
        }

        [Fact]
        public void FileListingKeepsEachFilesCreationAndModifyTime()
        {
            // Times come in 100 ns units, far beyond an int.
            var json = "{\"DataSet\":[{\"FileName\":\"a.dat\",\"CreateTime\":17356896000000000,\"ModifyTime\":17356896010000000}]}";
            var list = HttpClientHelper.GetJsonDataResult<ObjectFileItemList>(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json) });
            // The two values differ by 10,000,000 units (one second), so swapped or merged fields
            // would fail.
            Assert.Equal(17356896000000000, list.DataSet[0].CreateTime);
            Assert.Equal(17356896010000000, list.DataSet[0].ModifyTime);
        }
    }
}
