/*
 * Disposable helper that switches the playback device, with IsSpeakerPlay telling the current
 * choice.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IAudioPlayHelper : IDisposable
    {
        bool IsSpeakerPlay { get; }

        void SwitchPlayDevice();
    }
}
