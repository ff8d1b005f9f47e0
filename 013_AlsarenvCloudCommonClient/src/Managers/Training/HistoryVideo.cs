/*
 * Keeps a paged, in-memory list of uploaded training videos fetched through the cloud client,
 * merges each new page into it, and reports per-field changes. It also fetches missing poster
 * images in the background. A refresh either replaces the list (first page) or appends the next
 * page; both go through UpdateCacheVideos, which matches videos by Id, raises VideoDetailUpdated
 * for changed existing entries and queues any video without a stored poster on a sequence
 * executor. Each queued download fetches the image, stores it in the local data store under a name
 * taken from the poster token, and raises VideoDetailUpdated for the poster. Category lists are
 * fetched separately and announced through VideoCategoryChanged.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class HistoryVideo:IDisposable
    {
        public event EventHandler<VideoDetailUpdateArgs> VideoDetailUpdated;

        /// <summary>
        /// The page the next "more" request will fetch. A full refresh resets it to 0, and it only
        /// advances after a full page arrives.
        /// </summary>
        private int _pageIndex;
        /// <summary>
        /// The page size is 20, or 10 when the platform login source is Agent; the constructor sets
        /// it, which readonly allows.
        /// </summary>
        private readonly int pageSize = 20;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly ILocalDataManager _localDataManager;
        /// <summary>
        /// Queue of poster downloads, fed by UpdateCacheVideos and cancelled by
        /// CancelDownloadVideosPosterAsync.
        /// </summary>
        private readonly SequenceExecutor<LocalVideo> _downLoadVideoPosters = new SequenceExecutor<LocalVideo>("DownLoadVideoPosters");
        private readonly NotificationList<LocalVideo> _videos;
        private VideoFilter _filter;
        public IList<LocalVideo> Videos { get { return _videos; } }
        public event EventHandler<CollectionChangedArgs<LocalVideo>> VideoCollectionChanged;
        public event Action<List<VideoCategory>, string> VideoCategoryChanged;
        public HistoryVideo()
        {
            _filter = new VideoFilter();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _videos = new NotificationList<LocalVideo>(CollectionChangedCallback);

            if (AppManager.Instance.GetManager<Common.Interfaces.IPlatformManager>().LoginSource == Protocol.Infrastructures.LoginSource.Agent)
            {
                pageSize = 10;
            }
			
        }
        protected virtual void OnLocalVideoCollectionChanged(CollectionChangedArgs<LocalVideo> e)
        {
            VideoCollectionChanged?.Invoke(this, e);
        }

        private void CollectionChangedCallback(object sender, CollectionChangedArgs<LocalVideo> collectionChangedArgs)
        {
            OnLocalVideoCollectionChanged(collectionChangedArgs);
        }
		/// <summary>
		/// Merges a caller-supplied list through the same path as a server page, without touching
		/// _pageIndex.
		/// </summary>
		public void CacheVideosFromAgentExam(bool isMore, IEnumerable<LocalVideo> localVideos)
        {
            UpdateCacheVideos(localVideos, isMore);
        }
        /// <summary>
        /// Example with pageSize 20: a full refresh fetches page 0 and sets _pageIndex to 0. The
        /// first "more" moves it to 1 and fetches page 1, and 20 results advance it to 2. If page 2
        /// then returns 7, the index stays 2, so the next "more" asks for page 2 again and the
        /// repeats are merged by Id rather than added. A null service result returns false and
        /// leaves the list unchanged.
        /// </summary>
        public bool RefreshVideos(bool isMore, string keyWord, string categoryId)
        {
            IEnumerable<LocalVideo> videos = null;
            if (isMore)
            {
                _pageIndex = _pageIndex == 0 ? _pageIndex + 1 : _pageIndex;
                videos = _vCloudClientManager.Training.GetUploadVideos(_pageIndex, pageSize, keyWord, categoryId);
                if (videos != null && videos.Count() >= pageSize)
                {
                    _pageIndex++;
                }
            }
            else
            {
                _pageIndex = 0;
                videos = _vCloudClientManager.Training.GetUploadVideos(0, pageSize, keyWord, categoryId);
            }
            if (videos != null)
            {
                UpdateCacheVideos(videos, isMore);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 刷新二级列表
        /// </summary>
        public bool RefreshSecoundVideos(bool isMore, string keyWord, string categoryId, string secoundCategoryId)
        {
            // Uses the same paging as RefreshVideos, with the second-level category passed to the
            // service. Both methods share _pageIndex, so switching between them without a full
            // refresh continues the other's page count.
            IEnumerable<LocalVideo> videos = null;
            if (isMore)
            {
                _pageIndex = _pageIndex == 0 ? _pageIndex + 1 : _pageIndex;
                videos = _vCloudClientManager.Training.GetSecoundUploadVideos(_pageIndex, pageSize, keyWord, categoryId, secoundCategoryId);
                if (videos != null && videos.Count() >= pageSize)
                {
                    _pageIndex++;
                }
            }
            else
            {
                _pageIndex = 0;
                videos = _vCloudClientManager.Training.GetSecoundUploadVideos(0, pageSize, keyWord, categoryId, secoundCategoryId);
            }
            if (videos != null)
            {
                UpdateCacheVideos(videos, isMore);
                return true;
            }
            return false;
        }
        public async Task RefreshVideoCategories()
        {
            // Announces the top-level categories with an empty category id.
            var categories = await _vCloudClientManager.Training.GetValuableVideoCategories();
            if (categories != null)
            {
                UpdateVideoCategories(categories.ToList(), string.Empty);
            }
        }

        public async Task<List<VideoCategory>> RefreshVideoSecoundCategories(string categoryId)
        {
            return (await _vCloudClientManager.Training.GetValuableSecoundCategories(categoryId)).ToList();
        }

        public void UpdateVideoCategories(List<VideoCategory> videoCategories , string categoryId)
        {
            if (videoCategories != null)
            {
                VideoCategoryChanged?.Invoke(videoCategories, categoryId);
            }
        }

        private void UpdateCacheVideos(IEnumerable<LocalVideo> servervideos, bool isMore)
        {
            try
            {
                servervideos = servervideos.ToList<LocalVideo>().ToList();
                var loadDataVideos = new List<LocalVideo>();
                using (this._videos.LockOnCollectionChanged())
                {
                    // A full refresh first deletes the current videos from the local store and
                    // then clears the list, so only the new page remains.
                    if (!isMore)
                    {
                        this._localDataManager.DeleteMany<LocalVideo>(this._videos);
                        this._videos.Clear();
                    }
                    foreach (LocalVideo localVideo in servervideos)
                    {
                        // Matching is by Id. An existing entry stays in the list and only its
                        // changed fields are reported through VideoDetailUpdated; the new object
                        // itself is not stored.
                        LocalVideo oldVideo = this._videos.FirstOrDefault<LocalVideo>(m => m.Id == localVideo.Id);
                        if (oldVideo != null)
                        {
                            List<VideoDetailItem> changedItems = this.GetModifedItems(oldVideo, localVideo).ToList<VideoDetailItem>();
                            if (changedItems.Any<VideoDetailItem>())
                                this.UpdateLocalVideo(localVideo, changedItems);
                        }
                        else
                            this._videos.Add(localVideo);
                        // Videos whose poster is not stored locally are queued once the lock scope
                        // ends. This includes videos with an empty token, which the download then
                        // skips.
                        if (!CheckLocalVideoPoster(localVideo.PosterToken))
                            loadDataVideos.Add(localVideo);
                    }
                }
                if (!loadDataVideos.Any<LocalVideo>())
                    return;
                foreach (LocalVideo video in loadDataVideos)
                    _downLoadVideoPosters.Add(new Func<LocalVideo, bool>(DownLoadVideoPoster), video);
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so RefreshVideos still returns true once
                // the service has returned data.
                Logger.WriteLineError(string.Format("UpdateCacheVideos Error: {0}", ex));
            }
        }

        /// <summary>
        /// The executor runs this for each queued video. It returns false for a null video, an
        /// empty token or an exception, and otherwise true, even when no bytes came back (in which
        /// case no event is raised). Listeners receive the poster token, not the image, and can
        /// read the stored image through GetLocalVideoPoster.
        /// </summary>
        protected bool DownLoadVideoPoster(LocalVideo localVideo)
        {
            try
            {
                if (localVideo != null)
                {
                    if (string.IsNullOrEmpty(localVideo.PosterToken))
                        return false;
                    byte[] serverVideoPoster = this.GetServerVideoPoster(localVideo.PosterToken);
                    if (serverVideoPoster != null && serverVideoPoster.Any<byte>())
                        this.OnVideoDetailUpdated(localVideo.Id, new List<VideoDetailItem>()
            {
              new VideoDetailItem(VideoDetailItemType.PosterToken, localVideo.PosterToken)
            });
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("DownLoadVideoPoster Error: {0}", ex));
            }
            return false;
        }

        /// <summary>
        /// Returns true when the local store holds a poster record with any image data. That
        /// includes the default poster stored after a failed download, so such videos are not
        /// queued again.
        /// </summary>
        private bool CheckLocalVideoPoster(string posterToken)
        {
            string fileNameByToken = this.GetFileNameByToken(posterToken);
            if (!string.IsNullOrEmpty(fileNameByToken))
            {
                VideoPostorData videoPostorData = this._localDataManager.Get<VideoPostorData>(fileNameByToken);
                if (videoPostorData?.ImageDatas != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Stored data must be longer than one byte; otherwise, or when the token yields no name,
        /// the default course poster is returned.
        /// </summary>
        internal byte[] GetLocalVideoPoster(string posterToken)
        {
            string fileNameByToken = GetFileNameByToken(posterToken);
            if (!string.IsNullOrEmpty(fileNameByToken))
            {
                VideoPostorData videoPostorData = _localDataManager.Get<VideoPostorData>(fileNameByToken);
                if (videoPostorData?.ImageDatas != null && videoPostorData.ImageDatas.Length > 1)
                    return videoPostorData.ImageDatas;
            }
            return Common.Utilities.LoadImageHelper.LoadDefaultCoursePoster();
        }

        /// <summary>
        /// A null download returns the default poster without storing anything, so the video is
        /// queued again on a later refresh. A file-backed buffer is read whole and its file deleted
        /// afterwards. Non-empty bytes are stored under the name taken from the token. On an
        /// exception, the default poster is stored under that name instead and returned.
        /// </summary>
        private byte[] GetServerVideoPoster(string posterToken)
        {
            string fileNameByToken = GetFileNameByToken(posterToken);
            try
            {
                byte[] bytes = new byte[0];
                IBuffer file = Storage.Download.DownloadHelper.GetFile(posterToken);
                if (file != null)
                {
                    ByteBuffer byteBuffer = file as ByteBuffer;
                    if (byteBuffer != null)
                        bytes = byteBuffer.GetBytes();
                    else if (file is FileBuffer fileBuffer)
                    {
                        bytes = fileBuffer.ReadBytes(0, fileBuffer.Size);
                        fileBuffer.DeleteFile();
                        Logger.WriteLineWarn($" Get file size large than 4M(GetServerVideoPoster) tokenId {posterToken} ,it shoud be fileBuffer");
                    }
                    if (bytes.Any<byte>())
                    {
                        var localData = new VideoPostorData()
                        {
                            Id = fileNameByToken,
                            ImageDatas = bytes
                        };
                        _localDataManager.Store(localData);
                    }
                        
                    return bytes;
                }
            }
            catch (Exception ex)
            {
                var localData = new VideoPostorData()
                {
                    Id = fileNameByToken,
                    ImageDatas = Common.Utilities.LoadImageHelper.LoadDefaultCoursePoster()
                };
                _localDataManager.Store(localData);
                Logger.WriteLineError(string.Format("Get server video poster Id:{0} ,error:{1}", fileNameByToken, ex));
            }
            return Common.Utilities.LoadImageHelper.LoadDefaultCoursePoster();
        }

        /// <summary>
        /// Compares every public property of LocalVideo via reflection. Both null counts as
        /// unchanged and one null as changed; DateTime values use DateTime.Compare and all others
        /// use Equals. Only properties whose name matches a VideoDetailItemType member are
        /// reported, and PosterToken is left out because DownLoadVideoPoster announces poster
        /// changes. A property that throws is logged and skipped.
        /// </summary>
        protected IEnumerable<VideoDetailItem> GetModifedItems(
          LocalVideo oldVideo,
          LocalVideo newVideo)
        {
            var detailItems = new List<VideoDetailItem>();
            foreach (PropertyInfo property in typeof(LocalVideo).GetProperties())
            {
                try
                {
                    object newValue = property.GetValue(newVideo);
                    object oldValue = property.GetValue(oldVideo);
                    bool isChanged;
                    if (oldValue == null && newValue == null)
                        isChanged = false;
                    else if (oldValue == null || newValue == null)
                        isChanged = true;
                    else
                        isChanged =
                            property.PropertyType == typeof(DateTime)
                                ? DateTime.Compare((DateTime) oldValue, (DateTime) newValue) != 0
                                : !oldValue.Equals(newValue);
                    if (isChanged && Enum.TryParse<VideoDetailItemType>(property.Name, out VideoDetailItemType result) && result != VideoDetailItemType.PosterToken)
                        detailItems.Add(new VideoDetailItem(result, newValue));
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("Get changed video detail failed :{0}", ex));
                }
            }
            return detailItems;
        }

        protected void UpdateLocalVideo(
          LocalVideo video,
          IEnumerable<VideoDetailItem> detailItems)
        {
            OnVideoDetailUpdated(video.Id, detailItems);
        }

        protected virtual void OnVideoDetailUpdated(
          string videoId,
          IEnumerable<VideoDetailItem> detailItems)
        {
            VideoDetailUpdated?.Invoke(
                this, new VideoDetailUpdateArgs(videoId, detailItems));
        }

        /// <summary>
        /// Runs the executor's Cancel on a thread-pool task so the caller can await it without
        /// blocking.
        /// </summary>
        public async Task CancelDownloadVideosPosterAsync()
        {
            await (Task.Run(() => this._downLoadVideoPosters.Cancel()));
        }
		
		/// <summary>
        /// 截取token里包含的ID信息
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private string GetFileNameByToken(string token)
        {
            // Returns the last non-empty path segment, cut at its first dot: "a/b/c.jpg" gives "c"
            // and "a/b.x.png" gives "b". The token is returned unchanged if it has no '/', has
            // only one segment (such as "/abc"), is null or blank, or an exception occurs.
            try
            {
                if (!string.IsNullOrWhiteSpace(token) && token.IndexOf("/") > -1)
                {
                    string[] url = token.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    int length = url.Length;

                    if (length > 1)
                    {
                        string fileName = url[length - 1];
                        if (fileName.IndexOf(".") > -1)
                        {
                            return fileName.Split('.')[0];
                        }
                        else
                        {
                            return fileName;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Logger.WriteLineError(string.Format("GetFileNameByToken error:{0}", e));
            }
            return token;
        }
		public void Dispose()
        {
        }
    }
}
