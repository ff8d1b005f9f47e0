/*
 * Represents one background image entry: its raw bytes, the path of the copy TeacherLive saved, a
 * none flag, and an IsSelected flag that raises a change only when it flips. The bytes-and-name
 * constructor saves through SaveBackgroundImage(bytes, name). The path constructor reads the file
 * and saves it through the path overload. The CourseBackgroundImageData constructor copies data
 * and path as given, with no save.
 */
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class BackgroundImageViewModel : ViewModel
    {
        private readonly ITrainingManager _trainingManager;
        private bool _isSelected;
        public string FilePath { get; set; }
        public byte[] ImageDatas { get; set; }
        public bool IsNone { get; set; }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }

        public BackgroundImageViewModel()
        {

        }

        public BackgroundImageViewModel(string name, byte[] datas,bool isNone = false)
        {
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            ImageDatas = datas;
            IsNone = isNone;
            // Null or empty bytes skip saving and leave FilePath null. The none entry gets its
            // null path this way.
            if (datas != null && datas.Any())
            {
                FilePath = _trainingManager.TeacherLive.SaveBackgroundImage(datas, name);
            }
        }

        public BackgroundImageViewModel(string path)
        {
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            // If the file is missing, ImageDatas and FilePath both stay null.
            if (File.Exists(path))
            {
                using (var fs = File.OpenRead(path))
                {
                    var data = new byte[fs.Length];
                    fs.Read(data, 0, data.Length);
                    ImageDatas = data;
                    // The returned path, not the input path, becomes FilePath.
                    FilePath = _trainingManager.TeacherLive.SaveBackgroundImage(path, string.Empty);
                }
            }
        }

        public BackgroundImageViewModel(CourseBackgroundImageData data)
        {
            // No manager is fetched here, so _trainingManager stays null for entries built from
            // data.
            ImageDatas = data.ImageDatas;
            FilePath = data.Path;
        }
    }
}
