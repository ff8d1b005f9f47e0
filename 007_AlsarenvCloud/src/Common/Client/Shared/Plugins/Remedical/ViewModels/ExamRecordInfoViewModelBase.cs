/*
 * Shared base for exam-data views: a single click on an ExamDataViewModel copies that item's
 * patient info into PatienInfoProperties and notifies the binding. Derived classes override the
 * click handler to add their own behaviour, and arguments of any other type are ignored.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Remedical;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public abstract class ExamRecordInfoViewModelBase : AbstractExamDatasViewModel
    {
        public ICommand SingleClickImageCommand { get; }

        public IEnumerable<PatienInfoProperty> PatienInfoProperties { get; protected set; }


        protected ExamRecordInfoViewModelBase()
        {
            // The command calls the virtual handler, so a derived override runs on every click.
            SingleClickImageCommand = new RelayCommand(OnExecuteSingleClickImage);
        }


        protected virtual void OnExecuteSingleClickImage(object o)
        {
            var data = o as ExamDataViewModel;
            if (data != null)
            {
                // The collection is taken from the clicked item as is; a change notification is
                // raised so bound views refresh.
                PatienInfoProperties = data.PatienInfoProperties;
                OnPropertyChanged(() => PatienInfoProperties);
            }
        }
    }
}
