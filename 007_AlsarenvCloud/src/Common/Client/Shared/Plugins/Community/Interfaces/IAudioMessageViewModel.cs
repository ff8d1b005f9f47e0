/*
 * An audio message with its length in seconds and a Play event carrying a string.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces
{
    public interface IAudioMessageViewModel
    {
        int DurationInSeconds { get; }

        event EventHandler<string> Play;
    }
}
