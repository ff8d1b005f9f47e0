/*
 * Event arguments giving the ShareType and display name of a failed share, both set once by the
 * constructor.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ShareMessageFailedArgs : EventArgs
    {
        public ShareMessageFailedArgs(ShareType shareType, string displayName)
        {
            ShareType = shareType;
            DisplayName = displayName;
        }

        public ShareType ShareType { get; }

        public string DisplayName { get; }
    }
}
