/*
 * Backs a reminder message with two commands: OK runs the caller-supplied action, and Cancel only
 * hides the view by setting IsVisible to false.
 */
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Commands;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    public class RemindMessageViewModel : ViewModel
    {
        public ICommand OkCommand { get; }
        public ICommand CancelCommand { get; }

        public RemindMessageViewModel(Action okAction)
        {
            OkCommand = new RelayCommand(okAction, null);
            CancelCommand = new RelayCommand(() => { IsVisible = false; }, null);
        }

    }
}
