/*
 * Base for training list items. It declares the identity, name, duration and start-time members
 * that course view models must supply, and it holds two purely view-side values: a busy flag that
 * notifies only on change, and the poster image bytes.
 */
using System;

using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Utilities;
namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public abstract class AbstractTraningViewModel : ViewModel
    {
        private bool _isBusy;

        //课程海报图片
        private byte[] _posterBytes;

        public abstract string Name { get; set; }

        public abstract int Duration { get; set; }

        public abstract DateTime StarTime { get; set; }

        public abstract DateTime CreateTime { get; }

        public abstract string Id { get; }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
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
            get
            {
                return _posterBytes;
            }
            // Notifies on every assignment, even when the same array is assigned again, so callers
            // that also raise PosterBytes produce a second notification.
            set
            {
                _posterBytes = value;
                OnPropertyChanged(() => PosterBytes);
            }
        }
    }
}
