/*
 * Keeps a course's camera window region, background image and background scale, and stores them in
 * local data under the current course id. Init loads saved values straight into the fields, so
 * loading never writes anything back. Each property setter stores the whole record again, but only
 * when the value really changes. Save does nothing until Init has given it a course id. Reset
 * clears the id again, so later changes are not stored.
 */
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    /// <summary>
    /// 课程配置
    /// </summary>
    public class CourseConfig
    {

        /// <summary>
        /// Local storage where each course's settings are kept as CourseExtensions records, keyed
        /// by the course id.
        /// </summary>
        private ILocalDataManager _localDataManager;

        public CourseConfig()
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
        }

        /// <summary>
        /// 当前镜头窗口大小
        /// </summary>
        private CameraRegion _region= CameraRegion.LeftTop;

        /// <summary>
        /// 当前镜头窗口大小
        /// </summary>
        public CameraRegion CurrentCameraRegion
        {
            get { return _region; }
            set {
                // The equality check makes setting the same value a no-op, so repeated assignments
                // cause no redundant stores.
                if (_region != value)
                {
                    _region = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// 当前背景图片倍数
        /// </summary>
        private double _currentRate = 1;

        /// <summary>
        /// 当前背景图片倍数
        /// </summary>
        public double CurrentRate
        {
            get { return _currentRate; }
            set {
                if (_currentRate != value)
                {
                    _currentRate = value;
                    Save();
                }
            }
        }

        private string _currentBackground;
        private string _courseId;

        /// <summary>
        /// 当前背景图片
        /// </summary>
        public string CurrentBackground
        {
            get { return _currentBackground; }
            set {
                if (_currentBackground != value)
                {
                    _currentBackground = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// The property setters run first and each changed value calls Save while _courseId is
        /// still set, so the record may be stored and then deleted just after. Clearing _courseId
        /// afterwards stops later changes from being stored.
        /// </summary>
        public void Reset()
        {
            CurrentCameraRegion = CameraRegion.LeftTop;
            CurrentBackground = string.Empty;
            CurrentRate = 1;

            _localDataManager.Delete<CourseExtensions>(_courseId);
            _courseId = string.Empty;
        }

        /// <summary>
        /// If no record exists or its Content is null, the current field values are kept. Fields
        /// are assigned directly so no Save is triggered during loading.
        /// </summary>
        public void Init(string id)
        {
            _courseId = id;
            var config = _localDataManager.Get<CourseExtensions>(id);
            if (config?.Content != null)
            {
                _region = config.Content.CurrentCameraRegion;
                _currentRate = config.Content.CurrentRate;
                _currentBackground = config.Content.CurrentBackground;
            }

        }

        /// <summary>
        /// An empty or null course id means no course is bound, so nothing is written.
        /// </summary>
        public void Save()
        {
            if(string.IsNullOrEmpty(_courseId))
                return;

            var data = new CourseExtensions(_courseId, this);
            _localDataManager.Store(data);
        }

    }
}
