/*
 * Modal page for entering a signature name. Its OK submit command stays disabled while Name is
 * null or empty.
 */
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.ReportTemplate.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.ReportTemplate.ViewModels
{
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
                    // Each real change of Name re-raises can-execute, so the OK button enables or
                    // disables as the text becomes non-empty or empty. Setting the same value
                    // raises nothing.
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
