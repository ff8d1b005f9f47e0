/*
 * Keeps the background images the teacher live session can use. The list starts with a "none"
 * entry, then three bundled images picked by the current language, then images fetched from
 * TeacherLive on a background task and appended on the main dispatcher. SelectedImage keeps the
 * IsSelected flag on the chosen item only. Submit sends the chosen FilePath to TeacherLive.
 * SetBackBroundImage forces the first entry on connect and restores the earlier choice on
 * disconnect, then submits.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class BackgroundImageSettingViewModel : BaseBackgroundSettingViewModel
    {
        private readonly ITrainingManager _trainingManager;
        private readonly IPlatformManager _platformManager;
        private BackgroundImageViewModel _selectedImage;
        /// <summary>
        /// Holds the choice saved by SetBackBroundImage(true) so that SetBackBroundImage(false) can
        /// restore it. It is null when nothing is saved.
        /// </summary>
        private BackgroundImageViewModel _currentImage;
        public ObservableCollection<BackgroundImageViewModel> Images { get; set; }

        public BackgroundImageViewModel SelectedImage
        {
            get
            {
                return _selectedImage;
            }
            set
            {
                // Acts only on a real change. The old item's flag is cleared before the new one is
                // set, so at most one item shows as selected.
                if (_selectedImage != value)
                {
                    if (_selectedImage != null)
                    {
                        _selectedImage.IsSelected = false;
                    }

                    _selectedImage = value;

                    if (_selectedImage != null)
                    {
                        _selectedImage.IsSelected = true;
                    }
                    
                    OnPropertyChanged(() => SelectedImage);
                }
            }
        }

        public BackgroundImageSettingViewModel(string description) : base(description)
        {
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            Images = new ObservableCollection<BackgroundImageViewModel>();

            // Index 0 is the "none" entry. It has null data, so no file is saved and its FilePath
            // stays null. Init's fallback and SetBackBroundImage(true) both select it by position.
            Images.Add(new BackgroundImageViewModel("", null,true));

            // The language must equal "Chinese" exactly. Any other value loads the En set.
            if (TranslateHelper.CurrentLanguage == "Chinese")
            {
                Images.Add(new BackgroundImageViewModel("Background1", LoadImageHelper.LoadImageBytes("Background1")));
                Images.Add(new BackgroundImageViewModel("Background2", LoadImageHelper.LoadImageBytes("Background2")));
                Images.Add(new BackgroundImageViewModel("Background3", LoadImageHelper.LoadImageBytes("Background3")));
            }
            else
            {
                Images.Add(new BackgroundImageViewModel("BackgroundEn1", LoadImageHelper.LoadImageBytes("BackgroundEn1")));
                Images.Add(new BackgroundImageViewModel("BackgroundEn2", LoadImageHelper.LoadImageBytes("BackgroundEn2")));
                Images.Add(new BackgroundImageViewModel("BackgroundEn3", LoadImageHelper.LoadImageBytes("BackgroundEn3")));
            }

            // Init returns before loading finishes. SelectedImage stays null until the task's last
            // dispatcher call runs.
            Init();
        }

        public void Init()
        {
            Task.Run(() =>
            {
                // GetAllBackgroundImages runs on a thread-pool thread. Each item is added through
                // a separate synchronous Invoke, so Images is only changed on the main dispatcher.
                foreach (var data in _trainingManager.TeacherLive.GetAllBackgroundImages())
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        if(data != null)
                            Images.Add(new BackgroundImageViewModel(data));
                    });
                }

                _platformManager.MainDispatcher.Invoke(() =>
                {
                    // Matches on FilePath. A null CurrentBackground matches the none entry, whose
                    // FilePath is null. When nothing matches, the first entry is chosen.
                    SelectedImage = Images.FirstOrDefault(c => c.FilePath == _trainingManager.TeacherLive.CourseConfig.CurrentBackground) ?? Images.FirstOrDefault();
                });
            });
        }

        public override void SetBackBroundImage(bool isConnect)
        {
            if (isConnect)
            {
                // Saves the current choice before switching to index 0 so that a later disconnect
                // can restore it.
                _currentImage = SelectedImage;
                SelectedImage = Images.FirstOrDefault();
            }
            else
            {
                // A disconnect with nothing saved keeps the current selection, but Submit below
                // still runs.
                if (_currentImage != null)
                {
                    SelectedImage = _currentImage;
                    _currentImage = null;
                }
            }
            Submit();
        }
        
        public void AddBackgroundImage(string filePath)
        {
            // The path constructor reads and saves the file. The new entry is not selected.
            Images.Add(new BackgroundImageViewModel(filePath));
        }

        public override void Submit()
        {
            // For the none entry, this passes its null FilePath.
            _trainingManager.TeacherLive.SetBackgroundImage(_selectedImage.FilePath);
        }
    }
}
