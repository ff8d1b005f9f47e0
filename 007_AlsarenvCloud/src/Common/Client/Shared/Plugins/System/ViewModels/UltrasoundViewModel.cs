/*
 * Shows the ultrasound assignment status reported by the vBox manager. It offers a Retry command,
 * hidden at first, that fetches the ultrasound unique ID and assigns it to the user.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    public class UltrasoundViewModel : ViewModel
    {
        private readonly IVBoxControlManager _vBoxControlManager;

        public ButtonCommand RetryCommand { get; }

        public UltrasoundViewModel()
        {
            _vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
            _vBoxControlManager.UltrasoundStatusChanged += OnUltrasoundStatusChanged;
            RetryCommand = new ButtonCommand(OnRetry, "Retry") { IsVisible = false };
        }

        /// <summary>
        /// Only the text changes here; unlike the DICOM view model, the Retry button's visibility
        /// is left alone.
        /// </summary>
        private void OnUltrasoundStatusChanged(object sender, string e)
        {
            Description = e;
        }

        private async void OnRetry(object obj)
        {
            var ultrasoundContent = await _vBoxControlManager.GetUltrasoundUniqueIdAsync();
            // A null reply leaves nothing to assign, so the attempt stops without assigning.
            if (ultrasoundContent == null) return;
            await _vBoxControlManager.AssignUltrasoundToUserAsync(ultrasoundContent.ServerAddress, ultrasoundContent.UniqueId);

        }
    }
}
