// stubs/Server — stand-in for the vCloud file storage (object storage over HTTP): the URL the login flow hands out
// (storage and display servers, home page domain). GET/HEAD read a stored file (one byte range may be asked),
// PUT/POST store the request body under the path; files live in a folder of this machine.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public class StorageServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _folder;

        public string Url { get; }

        public StorageServer(int port, string folder)
        {
            _folder = Directory.CreateDirectory(folder).FullName;
            Url = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }

                try
                {
                    Answer(context.Request, context.Response);
                }
                catch (Exception e)
                {
                    Console.WriteLine($"storage {context.Request.HttpMethod} {context.Request.Url}: {e.Message}");
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = Path.GetFullPath(Path.Combine(_folder, Uri.UnescapeDataString(request.Url.AbsolutePath.TrimStart('/'))));
            if (!path.StartsWith(_folder + Path.DirectorySeparatorChar))
            {
                response.StatusCode = 403;
                return;
            }

            if (request.HttpMethod == "PUT" || request.HttpMethod == "POST")
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // Written aside, then moved in: servers started side by side from one build share the folder.
                var written = path + "." + Guid.NewGuid().ToString("N");
                using (var file = File.Create(written))
                {
                    request.InputStream.CopyTo(file);
                }
                File.Move(written, path, true);

                return;
            }

            if (!File.Exists(path))
            {
                response.StatusCode = 404;
                return;
            }

            var bytes = File.ReadAllBytes(path);
            long from = 0, to = bytes.Length - 1;
            var range = request.Headers["Range"];
            if (range != null && range.StartsWith("bytes="))
            {
                var parts = range.Substring(6).Split('-');
                from = long.Parse(parts[0]);
                to = parts[1].Length > 0 ? Math.Min(long.Parse(parts[1]), to) : to;
                response.StatusCode = 206;
                response.AddHeader("Content-Range", $"bytes {from}-{to}/{bytes.Length}");
            }

            response.ContentLength64 = to - from + 1;
            if (request.HttpMethod != "HEAD")
            {
                response.OutputStream.Write(bytes, (int)from, (int)(to - from + 1));
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
