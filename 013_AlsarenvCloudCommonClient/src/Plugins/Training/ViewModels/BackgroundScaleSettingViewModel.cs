/*
 * Offers six background scale choices from 100% down to 50% and sends the chosen one to
 * TeacherLive. The first selection matches CourseConfig.CurrentRate, or falls back to the first
 * entry. SetBackBroundImage works like the image tab: on connect it saves the choice and forces
 * the first scale, on disconnect it restores the choice, and both submit.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class BackgroundScaleSettingViewModel : BaseBackgroundSettingViewModel
    {
        private ITrainingManager _trainingManager;

        private ScalesViewModel _selectedScale;
        /// <summary>
        /// Holds the scale saved on connect for restoring on disconnect. It is null when nothing is
        /// saved.
        /// </summary>
        private ScalesViewModel _currentScale;
        public ObservableCollection<ScalesViewModel> Scales
        {
            get;
            set;
        }
        public ScalesViewModel SelectedScale
        {
            get
            {
                return _selectedScale;
            }
            set
            {
                if (_selectedScale !=value)
                {
                    _selectedScale = value;
                    OnPropertyChanged(() => SelectedScale);
                }
            }
        }

        public BackgroundScaleSettingViewModel(string description) : base(description)
        {
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            Scales = new ObservableCollection<ScalesViewModel>();
            // i runs from 5 down to 0, giving 0.5+0.5=1.0, then 0.9 and so on down to 0.5. Index 0
            // is therefore the full-size entry that a connect forces.
            for (int i = 5; i >= 0; i--)
            {
                Scales.Add(new ScalesViewModel(0.5 + i * 0.1));
            }

            // Uses an exact double comparison, so a CurrentRate that is not bit-equal to a
            // computed scale falls back to 1.0. The field is set directly, so no change is raised
            // during construction.
            this._selectedScale = Scales.FirstOrDefault(c => c.Scale == _trainingManager.TeacherLive.CourseConfig.CurrentRate) ?? Scales.FirstOrDefault();
        }

        public override void Submit()
        {
            _trainingManager.TeacherLive.SetBackgroundImageRate(this._selectedScale.Scale);
        }

        public override void SetBackBroundImage(bool isConnect)
        {
            if (isConnect)
            {
                _currentScale = SelectedScale;
                SelectedScale = Scales.FirstOrDefault();
            }
            else
            {
                if (_currentScale != null)
                {
                    SelectedScale = _currentScale;
                    _currentScale = null;
                }
            }

            // Runs even when a disconnect had nothing to restore.
            Submit();
        }
    }
}
