using System;
namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag numbers for account messages, in the 110000 range. Several names, such as NickName,
    /// GenderType, Region and Department, appear again in AddressBookTagId with 1200xx numbers, so
    /// pick the enum that matches the message family. The later GetAccountDetailInfo variants are
    /// separate tags for the versions named in their comments, and a server answers each request
    /// with its matching Success tag. Values are part of the protocol and new tags are appended.
    /// </summary>
    enum AccountTagId
    {
        /// <summary>
        /// 用户名
        /// </summary>
        AccountId = 110001,

        /// <summary>
        /// 修改用户登录密码
        /// </summary>
        ChangeAccountPassword = 110002,

        /// <summary>
        /// 密码
        /// </summary>
        Password = 110003,

        /// <summary>
        /// 角色类型
        /// </summary>
        AccountType = 110004,

        /// <summary>
        /// 查找用户请求
        /// </summary>
        FindUser = 110005,

        /// <summary>
        /// 查找用户成功返回
        /// </summary>
        FindUserSuccess = 110006,

        /// <summary>
        /// 获取用户拓展信息请求
        /// </summary>
        FindUserExtentionInfoRequest = 110007,

        /// <summary>
        /// 获取用户拓展信息返回
        /// </summary>
        FindUserExtentionInfoResult = 110008,

        /// <summary>
        /// 程序应用拥有信息
        /// </summary>
        ApplicationInfoMessage = 110009,

        /// <summary>
        /// 应用Id
        /// </summary>
        ApplicationId = 110010,

        /// <summary>
        /// 应用名称
        /// </summary>
        ApplicationName = 110011,

        /// <summary>
        /// 应用信息列表
        /// </summary>
        ApplicationInfoMessages = 110012,

        /// <summary>
        /// 用户的应用信息发生变化通知
        /// </summary>
        UserApplicationChangedNotification = 110013,

        /// <summary>
        /// 指定用户账号不存在
        /// </summary>
        AccountsIsNotExisting = 110014,

        /// <summary>
        /// IUS用户账号集合
        /// </summary>
        AccountIds = 110015,

        /// <summary>
        /// 用户Id，通常也是账号Id
        /// </summary>
        UserId = 110016,

        /// <summary>
        /// 昵称
        /// </summary>
        NickName = 110017,

        /// <summary>
        /// 性别
        /// </summary>
        GenderType = 110018,

        /// <summary>
        /// 地区
        /// </summary>
        Region = 110019,

        /// <summary>
        /// 医院
        /// </summary>
        Hosptial = 110020,

        /// <summary>
        /// 科室
        /// </summary>
        Department = 110021,

        /// <summary>
        /// 用户信息
        /// </summary>
        UserInfo = 110022,

        /// <summary>
        /// 更新用户信息
        /// </summary>
        UpdateUserInfo = 110023,

        /// <summary>
        /// 真实姓名
        /// </summary>
        Name = 110024,

        /// <summary>
        /// 用户类型 
        /// </summary>
        UserType = 110025,

        /// <summary>
        /// 收到已添加第三方账户重复的返回
        /// </summary>
        DuplicatedAccountResult = 110026,

        /// <summary>
        /// 发送消息的用户Id集合
        /// </summary>
        SourceUserId = 110027,

        /// <summary>
        ///  接收消息的用户Id集合
        /// </summary>
        TargetUserId = 110028,

        /// <summary>
        /// 备注名
        /// </summary>
        RemarkName = 110029,

        /// <summary> 
        /// 根据两个账户的id去添加一个备注
        /// </summary>
        AddRemarkInfoRequest = 110030,

        /// <summary>
        /// 更新备注信息请求
        /// </summary>
        UpdateRemarkInfoRequest = 110031,

        /// <summary>
        /// 获取备注信息的请求
        /// </summary>
        GetRemarkInfoRequest = 110032,

        /// <summary>
        /// 备注id
        /// </summary>
        RemarkId = 110033,

        /// <summary>
        /// 添加备注信息的返回
        /// </summary>
        AddRemarkInfoResult = 110034,

        /// <summary>
        /// 获取备注信息的返回
        /// </summary>
        GetRemarkInfoResult = 110035,

        /// <summary>
        /// 收到用户密码被管理员重置
        /// </summary>
        UserPasswordChangedByAdmin = 110036,

        /// <summary>
        /// 收到更改好友备注名的推送
        /// </summary>
        ChangeFriendRemarkNotification = 110037,

        /// <summary>
        /// 修改用户请求登录密码请求
        /// </summary>
        ChangePasswordRequest = 110038,

        /// <summary>
        /// 用户原先的登录密码错误
        /// </summary>
        OriginalPassword = 110039,

        /// <summary>
        /// 用户原先的登录密码错误的返回
        /// </summary>
        OriginalPasswordErrorResult = 110040,

        /// <summary>
        /// 查找可用游客账户请求
        /// </summary>
        FindAvailableVisitorAccountRequest = 110041,

        /// <summary>
        /// 用户账户Id集合
        /// </summary>
        UserIds = 110042,

        /// <summary>
        /// 查找可用游客账户结果
        /// </summary>
        FindAvailableVisitorAccountResult = 110043,

        /// <summary>
        /// 会话Id
        /// </summary>
        SessionId = 110044,

        /// <summary>
        /// 游客账户已被使用
        /// </summary>
        VisitorAccountHasBeenUserd = 110045,

        /// <summary>
        /// 更新游客账户信息请求
        /// </summary>
        UpdateVisitorInfoRequest = 110046,

        /// <summary>
        /// 动态Id
        /// </summary>
        DynamicId = 110047,

        /// <summary>
        /// 移除游客账户信息请求
        /// </summary>
        RemoveVisitorInfoRequest = 110048,

        /// <summary>
        /// 更新超期移除会话时间请求
        /// </summary>
        UpdateRemoveSessionTimeRequest = 110049,

        /// <summary>
        /// 增加游客账户请求
        /// </summary>
        AddVisitorsNotification = 110050,

        /// <summary>
        /// 用户查看账户详情信息的请求
        /// </summary>
        GetAccountDetailInfo = 110051,

        /// <summary>
        /// 用户查看账户详情信息的请求的返回
        /// </summary>
        GetAccountDetailInfoSuccess = 110052,

        /// <summary>
        /// 获取用户信息的请求
        /// </summary>
        GetUsersInfoRequest = 110053,

        /// <summary>
        /// 获取的用户信息返回
        /// </summary>
        GetUsersInfoResult = 110054,

        /// <summary>
        /// 搜索的关键词
        /// </summary>
        SearchString = 110055,

        /// <summary>
        /// 关键词查官下班用户返回的用户集
        /// </summary>
        SearchUsersMessage = 110056,

        /// <summary>
        /// 重置用户密码请求
        /// </summary>
        ResetUserPasswordRequest = 110057,

        /// <summary>
        /// 账户信息
        /// </summary>
        AccountInfo = 110058,

        /// <summary>
        /// 2.0.2.27版本获取账户详情请求消息
        /// </summary>
        GetAccountDetailInfo2 = 110059,

        /// <summary>
        /// 2.0.2.27版本获取账户详情请求
        /// </summary>
        NewGetAccountDetailInfoRequest = 110060,

        /// <summary>
        /// 2.0.2.27版本获取账户详情返回
        /// </summary>
        NewGetAccountDetailInfoSuccess = 110061,

        /// <summary>
        /// 2.1.0.56版本获取账户详情请求消息
        /// </summary>
        GetAccountDetailInfo3 = 110062,

        /// <summary>
        /// 2.1.0.56版本获取账户详情返回
        /// </summary>
        GetAccountDetailInfoSuccess3 = 110063,

        /// <summary>
        /// 2.1.2.72版本获取账户详情请求消息
        /// </summary>
        GetAccountDetailInfo4 = 110064,

        /// <summary>
        /// 2.1.2.72版本获取账户详情返回
        /// </summary>
        GetAccountDetailInfoSuccess4 = 110065,

        /// <summary>
        /// 医院信息
        /// </summary>
        HospitalMessage = 110066,

        /// <summary>
        /// 下级医院
        /// </summary>
        LowerHospitals = 110067,

        /// <summary>
        /// 上级医院
        /// </summary>
        SuperiorHospitals = 110068,

        /// <summary>
        /// 2.2.2.23版本获取账户详情请求消息
        /// </summary>
        GetAccountDetailInfo5 = 110069,

        /// <summary>
        /// 2.2.2.23版本获取账户详情返回
        /// </summary>
        GetAccountDetailInfoSuccess5 = 110070,

        /// <summary>
        /// 获取第几页数据，用于分页查询
        /// </summary>
        PageIndex = 110071,

        /// <summary>
        /// 获取一页的数据多少值
        /// </summary>
        PageSize = 110072,

        /// <summary>
        /// 获取关键字
        /// </summary>
        Keyword = 110073,

        /// <summary>
        /// 获取用户信息请求Version2
        /// </summary>
        GetUsersInfoRequest2 = 110074,

        /// <summary>
        /// 获取的用户信息返回Version2
        /// </summary>
        GetUsersInfoResult2 = 110075,

        /// <summary>
        /// 获取用户组信息请求
        /// </summary>
        GetUserGroupsInfoRequest = 110076,

        /// <summary>
        /// 获取用户组信息返回
        /// </summary>
        GetUserGroupsInfoResult = 110077,

        // Tags of the newer client messages (the client layer's requests, replies and notifications).
        FindScreenshotOrganizationRequest,
        FindScreenshotOrganizationResult,
        Organizations,
        GetAccountDetailInfoRequest8,
        GetAccountDetailInfoRequest8AccountId,
        GetAccountDetailInfoSuccess8,
        ElectronSignUrl,
        ReportTemplates,
        FullName,
        Avatar,
        SmallAvatar,
        Phone,
        Email,
        Hospital,
        UserPermission,
        RoleType,
        ConsultationRoleType,
        TrainingRoleType,
        AssignedTerminals,
        AssignedOrganizations,
        DefaultTemplateId,
        ReportTemplateInfoMessage,
        Id,
        ReportTemplateName,
        ReportTemplateUrl,
        ScreenshotOrganizationMessage,
        OrganizationId,
        Description,
        ShiftMessage,
        Day,
        NeedToWork,
        SortExpertMessage,
        HospitalId,
        Sort,
        UserName,
        ShowName,
    }
}
