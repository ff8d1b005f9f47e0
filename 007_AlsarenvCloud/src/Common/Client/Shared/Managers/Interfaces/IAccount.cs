/*
 * Account feature for the current account. It reads the details, the id and the storage URL, and
 * changes the password, avatar and profile asynchronously. FeatureChanged reports a new set of
 * features.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IAccount: IFeature
    {
        event EventHandler<IEnumerable<Feature>> FeatureChanged;

        string AccountId { get; }

        ServerNetWork NetworkType { get; set; }

        AccountDetail GetCurrentAccountDetails();

        /// <summary>
        /// The result keeps a wrong original password apart from other failures.
        /// </summary>
        Task<ChangePasswordResult> ChangePasswordAsync(string originalPassword, string newPassword);

        Task<bool> ChangeAvatarAsync(byte[] smallHeadImage, string headImage);

        Task<bool> ChangeAccountInfoAsync(string nickName, GenderType genderType, string region, string hospital, string department);

        Task<IEnumerable<TerminalInfo>> GetAssignedTerminalsAsync(string searchWord);

        string GetStorageUrl();
    }
}
