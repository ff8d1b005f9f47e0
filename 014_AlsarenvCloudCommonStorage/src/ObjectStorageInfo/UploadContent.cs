/*
 * HttpContent that streams a file or a byte array into the request body in 2 MB chunks and raises
 * ProgressChanged with percentages as it goes. The constructors open the source stream and set the
 * content type and length. SerializeToStreamAsync reads the stream from its current position, and
 * Dispose closes it.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.IO;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo
{
    /// <summary>
    /// 文件上传进度条
    /// </summary>
    public class UploadContent : HttpContent 
    {
        /// <summary>
        /// 上传流
        /// </summary>
        private readonly Stream _uploadStream;
        /// <summary>
        /// 分块上传块大小 = 2M
        /// </summary>
        private const int ChunkSize = 1024 * 1024 * 2;
        /// <summary>
        /// 文件大小
        /// </summary>
        private readonly long _fileSize;
        
        /// <summary>
        /// 文件上传进度
        /// </summary>
        public event EventHandler<double> ProgressChanged;

        /// <summary>
        /// 文件上传进度
        /// </summary>
        /// <param name="filePath">上传文件路径</param>
        public UploadContent(string filePath) 
        {
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
                throw new Exception("UploadFile not find");
            var fileName = Path.GetFileName(filePath);
            // FileShare.ReadWrite lets other processes keep reading or writing the file while it
            // is uploaded.
            _uploadStream = File.Open(filePath, FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
            // The extension is looked up including its dot, so a.mp4 gives .mp4. A name without a
            // dot makes LastIndexOf return -1, and Substring then throws.
            var mimeType = HttpClientHelper.GetMimeType(fileName.Substring(fileName.LastIndexOf(".", StringComparison.Ordinal)));
            Headers.ContentType = MediaTypeHeaderValue.Parse(mimeType);
            Headers.ContentLength = _uploadStream.Length;
            _fileSize = _uploadStream.Length;
        }
        /// <summary>
        /// 文件上传进度
        /// </summary>
        /// <param name="fileData">流数据</param>
        /// <param name="mediaTypeHeaderValue">媒体头信息</param>
        public UploadContent(byte[] fileData, MediaTypeHeaderValue mediaTypeHeaderValue)
        {
            if (fileData == null || fileData.Length == 0)
                    throw new Exception("FileData is empty");
            _uploadStream = new MemoryStream(fileData);
            Headers.ContentType = mediaTypeHeaderValue;
            Headers.ContentLength = _uploadStream.Length;
            _fileSize = _uploadStream.Length;
        }
        /// <summary>
        /// 按2M分块写入目标流,每写一块回调一次进度。
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            var prog = 0L;
            while (prog < _uploadStream.Length)
            {
                // Each buffer holds at most 2 MB or the remaining bytes. A 5,242,880-byte file is
                // sent as 2,097,152, 2,097,152 and 1,048,576 bytes, reporting 0, 40 and 80 before
                // the final 100.
                var dataToWrite = new byte[Math.Min(ChunkSize, _uploadStream.Length - prog)];
                await _uploadStream.ReadAsync(dataToWrite, 0, dataToWrite.Length);
                await stream.WriteAsync(dataToWrite, 0, dataToWrite.Length);
                // Progress uses long integer division before the counter advances, so it reports
                // the share written before this chunk.
                OnProgressChanged( prog * 100 /  _uploadStream.Length );
                prog += ChunkSize;
            }
            OnProgressChanged(100);
        }
        /// <summary>
        /// 对比文件大小
        /// </summary>
        /// <param name="webFileSize">服务器上文件大小</param>
        /// <returns></returns>
        public bool CompareFileSizes(long webFileSize)
        {
            return _fileSize==webFileSize;
        }
        protected override bool TryComputeLength(out long length)
        {
            // Reporting the length lets HttpClient send a Content-Length header instead of chunked
            // transfer encoding.
            length = _uploadStream.Length;
            return true;
        }
        /// <summary>
        /// 修改进度
        /// </summary>
        /// <param name="e"></param>
        private void OnProgressChanged(double e)
        {
            ProgressChanged?.Invoke(this, e);
        }
        /// <summary>
        /// 关闭流，减少对内存的占用
        /// </summary>
        public new void Dispose()
        {
            // This hides rather than overrides Dispose, so the stream is closed and handlers
            // cleared only when Dispose is called through an UploadContent reference.
            base.Dispose();
            _uploadStream.Close();
            ProgressChanged = null;
        }
    }
}
