/*
 * Drives a full-screen image viewer that steps through a fixed list of images. CurrentItem is the
 * only position state: each change looks up its list index to decide whether Next and Previous are
 * visible. The navigation commands move that index by one, clamped to the list bounds. Save writes
 * the displayed image through the platform image helper and reports the result as a hint message.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels.Albume
{
    internal class ImageDisplayPageViewModel : BasePageViewModel, IImageDisplayPageViewModel
    {
        private readonly IList<IFullImageViewModel> _items;

        private IFullImageViewModel _currentItem;
        public IFullImageViewModel CurrentItem
        {
            get
            {
                return _currentItem;
            }
            private set
            {
                if (_currentItem != value)
                {
                    _currentItem = value;

                    // The commands must already exist when this runs, which is why the constructor
                    // assigns CurrentItem last.
                    RefreshCommandStatus();

                    OnPropertyChanged("CurrentItem");
                }
            }
        }

        public ButtonCommand NextItemCommand { get; }

        public ButtonCommand PreviousItemCommand { get; }

        public ButtonCommand SaveCommand { get; }

        public ImageDisplayPageViewModel(IList<IFullImageViewModel> items,IFullImageViewModel currentItem)
        {
            _items = items;
            NextItemCommand = new ButtonCommand(OnNextItemCommandExecute, string.Empty, null);
            PreviousItemCommand = new ButtonCommand(OnPreviousItemCommandExecute, string.Empty, null);
            SaveCommand = new ButtonCommand(OnSaveCommandExecute, string.Empty, null);
            // If currentItem is null, the setter sees no change from the field's initial value, so
            // RefreshCommandStatus does not run and both commands keep their default visibility.
            CurrentItem = currentItem;
        }

        private void OnSaveCommandExecute(object obj)
        {
            var manager = AppManager.Instance.GetManager<IPlatformManager>();
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var savedState = manager.ImageHelper.StoreImageToLocal(CurrentItem.DisplayImage,"");
            uiManager.ShowHintMessage(savedState ? "SaveImageSuccess" : "SaveImageFail");
        }

        private void RefreshCommandStatus()
        {
            // Example with 3 items: index 0 shows only Next, and index 2 shows only Previous. An
            // item not in the list gives -1, which shows Next when the list is non-empty and hides
            // Previous.
            var index = _items.IndexOf(CurrentItem);
            NextItemCommand.IsVisible = index + 1 <= _items.Count - 1;
            PreviousItemCommand.IsVisible = index - 1 >= 0;
        }

        private void OnNextItemCommandExecute(object obj)
        {
            var index = _items.IndexOf(CurrentItem);
            var targetIndex = index + 1;
            // Clamping keeps the last item selected at the end of the list, and the setter then
            // sees no change and raises nothing.
            if (targetIndex > _items.Count - 1)
            {
                targetIndex = _items.Count - 1;
            }

            CurrentItem = _items.ElementAt(targetIndex);
        }

        private void OnPreviousItemCommandExecute(object obj)
        {
            var index = _items.IndexOf(CurrentItem);
            var targetIndex = index - 1;
            // From index -1, targetIndex is -2 and is clamped to the first item.
            if (targetIndex < 0)
            {
                targetIndex = 0;
            }

            CurrentItem = _items.ElementAt(targetIndex);
        }
    }
}
