/*
 * Base view model for a detail item identified by a key, whose NavigateCommand calls an
 * overridable handler.
 */
using System.Windows.Input;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    using global::Alsaren.IUS.Common.Client.ViewModels;

    public class ItemDetailBaseViewModel : ViewModel
    {
        public ICommand NavigateCommand { get; }

        public string Key { get; }

        public ItemDetailBaseViewModel(string key)
        {
            Key = key;
            NavigateCommand = new ButtonCommand(OnNavigateCommandExecute, "");
        }


        /// <summary>
        /// Empty by default, so the command does nothing unless a subclass overrides this.
        /// </summary>
        protected virtual void OnNavigateCommandExecute(object obj)
        {
        }
    }
}
