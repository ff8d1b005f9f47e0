using Alsaren.vCloud.Common.Client.Shared.Common;
using Alsaren.vCloud.Common.Client.Shared.Common.Attributes;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    /// <summary>
    /// Modal page for entering a signature name; OK is enabled only while the name is non-empty.
    /// </summary>
    public class DigitalSignatureNamePageViewModel : ModalPageViewModel, IDigitalSignatureNamePageViewModel
    {
        private string _name;

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (_name != value) {
                    _name = value;
                    OnPropertyChanged(()=>Name);
                    // Re-evaluates whether OK can run, since its enabled state depends on Name.
                    SubmitCommand.OnCanExecuteChanged ();
                }
            }
        }

        public DigitalSignatureNamePageViewModel()
        {
            SubmitCommand = new ButtonCommand(OnExecuteSubmitCommand, "OK", o => !string.IsNullOrEmpty(Name));
        }
    }
}
