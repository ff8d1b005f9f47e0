/*
 * Detailed account reply whose properties mix tags from several groups. Identity and permission
 * fields use RemedicalTagId, profile and role fields use AddressBookTagId, and the nested hospital
 * data uses AccountTagId. Three lists carry assigned organizations, terminals and features, each
 * declared with a list tag and an item tag and exposed as IEnumerable. Compared with
 * GetAccountInfoSuccess, this reply adds a role, a consultation role, a training role and a nested
 * HospitalMessage. Its terminal list also holds TerminalInfoMessage items under a LiveVideoTagId
 * item tag, where GetAccountInfoSuccess uses TerminalBaseInfoMessage. FullName is bound to the
 * LastName tag.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Common;
using Alsaren.vCloud.Protocol.Messages.Client.Live;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    //获取账户详细信息成功
    [MessageClass(AccountTagId.GetAccountDetailInfoSuccess5)]
    class GetAccountDetailInfoSuccess5 : DictionaryMessage
    {
        //系统ID
        [MessageMember(RemedicalTagId.ID)]
        public string Id { set; get; }
        //账号
        [MessageMember(RemedicalTagId.Name)]
        public string Name { set; get; }
        //密码
        [MessageMember(RemedicalTagId.Password)]
        public string Password { set; get; }
        //姓名
        [MessageMember(RemedicalTagId.NickName)]
        public string NickName { set; get; }
        //姓名
        [MessageMember(RemedicalTagId.LastName)]
        public string FullName { set; get; }
        //用户类别
        [MessageMember(RemedicalTagId.UserType)]
        public UserTypes UserType { set; get; }
        //用户权限
        [MessageMember(RemedicalTagId.UserPermission)]
        public UserPermissions UserPermission { set; get; }

        //头像
        [MessageMember(AddressBookTagId.HeadImage)]
        public string Avatar { set; get; }

        //小头像
        [MessageMember(AddressBookTagId.SmallHeadImage)]
        public byte[] SmallAvatar { set; get; }
        
        //联系电话
        [MessageMember(AddressBookTagId.UserPhone)]
        public string Phone { set; get; }

        //电子邮箱
        [MessageMember(AddressBookTagId.UserEmail)]
        public string Email { set; get; }

        //性别
        [MessageMember(AddressBookTagId.GenderType)]
        public GenderType GenderType { set; get; }

        //地区
        [MessageMember(AddressBookTagId.Region)]
        public string Region { set; get; }

        //医院
        [MessageMember(AddressBookTagId.Hospital)]
        public string Hospital { set; get; }

        //科室
        [MessageMember(AddressBookTagId.Department)]
        public string Department { set; get; }

        //角色类型
        [MessageMember(AddressBookTagId.RoleType)]
        public RoleType RoleType { set; get; }

        //指定的分组列表
        [MessageListMember(RemedicalTagId.Organizations, CommonTagId.OrganizationInfo)]
        public IEnumerable<OrganBaseInfoMessage> AssignedOrganizations { set; get; }

        //指定的终端列表
        [MessageListMember(RemedicalTagId.Terminals, LiveVideoTagId.TerminalInfoMessage)]
        public IEnumerable<TerminalInfoMessage> AssignedTerminals { set; get; }

        //指定的应用列表
        [MessageListMember(AccountTagId.ApplicationInfoMessages, AccountTagId.ApplicationInfoMessage)]
        public IEnumerable<ApplicationInfoMessage> AssignedFeatures { set; get; }

        //会诊角色类型
        [MessageMember(AddressBookTagId.ConsultationRoleType)]
        public ConsultationRoleType ConsultationRoleType { set; get; }

        //医院信息
        [MessageMember(AccountTagId.HospitalMessage)]
        public HospitalMessage HospitalMessage { set; get; }

        /// <summary>
        /// Training role type, carried under an AddressBookTagId tag beside the role and
        /// consultation role types.
        /// </summary>
        [MessageMember(AddressBookTagId.TrainingRoleType)]
        public TrainingRoleType TrainingRoleType { set; get; }

        [MessageMember(RemedicalTagId.FirstName)]
        string FirstName { set; get; }

        /// <summary>
        /// Delegates to the base ConvertToMessage helper with this type as the target. This class
        /// holds no mapping code of its own, so the tags in its attributes are its only link to the
        /// message.
        /// </summary>
        public static GetAccountDetailInfoSuccess5 Convert(Message message)
        {
            return ConvertToMessage<GetAccountDetailInfoSuccess5>(message);
        }
    }
}
