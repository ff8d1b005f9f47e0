/*
 * Backs the album picker page. The view fills SelectedImagePaths, and the OK command closes the
 * page and hands that list to ImagesPicked subscribers.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels.Albume
{
	internal class GalleryPageViewModel : BasePageViewModel, IGalleryPageViewModel
	{
        /// <summary>
        /// Set once by the OK command and never cleared, so the page closes and the event fires at
        /// most once per instance, even if OK is pressed repeatedly.
        /// </summary>
        bool _closed = false;
        readonly object _commandLocker = new object();
        public List<string> SelectedImagePaths { get; }
        
        public string Title { get;  }
        public bool IsMultiPick { get; } 

        public ButtonCommand OkCommand { get; }

        public EventHandler<IEnumerable<string>> ImagesPicked;

		public GalleryPageViewModel(bool isMultiPick)
        {
            IsMultiPick = isMultiPick;
            Title = TranslateHelper.Translate("Albume");
            SelectedImagePaths = new List<string>();
            OkCommand = new ButtonCommand(OnOkCommandExecute, string.Empty, null) { Description= "OK" };
        }

        void OnOkCommandExecute(object obj)
        {
            lock (_commandLocker)
            {
                if (!_closed)
                {
                    _closed = true;
                    OnClosedRequest();
                    // Subscribers get the same list instance that SelectedImagePaths holds, not a
                    // snapshot, and the close request is raised before they run.
                    ImagesPicked?.Invoke(this, this.SelectedImagePaths);
                }
            }
        }
    }
}
