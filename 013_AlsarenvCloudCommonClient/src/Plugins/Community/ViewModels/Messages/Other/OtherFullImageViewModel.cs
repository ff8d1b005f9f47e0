/*
 * Shows the full-size version of a received image. If the image file for the token already exists
 * on disk, the constructor reads it at once and clears IsLoading. Otherwise it subscribes to
 * ReceiveFullImageQueue and enqueues the download, and OnImageReceived reads the file when the
 * matching transfer completes.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other
{
    using Interfaces;
    using IUS.Common.Client.ViewModels;
    using Managers;
    using Managers.Interfaces;
    using Managers.Interfaces.Data.Community;
    using global::System.IO;

    internal class OtherFullImageViewModel : ViewModel, IFullImageViewModel
    {
        private byte[] _displayImage;

        /// <summary>
        /// Set only when a download was enqueued; it stays at its default when the file was already
        /// on disk.
        /// </summary>
        private readonly TransferId _transferId;

        private readonly string _imagePath;

        private readonly IMessageManager _messageManager;

        private bool _isLoading;

        public byte[] DisplayImage
        {
            get => _displayImage;

            set
            {
                // The comparison is by array reference, so a new array with the same bytes still
                // raises a change.
                if (value == _displayImage) return;

                _displayImage = value;
                OnPropertyChanged();
            }
        }

        public bool IsLoading
        {
            get => _isLoading;

            private set
            {
                if (_isLoading == value)
                {
                    return;
                }

                _isLoading = value;
                OnPropertyChanged();
            }
        }

        public OtherFullImageViewModel(string chatTableId, string messageId, string imageToken)
        {
            IsLoading = true;
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _imagePath = Managers.vCloudClient.ImageMessageParameter.GetReceivedImagePath(chatTableId, imageToken);
            if (!File.Exists(_imagePath))
            {
                _messageManager.ReceiveFullImageQueue.FullImageReceived += OnImageReceived;
                _transferId = _messageManager.ReceiveFullImageQueue.Enqueue(chatTableId, messageId, imageToken);
            }
            else
            {
                DisplayImage = File.ReadAllBytes(_imagePath);
                IsLoading = false;
            }
        }

        protected override void DoDispose()
        {
            _messageManager.ReceiveFullImageQueue.FullImageReceived -= OnImageReceived;
            base.Dispose();
        }

        private void OnImageReceived(object sender, MessageData e)
        {
            // Only the event for this instance's own transfer is handled, since the queue is
            // shared by all full-image view models.
            if (e.TransferId == _transferId)
            {
                // The event's status is not checked. If no file appeared, DisplayImage keeps its
                // previous value, which is null unless it was set from outside, and loading still
                // ends.
                if (File.Exists(_imagePath))
                {
                    DisplayImage = File.ReadAllBytes(_imagePath);
                }

                IsLoading = false;
            }
        }
    }
}
