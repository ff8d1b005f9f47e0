/*
 * Holds an image for a course and opens that course's detail page when tapped. TapCommand wraps
 * OnTapped, which builds a new CourseDetailPageViewModel around the same Course and asks the UI
 * manager to show it as an ICourseDetailPageViewModel page.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class FocusImageViewModel : ViewModel
    {
        private readonly IUIManager _uiManager;
        private byte[] _image;

        public byte[] Image
        {
            get { return _image;}
            set
            {
                // This is a reference comparison: assigning the same array instance raises no
                // notification, even if its bytes have changed.
                if (_image == value) return;
                _image = value;
                OnPropertyChanged(nameof(Image));
            }
        }

        public AbstractCourseViewModel Course { get; }

        public ICommand TapCommand { get; }

        public FocusImageViewModel(AbstractCourseViewModel course, byte[] image)
        {
            Course = course;
            Image = image;

            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            TapCommand = new RelayCommand(OnTapped);
        }

        private async void OnTapped()
        {
            await _uiManager.ShowPageAsync<ICourseDetailPageViewModel>(new CourseDetailPageViewModel(Course));
        }
    }
}
