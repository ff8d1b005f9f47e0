/*
 * Exposes camera, audio-recording and contacts permission requests, each as a function returning a
 * Task of bool.
 */
using System;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces
{
    public interface IPermissionsHelper
    {
        Func<Task<bool>> RequestPermissionsCamera { get; }
        Func<Task<bool>> RequestPermissionsRecordAudio { get; }

        Func<Task<bool>> RequestPermissionsReadContacts { get; }
    }
}
