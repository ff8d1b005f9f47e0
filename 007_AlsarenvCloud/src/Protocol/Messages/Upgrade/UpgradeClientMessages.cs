using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Upgrade
{
    /// <summary>
    /// Request: get upgrade info.
    /// </summary>
    [MessageClass(UpgradeTagId.GetUpgradeInfoRequest)]
    public class GetUpgradeInfoRequest : ClientRequestMessage
    {
        [MessageMember(UpgradeTagId.Platform)]
        public UpgradePlatform Platform { get; set; }

        [MessageMember(UpgradeTagId.Type)]
        public UpgradeType Type { get; set; }

        [MessageMember(UpgradeTagId.CurrentVersion)]
        public string CurrentVersion { get; set; }

        public static GetUpgradeInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUpgradeInfoRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get upgrade info.
    /// </summary>
    [MessageClass(UpgradeTagId.GetUpgradeInfoResult)]
    public class GetUpgradeInfoResult : DictionaryMessage
    {
        [MessageMember(UpgradeTagId.UpgradeUrl)]
        public string UpgradeUrl { get; set; }

        [MessageMember(UpgradeTagId.NewVersion)]
        public string NewVersion { get; set; }

        [MessageMember(UpgradeTagId.Description)]
        public string Description { get; set; }

        [MessageMember(UpgradeTagId.UpgadeType)]
        public Alsaren.vCloud.Common.Client.Managers.Interfaces.UpgradeTypeEnum UpgadeType { get; set; }

        [MessageMember(UpgradeTagId.IsIncrementalUpdate)]
        public bool IsIncrementalUpdate { get; set; }

        [MessageMember(UpgradeTagId.FileListUrl)]
        public string FileListUrl { get; set; }

        [MessageMember(UpgradeTagId.StorageType)]
        public StorageType StorageType { get; set; }

        [MessageMember(UpgradeTagId.UpgradeConfig)]
        public string UpgradeConfig { get; set; }

        public static GetUpgradeInfoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUpgradeInfoResult>(message);
        }
    }
}
