/*
 * Plays and stops a sound, with Playing tracking the current state.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IMediaHelper
    {
        bool Playing { get; set; }

        void PlaySound();

        void StopSound();
    }
}
