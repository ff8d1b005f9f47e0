/*
 * Toggles playback between loudspeaker and earpiece by setting the AudioManager's speakerphone
 * flag and mode together, tracking the current choice in IsSpeakerPlay.
 */
using Android.Content;
using Android.Media;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace vCloud.Android.Utilities;

public class AudioPlayHelper : IAudioPlayHelper
{
    private AudioManager _audioManager;

    public bool IsSpeakerPlay { get; private set; }

    public AudioPlayHelper(Context context)
    {
        // The constructor sets only the flag and leaves the AudioManager alone, so the device
        // changes only on a switch or on Dispose.
        IsSpeakerPlay = true;
        _audioManager = context.GetSystemService(Context.AudioService) as AudioManager;
    }

    public void SwitchPlayDevice()
    {
        if (IsSpeakerPlay)
        {
            SetReceiverMode();
        }
        else
        {
            SetSpeakerMode();
        }
    }

    public void Dispose()
    {
        // Disposing restores speaker output and normal mode.
        SetSpeakerMode();
    }

    private void SetSpeakerMode()
    {
        IsSpeakerPlay = true;
        _audioManager.SpeakerphoneOn = true;
        _audioManager.Mode = Mode.Normal;
    }

    private void SetReceiverMode()
    {
        IsSpeakerPlay = false;
        _audioManager.SpeakerphoneOn = false;
        _audioManager.Mode = Mode.InCommunication;
    }
}
