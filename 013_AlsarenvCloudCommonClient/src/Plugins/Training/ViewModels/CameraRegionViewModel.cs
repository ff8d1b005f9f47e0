/*
 * Wraps one CameraRegion with an IsSelected flag so a list can bind to and highlight it.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class CameraRegionViewModel : ViewModel
    {
        private CameraRegion _region;
        public CameraRegion Region
        {
            get
            {
                return _region;
            }
            set
            {
                if (_region != value)
                {
                    _region = value;
                    this.OnPropertyChanged(() => this.Region);
                }
            }
        }
        private bool _isSelected;
        /// <summary>
        /// Raises PropertyChanged only on a real change. The owning page flips this flag when its
        /// selection moves.
        /// </summary>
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
                    this.OnPropertyChanged(() => this.IsSelected);
                }
            }
        }
        /// <summary>
        /// The constructor writes the field directly, so no change notification is raised at
        /// construction.
        /// </summary>
        public CameraRegionViewModel(CameraRegion region)
        {
            this._region = region;
        }
    }
}
