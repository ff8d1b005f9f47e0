/*
 * Numbers the tags of the training-course messages: course lookup and filtering, applying and
 * signing up, starting and ending a class, speaking state, assistants and guests, channels and
 * live state, meeting rooms and course promotion. Members through GetCourseInfoResult2 carry
 * explicit values from 290001 to 290139. The members after it have none, so C# gives each the
 * previous value plus one, starting with CredentialCode at 290140. In that tail, a tag's number
 * comes only from its position, and no tail value can collide with an explicit one.
 */
namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag编码
    /// </summary>
    enum TrainingTagId
    {
        // Id
        Id = 290001,
        // 课程Id
        CourseId = 290002,
        // 学生Id
        StudentId = 290003,
        // 课程信息
        CourseInfo = 290004,
        // 名称
        Name = 290005,
        // 简要信息
        Information = 290006,
        // 价格
        Price = 290007,
        // 状态
        State = 290008,
        // 开始时间
        StarTime = 290009,
        // 持续时间
        Duration = 290010,
        // 截止时间
        Deadline = 290011,
        // 申请状态
        ApplyState = 290012,
        // 教师Id
        TeacherId = 290013,
        // 教师姓名
        TeacherName = 290014,
        // 昵称
        NickName = 290015,
        // 名字
        FirstName = 290016,
        // 姓氏
        LastName = 290017,
        // 简介
        Introduction = 290018,
        // 小头像
        SmallAvatar = 290019,
        // 学生姓名
        StudentName = 290020,
        // 课程集合
        Courses = 290021,
        // 课程Id集合
        CourseIds =290022,
        // 学生Id集合
        StudentIds = 290023,
        // 学生状态
        StudentState = 290024,
        // 助手Id
        AssistantId = 290025,
        // 上传Url
        UpLoadUrl = 290026,
        // 下载Url
        DownLoadUrl = 290027,
        // 操作人Id
        OperatorId = 290028,
        // 群Id
        GroupId = 290029,
        // 会话Id
        ConversationId = 290030,
        // 频道信息
        ChannelMessage = 290031,
        // 课程信息
        CourseMessage = 290032,
        // 教师信息
        TeacherMessage = 290033,
        // 课程信息集合
        CourseMessages = 290034,
        // 申请课程请求
        ApplyCourseRequest = 290035,
        // 预约课程请求
        SignUpCourseRequest = 290036,
        // 取消预约课程请求
        CancelSignedUpCourseRequest = 290037,
        // 获取课程返回
        GetCoursesSuccess = 290038,
        // 成功申请课程返回
        ApplyCourseSuccess = 290039,
        // 查找已预约课程请求
        FindSignedUpCoursesRequest = 290040,
        // 查找全部课程请求
        FindAllCoursesRequest = 290041,
        // 查找已申请课程请求
        FindAppliedCoursesRequest = 290042,
        // 查找未开始课程请求
        FindNotStartedCoursesRequest = 290043,
        // 更改课程状态请求
        ChangeCourseStateRequest = 290044,
        // 更改课程信息请求
        ChangeCourseInfoRequest = 290045,

        // 删除已申请课程请求
        DeleteAppliedCoursesRequest = 290046,

        // 更改课程申请状态请求
        ChangeCourseApplyStateRequest = 290047,

        // 开始课程请求
        StartCourseRequest = 290048,

        // 结束课程请求
        FinishCourseRequest = 290049,

        // 修改学生发言状态请求
        SetStudentSpeakingStateRequest = 290050,

        // 设置助教请求
        SetAssistantRequest = 290051,

        // 开始课程返回
        StartCourseResult = 290052,

        // 学生进入通知
        StudentEnterNotification = 290053,

        // 学生离开通知
        StudentLeaveNotification = 290054,

        // 进入课堂请求
        EnterClassRequest = 290055,

        // 离开课堂请求
        LeaveClassRequest = 290056,

        // 学员发言状态改变返回
        SpeakingStateChangeNotification = 290057,

        // 课程状态改变返回
        CourseStateChangedNotification = 290058,

        // 课程开始
        CourseStartedNotification = 290059,

        // 频道集合
        Channels = 290060,

        // 频道描述
        ChannelDescription = 290061,

        // 海报
        Poster = 290062,

        // Url地址
        Url = 290063,

        // 推送视频通知
        CourseStartPushNotification = 290064,

        // 拉取视频通知
        CourseStartPullNotification = 290065,

        // 分配或者取消助教请求
        AppointOrCancelAssistantRequest = 290066,

        // 是否为分配
        IsAppoint = 290067,

        // 获取课程存储服务器请求
        GetCourseStorageServerRequest = 290068,

        // 获取课程存储服务器返回
        GetCourseStorageServerResult = 290069,

        // 存储服务器Url
        StorageServerUrl = 290070,

        // 获取课程频道请求
        FindCourseChannelsRequest = 290071,

        // 获取课程频道返回
        FindCourseChannelsResult = 290072,

        // 是否为教师
        IsTeacher = 290073,

        // 是否为禁言
        IsNoSpeaking = 290074,

        // 是否为助教
        IsAssistant = 290075,

        // 学生信息
        StudentMessage = 290076,

        // 查找课程成员请求
        FindCourseMembersRequest = 290077,

        // 查找课程成员返回
        FindCourseMembersResult = 290078,

        // 学生集合
        Students = 290079,

        // 终端Id
        TerminalId = 290080,

        // 切换终端请求
        ChangeTerminalRequest = 290081,

        // 课程终端切换通知
        CourseTerminalChangeNotification = 290082,

        // 进入课堂结果
        EnterClassResult = 290083,

        // 账户Id
        AccountId = 290084,

        // 助教改变通知
        AssistantChangedNotification = 290085,

        // 全体禁言通知
        AllIsNoSpeakingNotification = 290086,

        // 是否全体禁言
        IsAllNoSpeaking = 290087,

        // 学生发言状态
        StudnetSpeakingStateMessage = 290088,

        // 学生发言状态集合
        StudnetSpeakingStateMessageList = 290089,

        // 教师已离开通知
        TeacherHasLeftNotification = 290090,

        // 页索引
        PageIndex = 290091,

        // 页大小
        PageSize = 290092,

        // 教师状态
        TeacherState = 290093,

        // 根据教师查找课程请求
        FindCoursesByTeacherRequest = 290094,

        // 查找关键字
        KeyWord = 290095,

        // 已预约学生通知
        SignedUpNotification = 290096,

        // 是否已预约
        IsSignedUp = 290097,

        // 课程过滤器集合。
        CourseFilters = 290098,

        // 课程过滤器。
        CourseFilter = 290099,

        // 会话名称
        ConversationName = 290100,

        // 负责人Id
        MasterId = 290101,

        // 根据创建者查找课程成员请求。
        FindCourseMembersByTeacherRequest = 290102,

        // 根据创建者查找课程成员返回。
        FindCourseMembersByTeacherResult = 290103,

        // 创建时间
        CreateTime = 290104,

        // 获取课程信息请求
        GetCourseInfoRequest = 290105,

        // 获取课程信息返回
        GetCourseInfoResult = 290106,

        // 搜索值
        SearchString = 290107,

        // 根据过滤器查找课程请求
        FindCoursesByFilterRequest = 290108,

        // 成员Id
        MemberId = 290109,

        // 修改直播可用性请求。
        ChangeLiveActiveRequest = 290110,
        // 直播模式
        LiveMode = 290111,
        // 是否可用
        IsActive = 290112,

        // 课程频道直播状态改变通知
        CourseChannelLiveStateChangedNotification = 290113,

        // 屏幕是否可用
        ScreenActive = 290114,
        // 摄像头是否可用
        CameraActive = 290115,
        // 终端是否可用
        TerminalActive = 290116,

        // 教师是否离线
        IsTeacherOffline = 290117,

       // 提前开始课程
        StartCourseInAdvanceRequest = 290118,
        // 是否提前开始
        StartInAdvance = 290119,

        // 修改直播数据源请求
        ChangeTerminalLiveActiveRequest = 290120,
       // 直播数据源类型
        LiveDataSourceType = 290121,

       // 课程终端直播状态改变通知
        CourseTerminalLiveStateChangedNotification = 290122,

       // 是否切换终端数据源
        IsSwitchTerminal = 290123,
       // 课程信息
        CourseMessage2 = 290124,
       // 根据过滤器查找课程请求
        FindCoursesByFilterRequest2 = 290125,
       // 获取课程返回
        GetCoursesSuccess2 = 290126,
       // 课程可用性
        CourseAvailability = 290127,
       // 货币类型
        CurrencyType = 290128,
       // 是否已付费
        IsPaid = 290129,
        // 浏览课程请求
        BrowseTrainingRequest = 290130,
        // 用户Id
        UserId = 290131,
        // 项目Id
        ItemId = 290132,
        // 培训课程类型
        TrainingType = 290133,
        // 批准申请课程请求
        ApplyPassedCourseRequest = 290134,
        // 批准申请课程返回
        ApplyPassedCourseSuccess = 290135,
        // 根据Id查找课程请求
        FindCourseByIdRequest = 290136,
        // 查找课程返回
        FindCourseByIdResult = 290137,
        // 获取课程信息请求2
        GetCourseInfoRequest2 = 290138,
        // 获取课程信息返回2
        GetCourseInfoResult2 = 290139,

        // Tags of the newer client messages (the client layer's requests, replies and notifications).
        CredentialCode,
        /// <summary>
        /// Gets 290141, one more than CredentialCode. Inserting a member anywhere above this point
        /// in the tail would shift this tag and every tag after it by one, so new tags go at the
        /// end of the enum.
        /// </summary>
        StartIndex,
        CourseMembers,
        TotalCount,
        /// <summary>
        /// The request is 290144 and AddCourseAssistantResult is 290145, with AddResult following
        /// at 290146; the pair stays one apart only while nothing is declared between them.
        /// </summary>
        AddCourseAssistantRequest,
        AddCourseAssistantResult,
        AddResult,
        AddCourseGuestRequest,
        AddCourseGuestResult,
        ChangeCourseInfoSuccess,
        IsSuccessed,
        ChangeCourseNoticeRequest,
        CourseNotice,
        CourseNoticeChangedNotification,
        CreateTrainingMeetingRoomRequest,
        /// <summary>
        /// RoomId is 290155, declared right after CreateTrainingMeetingRoomRequest (290154); the
        /// field tags in the tail are interleaved with the requests rather than grouped by kind.
        /// </summary>
        RoomId,
        InitiatorId,
        InitiatorName,
        Source,
        RoleType,
        PushLiveState,
        DeleteCourseAssistantRequest,
        DeleteCourseGuestRequest,
        EnterTrainingMeetingRoomRequest,
        MemberName,
        ExitTrainingMeetingRequest,
        ForceClosed,
        /// <summary>
        /// FindCourseAssistantRequest is 290167 and its result 290168, while Users at 290169 sits
        /// between this pair and FindCourseGuestRequest (290170).
        /// </summary>
        FindCourseAssistantRequest,
        FindCourseAssistantResult,
        Users,
        FindCourseGuestRequest,
        FindCourseGuestResult,
        FindCourseMeetingMembersRequest,
        FindCourseMeetingMembersResult,
        FindCourseOnLineMemberCountRequest,
        FindCourseOnLineMemberCountResult,
        /// <summary>
        /// Count is 290176, a separate tag from TotalCount at 290143 and from StudentsCount-style
        /// fields elsewhere; each name gets its own number.
        /// </summary>
        Count,
        FindValuableSecoundCategoriesRequest,
        CategoryId,
        FindVideoSecoundCategoriesResult,
        VideoSecoundCategories,
        FindVideosBySecoundCategoryIdRequest,
        SecoundCategoryId,
        /// <summary>
        /// GetCoursePromotionRequest is 290183 and GetCoursePromotionResult 290185, because
        /// LanguageType takes 290184 between them.
        /// </summary>
        GetCoursePromotionRequest,
        LanguageType,
        GetCoursePromotionResult,
        CourseLink,
        /// <summary>
        /// QrCodeBytes is 290187 and PosterBytes 290188, both distinct from the explicit Poster tag
        /// at 290062.
        /// </summary>
        QrCodeBytes,
        PosterBytes,
        OperateCoursetMeetingMembersRequest,
        OperateType,
        /// <summary>
        /// MeetingMemberIdsItem is 290191 and MeetingMemberIds 290192.
        /// AssistantIdsItem/AssistantIds (290213/290214) and GuestIdsItem/GuestIds (290215/290216)
        /// repeat this adjacent item-then-collection pairing.
        /// </summary>
        MeetingMemberIdsItem,
        MeetingMemberIds,
        OperateCoursetMeetingMembersResult,
        TrainingMeetingShareViewRequest,
        SetShareStates,
        ShareType,
        /// <summary>
        /// LoginSource is 290197 here; TerminalTeachingTagId has a LoginSource at 410015, but
        /// members of different enums share nothing beyond the name.
        /// </summary>
        LoginSource,
        TrainingMemberStatesMessage,
        TrainingTerminalStatesMessage,
        TerminalLiveState,
        UpdateTrainingMeetingMemberDeviceStatesRequest,
        UserInfoMessage,
        FullName,
        Phone,
        Email,
        VideoSecoundCategoryMessage,
        /// <summary>
        /// ApplyCourseRequest1 is 290207, a tag separate from ApplyCourseRequest at 290035. Enum
        /// member names must be unique, so a numeric suffix is what lets both coexist.
        /// </summary>
        ApplyCourseRequest1,
        ApplyPassedCourseRequest1,
        CourseMemberMessage,
        CourseRole,
        /// <summary>
        /// CourseMessage3 is 290211, alongside CourseMessage at 290032 and CourseMessage2 at
        /// 290124; all three remain separate tags.
        /// </summary>
        CourseMessage3,
        MyCourseRole,
        AssistantIdsItem,
        AssistantIds,
        GuestIdsItem,
        GuestIds,
        ChannelDatas,
        /// <summary>
        /// FindCourseByIdRequest1 and FindCourseByIdResult1 are 290218 and 290219, distinct from
        /// the explicit FindCourseByIdRequest and FindCourseByIdResult at 290136 and 290137.
        /// </summary>
        FindCourseByIdRequest1,
        FindCourseByIdResult1,
        /// <summary>
        /// FindCoursesByFilterRequest3 is 290220 and GetCoursesSuccess3 is 290221, next to the
        /// earlier versions at 290108/290125 and 290038/290126.
        /// </summary>
        FindCoursesByFilterRequest3,
        GetCoursesSuccess3,
        TrainingMeetingShareViewResult,
        /// <summary>
        /// LiveTerminals is 290223, the highest value in the enum; a member appended after it would
        /// take 290224.
        /// </summary>
        LiveTerminals,
    }
}
