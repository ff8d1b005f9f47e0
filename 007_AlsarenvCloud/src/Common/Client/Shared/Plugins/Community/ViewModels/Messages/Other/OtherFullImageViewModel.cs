/*
 * Loads the full-size version of an image received in a chat so it can be displayed. The
 * constructor builds a local path from the chat table id and the image token. If that file exists,
 * its bytes are read at once. Otherwise the view model subscribes to the full-image queue's shared
 * event and enqueues a download, keeping the transfer id. IsLoading stays true until the bytes are
 * read or the matching transfer reports back.
 */
using System.IO;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.Other
{
    internal class OtherFullImageViewModel : ViewModel, IFullImageViewModel
    {
        private byte[] _displayImage;
        public byte[] DisplayImage
        {
            get => _displayImage;
            set
            {
                if (value == _displayImage)
                    return;
                _displayImage = value;
                this.OnPropertyChanged(nameof(DisplayImage));
            }
        }

        /// <summary>
        /// Left at its default when the image was already on disk; in that case the handler is
        /// never subscribed.
        /// </summary>
        private readonly TransferId _transferId;
        private readonly string _imagePath;
        private readonly IMessageManager _messageManager;
        private bool _isLoading;

        public bool IsLoading
        {
            get => _isLoading;
            private set
            {
                if (_isLoading == value)
                    return;

                _isLoading = value;

                this.OnPropertyChanged(nameof(IsLoading));
            }
        }

        public OtherFullImageViewModel(string chatTableId, string messageId, string imageToken)
        {
            this.IsLoading = true;
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();

            _imagePath = ImageMessageParameter.GetReceivedImagePath(chatTableId, imageToken);

            if (!File.Exists(_imagePath))
            {
                _messageManager.ReceiveFullImageQueue.FullImageReceived += OnImageReceived;

                _transferId = _messageManager.ReceiveFullImageQueue.Enqueue(chatTableId, messageId, imageToken);
            }
            else
            {
                this.DisplayImage = File.ReadAllBytes(_imagePath);
                this.IsLoading = false;
            }
        }

        /// <summary>
        /// Removing a handler that was never added, as when the file already existed, has no
        /// effect.
        /// </summary>
        protected override void DoDispose()
        {
            _messageManager.ReceiveFullImageQueue.FullImageReceived -= OnImageReceived;
            Dispose();
        }

        private void OnImageReceived(object sender, MessageData e)
        {
            if (e.TransferId == _transferId)
            {
                // If the matching transfer reports back but the file is still absent, loading ends
                // with DisplayImage left null.
                if (File.Exists(_imagePath))
                {
                    this.DisplayImage = File.ReadAllBytes(_imagePath);
                }
                    
                this.IsLoading = false;
            }
        }
    }
}
