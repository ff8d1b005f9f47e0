/*
 * Keeps a paged, in-memory list of uploaded training videos fetched through the cloud client
 * manager, and caches their poster images in local storage. RefreshVideos pulls one page from the
 * server and hands it to UpdateCacheVideos, which either replaces the list or merges into it by
 * Id. Merged videos whose property values differ raise VideoDetailUpdated, and list edits reach
 * listeners through VideoCollectionChanged. Videos with no stored poster are queued on a
 * sequential executor, which downloads and stores each poster and then raises VideoDetailUpdated
 * with a PosterToken item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Models;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.CommonPlus;
using Alsaren.vCloud.Common.Client.Shared.ViewModels.Training;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    public class HistoryVideo:IDisposable
    {
        /// <summary>
        /// Page number for the next "more" request; zero means only the first page has been loaded.
        /// </summary>
        private int _pageIndex;

        /// <summary>
        /// Videos requested per page: 20 by default, lowered to 10 in the constructor for
        /// mobile-device logins.
        /// </summary>
        private readonly  int pageSize = 20;

        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly ILocalDataManager _localDataManager;

        /// <summary>
        /// Runs poster downloads one video at a time, in the order UpdateCacheVideos queues them;
        /// CancelDownloadVideosPosterAsync cancels it.
        /// </summary>
        private readonly SequenceExecutor< LocalVideo> _downLoadVideoPosters = new SequenceExecutor<LocalVideo>("DownLoadVideoPosters");
        public IList<LocalVideo> Videos => _videos;
        private readonly NotificationList<LocalVideo> _videos;
        private  VideoFilter _filter;

        public event EventHandler<VideoDetailUpdateArgs> VideoDetailUpdated;
        public event EventHandler<CollectionChangedArgs<LocalVideo>> VideoCollectionChanged;
        public event EventHandler<List<VideoCategory>> VideoCategoryChanged;

        public HistoryVideo()
        {
            _filter = new VideoFilter();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            // Every change to the list is forwarded through CollectionChangedCallback to
            // VideoCollectionChanged subscribers.
            _videos = new NotificationList<LocalVideo>(CollectionChangedCallback, NotificationListOptions.TryLockForReentrantEvent);
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            if (platformManager.LoginSource == LoginSource.MobileDevice) //phone app
            {
                pageSize = 10;
            }
        }

        protected virtual void OnLocalVideoCollectionChanged(CollectionChangedArgs<LocalVideo> e)
        {
            VideoCollectionChanged?.Invoke(this, e);
        }

        private void CollectionChangedCallback(object sender,CollectionChangedArgs<LocalVideo> collection)
        {
            OnLocalVideoCollectionChanged(collection);
        }

        /// <summary>
        /// Fetches one page and merges it into Videos; returns false only when the server call
        /// yields null. A plain refresh (isMore false) always requests page 0 and resets the index.
        /// With isMore, index 0 is bumped to 1 before the request, and the index advances only when
        /// a full page comes back. Example with pageSize 20: a refresh loads page 0; "more" loads
        /// page 1 with 20 items and moves the index to 2; if page 2 returns 7 items the index stays
        /// 2, so the next "more" asks for page 2 again and the repeats are merged by Id.
        /// </summary>
        public bool RefreshVideos(bool isMore,string keyWord,string categoryId)
        {
            IEnumerable<LocalVideo> servervideos = null;
            if (isMore == true)
            {
                _pageIndex = _pageIndex == 0 ? _pageIndex + 1 : _pageIndex;
                servervideos = _vCloudClientManager.Training.GetUploadVideos(_pageIndex, pageSize, keyWord, categoryId);
                if (servervideos != null)
                {
                    int count = servervideos.Count();
                    if (count >= pageSize) //20 or 10
                    {
                        _pageIndex += 1;
                    }
                }
            }
            else
            {
                _pageIndex = 0;
                servervideos = _vCloudClientManager.Training.GetUploadVideos(0, pageSize, keyWord, categoryId);
            }

            if (servervideos != null)
            {
                UpdateCacheVideos(servervideos,isMore);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Requests the categories asynchronously and raises VideoCategoryChanged with a list copy;
        /// a null result raises nothing.
        /// </summary>
        public async Task RefreshVideoCategories()
        {
            var result = await _vCloudClientManager.Training.GetValuableVideoCategories();
            if (result != null)
            {
                VideoCategoryChanged?.Invoke(this, result.ToList());
            }
        }

        /// <summary>
        /// Rebuilds or extends Videos from a server page, then queues poster downloads. When isMore
        /// is false, the current videos are deleted from local storage and the list is cleared
        /// before the page is added. A server video whose Id is already listed is not added again;
        /// its differing properties are reported through VideoDetailUpdated, and the listed object
        /// stays as it is. Any exception is logged and swallowed, so a failure partway can leave
        /// the list partly updated.
        /// </summary>
        private void UpdateCacheVideos(IEnumerable<LocalVideo> servervideos,bool isMore)
        {
            try
            {
                // Materializes the sequence once so it is not re-enumerated while the list is
                // edited.
                var serverVideoList = servervideos.ToList();
                servervideos = serverVideoList.ToList();
                IList<LocalVideo> newVideos = new List<LocalVideo>();
                // The list is edited only inside this scope; downloads are queued after the scope
                // is disposed.
                using (_videos.LockOnCollectionChanged())
                {
                    if (isMore == false)
                    {
                        _localDataManager.DeleteMany(_videos);
                        _videos.Clear();
                    }
                    foreach (var video in servervideos)
                    {
                        var cacheVideo = _videos.FirstOrDefault(m => m.Id == video.Id);
                        if (cacheVideo != null)
                        {
                            var changedItems = GetModifedItems(cacheVideo, video).ToList();
                            if (changedItems.Any())
                            {
                                UpdateLocalVideo(video, changedItems);
                            }
                        }
                        else
                        {
                            _videos.Add(video);
                        }
                        // Posters are checked for every video in the page, new or already listed,
                        // so a listed video whose poster is still missing is queued again.
                        if (!CheckLocalVideoPoster(video.PosterToken))
                        {
                            newVideos.Add(video);
                        }
                    }
                }
                if (!newVideos.Any()) return;
                foreach (var video in newVideos)
                {
                    _downLoadVideoPosters.Add(DownLoadVideoPoster, video);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"UpdateCacheVideos Error: {ex}");
            }
        }
        /// <summary>
        /// Executor callback for one video. Returns false for a null video, an empty token or an
        /// exception, and true otherwise, even when no bytes came back. GetServerVideoPoster stores
        /// the image locally, and listeners then get a PosterToken detail item carrying the video's
        /// token.
        /// </summary>
        protected bool DownLoadVideoPoster(LocalVideo localVideo)
        {
            try
            {
                if (localVideo != null)
                {
                    var posterToken = localVideo.PosterToken;
                    if (string.IsNullOrEmpty(posterToken))
                    {
                        return false;
                    }
                    var serverVideoPoster = GetServerVideoPoster(localVideo.PosterToken);
                    if (serverVideoPoster != null && serverVideoPoster.Any())
                    {
                        OnVideoDetailUpdated(localVideo.Id, new List<VideoDetailItem>() { new VideoDetailItem(VideoDetailItemType.PosterToken, localVideo.PosterToken) });
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"DownLoadVideoPoster Error: {ex}");
            }
            return false;
        }
        /// <summary>
        /// True only when the token splits into a non-empty id and local storage holds a poster
        /// record for that id with non-null image data; a stored default image also counts.
        /// </summary>
        private bool CheckLocalVideoPoster(string posterToken)
        {
            var id = SplitToken(posterToken, out _);
            if (!string.IsNullOrEmpty(id))
            {
                var videoPoster = _localDataManager.Get<VideoPostorData>(id);
                if (videoPoster?.ImageDatas != null)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the stored poster bytes when they are longer than one byte. A missing id, a
        /// missing record, null data, or data of length 0 or 1 falls back to the default course
        /// poster.
        /// </summary>
        internal byte[] GetLocalVideoPoster(string posterToken)
        {
            var id = SplitToken(posterToken, out _);
            if (!string.IsNullOrEmpty(id))
            {
                var videoPoster = _localDataManager.Get<VideoPostorData>(id);
                if (videoPoster?.ImageDatas != null)
                {
                    if (videoPoster.ImageDatas.Length > 1)
                        return videoPoster.ImageDatas;
                }
            }
            return LoadImageHelper.LoadDefaultCoursePoster();
        }
        /// <summary>
        /// Downloads the poster named by the token's id from the storage location given by its url
        /// part. The file may arrive as an in-memory ByteBuffer, or as a FileBuffer, which is read
        /// whole and then has its file deleted. Non-empty bytes are stored locally under the id,
        /// and an empty url returns the default poster without a download. On an exception the
        /// default poster is stored under the id, so CheckLocalVideoPoster then treats that video
        /// as having a poster and later refreshes do not queue it again.
        /// </summary>
        private byte[] GetServerVideoPoster(string posterToken)
        {
            var id = SplitToken(posterToken, out var url);
            try
            {
                if (!string.IsNullOrEmpty(url))
                {
                    // Stays empty if the buffer is neither type; in that case nothing is stored
                    // and an empty array is returned.
                    var bytes = new byte[0];
                    var fileBuffer = StorageHelper.GetFile(new TcpCreator(url), id);
                    if (fileBuffer is ByteBuffer byteFileBuffer)
                    {
                        bytes = byteFileBuffer.GetBytes();
                    }
                    else if (fileBuffer is FileBuffer filebuffer)
                    {
                        bytes = filebuffer.ReadBytes(0, filebuffer.Size);
                        filebuffer.DeleteFile();
                        Logger.WriteLineWarn(" Get file size large than 4M(GetServerVideoPoster) tokenId " + posterToken + " ,it shoud be fileBuffer");
                    }

                    if (bytes.Any())
                    {
                        var posterData = new VideoPostorData
                        {
                            Id = id,
                            ImageDatas = bytes
                        };
                        _localDataManager.Store(posterData);
                    }
                    return bytes;
                }
            }
            catch (Exception ex)
            {
                //保存默认值
                var posterData = new VideoPostorData
                {
                    Id = id,
                    ImageDatas = LoadImageHelper.LoadDefaultCoursePoster()
                };
                _localDataManager.Store(posterData);
                Logger.WriteLineError($"Get server video poster Id:{id} ,error:{ex}");
            }
            return LoadImageHelper.LoadDefaultCoursePoster();
        }
        /// <summary>
        /// Compares two videos property by property through reflection. It returns one item,
        /// holding the new value, for each changed property whose name matches a
        /// VideoDetailItemType value. Two nulls count as equal and one null counts as a change;
        /// DateTime values go through DateTime.Compare and everything else through Equals.
        /// Properties with no matching enum name are ignored, PosterToken is never reported here,
        /// and a property whose read throws is logged and skipped.
        /// </summary>
        protected IEnumerable<VideoDetailItem> GetModifedItems(LocalVideo oldVideo, LocalVideo newVideo)
        {
            var items = new List<VideoDetailItem>();
            var properties = typeof(LocalVideo).GetProperties();
            foreach (var propertyInfo in properties)
            {
                try
                {
                    bool isChanged; //ignore reference compare,use value compare instead
                    var newSource = propertyInfo.GetValue(newVideo);
                    var oldSource = propertyInfo.GetValue(oldVideo);
                    if (oldSource == null && newSource == null)
                    {
                        isChanged = false;
                    }
                    else if (oldSource == null || newSource == null)
                    {
                        isChanged = true;
                    }//Used to filter Nullable<DateTime>
                    else 
                    {
                        if (propertyInfo.PropertyType == typeof(DateTime))
                        {
                           isChanged = DateTime.Compare((DateTime) oldSource, (DateTime) newSource) != 0;
                        }
                        else
                        {
                            isChanged = !oldSource.Equals(newSource);
                        }
                    }

                    if (isChanged)
                    {
                        if (Enum.TryParse(propertyInfo.Name, out VideoDetailItemType type))
                        {
                            if (type == VideoDetailItemType.PosterToken) continue; //PosterToken  hanle  other place.
                            items.Add(new VideoDetailItem(type, newSource));
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Get changed video detail failed :{e}");
                }
            }
            return items;
        }
        /// <summary>
        /// Splits a token of the form "url/id" on '/', accepting only exactly two parts: "a/b"
        /// gives url "a" and id "b", while "a/b/c", "ab" or null give empty strings for both.
        /// </summary>
        private string SplitToken(string imageToken, out string url)
        {
            var id = string.Empty;
            url = string.Empty;
            if (!string.IsNullOrEmpty(imageToken))
            {
                var arraySplit = imageToken.Split('/');
                if (arraySplit.Length == 2)
                {
                    url = arraySplit[0];
                    id = arraySplit[1];
                }
            }
            return id;
        }
        protected void UpdateLocalVideo(LocalVideo video, IEnumerable<VideoDetailItem> detailItems)
        {
            OnVideoDetailUpdated(video.Id, detailItems);
        }
        protected virtual void OnVideoDetailUpdated(string videoId, IEnumerable<VideoDetailItem> detailItems)
        {
            VideoDetailUpdated?.Invoke(this, new VideoDetailUpdateArgs(videoId, detailItems));
        }
        /// <summary>
        /// Cancels the poster executor on a thread-pool thread, so the caller does not block on
        /// Cancel.
        /// </summary>
        public async Task CancelDownloadVideosPosterAsync()
        {
            await Task.Run(() => { _downLoadVideoPosters.Cancel(); });
        }

        public void Dispose()
        {
            
        }
    }
}
