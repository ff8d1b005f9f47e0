/*
 * Declares the current account's feature calls: profile edits (password, avatar, details, name and
 * hospital, signature), terminal and exact user lookup, expert listing and ordering, duty roster
 * read and write, QR login and the upload-record notification switch. Every method returns a Task
 * except GetCurrentAccountDetails, which returns an AccountDetail directly. Two events push
 * changes outward: one for the feature list and one for custom hint messages.
 */
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Feature = Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Feature;
using TerminalInfo = Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.TerminalInfo;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IAccount : IFeature
    {
        /// <summary>
        /// 功能模块改变事件
        /// </summary>
        event EventHandler<IEnumerable<Feature>> FeatureChanged;

        /// <summary>
        /// 自定义消息提示
        /// </summary>
        event EventHandler<CustomizeHintInfo> CustomizedHintMessageArrived;
        /// <summary>
        /// Get-only, unlike NetworkType below; GetCurrentAccountDetails takes its own accountId,
        /// which defaults to an empty string.
        /// </summary>
        string AccountId { get; }
        /// <summary>
        /// Settable, so the ServerNetWork value can change while the account object lives.
        /// </summary>
        ServerNetWork NetworkType { get; set; }

        /// <summary>
        /// 从服务其中获取账户当前的详细信息
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        AccountDetail GetCurrentAccountDetails(string accountId = "");

        /// <summary>
        /// 异步地修改密码
        /// </summary>
        /// <param name="originalPassword">原始密码</param>
        /// <param name="newPassword">新密码</param>
        /// <returns></returns>
        Task<ChangePasswordResult> ChangePasswordAsync(string originalPassword, string newPassword);

        /// <summary>
        /// 修改账户头像
        /// </summary>
        /// <param name="smallHeadImage">小图头像</param>
        /// <param name="headImage">原图头像</param>
        /// <returns></returns>
        Task<bool> ChangeAvatarAsync(Byte[] smallHeadImage, string headImage);

        /// <summary>
        /// 修改账户信息
        /// </summary>
        /// <param name="nickName">昵称</param>
        /// <param name="genderType">性别</param>
        /// <param name="region">所在地</param>
        /// <param name="hospital">院所</param>
        /// <param name="department">科室</param>
        /// <returns></returns>
        Task<bool> ChangeAccountInfoAsync(string nickName, GenderType genderType, string region, string hospital,
            string department);

        /// <summary>
        /// 获取指定账户的终端信息
        /// </summary>
        /// <param name="hasVirtual">包括虚拟终端</param>
        /// <returns></returns>
        Task<IEnumerable<TerminalInfo>> GetAssignedTerminalsAsync(string searchWord, bool hasVirtual = false);

        /// <summary>
        /// 查询指定账户(用于通过手机，邮箱查找好友)
        /// </summary>
        /// <param name="keyword">手机</param>
        /// <returns>正常登陆显示消息条数(0或1)</returns>
        Task<List<AccountDetail>> SearchAccurateUserAsync(string keyword);

        /// <summary>
        /// 修改账户昵称和医院
        /// </summary>
        /// <param name="nickName">昵称</param>
        /// <param name="hospital">医院</param>
        /// <returns>修改是否成功</returns>
        Task<bool> ChangeAccountNameorHospitalAsync(string nickName, string hospital);

        /// <summary>
        /// 修改账户签名
        /// </summary>
        /// <param name="signatureImage"></param>
        /// <returns></returns>
        Task<bool> ChangeSignatureAsync(string signatureImage);

        /// <summary>
        /// Takes no argument, so unlike ChangeSignatureAsync it names no signature image.
        /// </summary>
        Task<bool> DeleteSignatureAsync();

        /// <summary>
        /// Returns Task&lt;bool&gt;, whereas IAccountManager.SendQRLoginAsync returns a plain Task
        /// with no result.
        /// </summary>
        Task<bool> SendQRLoginAsync(string leafId);

        /// <summary>
        /// Experts are fetched per hospital id; SetSortedExpertsAsync and FindSortedExpertsAsync
        /// then store and read back an order as SortExpert entries.
        /// </summary>
        Task<IEnumerable<ExpertDetail>> FindAllExpertsAsync(string hospitalId);

        Task<bool> SetSortedExpertsAsync(List<SortExpert> sortExperts);

        Task<IEnumerable<SortExpert>> FindSortedExpertsAsync();

        /// <summary>
        /// Writes WeekdayInfo view models from the account plugin, while GetRosterInfosAsync reads
        /// back ShiftMessage items, so the write and read sides use different types.
        /// </summary>
        Task<bool> UpdateRosterInfosAsync(List<Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.WeekdayInfo> weekdayInfos);

        Task<IEnumerable<ShiftMessage>> GetRosterInfosAsync();

        /// <summary>
        /// Writes the upload-record notification flag that GetOpenUploadRecordNotifyAsync reads
        /// back.
        /// </summary>
        Task<bool> SetOpenUploadRecordNotifyAsync(bool isOpen);
        Task<bool> GetOpenUploadRecordNotifyAsync();
    }
}
