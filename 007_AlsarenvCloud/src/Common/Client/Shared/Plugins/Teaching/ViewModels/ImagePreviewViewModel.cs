/*
 * Shows one teaching terminal image in a modal page and lets the user delete it. The constructor
 * stores the image data, gets the UI and teaching managers, wires the delete command and builds
 * the display view model from one of the image's files. Deleting asks for confirmation, calls the
 * teaching manager with the image id and closes the page only when the call succeeds.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ImagePreviewViewModel: ModalPageViewModel, IImagePreviewViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly ITeachingManager _teachingManager;
        private readonly TeachingTerminalImageData _imageData;
        public TeachingTerminalImageData ImageData
        {
            get => _imageData;
        }

        public ButtonCommand DeleteCommand { get; set; }

        private TeachingDisplayViewModel _displayViewModel;
        /// <summary>
        /// Change notification is raised only when a different instance is assigned.
        /// </summary>
        public TeachingDisplayViewModel DisplayViewModel
        {
            get { return _displayViewModel; }
            set
            {
                {
                    if (_displayViewModel != value)
                    {
                        _displayViewModel = value;
                        OnPropertyChanged(() => DisplayViewModel);
                    }
                }
            }
        }

        public ImagePreviewViewModel(TeachingTerminalImageData imageData)
        {
            _imageData = imageData;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            DeleteCommand = new ButtonCommand(OnExecuteDeleteCommand);
            InitData(imageData);
        }

        /// <summary>
        /// Prefers the file marked low quality and falls back to the first file; the busy and
        /// enabled flags are toggled around building the display view model.
        /// </summary>
        private void InitData(TeachingTerminalImageData imageData)
        {
            this.IsBusy = true;
            this.IsEnabled = false;

            var file = _imageData.Files.FirstOrDefault(f => f.ImageQuality == Protocol.Infrastructures.ImageQuality.Low) ?? imageData.Files.FirstOrDefault();
            DisplayViewModel = new TeachingDisplayViewModel(file.FileTokenString, false);

            this.IsBusy = false;
            this.IsEnabled = true;
        }

        /// <summary>
        /// On success a hint is shown and the page asks to be closed; on failure a fail hint is
        /// shown and the page stays open. Cancelling the prompt does nothing.
        /// </summary>
        private async void OnExecuteDeleteCommand(object o)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var teachingManager = AppManager.Instance.GetManager<ITeachingManager>();

            if (uiManager.ShowMessageBox("Prompt", "ConfirmDeleteImage", MessageBoxButtonEnum.OkCancel) == MessageBoxResult.Ok)
            {
                var ret = await teachingManager.DeleteTeachingImage(_imageData.Id);
                if (ret)
                {
                    uiManager.ShowHintMessage("Success");
                    OnClosedRequest();
                }
                else
                {
                    uiManager.ShowHintMessage("Fail");
                }
            }
        }
    }
}
