/*
 * Account reply bound to the FindUserSuccess class tag. It carries identity, permission and
 * profile fields, plus three lists of assigned organizations, terminals and features, each
 * declared with a list tag and an item tag. Its terminals are TerminalBaseInfoMessage items under
 * CommonTagId.TerminalInfo.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    //获取账户信息成功
    [MessageClass(AccountTagId.FindUserSuccess)]
    class GetAccountInfoSuccess : DictionaryMessage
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
        /// <summary>
        /// FullName is bound to the LastName tag, not to a separate full-name tag.
        /// </summary>
        [MessageMember(RemedicalTagId.LastName)]
        public string FullName { set; get; }

        /// <summary>
        /// User category, held as a UserTypes value under a RemedicalTagId tag.
        /// </summary>
        [MessageMember(RemedicalTagId.UserType)]
        public UserTypes UserType { set; get; }

        /// <summary>
        /// User permissions, held as a UserPermissions value under a RemedicalTagId tag.
        /// </summary>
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

        //指定的分组列表
        [MessageListMember(RemedicalTagId.Organizations, CommonTagId.OrganizationInfo)]
        public IEnumerable<OrganBaseInfoMessage> AssignedOrganizations { set; get; }

        //指定的终端列表
        [MessageListMember(RemedicalTagId.Terminals, CommonTagId.TerminalInfo)]
        public IEnumerable<TerminalBaseInfoMessage> AssignedTerminals { set; get; }

        //指定的应用列表
        [MessageListMember(AccountTagId.ApplicationInfoMessages, AccountTagId.ApplicationInfoMessage)]
        public IEnumerable<ApplicationInfoMessage> AssignedFeatures { set; get; }

        [MessageMember(RemedicalTagId.FirstName)]
        string FirstName { set; get; }

        /// <summary>
        /// Delegates to the base helper with this type as the target; the class itself holds no
        /// mapping code.
        /// </summary>
        public static GetAccountInfoSuccess Convert(Message message)
        {
            return ConvertToMessage<GetAccountInfoSuccess>(message);
        }
    }
}
