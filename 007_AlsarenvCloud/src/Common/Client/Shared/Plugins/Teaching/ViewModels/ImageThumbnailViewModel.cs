/*
 * Thumbnail for a teaching terminal image. The description is the image's application, or the
 * translated "Unclassified" when that is empty. PreviewImage follows the data object through its
 * PreviewImageChanged event. The click commands exist only when actions are supplied, so either
 * can be null.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ImageThumbnailViewModel : ViewModel
    {
        #region property
        private byte[] _previewImage;

        public TeachingTerminalImageData ImageData { get; set; }

        public string Id { get; set; }

        public byte[] PreviewImage
        {
            // Never returns null: an unset preview reads as an empty array.
            get => _previewImage ?? new byte[0];
            set
            {
                // A reference comparison, so assigning a new array with the same bytes still
                // notifies.
                if (_previewImage != value)
                {
                    _previewImage = value;
                    OnPropertyChanged(() => PreviewImage);
                }
            }
        }

        public bool IsCanDelete { get; }

        public bool IsMovie { get; }

        public ButtonCommand SingleClickCommand { get; set; }
        public ButtonCommand DoubleClickCommand { get; set; }


        #endregion

        #region Constructor
        public ImageThumbnailViewModel(TeachingTerminalImageData imageData, Action<object> singleClickAction = null, Action<object> doubleClickAction = null)
        {
            Description = string.IsNullOrEmpty(imageData.Application) ? TranslateHelper.Translate("Unclassified") : imageData.Application;
            ImageData = imageData;
            Id = imageData.Id;
            IsMovie = imageData.IsMovie;
            // Keeps PreviewImage in step with later preview updates on the data object; until one
            // arrives, the getter returns an empty array.
            ImageData.PreviewImageChanged += OnPreviewImageChanged;
            if (singleClickAction != null)
            {
                SingleClickCommand = new ButtonCommand(singleClickAction);
            }

            if (doubleClickAction != null)
            {
                DoubleClickCommand = new ButtonCommand(doubleClickAction);
            }
        }
        #endregion

        #region InternalEvent
        /// <summary>
        /// Copies the data object's current preview through the setter, so the view is notified
        /// when the array reference changes.
        /// </summary>
        private void OnPreviewImageChanged(object sender, EventArgs e)
        {
            PreviewImage = ImageData.PreviewImage;
        }
        #endregion


    }
}
