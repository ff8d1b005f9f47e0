/*
 * Carries what a share operation needs. ShareContext pairs a target with the message parameters,
 * and ShareMessageFailedArgs reports a failed share by its type and a display name. Both are fixed
 * at construction, and neither constructor checks for null.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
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

    public class ShareContext : IShareContext
    {
        public ShareContext(ISharedTarget sharedTarget, IShareMessageParameter shareMessageParameter)
        {
            SharedTarget = sharedTarget;
            ShareMessageParameter = shareMessageParameter;
        }

        public ISharedTarget SharedTarget { get; }

        public IShareMessageParameter ShareMessageParameter { get; }
    }
}
