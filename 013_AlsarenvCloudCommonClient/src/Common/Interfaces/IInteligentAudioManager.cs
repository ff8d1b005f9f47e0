/*
 * Disposable recorder contract: start it with an AudioToTextMode, Raw by default, stop it, and
 * receive text through TextMessageArrived.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IInteligentAudioManager : IDisposable
    {
        void StartRecord(AudioToTextMode audioToTextMode = AudioToTextMode.Raw);

        void StopRecord();

        event EventHandler<string> TextMessageArrived;
    }
}
