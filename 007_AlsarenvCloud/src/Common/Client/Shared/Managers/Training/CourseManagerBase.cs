/*
 * Provides shared behaviour for client-side course managers. It declares course events that
 * subclasses raise through the protected On* helpers, saves and deletes courses under one lock,
 * and compares two LocalCourse instances by reflection to list which details changed. Poster
 * tokens of the form "url/id" are looked up in local storage first. If the image is not stored, it
 * is fetched over TCP from the url part and cached; otherwise a default poster is returned. Two
 * separate locks keep slow network fetches apart from plain cache reads. Disposal cancels the
 * poster-download executor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Storage;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public abstract class CourseManagerBase : ClientManager
    {
        /// <summary>
        /// Guards course saves and deletes so they do not interleave.
        /// </summary>
        private readonly object _locker = new object();
        /// <summary>
        /// Serializes GetCoursePoster and CheckImageExist, including the time spent on a network
        /// fetch.
        /// </summary>
        private readonly object _getPosterLocker = new object();
        /// <summary>
        /// Held only briefly, for poster cache writes and for GetLocalPoster reads, so
        /// GetLocalPoster does not wait for an ongoing network fetch.
        /// </summary>
        private readonly object _posterCacheLocker = new object();
        protected readonly ILocalDataManager LocalDataManager;
        protected readonly IvCloudClientManager VCloudClientManager;
        protected readonly IMessageManager MessageManager;
        protected readonly IPlatformManager PlatformManager;
        /// <summary>
        /// In this class the executor is only cancelled, through CancelDownloadPosterAsync.
        /// </summary>
        protected readonly SequenceExecutor<LocalCourse> DownLoadCoursePosters = new SequenceExecutor<LocalCourse>("DownLoadCoursePosters");

        /// <summary>
        /// The collaborating managers are looked up once, at construction, and kept in readonly
        /// fields.
        /// </summary>
        protected CourseManagerBase()
        {
            LocalDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            VCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            MessageManager = AppManager.Instance.GetManager<IMessageManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        public event EventHandler<CourseDetailUpdateArgs> CourseDetailUpdated;
        public event EventHandler<CourseChannelChangedArgs> CourseChannelDataChanged;
        public event EventHandler<CourseChannelChangedArgs> CourseTerminalChanged;
        public event EventHandler<string> TeacherHasLeft;
        public event EventHandler<AllSpeakingStateChangedArgs> AllSpeakingStateChanged;
        public event EventHandler<AssistantChangedArgs> AssistantChanged;
        public event EventHandler<SpeakingStateChangedArgs> SpeakingStateChanged;
        public event EventHandler<IEnumerable<LocalCourse>> CourseWillStarted;
        public event EventHandler<SignUpStateChangedArgs> SignedUpStateChanged;

        /// <summary>
        /// Like the other On* helpers, this ignores the sender it receives and passes this manager
        /// as the sender. Its (sender, e) signature lets it be attached directly as a handler to
        /// another object's event.
        /// </summary>
        protected void OnSignedUpStateChanged(object sender, SignUpStateChangedArgs e)
        {
            SignedUpStateChanged?.Invoke(this, e);
        }

        protected void OnCourseWillStarted(object sender, IEnumerable<LocalCourse> e)
        {
            CourseWillStarted?.Invoke(this, e);
        }

        protected void OnSpeakingStateChanged(object sender, SpeakingStateChangedArgs e)
        {
            SpeakingStateChanged?.Invoke(this, e);
        }

        protected void OnAssistantChanged(object sender, AssistantChangedArgs e)
        {
            AssistantChanged?.Invoke(this, e);
        }

        protected void OnAllSpeakingStateChanged(object sender, AllSpeakingStateChangedArgs e)
        {
            AllSpeakingStateChanged?.Invoke(this, e);
        }

        protected void OnTeacherHasLeft(object sender, string e)
        {
            TeacherHasLeft?.Invoke(this, e);
        }

        /// <summary>
        /// Virtual, so subclasses can intercept detail updates; DownLoadCoursePoster also raises
        /// poster updates through this method.
        /// </summary>
        protected virtual void OnCourseDetailUpdated(string courseId, IEnumerable<CourseDetailItem> detailItems)
        {
            CourseDetailUpdated?.Invoke(this, new CourseDetailUpdateArgs(courseId, detailItems));
        }

        protected void OnCourseChannelDataChanged(object sender, CourseChannelChangedArgs e)
        {
            CourseChannelDataChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Compares every public property of LocalCourse. Two nulls count as unchanged and a single
        /// null counts as changed. Otherwise DateTime values are compared with DateTime.Compare and
        /// other values with Equals. Each changed property whose name parses as a
        /// CourseDetailItemType yields one item that carries the new value.
        /// </summary>
        protected IEnumerable<CourseDetailItem> GetModifedItems(LocalCourse oldCourse, LocalCourse course)
        {
            var items = new List<CourseDetailItem>();
            var properties = typeof(LocalCourse).GetProperties();
            foreach (var propertyInfo in properties)
            {
                try
                {
                    var newValue = propertyInfo.GetValue(course);
                    var oldValue = propertyInfo.GetValue(oldCourse);
                    bool isChanged;
                    if (oldValue == null && newValue == null)
                    {
                        isChanged = false;
                    }
                    else if (oldValue == null || newValue == null)
                    {
                        isChanged = true;
                    }
                    else
                    {
                        if (propertyInfo.PropertyType == typeof(DateTime))
                        {
                            isChanged = DateTime.Compare((DateTime)oldValue, (DateTime)newValue) != 0;
                        }
                        else
                        {
                            isChanged = !oldValue.Equals(newValue);
                        }
                    }

                    if (isChanged)
                    {
                        // Properties whose names match no enum member are skipped. Poster is left
                        // out because DownLoadCoursePoster reports it once the image has been
                        // fetched.
                        if (Enum.TryParse(propertyInfo.Name, out CourseDetailItemType type))
                        {
                            if (type == CourseDetailItemType.Poster) continue;
                            items.Add(new CourseDetailItem(type, newValue));
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Get changed course detail failed :{e}");
                }
            }
            return items;
        }

        /// <summary>
        /// A null course stores nothing. The teacher is stored as a separate record next to the
        /// course.
        /// </summary>
        protected void StoreCourse(LocalCourse course)
        {
            lock (_locker)
            {
                if (course != null)
                {
                    LocalDataManager.Store(course);
                }
                if (course?.Teacher != null)
                {
                    LocalDataManager.Store(course.Teacher);
                }
            }
        }

        protected void DeleteCourses(List<string> courseIds)
        {
            lock (_locker)
            {
                LocalDataManager.DeleteMany<LocalCourse>(courseIds);
            }
        }

        /// <summary>
        /// Copies each public property except Id from newCourse onto oldCourse in place, so the
        /// existing object keeps its identity. Reflection's SetValue requires every copied property
        /// to have a setter.
        /// </summary>
        protected void ChangeCourseInfo(LocalCourse oldCourse, LocalCourse newCourse)
        {
            var properties = typeof(LocalCourse).GetProperties();
            foreach (var propertyInfo in properties)
            {
                if (propertyInfo.Name != "Id")
                {
                    object newValue = propertyInfo.GetValue(newCourse);
                    propertyInfo.SetValue(oldCourse, newValue, null);
                }
            }
        }

        /// <summary>
        /// Returns the part after the single '/'. For example, "srv/abc" gives "abc", while "abc"
        /// or "a/b/c" gives an empty string.
        /// </summary>
        protected string GetImageIdFromToken(string urlToken)
        {
            if (!string.IsNullOrEmpty(urlToken))
            {
                var strings = urlToken.Split('/');
                if (strings.Length == 2)
                {
                    return strings[1];
                }
            }

            return string.Empty;
        }

        public byte[] GetLocalPoster(string imageToken)
        {
            // The token is split outside the lock, because splitting touches no shared state.
            var imageId = SplitToken(imageToken, out _);
            // Reads local storage only and never the network. If the image is missing or the read
            // throws, the default poster is returned.
            lock (_posterCacheLocker)
            {
                if (!string.IsNullOrEmpty(imageId))
                {
                    try
                    {
                        var data = LocalDataManager.Get<CourseImageData>(imageId);
                        if (data?.ImageDatas != null) return data.ImageDatas;
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"No Course Poster:{e}");
                    }
                }

                return LoadImageHelper.LoadDefaultCoursePoster();
            }
        }

        /// <summary>
        /// Runs the blocking fetch on the thread pool. A null result becomes an empty array, so
        /// callers never receive null.
        /// </summary>
        public async Task<byte[]> GetCoursePosterAsync(string imageToken)
        {
            var poster = await Task.Run(() => GetCoursePoster(imageToken));
            if (poster != null)
            {
                return poster;
            }

            return new byte[0];
        }

        /// <summary>
        /// Cache first, then storage, then the default poster. The lock is held across the network
        /// fetch, so concurrent poster requests, including CheckImageExist, wait for each other.
        /// This stops two callers fetching and storing the same image at once.
        /// </summary>
        public byte[] GetCoursePoster(string imageToken)
        {
            lock (_getPosterLocker)
            {
                var imageId = SplitToken(imageToken, out var url);
                if (!string.IsNullOrEmpty(imageId))
                {
                    try
                    {
                        var data = LocalDataManager.Get<CourseImageData>(imageId);
                        if (data?.ImageDatas != null) return data.ImageDatas;
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"No Course Poster:{e}");
                    }

                    try
                    {
                        if (!string.IsNullOrEmpty(url))
                        {
                            // The url part of the token is used as the TCP endpoint of the storage
                            // service.
                            var creator = new TcpCreator(url);
                            // Downloads the file by image id, with no progress callback.
                            var imageData = StorageHelper.GetFile(creator, imageId, (Action<double>)null, null).GetBytes();
                            var image = new CourseImageData
                            {
                                Id = imageId,
                                ImageDatas = imageData
                            };
                            // The inner lock is taken while _getPosterLocker is held.
                            // GetLocalPoster takes only the inner lock, so the lock order stays
                            // consistent.
                            lock (_posterCacheLocker)
                            {
                                LocalDataManager.Store(image);
                            }
                            return imageData;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"Get Course Poster Error:{e}");
                    }
                }

                // Reached when the token is invalid, the url is empty, or the fetch failed. The
                // default poster is not cached, so a later call tries the fetch again.
                return LoadImageHelper.LoadDefaultCoursePoster();
            }
        }

        /// <summary>
        /// Splits "srv/img1" into url "srv" and id "img1". Any token without exactly one '/' gives
        /// empty values for both.
        /// </summary>
        private string SplitToken(string imageToken, out string url)
        {
            var imageId = string.Empty;
            url = string.Empty;
            if (!string.IsNullOrEmpty(imageToken))
            {
                var strings = imageToken.Split('/');
                if (strings.Length == 2)
                {
                    url = strings[0];
                    imageId = strings[1];
                }
            }

            return imageId;
        }

        protected bool DownLoadCoursePoster(LocalCourse course)
        {
            try
            {
                var poster = course.Poster;
                if (string.IsNullOrEmpty(poster))
                {
                    return false;
                }

                // The result is discarded; the call is made so that the image is fetched and
                // cached. Because GetCoursePoster catches fetch errors and falls back to the
                // default poster, this method returns true for any non-empty poster token unless
                // something else throws.
                GetCoursePoster(poster);
                // The poster change is reported here, after the fetch, instead of by
                // GetModifedItems.
                OnCourseDetailUpdated(course.Id, new List<CourseDetailItem>
                {
                    new CourseDetailItem(CourseDetailItemType.Poster, course.Poster)
                });
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"DownLoadCoursePoster Error: {e}");
                return false;
            }
        }

        /// <summary>
        /// Checks local storage only. It returns true only when a stored image holds at least one
        /// byte. Because it takes _getPosterLocker, it waits for any fetch in progress to finish.
        /// </summary>
        protected bool CheckImageExist(string imageToken)
        {
            var imageId = SplitToken(imageToken, out _);
            if (!string.IsNullOrEmpty(imageId))
            {
                lock (_getPosterLocker)
                {
                    try
                    {
                        var data = LocalDataManager.Get<CourseImageData>(imageId);
                        if (data?.ImageDatas != null) return data.ImageDatas.Any();
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"No Course Poster:{e}");
                    }
                }
            }

            return false;
        }

        protected void OnCourseTerminalChanged(object sender, CourseChannelChangedArgs e)
        {
            CourseTerminalChanged?.Invoke(this, e);
        }

        public async Task CancelDownloadPosterAsync()
        {
            // Cancel is run on the thread pool so the caller is not blocked.
            await Task.Run(() =>
            {
                DownLoadCoursePosters.Cancel();
            });
        }

        /// <summary>
        /// As an async void override, disposal returns without waiting for the cancellation to
        /// finish.
        /// </summary>
        protected override async void OnDisposeManagedResource()
        {
            await CancelDownloadPosterAsync();
        }
    }
}
