/*
 * Backs a modal page for choosing the teacher-live camera region. It lists every CameraRegion
 * value, marks the one in the current course config, and keeps the selection mark on one entry at
 * a time. The chosen region is pushed to TeacherLive on submit. SetCameraRegion can remember the
 * selection on a connect and restore it on a disconnect.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class CameraRegionSettingPageViewModel : ModalPageViewModel, ICameraRegionSettingPageViewModel
    {
        private ITrainingManager _trainingManager;
        public ObservableCollection<CameraRegionViewModel> CameraRegions { get; set; }
        private CameraRegionViewModel _cameraRegion;
        /// <summary>
        /// The setter clears IsSelected on the old entry and sets it on the new one, so at most one
        /// entry is marked through this path. A null value just clears the old mark.
        /// </summary>
        public CameraRegionViewModel SelectedCameraRegion
        {
            get
            {
                return _cameraRegion;
            }
            set
            {
                if (_cameraRegion != value)
                {
                    if (_cameraRegion != null)
                        _cameraRegion.IsSelected = false;
                    _cameraRegion = value;
                    if (_cameraRegion != null)
                        _cameraRegion.IsSelected = true;
                    this.OnPropertyChanged(() => SelectedCameraRegion);
                }
            }
        }
        public CameraRegionSettingPageViewModel()
        {

            this._trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            this.CameraRegions = new ObservableCollection<CameraRegionViewModel>();
            var currentRegion = this._trainingManager.TeacherLive.CourseConfig.CurrentCameraRegion;
            // The two 1080p entries are added first, and then every other enum value follows in
            // declaration order. Each entry is marked selected if it equals the config's current
            // region.
            this.CameraRegions.Add(new CameraRegionViewModel(CameraRegion.IUSBIN1080p50fps) { IsSelected = currentRegion == CameraRegion.IUSBIN1080p50fps });
            this.CameraRegions.Add(new CameraRegionViewModel(CameraRegion.IUSBIN1080p30fps) { IsSelected = currentRegion == CameraRegion.IUSBIN1080p30fps });
            foreach (CameraRegion region in global::System.Enum.GetValues(typeof(CameraRegion)))
            {
                if (region != CameraRegion.IUSBIN1080p50fps && region != CameraRegion.IUSBIN1080p30fps)
                    this.CameraRegions.Add(new CameraRegionViewModel(region) { IsSelected = currentRegion == region });
            }
            // The field is set directly, without the setter, so no PropertyChanged is raised and
            // the IsSelected flags from the initializers stay as they are.
            this._cameraRegion = CameraRegions.FirstOrDefault(c => c.Region == currentRegion);
        }
        private CameraRegionViewModel _CurrentCameraRegion;
        /// <summary>
        /// 设置摄像机区域
        /// </summary>
        public void SetCameraRegion(bool isConnect)
        {
            // On connect, the current selection is remembered, falling back to the entry that
            // matches the config's current region when nothing is selected.
            if (isConnect)
            {
                _CurrentCameraRegion = SelectedCameraRegion == null ? CameraRegions.FirstOrDefault(c => c.Region == _trainingManager.TeacherLive.CourseConfig.CurrentCameraRegion) : SelectedCameraRegion;
            }
            else
            {
                // On disconnect, the remembered entry is restored through the setter, which moves
                // the IsSelected mark, and the memory is cleared. If nothing was remembered, the
                // selection is left unchanged.
                if (_CurrentCameraRegion != null)
                {
                    SelectedCameraRegion = _CurrentCameraRegion;
                    _CurrentCameraRegion = null;
                }
                   
            }
            // In both cases the region of the selection at this point is applied to TeacherLive.
            this._trainingManager.TeacherLive.SetCameraRegion(this._cameraRegion.Region);
        }

        /// <summary>
        /// The selected region is applied before the base submit handling runs.
        /// </summary>
        protected override void OnExecuteSubmitCommand(object o)
        {
            this._trainingManager.TeacherLive.SetCameraRegion(this._cameraRegion.Region);
            base.OnExecuteSubmitCommand(o);
        }
    }
}
