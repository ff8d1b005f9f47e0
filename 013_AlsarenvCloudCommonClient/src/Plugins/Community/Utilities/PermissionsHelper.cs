/*
 * Supplies default permission delegates that grant everything: each request returns a task that
 * yields true, and HasPermission returns true for any name. The delegates are settable properties,
 * so a platform can replace any of them with its own checks.
 */
using System;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Utilities
{
    public class PermissionsHelper : IPermissionsHelper
    {
        public Func<Task<bool>> RequestPermissionsCamera { get; set; }
        public Func<Task<bool>> RequestPermissionsRecordAudio { get; set; }
        public Func<Task<bool>> RequestPermissionsReadContacts { get; set; }
        public Func<Task<bool>> RequestPermissionsReadPhoto { get; set; }
        /// <summary>
        /// The string argument is ignored by the default delegate.
        /// </summary>
        public Func<string, bool> HasPermission { get; set; }

        public PermissionsHelper()
        {
            RequestPermissionsCamera = () => Task.Run(() => true);
            RequestPermissionsRecordAudio = () => Task.Run(() => true);
            RequestPermissionsReadContacts = () => Task.Run(() => true);
            RequestPermissionsReadPhoto = () => Task.Run(() => true);
            HasPermission = (x) => true;
        }
    }
}
