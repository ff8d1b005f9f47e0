/*
 * Keeps a course tab's category list and video list in step with the history-video source, but
 * only while the tab is active. Activation subscribes three manager events, and deactivation
 * unsubscribes them. Category updates are compared against a cached copy in _videoCategories and,
 * when different, rebuild Categories on the main dispatcher while keeping the current selection.
 * Collection updates remove and add VideoInfoViewModel entries in Courses through the dispatcher,
 * waiting on _manualResetEvent after each change. A successful video payment marks the matching
 * course as paid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class PastVideoTabItemViewModel : AbstractCourseTabItemViewModel
    {
        private bool _isShowCategories;
        public override bool IsShowCategories { get => _isShowCategories; set { if (_isShowCategories != value) { _isShowCategories = value; OnPropertyChanged(() => IsShowCategories); } } }

        private List<VideoCategory> _videoCategories;
        /// <summary>
        /// Starts signalled. Each dispatched Courses change resets it beforehand and sets it in a
        /// finally block, so the handler thread waits until that change has run or thrown.
        /// </summary>
        private readonly ManualResetEvent _manualResetEvent = new ManualResetEvent(true);

        public PastVideoTabItemViewModel(string actionDescription)
            : base(actionDescription)
        {
            IsShowCategories = true;
        }

        public void OnVideoCategoriesChanged(List<VideoCategory> videoCategories, string categoryId)
        {
            // Works on copies and shortens names longer than 20 characters. A 25-character name
            // becomes its first 19 characters plus "...", 22 characters in all.
            videoCategories = videoCategories.Select(x => new VideoCategory() { Id = x.Id, Name = x.Name.Length > 20 ? x.Name.Substring(0, 19) + "..." : x.Name }).ToList();

            // Compares by position against the last applied list. The same Ids and Names in a
            // different order still count as a change and trigger a rebuild.
            if (_videoCategories != null && videoCategories?.Count == _videoCategories.Count)
            {
                var same = true;
                for (int i = 0; i < videoCategories.Count; i++)
                {
                    if (videoCategories[i].Id != _videoCategories[i].Id || videoCategories[i].Name != _videoCategories[i].Name)
                    {
                        same = false;
                        break;
                    }
                }

                if (same)
                    return;
            }

            // Caches the list before rebuilding and reads the selected Id before Clear, so the
            // selection survives the rebuild.
            _videoCategories = videoCategories;
            var selectedCategoryId = Categories.FirstOrDefault(x => x.IsSelected)?.Id;
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                Categories.Clear();
                // The "all videos" entry has an empty Id and is selected when no category was
                // selected before.
                Categories.Add(new VideoCategoryViewModel(new VideoCategory() { Id = string.Empty, Name = TranslateHelper.Translate("AllVideos") },string.IsNullOrEmpty(selectedCategoryId), null));
            });


            foreach (var item in videoCategories)
            {
         
                // Each category is added in its own dispatcher call and is selected only when its
                // Id matches the remembered one.
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    Categories.Add(new VideoCategoryViewModel(item, selectedCategoryId == item.Id, null));
                });
            }
        }

        /// <summary>
        /// Each subscription is paired with an unsubscription, so the handlers run only while
        /// Active is true.
        /// </summary>
        protected override void OnActiveChanged()
        {
            base.OnActiveChanged();
            if (Active)
            {
                TrainingManager.HistoryVideo.VideoCollectionChanged += OnVideoCollectionChanged;
                TrainingManager.HistoryVideo.VideoCategoryChanged += OnVideoCategoriesChanged;
                TrainingManager.OrderFormPaySuccessed += OnOrderFormPaySuccessed;
            }
            else
            {
                TrainingManager.HistoryVideo.VideoCollectionChanged -= OnVideoCollectionChanged;
                TrainingManager.HistoryVideo.VideoCategoryChanged -= OnVideoCategoriesChanged;
                TrainingManager.OrderFormPaySuccessed -= OnOrderFormPaySuccessed;
            }
        }
        /// <summary>
        /// Removals are handled before additions. One try block wraps both loops, so an exception
        /// is logged and stops the rest of the batch.
        /// </summary>
        private void OnVideoCollectionChanged(object sender, CollectionChangedArgs<LocalVideo> args)
        {
            try
            {
                if (args.RemovedItems != null)
                {
                    foreach (var localVideo in args.RemovedItems)
                    {
                        {
                            var existedVideo = Courses.FirstOrDefault(c => c.Id == localVideo.Id);
                            if (existedVideo != null)
                            {
                                // The removed entry is disposed before it leaves Courses, which
                                // drops its VideoDetailUpdated subscription.
                                existedVideo.Dispose();
                                _manualResetEvent.Reset();

                                PlatformManager.MainDispatcher.Invoke(() =>
                                {
                                    try
                                    {
                                        Courses.Remove(existedVideo);
                                    }
                                    finally
                                    {
                                        _manualResetEvent.Set();
                                    }
                                });
                                _manualResetEvent.WaitOne();
                            }
                        }
                    }
                }

                if (args.AddedItems != null)
                {
                    foreach (var localVideo in args.AddedItems)
                    {
                        // Skips Ids already in Courses, so a repeated add does not create a
                        // duplicate entry.
                        var video = Courses.FirstOrDefault(c => c.Id == localVideo.Id);
                        if (video == null)
                        {
                            VideoInfoViewModel videoInfoViewModel = new VideoInfoViewModel(localVideo);
                            _manualResetEvent.Reset();

                            PlatformManager.MainDispatcher.Invoke(() =>
                            {
                                try
                                {
                                    Courses.Add(videoInfoViewModel);
                                }
                                finally
                                {
                                    _manualResetEvent.Set();
                                }
                            });
                            _manualResetEvent.WaitOne();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($" The history video  collection changed failed:{e}");
            }
        }

        /// <summary>
        /// Acts only when the payment state is Paid and the commodity is Video. Only
        /// VideoInfoViewModel entries are updated, and their IsPaid setter also refreshes
        /// VideoStateString.
        /// </summary>
        private void OnOrderFormPaySuccessed(object sender, Managers.Interfaces.Data.Training.OrderFormPaySuccessedArgs args)
        {
            try
            {
                if (args.PaymentState == PaymentState.Paid && args.Commodity == Commodity.Video)
                {
                    var video = Courses.FirstOrDefault(x => x.Id == args.CommodityId);
                    if (video is VideoInfoViewModel videoInfo)
                        videoInfo.IsPaid = true;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($" The history video  collection changed failed:{e}");
            }
        }
    }
}
