/*
 * Stores a media player's sound volume and notifies bound views when the value actually changes.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    class MediaPlayerViewModel : ViewModel
    {
        int _soundVolume;
        public int SoundVolume
        {
            get
            {
                return _soundVolume;
            }
            set
            {
                // An equal assignment returns silently, so no notification is raised.
                if (_soundVolume != value)
                {
                    _soundVolume = value;
                    OnPropertyChanged(() => SoundVolume);
                }
            }
        }
    }
}
