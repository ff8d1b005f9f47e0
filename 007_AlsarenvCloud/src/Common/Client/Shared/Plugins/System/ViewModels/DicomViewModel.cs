/*
 * Shows the DICOM port-mapping status reported by the vBox manager and offers a Retry button that
 * is visible exactly while the port is not mapped. Both status events and retry attempts refresh
 * that visibility.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    public class DicomViewModel : ViewModel
    {
        private readonly IVBoxControlManager _vBoxControlManager;

        public ButtonCommand RetryCommand { get; }
        public DicomViewModel()
        {
            _vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
            _vBoxControlManager.MapPortStatusChanged += OnMapPortStatusChanged;
            RetryCommand = new ButtonCommand(OnRetry, "Retry") { IsVisible = false };
        }

        private void OnMapPortStatusChanged(object sender, string e)
        {
            Description = e;
            SetRetryButtonVisibleStatus();
        }

        private async void OnRetry(object obj)
        {
            if (!_vBoxControlManager.PortIsMapped)
            {
                var dicomContent = await _vBoxControlManager.GetDicomPortAsync();

                // A null reply ends the attempt without touching the button, so it stays as it
                // was.
                if (dicomContent == null) return;

                _vBoxControlManager.SetPortMapped(dicomContent);
            }

            // Also reached when the port was already mapped, in which case it simply hides the
            // button.
            SetRetryButtonVisibleStatus();
        }
        private void SetRetryButtonVisibleStatus()
        {
            if (_vBoxControlManager.PortIsMapped)
            {
                RetryCommand.IsVisible = false;
            }
            else
            {
                RetryCommand.IsVisible = true;
            }
        }
    }
}
