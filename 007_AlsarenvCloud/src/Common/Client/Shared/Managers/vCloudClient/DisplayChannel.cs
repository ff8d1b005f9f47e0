/*
 * Gives a viewer access to the images of one exam file at one quality, backed by an on-disk
 * ImageCache file named after the file token. The constructor reuses an existing cache file when
 * it opens. Otherwise it asks the server to create a display channel, whose reply supplies the
 * image count, basic data and optional extended data used to build a new cache. Image requests go
 * over a separate download leaf that exists only once the channel does, so each download path
 * first calls CreateChannel when needed. Downloaded images are written into the cache and reported
 * through events, and disposal closes the cache, the download leaf and the server channel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.Display;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Display;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    internal class DisplayChannel : IDisplayChannel
    {
        private readonly VidType _dataType;
        private readonly string _fileToken;
        /// <summary>
        /// Null until CreateChannel gets a success reply from the server.
        /// </summary>
        private string _channelId;
        private readonly ClientLeaf _clientLeaf;
        private ImageCache _imageCache;
        private readonly ITcpCreator _downloadTcpCreator;

        /// <summary>
        /// Set once CreateChannel succeeds; it also decides whether disposal must close the
        /// download leaf and the server channel.
        /// </summary>
        private bool _channelCreated;
        private bool _disposed;
        /// <summary>
        /// Volatile so IsConnected reads from other threads see disposal as soon as it starts,
        /// before _disposed is set.
        /// </summary>
        private volatile bool _disposing;
        /// <summary>
        /// Image count from the channel reply; it is read only when a new cache is created, and
        /// ImageCount comes from the cache instead.
        /// </summary>
        private int _imageCount;
        private IBuffer _basicData;
        private ClientLeaf _downloadLeaf;
        private AlsarenProbe _alsarenProbe;
        private byte[] _extendedData;
        public event EventHandler<DownloadProgressEventArgs> DownloadProgressChanged;
        public event EventHandler<DownloadImageIndexArgs> ImageAchieved;
        public event EventHandler ImageDownloaded;

        public int ImageCount => _imageCache.ImageCount;
        
        /// <summary>
        /// Prefers extended bytes from the channel reply; otherwise it reads them once from the
        /// cache and keeps them.
        /// </summary>
        public byte[] ExtendedData => _extendedData ?? (_extendedData = _imageCache.ExtendedData);

        /// <summary>
        /// Parsed once from the cached basic data on first access and then reused.
        /// </summary>
        public AlsarenProbe AlsarenProbe => _alsarenProbe ?? (_alsarenProbe = AlsarenProbe.FromBytes(_imageCache.BasicData));
        
        public ImageQuality ImageQuality { get; }

        public bool IsConnected => !_disposing && !_disposed;
        public ExamData ExamData { get; }

        public DisplayChannel(ClientLeaf clientLeaf, string cacheFolder,
            ExamData examData, ImageQuality imageQuality, ITcpCreator downloadTcpCreator)
        {
            _clientLeaf = clientLeaf;
            ExamData = examData;
            _dataType = examData.DataType;
            // Picks the first file entry that matches the requested quality; with none, the
            // channel cannot be built and construction throws.
            var fileInfo = examData.Files.FirstOrDefault(x => x.ImageQuality == imageQuality);
            if (fileInfo == null)
            {
                throw new NullReferenceException($"Not file quality {imageQuality} for exam data with id {examData.Id}");
            }

            _fileToken = fileInfo.FileTokenString;
            _downloadTcpCreator = downloadTcpCreator;
            ImageQuality = imageQuality;
            if (!Directory.Exists(cacheFolder))
            {
                Directory.CreateDirectory(cacheFolder);
            }
            // The cache file is named by the file token, so a later channel for the same token
            // reopens this cache instead of downloading again.
            var cacheFile = Path.Combine(cacheFolder, fileInfo.FileToken.FileName);
            if (File.Exists(cacheFile))
            {
                //尝试打开文件,如果打开文件发生异常，则删除原先的文件并重新下载
                try
                {
                    // An opened cache needs no server call here; the channel is created lazily on
                    // the first download.
                    _imageCache = ImageCache.OpenCache(cacheFile);
                }
                catch (Exception)
                {
                    File.SetAttributes(cacheFile, FileAttributes.Normal);//改为可删除属性
                    File.Delete(cacheFile);
                    // The rebuilt cache is filled from a fresh channel, the same as when no file
                    // existed.
                    CreateCache(cacheFile);
                }
            }
            else
            {
                CreateCache(cacheFile);
            }
        }

        /// <summary>
        /// Runs DoDispose if Dispose was never called, which can send a close request from the
        /// finalizer thread.
        /// </summary>
        ~DisplayChannel()
        {
            DoDispose();
        }

        private void CreateCache(string cacheFile)
        {
            CreateChannel(); //basicData可能会被修改
            // The cache is sized with the count from the channel reply; if no channel was created,
            // the count is still zero.
            _imageCache = ImageCache.CreateCache(cacheFile, _imageCount);
            _imageCache.InsertBasicData(_basicData?.GetBytes());
            // Reading the property stores the reply's extended bytes or falls back to the new
            // cache's value, and only non-null bytes are written.
            var extendData = ExtendedData;
            if (extendData != null)
            {
                _imageCache.InsertExtendData(extendData);
            }
        }

        private void CreateChannel()
        {
            // Repeat calls after a success do nothing, while each call after a failure tries
            // again.
            if (!_channelCreated)
            {
                var channelSequenceId = IdHelper.Generate<string>();
                Logger.WriteLineInfo($"Begin Create DisplayChannel...Id:{channelSequenceId}，dataType{_dataType}");
                var channelCreated = false;
                // With no usable control leaf no request is sent, so the attempt ends as a logged
                // failure rather than an exception.
                if (_clientLeaf != null && !_clientLeaf.IsClosed)
                {
                    var createDisplayChannelRequest = new CreateDisplayChannelRequest()
                    {
                        DataType = _dataType,
                        FileToken = _fileToken,
                    };
                    // Blocks for up to 20 seconds; a null reply throws below, while a reply of the
                    // wrong type only counts as a failure.
                    var result = _clientLeaf.Send(createDisplayChannelRequest, timeoutMilliSeoncd: (int)TimeSpan.FromSeconds(20).TotalMilliseconds);
                    if (result != null)
                    {
                        //优先会检查新协议
                        var thridVidSuccess = CreateThridVidDisplayChannelSuccess.Convert(result);
                        if (thridVidSuccess != null)
                        {
                            channelCreated = true;
                            _channelId = thridVidSuccess.ChannelId;
                            _imageCount = thridVidSuccess.ImageCount;
                            _basicData = thridVidSuccess.BasicData;

                            var extendedData = thridVidSuccess.ExtendedData?.GetBytes();
                            // Empty extended data is ignored so that the property can still fall
                            // back to the cache.
                            if (extendedData?.Length > 0)
                            {
                                _extendedData = extendedData;
                            }
                        }
                        else
                        {
                            var success = CreateDisplayChannelSuccess.Convert(result);
                            if (success != null)
                            {
                                channelCreated = true;
                                _channelId = success.ChannelId;
                                _imageCount = success.ImageCount;
                                _basicData = success.BasicData;
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("_clientLeaf.Send with result is null  when CreateChannel");
                    }
                }

                if (channelCreated)
                {
                    // Image transfers use their own single-mode leaf from the download TCP
                    // creator, separate from the control leaf that opens and closes the channel.
                    _downloadLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, _downloadTcpCreator);
                    _channelCreated = true;
                }
                else
                {
                    // On failure any earlier download leaf is closed and dropped, so later sends
                    // through it are skipped by the null-conditional calls.
                    _downloadLeaf?.Close();
                    _downloadLeaf = null;
                    Logger.WriteLineInfo("Create channel fail...Id:" + channelSequenceId);
                }
                Logger.WriteLineInfo("End Create DisplayChannel...Id:" + channelSequenceId);
            }
        }

        public byte[] GetImageData(int index)
        {
            try
            {
                // Downloads synchronously only when the cache has no data for the index, then
                // reads the cache again for the result.
                if (_imageCache.GetImageData(index) == null)
                {
                    DownloadImageData(index, false);
                }
                return _imageCache.GetImageData(index);
            }
            catch (Exception ex)
            {
                // Any failure, including one from the download, is logged and turned into an empty
                // array rather than propagated.
                Logger.WriteLineError($"GetImageData failed:{ex}");
            }
            return new byte[0];
        }

        public byte[] GetChannelData()
        {
            return _imageCache.BasicData;
        }

        public void DownloadImageData(int index, bool forceDownload)
        {
            // forceDownload re-requests an image even when it is cached, and overwrites the cached
            // copy on success.
            if (_imageCache.GetImageData(index) == null || forceDownload)
            {
                try
                {
                    if (!_channelCreated)
                    {
                        CreateChannel();
                    }
                }
                catch (Exception e)
                {
                    // A failed channel creation is only logged; the request below still runs, and
                    // with no download leaf it gets no reply.
                    Logger.WriteLineError($"Create channel failed:{e}");
                }
                var message = new GetImageRequest()
                {
                    ChannelId = _channelId,
                    ImageIndex = index
                };
                // Waits up to 10 seconds for one image; ImageDownloaded fires only when the reply
                // converts to a success.
                var result = _downloadLeaf?.Send(message, timeoutMilliSeoncd: 10000);
                var success = GetImageSuccess.Convert(result);
                if (success != null)
                {
                    var data = success.ImageData;
                    _imageCache.InsertImageData(index, data);
                    OnImageDownloaded();
                }
            }
        }

        public void DownloadImageDatas()
        {
            //调用该方法后应触发一个图像下载进度变化的事件
            //根据缓存情况,获取没有被缓存图像的index
            //将没有被缓存图像的IDs生成一个请求，提交
            //使用ClientLeaf发送请求，并接收返回
            //按顺寻获取返回的图像信息
            //每次获取图像信息的时候，都应触发一次图像下载进度变化的事件

            if (_disposed)
            {
                return;
            }
            // Collects the indexes from 0 up to ImageCount that have no cached data.
            var needDownloadIndex = _imageCache.GetEmptyImageIndexes(0, ImageCount);
            if (needDownloadIndex.Length != 0)
            {
                if (!_channelCreated)
                {
                    CreateChannel();
                }

                var requests = needDownloadIndex.Select(imageIndex => new GetImageRequest()
                {
                    ChannelId = _channelId,
                    ImageIndex = imageIndex,
                }).ToList();
                var message = new GetImagesRequest()
                {
                    ChannelId = _channelId,
                    Requests = requests,
                };
                // All missing images go in one batch request, and the callback runs once per
                // result, taking the index from each reply rather than from the request list.
                _downloadLeaf?.Send(message, (sendResult) =>
                {
                    var success = GetImageSuccess.Convert(sendResult.Result);
                    if (success != null)
                    {
                        var imageIndex = success.ImageIndex;
                        var data = success.ImageData;
                        _imageCache.InsertImageData(imageIndex, data);
                    }
                    // Progress counts every result, failed ones included: the third of four
                    // results gives (2+1)/4 = 0.75.
                    var progrees = (sendResult.Index + 1) * 1.0 / sendResult.Count;
                    OnDownloadProgressChanged(new DownloadProgressEventArgs(progrees));
                });
            }
        }

        public void DownloadImageDatas(IEnumerable<int> indexes)
        {
            if (_disposed)
            {
                return;
            }
            var imageIndexes = indexes.ToArray();
            var needDownloadIndex = _imageCache.GetEmptyImageIndexes(imageIndexes);
            //触发已下载图像下载成功事件
            var hasDownloadImageIndexes = imageIndexes.Except(needDownloadIndex).ToList();
            if (hasDownloadImageIndexes.Any())
            {
                foreach (var achievedIndex in hasDownloadImageIndexes)
                {
                    // Once disposal completes, no more events are raised and the download is
                    // skipped.
                    if (_disposed)
                    {
                        return;
                    }
                    OnImageAchieved(new DownloadImageIndexArgs(achievedIndex));
                }
            }
            //处理未下载图像下载并在图像下载成功后触发图像下载成功事件
            if (needDownloadIndex.Length != 0)
            {
                if (!_channelCreated)
                {
                    CreateChannel();
                }

                var requests = needDownloadIndex.Select(imageIndex => new GetImageRequest()
                {
                    ChannelId = _channelId,
                    ImageIndex = imageIndex,
                }).ToList();
                var message = new GetImagesRequest()
                {
                    ChannelId = _channelId,
                    Requests = requests,
                };

                // Successful indexes are gathered in the callback and reported after Send returns,
                // not as each image arrives.
                var achievedIndexes = new List<int>();
                _downloadLeaf?.Send(message, (sendResult) =>
                {
                    var success = GetImageSuccess.Convert(sendResult.Result);
                    if (success != null)
                    {
                        var imageIndex = success.ImageIndex;
                        var data = success.ImageData;
                        _imageCache.InsertImageData(imageIndex, data);
                        // Only results that convert to success are recorded, so failed images
                        // raise no event.
                        achievedIndexes.Add(imageIndex);
                    }
                });
                if (achievedIndexes.Any())
                {
                    foreach (var achievedIndex in achievedIndexes)
                    {
                        if (_disposed)
                        {
                            return;
                        }
                        OnImageAchieved(new DownloadImageIndexArgs(achievedIndex));
                    }
                }
            }
        }

        private void CloseChannel()
        {
            Logger.WriteLineInfo($"Begin close DisplayChannel...channelId:{_channelId}");
            var request = new CloseDisplayChannelRequest() { ChannelId = _channelId };
            // Closing goes through the control leaf with a 10 second wait; a null reply throws,
            // which DoDispose catches and logs.
            var result = _clientLeaf.Send(request, timeoutMilliSeoncd: 10000);
            if (result == null)
            {
                throw new InvalidOperationException("Close DisplayChannel fail. channelId:" + _channelId);
            }
            Logger.WriteLineInfo($"End close DisplayChannel...channelId:{_channelId}");
        }

        protected void DoDispose()
        {
            // Set before the cleanup so that IsConnected turns false during teardown, including on
            // a second call.
            _disposing = true;
            if (!_disposed)
            {
                // The cache is closed on the first disposal even when no channel was ever created.
                _imageCache?.Dispose();

                if (_channelCreated)
                {
                    try
                    {
                        // Each close has its own try block, so a failing download leaf still lets
                        // the server channel be closed.
                        _downloadLeaf?.Close();
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"Close download leaf fail:{e}");
                    }

                    try
                    {
                        CloseChannel();
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"Close channel fail:{e}");
                    }
                }
            }

            // Set last, after all cleanup, so that a repeated call skips the work.
            _disposed = true;
        }

        public void Dispose()
        {
            DoDispose();
            // Disposal has already run, so the finalizer would only repeat the guarded DoDispose.
            GC.SuppressFinalize(this);
        }

        protected virtual void OnImageDownloaded()
        {
            ImageDownloaded?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnDownloadProgressChanged(DownloadProgressEventArgs e)
        {
            DownloadProgressChanged?.Invoke(this, e);
        }

        protected virtual void OnImageAchieved(DownloadImageIndexArgs e)
        {
            ImageAchieved?.Invoke(this, e);
        }
    }
}
