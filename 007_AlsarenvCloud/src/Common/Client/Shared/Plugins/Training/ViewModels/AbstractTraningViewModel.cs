/*
 * Abstract base for a training entry view model. Derived classes supply the name, duration, start
 * time, creation time and id, while this class keeps a busy flag and poster image bytes that raise
 * property-change notifications for bindings.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public abstract class AbstractTraningViewModel : ViewModel
    {
        private bool _isBusy;
        private byte[] _posterBytes;

        public abstract string Name { get; set; }

        public abstract int Duration { get; set; }

        public abstract DateTime StarTime { get; set; }

        public abstract DateTime CreateTime { get; }

        public abstract string Id { get; }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (value != _isBusy)
                {
                    _isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        public byte[] PosterBytes
        {
            get => _posterBytes;
            // Unlike IsBusy, this raises the notification on every assignment, even when the same
            // array is set again.
            set
            {
                _posterBytes = value;
                OnPropertyChanged(() => PosterBytes);
            }
        }
    }
}
