/*
 * Holds replaceable async permission requests for camera, audio recording and contacts. Each
 * defaults to a task that reports the permission as granted without asking.
 */
using System;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Utilities
{
    public class PermissionsHelper : IPermissionsHelper
    {
        public Func<Task<bool>> RequestPermissionsCamera { get; set; }
        public Func<Task<bool>> RequestPermissionsRecordAudio { get; set; }
        public Func<Task<bool>> RequestPermissionsReadContacts { get; set; }

        public PermissionsHelper()
        {
            // The setters let other code swap in real requests; until then every call resolves to
            // true on a thread-pool task.
            RequestPermissionsCamera = () => Task.Run(() =>
            {
                return true;
            });
            RequestPermissionsRecordAudio = () => Task.Run(() =>
            {
                return true;
            });
            RequestPermissionsReadContacts = () => Task.Run(() =>
            {
                return true;
            });

        }

    }
}
