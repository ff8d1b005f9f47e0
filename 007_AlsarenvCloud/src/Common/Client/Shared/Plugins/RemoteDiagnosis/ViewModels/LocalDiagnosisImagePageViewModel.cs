/*
 * Drives a page that shows one image at a time from a shared collection, steps back and forward
 * through it, and can send the current image. The constructor finds the starting image by id, and
 * _currentIndex then tracks the position. Every move updates ImageId, ImageBytes and the
 * visibility of the previous and next buttons. Sending passes the current id and bytes to the
 * remote diagnosis manager and shows its result as a hint.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    public class LocalDiagnosisImagePageViewModel : BasePageViewModel, ILocalDiagnosisImagePageViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IUIManager _uiManager;
        private byte[] _imageBytes;
        private int _currentIndex;
        public string ImageId { get; set; }
        public byte[] ImageBytes
        {
            get => _imageBytes;
            set
            {
                if (_imageBytes != value)
                {
                    _imageBytes = value;
                    OnPropertyChanged(() => ImageBytes);
                }
            }
        }
        public ObservableCollection<ConsultationRecordImage> Images { get; }

        public ButtonCommand SendImageCommand { get; }
        public ButtonCommand PreviousCommand { get; }
        public ButtonCommand NextCommand { get; }

        public LocalDiagnosisImagePageViewModel(string id, ObservableCollection<ConsultationRecordImage> images, 
            bool isShowSendImage = false)
        {
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            // The send button is hidden unless the caller asks for it.
            SendImageCommand = new ButtonCommand(OnSendImage, "Send") { IsVisible = isShowSendImage };

            PreviousCommand = new ButtonCommand(OnPreviousImage, "");
            NextCommand = new ButtonCommand(OnNextImage, "");

            Images = images;

            ImageId = id;
            var currentImage = images.FirstOrDefault(a => a.Id == id);
            // If no image has this id, FirstOrDefault gives null, IndexOf returns -1 and
            // ImageBytes is null.
            _currentIndex = images.IndexOf(currentImage);
            ImageBytes = currentImage?.ImageBytes;

            SetButtonVisible();
        }

        /// <summary>
        /// Hides Previous at the first image and Next at the last, which keeps the index in range
        /// while the buttons are the only way to move. With one image both buttons are hidden; with
        /// three images at index 1 both show.
        /// </summary>
        private void SetButtonVisible()
        {
            PreviousCommand.IsVisible = _currentIndex != 0;
            NextCommand.IsVisible = _currentIndex != Images.Count - 1;
        }

        private void OnNextImage(object obj)
        {
            _currentIndex++;
            ChangeImage();
        }

        private void OnPreviousImage(object obj)
        {
            _currentIndex--;
            ChangeImage();
        }

        /// <summary>
        /// An out-of-range index throws from the indexer and is logged instead of propagated. A
        /// null entry leaves the shown image unchanged.
        /// </summary>
        private void ChangeImage()
        {
            try
            {
                var newImage = Images[_currentIndex];
                if (newImage != null)
                {
                    ImageId = newImage.Id;
                    ImageBytes = newImage.ImageBytes;
                }

                SetButtonVisible();
            }
            catch (Exception e)
            {
                Logger.WriteLineError("Change Image fail:" + e);
            }
        }

        /// <summary>
        /// The button is disabled while the send is awaited so it cannot start twice, and the
        /// finally block enables it again even when the send throws.
        /// </summary>
        private async void OnSendImage(object obj)
        {
            try
            {
                SendImageCommand.IsEnabled = false;
                var result = await _remoteDiagnosisManager.SendImageAsync(ImageId, ImageBytes);
                _uiManager.ShowHintMessage(result);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SendImage exception: {e}");
            }
            finally
            {
                SendImageCommand.IsEnabled = true;
            }
        }
    }
}
