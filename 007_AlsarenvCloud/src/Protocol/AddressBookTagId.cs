namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag numbers for address book, friend and group messages, in the 120000 range. A request is
    /// usually followed by its Result tag, for example GetAddresses 120001 and GetAddressesResult
    /// 120002, while Notification tags are pushed with no request. TargetUserId, AccountId,
    /// RemarkName and NickName reuse names from AccountTagId but carry different numbers, so mixing
    /// the enums sends the wrong tag. Numbers are fixed on the wire and new tags must take the next
    /// free value.
    /// </summary>
    enum AddressBookTagId
    {
        /// <summary>
        /// 获取通讯录请求
        /// </summary>
        GetAddresses = 120001,

        /// <summary>
        /// 获取通讯录返回
        /// </summary>
        GetAddressesResult = 120002,

        /// <summary>
        /// 通讯录列表
        /// </summary>
        Addresses = 120003,

        /// <summary>
        /// 用户通讯录
        /// </summary>
        UserAddress = 120004,

        /// <summary>
        /// 群组通讯录
        /// </summary>
        GroupAddress = 120005,

        /// <summary>
        /// 通讯录Id
        /// </summary>
        AddressId = 120006,

        /// <summary>
        /// 通讯录名称
        /// </summary>
        AddressName = 120007,

        /// <summary>
        /// 名
        /// </summary>
        UserFirstName = 120008,

        /// <summary>
        /// 姓
        /// </summary>
        UserLastName = 120009,

        /// <summary>
        /// 电话
        /// </summary>
        UserPhone = 120010,

        /// <summary>
        /// 邮箱
        /// </summary>
        UserEmail = 120011,

        /// <summary>
        /// 小头像
        /// </summary>
        SmallHeadImage = 120012,

        /// <summary>
        /// 头像
        /// </summary>
        HeadImage = 120013,

        /// <summary>
        /// 获取通讯录信息请求
        /// </summary>
        GetAddressInfo = 120014,

        /// <summary>
        /// 获取通讯录信息返回
        /// </summary>
        GetAddressInfoResult = 120015,

        /// <summary>
        /// 申请请求
        /// </summary>
        ApplyAddress = 120016,

        /// <summary>
        /// 申请Id
        /// </summary>
        ApplyId = 120017,

        /// <summary>
        /// 申请类型
        /// </summary>
        ApplyType = 120018,

        /// <summary>
        /// 申请发起者
        /// </summary>
        ApplySenderId = 120019,

        /// <summary>
        /// 申请目标方
        /// </summary>
        ApplyTargetId = 120020,

        /// <summary>
        /// 申请备注信息
        /// </summary>
        ApplyMessage = 120021,

        /// <summary>
        /// 申请通讯录返回
        /// </summary>
        ApplyAddressResult = 120022,

        /// <summary>
        /// 申请结果
        /// </summary>
        ApplyResultStatus = 120023,

        /// <summary>
        /// 获取用户通讯录请求
        /// </summary>
        GetUserAddress = 120024,

        /// <summary>
        /// 获取群组通讯录请求
        /// </summary>
        GetGroupAddress = 120025,

        /// <summary>
        /// 用户通讯录Id
        /// </summary>
        UserAddressId = 120026,

        /// <summary>
        /// 群组通讯录Id
        /// </summary>
        GroupAddressId = 120027,

        /// <summary>
        /// 获取用户通讯录返回
        /// </summary>
        GetUserAddressResult = 120028,

        /// <summary>
        /// 获取群组通讯录返回
        /// </summary>
        GetGroupAddressResult = 120029,

        /// <summary>
        /// 添加好友成功通知
        /// </summary>
        BeFriendsNotification = 120030,

        /// <summary>
        /// 拒绝申请通知
        /// </summary>
        ApplyFriendRejectNotification = 120031,

        /// <summary>
        /// 其他用户Id
        /// </summary>
        OtherPartyId = 120032,

        /// <summary>
        /// 其他用户名称
        /// </summary>
        OtherPartyName = 120033,

        /// <summary>
        /// 查找用户通讯录(根据条件返回固定数量的内容)请求
        /// </summary>
        FindUserAddresses = 120034,

        /// <summary>
        /// 查找用户通讯录(根据条件返回固定数量的内容)返回
        /// </summary>
        FindUserAddressesResult = 120035,

        /// <summary>
        /// 查找群组通讯录(根据条件返回固定数量的内容)请求
        /// </summary>
        FindGroupAddresses = 120036,

        /// <summary>
        /// 查找群组通讯录(根据条件返回固定数量的内容)返回
        /// </summary>
        FindGroupAddressesResult = 120037,

        /// <summary>
        /// 查找关键词
        /// </summary>
        AddressKeyword = 120038,

        /// <summary>
        /// 申请不可用
        /// </summary>
        ApplyNotAvailableNotification = 120039,

        /// <summary>
        /// 获取用户联系人详情请求
        /// </summary>
        GetUserAddressDetail = 120040,

        /// <summary>
        /// 获取用户联系人详情请求返回
        /// </summary>
        GetUserAddressDetailResult = 120041,

        /// <summary>
        /// 获取系统消息请求
        /// </summary>
        GetSystemMessages = 120042,

        /// <summary>
        /// 获取系统消息返回
        /// </summary>
        GetSystemMessagesResult = 120043,

        /// <summary>
        /// 系统消息
        /// </summary>
        SystemMessage = 120044,

        /// <summary>
        /// 系统消息列表
        /// </summary>
        SystemMessages = 120045,

        /// <summary>
        /// 系统消息Id
        /// </summary>
        SystemMessageId = 120046,

        /// <summary>
        /// 系统消息内容
        /// </summary>
        SystemMessageContent = 120047,

        /// <summary>
        /// 发送消息的目标用户Id
        /// </summary>
        TargetUserId = 120048,

        /// <summary>
        /// 获取系统通知回复
        /// </summary>
        GetSystemMessagesReply = 120049,

        /// <summary>
        /// 消息Id集合
        /// </summary>
        MessageIds = 120050,

        /// <summary>
        /// 好友申请通知
        /// </summary>
        ApplyFriendNotification = 120051,

        /// <summary>
        /// 申请加群通知
        /// </summary>
        ApplyJoinGroupNotification = 120052,

        /// <summary>
        /// 好友Id
        /// </summary>
        FriendId = 120053,

        /// <summary>
        /// 删除好友请求
        /// </summary>
        DeleteFriend = 120054,

        /// <summary>
        /// 删除好友返回
        /// </summary>
        DeleteFriendResult = 120055,

        /// <summary>
        /// 创建群请求
        /// </summary>
        CreateGroup = 120056,

        /// <summary>
        /// 创建群返回
        /// </summary>
        CreateGroupResult = 120057,

        /// <summary>
        /// 群
        /// </summary>
        Group = 120058,

        /// <summary>
        /// 群列表
        /// </summary>
        Groups = 120059,

        /// <summary>
        /// 群Id
        /// </summary>
        GroupId = 120060,

        /// <summary>
        /// 群名称
        /// </summary>
        GroupName = 120061,

        /// <summary>
        /// 创建者Id
        /// </summary>
        CreatorId = 120062,


        /// <summary>
        /// 待添加的用户列表
        /// </summary>
        AddMemberIds = 120063,

        /// <summary>
        /// 待移除的成员列表
        /// </summary>
        RemoveMemberIds = 120064,

        /// <summary>
        /// 重复的群名称
        /// </summary>
        DuplicatedGroupName = 120065,

        /// <summary>
        /// 获取群详情请求
        /// </summary>
        GetGroupAddressDetail = 120066,

        /// <summary>
        /// 获取群详情返回
        /// </summary>
        GetGroupAddressDetailResult = 120067,

        /// <summary>
        /// 创建者
        /// </summary>
        GroupCreator = 120068,

        /// <summary>
        /// 群主Id
        /// </summary>
        GroupMasterId = 120069,

        /// <summary>
        /// 群主
        /// </summary>
        GroupMaster = 120070,

        /// <summary>
        /// 群成员列表
        /// </summary>
        GroupMembers = 120071,

        /// <summary>
        /// 退出群请求
        /// </summary>
        ExitGroup = 120072,

        /// <summary>
        /// 解散群请求
        /// </summary>
        DismissGroup = 120073,

        /// <summary>
        /// 群解散通知
        /// </summary>
        GroupDismissedNotification = 120074,

        /// <summary>
        /// 系统通知类型
        /// </summary>
        SystemMessageType = 120075,

        /// <summary>
        /// 加入群通知
        /// </summary>
        JoinGroupNotification = 120076,

        /// <summary>
        /// 新成员加入通知
        /// </summary>
        NewMemberJoinedNotification = 120077,

        /// <summary>
        /// 修改群名称请求
        /// </summary>
        ChangeGroupName = 120078,

        /// <summary>
        /// 群名称修改提醒
        /// </summary>
        GroupNameChangedNotification = 120079,

        /// <summary>
        /// 修改头像请求
        /// </summary>
        ChangeHeadImage = 120080,

        /// <summary>
        /// 增加/删除群成员请求
        /// </summary>
        ChangeGroupMembers = 120081,

        /// <summary>
        /// 会话表Id
        /// </summary>
        ChatTableId = 120082,

        /// <summary>
        /// 表示删除
        /// </summary>
        IsDeleted = 120083,

        /// <summary>
        /// 删除好友通知
        /// </summary>
        DeleteFriendNotification = 120084,

        /// <summary>
        /// 指定的联系人Id不存在
        /// </summary>
        UserAddressNotExist = 120085,

        /// <summary>
        /// 昵称
        /// </summary>
        NickName = 120086,

        /// <summary>
        /// 性别
        /// </summary>
        GenderType = 120087,

        /// <summary>
        /// 地区
        /// </summary>
        Region = 120088,

        /// <summary>
        /// 医院
        /// </summary>
        Hospital = 120089,

        /// <summary>
        /// 科室
        /// </summary>
        Department = 120090,

        /// <summary>
        /// 获取有应用帐户的联系人的请求
        /// </summary>
        GetAccountsByPhoneNumbersRequest = 120091,

        /// <summary>
        /// 获取有应用帐户的联系人的返回
        /// </summary>
        GetAccountsByPhoneNumbersResult = 120092,

        /// <summary>
        /// 用户电话号码集合
        /// </summary>
        UserPhones = 120093,

        /// <summary>
        /// 联系人
        /// </summary>
        Contact = 120094,

        /// <summary>
        /// 联系人列表
        /// </summary>
        Contacts = 120095,

        /// <summary>
        /// 联系人ID
        /// </summary>
        ContactId = 120096,

        /// <summary>
        /// 是否是好友
        /// </summary>
        IsFriend = 120097,

        /// <summary>
        /// 好友被删除通知
        /// </summary>
        ConversationMemberRemovedNotification = 120098,

        /// <summary>
        /// 备注名
        /// </summary>
        RemarkName = 120099,

        /// <summary>
        /// 群成员发生变更的推送
        /// </summary>
        GroupMemberChangeNotification = 120100,

        /// <summary>
        /// 好友申请推送时查询已存在的结果
        /// </summary>
        FriendApplyByOtherExistResult = 120101,

        /// <summary>
        /// 获取联系人或群组的王清单请求
        /// </summary>
        GetApplyFormsRequest = 120102,

        /// <summary>
        /// 获取联系人或群组的王清单返回
        /// </summary>
        GetApplyFormsResult = 120103,

        /// <summary>
        /// 账户Id
        /// </summary>
        AccountId = 120104,

        /// <summary>
        /// 联系人Id集合
        /// </summary>
        ContactIds = 120105,

        /// <summary>
        /// 带姓名的详细联系人信息
        /// </summary>
        UserAddressWithFullNameMessage = 120106,

        /// <summary>
        /// 获取所有联系人请求
        /// </summary>
        GetAllUserAddressRequest = 120107,

        /// <summary>
        /// Version2获取群详情请求
        /// </summary>
        GetGroupFullDetailRequest = 120108,

        /// <summary>
        /// Version2获取群详情返回
        /// </summary>
        GetGroupFullDetailResult = 120109,

        /// <summary>
        /// Version2带姓名群详情里的创建者
        /// </summary>
        GroupCreatorWithFullNameMessage = 120110,

        /// <summary>
        /// Version2带姓名群详情里的群主
        /// </summary>
        GroupMasterWithFullNameMessage = 120111,

        /// <summary>
        /// 查找所有用户账户(根据条件返回固定数量的内容)请求
        /// </summary>
        FindUserFullAddressesRequest = 120112,

        /// <summary>
        /// 查找所有用户账户(根据条件返回固定数量的内容)返回
        /// </summary>
        FindUserFullAddressesResult = 120113,

        /// <summary>
        /// 角色类型
        /// </summary>
        RoleType = 120114,

        /// <summary>
        /// 通讯录基本信息
        /// </summary>
        AddressBaseMessage = 120115,

        /// <summary>
        /// 会诊角色类型
        /// </summary>
        ConsultationRoleType = 120116,

        /// <summary>
        /// 教学角色类型
        /// </summary>
        TrainingRoleType = 120117,

        // Tags of the newer client messages (the client layer's requests, replies and notifications).
        GetStorageServerRequest2,
        GetStorageServerResult2,
        ServerUrl,
        StorageType,
        Config,
    }
}
