/*
 * Gives derived view models a Delete command that runs BeginAction, then the deletion, then
 * EndAction. Subclasses either override ExecuteDelete, which runs on a thread-pool task, or set
 * IsAsyncDelete and override ExecuteDeleteAsync; both defaults do nothing.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public abstract class DeletedViewModel : ViewModel
    {
        protected Action BeginAction;
        protected Action EndAction;
        protected bool IsAsyncDelete = false;
        public ButtonCommand DeleteCommand { get; }

        protected DeletedViewModel(Action beginAction, Action endAction)
        {
            this.BeginAction = beginAction;
            this.EndAction = endAction;
            DeleteCommand = new ButtonCommand(OnExecuteDelete, "Delete");
        }

        async void OnExecuteDelete(object obj)
        {
            // Failures in BeginAction or in either delete path are logged instead of thrown.
            // EndAction runs in the finally block, so it also runs after a failure and after the
            // early return.
            try
            {
                BeginAction?.Invoke();
                if (IsAsyncDelete)
                {
                    await ExecuteDeleteAsync();
                    return;
                }
                await Task.Run(() =>
                {
                    ExecuteDelete();
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnExecuteDelete - {this.GetType()} -ex:{ex}");
            }
            finally
            {
                EndAction?.Invoke();
            }
        }

        protected virtual void ExecuteDelete()
        {
        }

        protected virtual async Task ExecuteDeleteAsync()
        {

        }
    }
}
