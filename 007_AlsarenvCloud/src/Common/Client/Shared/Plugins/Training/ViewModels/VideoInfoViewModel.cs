/*
 * Wraps a LocalVideo as a bindable item whose setters write through to the model and raise change
 * notifications, including for derived properties such as IsFee, VideoStateString and
 * CurrencySymbol. The constructor resolves the training and UI managers, builds the detail and
 * play commands, loads the poster, and subscribes to VideoDetailUpdated. Detail updates for this
 * video's Id are applied field by field. DoDispose removes the subscription, so the owner must
 * dispose each instance it drops.
 */
using System;

using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class VideoInfoViewModel : AbstractTraningViewModel
    {
        private readonly ITrainingManager _trainingManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// CreateTime and StarTime both map to Video.CreateTime. Setting StarTime therefore changes
        /// CreateTime as well, and no notification is raised.
        /// </summary>
        public override DateTime CreateTime => Video.CreateTime;

        public override DateTime StarTime
        {
            get => Video.CreateTime;
            set => Video.CreateTime = value;
        }

        /// <summary>
        /// Name and Title share Video.Title, but each setter raises only its own notification, so
        /// setting Name does not notify Title.
        /// </summary>
        public override string Name
        {
            get => Video.Title;
            set
            {
                Video.Title = value;
                OnPropertyChanged(() => Name);
            }
        }

        public override int Duration
        {
           get=> Video.Duration;
            set
            {
                Video.Duration = value;
                OnPropertyChanged(() => Duration);
            }
        }
        public override string Id => Video.Id;
        public string Title
        {
            get => Video.Title;
            set
            {
                Video.Title = value;
                OnPropertyChanged(() => Title);
            }
        }

        public string Url
        {
            get => Video.Url;
            set
            {
                Video.Url = value;
                OnPropertyChanged(() => Url);
            }
        }

        public VideoImportance Importance
        {
            get => Video.Importance;
            set
            {
                Video.Importance = value;
                OnPropertyChanged(() => Importance);
            }
        }

        public int Size
        {
            get => Video.Size;
            set
            {
                Video.Size = value;
                OnPropertyChanged(() => Size);
            }
        }

        /// <summary>
        /// IsFee is derived from Permissions, so its notification is raised here too.
        /// </summary>
        public VideoPermissions Permissions
        {
            get => Video.Permissions;
            set
            {
                Video.Permissions = value;
                OnPropertyChanged(() => Permissions);
                OnPropertyChanged(() => IsFee);
            }
        }

        /// <summary>
        /// True only when Permissions is exactly Fee.
        /// </summary>
        public bool IsFee => Video.Permissions == VideoPermissions.Fee;

        public bool IsPaid
        {
            get => Video.IsPaid;
            set
            {
                Video.IsPaid = value;
                OnPropertyChanged(() => IsPaid);
                OnPropertyChanged(() => VideoStateString);
            }
        }

        /// <summary>
        /// Shows "Purchased" when IsPaid is true; otherwise it is empty.
        /// </summary>
        public string VideoStateString => IsPaid ? "Purchased" : string.Empty;

        public string CurrencySymbol => Video.CurrencyType.GetCurrencySymbol();

        public CurrencyType CurrencyType
        {
            get => Video.CurrencyType;
            set
            {
                Video.CurrencyType = value;
                OnPropertyChanged(() => CurrencyType);
                OnPropertyChanged(() => CurrencySymbol);
            }
        }

        public float Price
        {
            get => Video.Price;
            set
            {
                Video.Price = value;
                OnPropertyChanged(() => Price);
            }
        }

        public LocalVideo Video { get; }

        public ButtonCommand DetailCommand { get; }

        public ButtonCommand PlayCommand { get; }

        /// <summary>
        /// The managers are resolved before the subscription, which keeps this instance referenced
        /// by the history-video source until DoDispose runs.
        /// </summary>
        public VideoInfoViewModel(LocalVideo localVideo)
        {
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            Video = localVideo;
            DetailCommand = new ButtonCommand(GotoVideoDetailInfoPage, nameof(GotoVideoDetailInfoPage));
            PlayCommand = new ButtonCommand(PlayVideo);
            _trainingManager.HistoryVideo.VideoDetailUpdated += OnVideoDetailUpdated;
            Description = localVideo.Description;
            // No fallback is applied here, unlike the PosterToken update, so PosterBytes holds
            // whatever the lookup returns.
            PosterBytes = _trainingManager.HistoryVideo.GetLocalVideoPoster(localVideo.PosterToken);
        }

        /// <summary>
        /// A Fee video that is not paid opens the buy page, and anything else opens the player. For
        /// example, a Fee video with IsPaid false opens the buy page, but once a payment event sets
        /// IsPaid, the same click opens the player. The player page copies Url, Description, Title
        /// and the poster at the moment of the click.
        /// </summary>
        private async void PlayVideo(object obj)
        {
            if (IsFee && !IsPaid)
            {
                var buyViewModel = new BuyVideoViewModel(Video, PosterBytes);
                await _uiManager.ShowPageAsync<IBuyVideoViewModel>(buyViewModel,false,true,null);
            }
            else
            {
                var viewmodel = new VideoPlayerPageViewModel(Video.Id)
                {
                    Url = Video.Url,
                    Description = Video.Description,
                    Title = Video.Title,
                    PosterBytes = PosterBytes
                };

                await _uiManager.ShowPageAsync<Plugins.Training.Interfaces.IVideoPlayerPageViewModel>(viewmodel,false,true,null);
            }
        }

        private async void GotoVideoDetailInfoPage(object obj)
        {
            try
            {
                // The detail page receives this instance itself, not a copy of the video.
                VideoDetailPageViewModel videoDetailViewModel = new VideoDetailPageViewModel(this);
                await _uiManager.ShowPageAsync<IVideoDetailPageViewModel>(videoDetailViewModel, false, true, null);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Goto video detail info page ex :{e}");
            }
        }

        /// <summary>
        /// Ignores updates for other Ids. Items are applied in order, so a later item of the same
        /// type overwrites an earlier one.
        /// </summary>
        private void OnVideoDetailUpdated(object sender, VideoDetailUpdateArgs e)
        {
            if (e.VideoId == Video.Id)
            {
                foreach (var item in e.Items)
                {
                    switch (item.VideoDetailItemType)
                    {
                        case VideoDetailItemType.PosterByte:
                            PosterBytes = item.GetValue<byte[]>();
                            break;
                        case VideoDetailItemType.Description:
                            // Description has no notifying setter here, so the notification is
                            // raised explicitly.
                            Description = item.GetValue<string>();
                            OnPropertyChanged(() => Description);
                            break;
                        case VideoDetailItemType.Title:
                            // A Title update goes through Name, so only the Name notification is
                            // raised.
                            Name = item.GetValue<string>();
                            break;
                        case VideoDetailItemType.Duration:
                            Duration = item.GetValue<int>();
                            break;
                        case VideoDetailItemType.Importance:
                            Importance = item.GetValue<VideoImportance>();
                            break;
                        case VideoDetailItemType.Url:
                            Url = item.GetValue<string>();
                            break;
                        case VideoDetailItemType.Size:
                            Size = item.GetValue<int>();
                            break;
                        case VideoDetailItemType.Permissions:
                            Permissions = item.GetValue<VideoPermissions>();
                            break;
                        case VideoDetailItemType.PosterToken:
                            // The new token is stored on the model first, because the poster
                            // lookup reads Video.PosterToken. A null lookup result falls back to
                            // the default course poster.
                            Video.PosterToken = item.GetValue<string>();
                            var posterBytes = _trainingManager.HistoryVideo.GetLocalVideoPoster(Video.PosterToken);
                            PosterBytes = posterBytes ?? LoadImageHelper.LoadDefaultCoursePoster();
                            break;
                    }
                }
            }
        }

        protected override void DoDispose()
        {
            // Unsubscribes before base disposal, so a disposed item no longer reacts to detail
            // updates.
            if (_trainingManager != null)
                _trainingManager.HistoryVideo.VideoDetailUpdated -= OnVideoDetailUpdated;
            base.DoDispose();
        }
    }
}
