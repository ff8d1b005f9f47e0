/*
 * Page for browsing a list of consultation images with Previous and Next, showing each image's
 * bytes and submitter. _currentIndex points into Images; ChangeImage copies that entry's id, bytes
 * and user name into the bound properties, and SetButtonVisible hides Previous at the first image
 * and Next at the last. When shown, Send passes the current image to the manager and displays the
 * result as a hint. The Send button is disabled while the request is in progress.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class LocalDiagnosisImagePageViewModel : BasePageViewModel, ILocalDiagnosisImagePageViewModel
    {
        private bool _isShowSend;

        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IUIManager _uiManager;
        public string ImageId { get; set; }


        private byte[] _imageBytes;



        /// <summary>
        /// Position of the shown image in Images; it is -1 when the constructor's id matched no
        /// image.
        /// </summary>
        private int _currentIndex;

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

        private bool _isShowSubmitter;

        private string _submitter;

        public bool IsShowSubmitter
        {
            get => _isShowSubmitter;
            set
            {
                if (_isShowSubmitter != value)
                {
                    _isShowSubmitter = value;
                    OnPropertyChanged(() => IsShowSubmitter);
                }
            }

        }

        public string Submitter
        {
            get => _submitter;
            set
            {
                if (_submitter != value)
                {
                    _submitter = value;
                    // IsShowSubmitter follows Submitter: null or empty hides it, and any other
                    // text shows it.
                    if (string.IsNullOrEmpty(value))
                    {
                        IsShowSubmitter = false;
                    }
                    else
                    {
                        IsShowSubmitter = true;
                    }
                    OnPropertyChanged(() => Submitter);
                }

            }
        }

        public ObservableCollection<ConsultationRecordImage> Images { get; }
        public ButtonCommand SendImageCommand { get; }
        public ButtonCommand PreviousCommand { get; }

        public ButtonCommand NextCommand { get; }

        public LocalDiagnosisImagePageViewModel(string id, IList<ConsultationRecordImage> images, bool isShowSendImage = false)
        {
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Send visibility is fixed at construction by isShowSendImage.
            SendImageCommand = new ButtonCommand(OnSendImage, "Send") { IsVisible = isShowSendImage };
            PreviousCommand = new ButtonCommand(OnPreviousImage, "");
            NextCommand = new ButtonCommand(OnNextImage, "");
            Images = new ObservableCollection<ConsultationRecordImage>(images);
            ImageId = id;
            // With no match, image is null, the index is -1 and ImageBytes and Submitter stay
            // null. For example, with 3 images, Previous is then visible (-1 != 0) and Next is
            // visible too (-1 != 2).
            var image = images.FirstOrDefault(a => a.Id == id);
            _currentIndex = images.IndexOf(image);
            ImageBytes = image?.ImageBytes;
            Submitter = image?.UserName;
            SetButtonVisible();
        }

        private void SetButtonVisible()
        {

            // For 3 images, index 0 hides Previous and index 2 hides Next; a single image hides
            // both buttons.
            PreviousCommand.IsVisible = _currentIndex != 0;
            NextCommand.IsVisible = _currentIndex != Images.Count - 1;
        }

        private void OnNextImage(object obj)
        {
            // There is no bounds check here; the hidden Next button is what stops the index
            // running past the end.
            _currentIndex++;
            ChangeImage();
        }

        private void OnPreviousImage(object obj)
        {
            _currentIndex--;
            ChangeImage();
        }

        private void ChangeImage()
        {
            try
            {
                // An index outside the list throws here, and the catch below only logs it, leaving
                // the previous image on screen.
                var imageEntity = Images[_currentIndex];
                // A null entry keeps the old image displayed but still updates the buttons for the
                // new index.
                if (imageEntity != null)
                {
                    ImageId = imageEntity.Id;
                    ImageBytes = imageEntity.ImageBytes;
                    Submitter = imageEntity.UserName;
                }

                SetButtonVisible();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError("Change Image fail:" + ex);
            }
        }

        private async void OnSendImage(object obj)
        {
            try
            {
                // Disabled so repeated clicks cannot start overlapping sends; the finally block
                // re-enables it even when the send throws.
                SendImageCommand.IsEnabled = false;
                var result = await _remoteDiagnosisManager.SendImageAsync(ImageId, ImageBytes, Submitter);
                // The manager's result string is shown as the hint as it is.
                _uiManager.ShowHintMessage(result);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"SendImage exception: {ex}");
            }
            finally
            {
                SendImageCommand.IsEnabled = true;
            }
        }
    }
}
