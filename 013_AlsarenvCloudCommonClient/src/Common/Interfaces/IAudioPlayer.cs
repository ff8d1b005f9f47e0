/*
 * Two audio contracts. The first is a helper that reports whether the speaker plays and switches
 * the playback device. The second is a disposable player that plays a file by path, stops, and
 * signals start, stop, completion and error with strings.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IAudioPlayHelper : IDisposable
    {
        bool IsSpeakerPlay { get; }

        void SwitchPlayDevice();
    }

    public interface IAudioPlayer : IDisposable
    {
        event EventHandler<string> AudioPlayCompletion;

        event EventHandler<string> AudioPlayError;

        event EventHandler<string> AudioStartPlay;

        event EventHandler<string> AudioStopPlay;

        void Play(string audioFilePath);

        void Stop();
    }
}
