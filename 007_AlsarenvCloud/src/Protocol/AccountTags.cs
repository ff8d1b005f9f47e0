/*
 * Defines the account message tags as static properties of AccountTags, each holding null until
 * InitializeTags builds it as an AccountTag from an AccountTagId value paired with a TransferType.
 * Callers need to run InitializeTags before reading any tag. Because the setters are private, only
 * this class can assign the tags, and the _initialized flag makes any later call keep the
 * instances from the first one. String is used for single text values, Integer for type and gender
 * values, Dictionary for composite messages and List for collections. AddressBookTag is a small
 * MessageTag subclass built from an AddressBookTagId.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// 账号消息类型
    /// </summary>
    class AccountTags
    {
        /// <summary>
        /// Guards InitializeTags so the tag objects are created once; it is set only after every
        /// property below has been assigned.
        /// </summary>
        private static bool _initialized = false;

        #region 通用
        /// <summary>
        /// Every tag property stays null until InitializeTags runs, because the shown code assigns
        /// them nowhere else.
        /// </summary>
        public static MessageTag AccountId { get; private set; }

        public static MessageTag ChangeAccountPassword { get; private set; }

        public static MessageTag Password { get; private set; }

        public static MessageTag AccountType { get; private set; }

        public static MessageTag FindUser { get; private set; }                         //查找用户(添加好友)请求

        public static MessageTag FindUserSuccess { get; private set; }

        public static MessageTag FindUserExtentionInfoRequest { get; private set; }     //查询用户补充信息查询请求(添加好友)

        public static MessageTag FindUserExtentionInfoResult { get; private set; }      //查询用户补充信息查询返回(添加好友)

        public static MessageTag ApplicationInfoMessage { get; private set; }           //软件信息

        /// <summary>
        /// Declared beside ApplicationInfoMessage but built with TransferType.List rather than
        /// Dictionary, so it carries a collection instead of a single composite message.
        /// </summary>
        public static MessageTag ApplicationInfoMessages { get; private set; }          //软件配置信息List[app_id, app_name] 

        public static MessageTag ApplicationId { get; private set; }                    //软件ID

        public static MessageTag ApplicationName { get; private set; }                  //软件名字

        public static MessageTag UserApplicationChangedNotification { get; private set; } //用户与软件状态发生改变通知

        public static MessageTag AccountsIsNotExisting { get; private set; }              //账号不存在

        public static MessageTag AccountIds { get; private set; }                         //账号列表

        public static MessageTag DuplicatedAccountResult { get; private set; }            //账号是否重复

        public static MessageTag UserId { get; private set; }

        #endregion

        #region 账号

        public static MessageTag NickName { get; private set; }                     //用户昵称

        public static MessageTag GenderType { get; private set; }                   //性别标识

        public static MessageTag Region { get; private set; }                       //地区

        public static MessageTag Hosptial { get; private set; }                     //医院

        public static MessageTag Department { get; private set; }                   //科室

        public static MessageTag UserInfo { get; private set; }                      //新建账号携带的用户补充信息  

        public static MessageTag UpdateUserInfo { get; private set; }                //更新账号信息

        public static MessageTag Name { get; private set; }                          //昵称（真实姓名）

        public static MessageTag UserType { get; private set; }

        #endregion

        #region 备注
        public static MessageTag SourceUserId { get; private set; }                 //来源用户ID 

        public static MessageTag TargetUserId { get; private set; }                 //目标用户ID

        public static MessageTag RemarkName { get; private set; }                   //备注名

        #region Request

        public static MessageTag AddRemarkInfoRequest { get; private set; }          //添加备注请求

        public static MessageTag UpdateRemarkInfoRequest { get; private set; }       //更新备注请求

        public static MessageTag GetRemarkInfoRequest { get; private set; }          //获取备注请求

        #endregion

        #region Result

        /// <summary>
        /// Although grouped with the results, RemarkId is built as a String tag, a plain value
        /// rather than a Dictionary message like the two results after it.
        /// </summary>
        public static MessageTag RemarkId { get; private set; }                      //备注ID

        public static MessageTag AddRemarkInfoResult { get; private set; }          //添加备注请求返回

        public static MessageTag GetRemarkInfoResult { get; private set; }          //获取备注请求返回

        #endregion
        #endregion

        #region 修改密码
        public static MessageTag UserPasswordChangedByAdmin { get; private set; }   //管理员修改用户密码

        public static MessageTag ChangeFriendRemarkNotification { get; private set; } //修改备注

        public static MessageTag ChangePasswordRequest { get; private set; }         //修改密码 

        /// <summary>
        /// Built as a String tag, like Password, whereas ChangePasswordRequest and
        /// OriginalPasswordErrorResult are Dictionary tags.
        /// </summary>
        public static MessageTag OriginalPassword { get; private set; }              //原始密码
        
        public static MessageTag OriginalPasswordErrorResult { get; private set; }   //原始密码错误
        #endregion

        /// <summary>
        /// Creates one AccountTag per property, passing the matching AccountTagId and the
        /// TransferType that fixes how the value is carried. The assignments do not follow
        /// declaration order (for example, DuplicatedAccountResult is set after UserType), but each
        /// of the 40 properties is assigned exactly once.
        /// </summary>
        internal static void InitializeTags()
        {
            // On a second call the flag is already true, so the whole block is skipped and the tag
            // objects from the first call stay in place.
            if (!_initialized)
            {
                AccountId = new AccountTag(AccountTagId.AccountId, TransferType.String);

                // Dictionary-typed, unlike the String-typed Password below, so this tag wraps a
                // composite message rather than a single value.
                ChangeAccountPassword = new AccountTag(AccountTagId.ChangeAccountPassword, TransferType.Dictionary);

                Password = new AccountTag(AccountTagId.Password, TransferType.String);

                // Integer, like GenderType and UserType; every other scalar tag in this method
                // uses String.
                AccountType = new AccountTag(AccountTagId.AccountType, TransferType.Integer);

                FindUser = new AccountTag(AccountTagId.FindUser, TransferType.Dictionary);

                FindUserSuccess = new AccountTag(AccountTagId.FindUserSuccess, TransferType.Dictionary);

                FindUserExtentionInfoRequest = new AccountTag(AccountTagId.FindUserExtentionInfoRequest, TransferType.Dictionary);

                FindUserExtentionInfoResult = new AccountTag(AccountTagId.FindUserExtentionInfoResult, TransferType.Dictionary);

                ApplicationInfoMessage = new AccountTag(AccountTagId.ApplicationInfoMessage, TransferType.Dictionary);

                ApplicationId = new AccountTag(AccountTagId.ApplicationId, TransferType.String);

                ApplicationName = new AccountTag(AccountTagId.ApplicationName, TransferType.String);

                // Uses TransferType.List, as AccountIds does; these are the only two list tags
                // here.
                ApplicationInfoMessages = new AccountTag(AccountTagId.ApplicationInfoMessages, TransferType.List);

                UserApplicationChangedNotification = new AccountTag(AccountTagId.UserApplicationChangedNotification, TransferType.Dictionary);

                AccountsIsNotExisting = new AccountTag(AccountTagId.AccountsIsNotExisting, TransferType.Dictionary);

                AccountIds = new AccountTag(AccountTagId.AccountIds, TransferType.List);

                UserId = new AccountTag(AccountTagId.UserId, TransferType.String);

                NickName = new AccountTag(AccountTagId.NickName, TransferType.String);

                GenderType = new AccountTag(AccountTagId.GenderType, TransferType.Integer);

                Region = new AccountTag(AccountTagId.Region, TransferType.String);

                Hosptial = new AccountTag(AccountTagId.Hosptial, TransferType.String);

                Department = new AccountTag(AccountTagId.Department, TransferType.String);

                UserInfo = new AccountTag(AccountTagId.UserInfo, TransferType.Dictionary);

                UpdateUserInfo = new AccountTag(AccountTagId.UpdateUserInfo, TransferType.Dictionary);

                Name = new AccountTag(AccountTagId.Name, TransferType.String);

                UserType = new AccountTag(AccountTagId.UserType, TransferType.Integer);

                DuplicatedAccountResult = new AccountTag(AccountTagId.DuplicatedAccountResult, TransferType.Dictionary);

                SourceUserId = new AccountTag(AccountTagId.SourceUserId, TransferType.String);

                TargetUserId = new AccountTag(AccountTagId.TargetUserId, TransferType.String);

                RemarkName = new AccountTag(AccountTagId.RemarkName, TransferType.String);

                AddRemarkInfoRequest = new AccountTag(AccountTagId.AddRemarkInfoRequest, TransferType.Dictionary);

                UpdateRemarkInfoRequest = new AccountTag(AccountTagId.UpdateRemarkInfoRequest, TransferType.Dictionary);

                GetRemarkInfoRequest = new AccountTag(AccountTagId.GetRemarkInfoRequest, TransferType.Dictionary);

                RemarkId = new AccountTag(AccountTagId.RemarkId, TransferType.String);

                AddRemarkInfoResult = new AccountTag(AccountTagId.AddRemarkInfoResult, TransferType.Dictionary);

                GetRemarkInfoResult = new AccountTag(AccountTagId.GetRemarkInfoResult, TransferType.Dictionary);

                UserPasswordChangedByAdmin = new AccountTag(AccountTagId.UserPasswordChangedByAdmin, TransferType.Dictionary);

                ChangeFriendRemarkNotification = new AccountTag(AccountTagId.ChangeFriendRemarkNotification, TransferType.Dictionary);

                ChangePasswordRequest = new AccountTag(AccountTagId.ChangePasswordRequest, TransferType.Dictionary);

                OriginalPassword = new AccountTag(AccountTagId.OriginalPassword, TransferType.String);

                OriginalPasswordErrorResult = new AccountTag(AccountTagId.OriginalPasswordErrorResult, TransferType.Dictionary);

                // Set last, so the flag becomes true only after all properties hold a tag; if an
                // AccountTag constructor above throws, the flag stays false and a later call
                // starts the assignments over.
                _initialized = true;
            }
        }
    }

    /// <summary>
    /// Adds no members to MessageTag beyond a constructor that takes an AddressBookTagId instead of
    /// a raw number.
    /// </summary>
    class AddressBookTag : MessageTag
    {
        /// <summary>
        /// Passes three values to the MessageTag constructor: the id cast to int, the id's string
        /// form, and the given TransferType unchanged, so the first two both come from the same
        /// AddressBookTagId.
        /// </summary>
        public AddressBookTag(AddressBookTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        {
            
        }
    }
}
