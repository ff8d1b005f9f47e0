/*
 * Numbers the tags of the video messages: adding, uploading and finding videos, video categories,
 * prices and paid users, and browse records, plus the field tags these carry. Members up to
 * OnlineMinutes hold explicit values from 320001 to 320094. The rest take implicit values, each
 * one more than the previous, starting with AddFinishedVideoUserIdRequest at 320095. Their numbers
 * therefore depend on declaration order, and inserting a member into that tail shifts every later
 * tag.
 */
namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag编码
    /// </summary>
    enum VideoTagId
    {
        // 视频Id
        Id = 320001,
        // 视频信息
        VideoInfo = 320002,
        // 添加视频请求
        AddVideoRequest = 320003,
        // 添加视频结果
        AddVideoResult = 320004,
        // 上传视频信息
        UploadVideoMessage = 320005,
        // 上传视频相关课程信息
        UploadVideoLinkCourseInfoMessage = 320006,
        // 视频海报
        VideoPoster = 320007,
        // 视频顺序
        VideoImportance = 320008,
        // 视频权限
        VideoPermissions = 320009,
        // 上传视频相关课程信息集合
        UploadVideoLinkCourseMessages = 320010,
        // 视频地址
        VideoUrl =320011,
        // 名称
        Name = 320012,
        // 标题
        Title = 320013,
        // 持续时间
        Duration = 320014,
        // 创建时间
        CreateTime = 320015,
        // 更新时间
        UpdateTime = 320016,
        // 创建用户Id
        CreateUserId = 320017,
        // 用户Id
        UserId = 320018,
        // 用户Id集合
        UserIds = 320019,
        // 视频过滤器
        VideoFilter =320020,
        // 关键字
        Keyword = 320021,
        // 根据用户Id查找视频请求
        FindVideosByUserIdRequest = 320022,
        // 上传视频信息集合
        UploadVideoMessages = 320023,
        // 根据用户Id查找视频返回
        FindVideosByUserIdResult = 320024,
        // 页数
        PageIndex =320025,
        // 页大小
        PageSize = 320026,
        // 描述
        Description = 320027,
        // 查找视频返回
        FindVideosResult =320028,
        // 查找视频请求
        FindVideosRequest =320029,
        // 查找视频响应
        FindVideoResult =320030,
        // 查找视频请求
        FindVideoRequest =320031,
        // 移除视频请求
        RemoveVideoRequest = 320032,
        // 上传视频用户信息
        UploadVideoUserInfoMessage =320033,
        // 上传视频用户信息集合
        UploadVideoUserInfoMessages = 320034,

        // 查找功能请求。
        FindFeaturesRequest = 320035,
        // 查找功能返回。
        FindFeaturesResult = 320036,
        // 功能表单模型。
        Feature = 320037,
        // 功能集合。
        Features = 320038,
        // 获取上传视频设置请求。
        GetUploadVideoSettingRequest = 320039,
        // 获取上传视频设置返回。
        GetUploadVideoSettingResult = 320040,
        // 视频存储提供者。
        StorageProvide = 320041,
        // 设置信息。
        SettingInfo = 320042,
        // 查找所有视频分类请求
        FindAllVideoCategoriesRequest = 320043,
        // 查找有价值视频分类
        FindValuableVideoCategoriesRequest = 320044,
         // 视频分类表单信息模型。
        VideoCategoryMessage = 320045,
        // 查找视频分类返回
        FindVideoCategoriesResult = 320046,
        // 视频分类集合。
        VideoCategories = 320047,
        // 上传视频和分类表单信息。
        UploadVideoAndCategoryMessage = 320048,
        // 上传视频和分类请求
        UploadVideoAndCategoryRequest = 320049,
        // 查找视频和分类请求
        FindVideoAndCategoryRequest = 320050,
        // 查找视频和分类返回
        FindVideoAndCategoryResult = 320051,
        // 根据视频分类查找视频请求
        FindVideosByCategoryIdRequest = 320052,
        // 分类Id。
        CategoryId = 320053,
        // 货币类型
        CurrencyType = 320054,
        // 价格
        Price = 320055,
        // 上传视频请求2
        UploadVideoRequest2 = 320056,
        // 查找视频请求2
        FindVideoRequest2 = 320057,
        // 查找视频响应2
        FindVideoResult2 = 320058,
        // 是否选择
        IsSelected = 320059,
        // 视频分类表单信息模型2。
        VideoCategoryMessage2 = 320060,
        // 查找视频请求2
        FindVideosRequest2 = 320061,
        // 查找视频响应2
        FindVideosResult2 = 320062,
        // 上传视频信息2
        UploadVideoMessage2 = 320063,
        // 昵称
        NickName = 320064,
        // 名字
        FirstName = 320065,
        // 姓氏
        LastName = 320066,
        // 手机
        Phone = 320067,
        // 付款时间
        PaymentTime = 320068,
        // 付费用户表单信息
        PaidUserMessage = 320069,
        // 付费用户信息集合
        Users = 320070,
        // 查找视频付费用户信息请求。
        FindVideoPaidUsersRequest = 320071,
        // 查找视频付费用户信息返回
        FindVideoPaidUsersResult = 320072,
        // 根据用户Id查找视频请求2
        FindVideosByUserIdRequest2 = 320073,
        // 根据用户Id查找视频返回2
        FindVideosByUserIdResult2 = 320074,
        // 查找有价值视频分类请求2
        FindValuableVideoCategoriesRequest2 = 320075,
        // 是否已付费。
        IsPaid = 320076,
        // 视频大小
        VideoSize = 320077,
        // 查找视频请求3
        FindVideosRequest3 = 320078,
        // 查找视频返回3
        FindVideosResult3 = 320079,
        // 上传视频信息3
        UploadVideoMessage3 = 320080,
        // 浏览该视频的用户数量
        BrowsedUserCount = 320081,
        // 上传视频链接的项目信息
        UploadVideoLinkItemInfoMessage = 320082,
        // 上传视频链接的项目信息集合
        UploadVideoLinkItemInfoMessages = 320083,
        // 视频链接项目类型
        VideoLinkItemType = 320084,
        // 上传视频请求3
        UploadVideoRequest3 = 320085,
        // 查找视频请求3
        FindVideoRequest3 = 320086,
        // 查找视频响应3
        FindVideoResult3 = 320087,
        // 查找视频所有被浏览的用户请求。
        FindVideoAllBrowsedUsersRequest = 320088,
        // 查找视频被浏览的用户请求
        FindVideoBrowsedUsersRequest = 320089,
        // 查找视频被浏览的用户返回.
        FindVideoBrowsedUsersResult = 320090,
        // 浏览视频用户信息
        BrowsedUserMessage = 320091,
        // 全名
        FullName =320092,
        // 邮箱
        Email = 320093,
        // 在线时间
        OnlineMinutes = 320094,

        // Tags of the newer client messages (the client layer's requests, replies and notifications).
        AddFinishedVideoUserIdRequest,
        /// <summary>
        /// VideoId is 320096, a different tag from the explicit Id at 320001.
        /// </summary>
        VideoId,
        /// <summary>
        /// AddShareBestCaseRequest1 is 320097; the tags listed after it up to VideoToken (320103)
        /// follow it one by one.
        /// </summary>
        AddShareBestCaseRequest1,
        CreatorId,
        CreatorName,
        PosterToken,
        /// <summary>
        /// ImageTokensItem is 320101 and ImageTokens 320102, an adjacent item-then-collection pair
        /// like ClassIdsItem/ClassIds and LabelsItem/Labels further down.
        /// </summary>
        ImageTokensItem,
        ImageTokens,
        VideoToken,
        FileType,
        Permissions,
        BrowsedVideoRequest,
        ChangeVideoTeachingDocumentRequest,
        FileName,
        TeachingDocument,
        FindPaidVideoRequest,
        FindPaidVideoResult,
        Videos,
        FindStudentVideoRequest1,
        SortType,
        /// <summary>
        /// ClassIdsItem is 320115 and ClassIds 320116. TeachingTagId's members of the same names
        /// are 400170 and 400171, since each enum numbers its own members.
        /// </summary>
        ClassIdsItem,
        ClassIds,
        FindStudentVideoResult1,
        FindTeacherAllIncomeRequest,
        /// <summary>
        /// TeacherId is 320119 here, separate from TeacherId in TeachingTagId (400065) and
        /// TrainingTagId (290013).
        /// </summary>
        TeacherId,
        FindTeacherAllIncomeResult,
        Income,
        FindTeacherVideoRequest,
        FindTeacherVideoResult,
        /// <summary>
        /// PaidVideoInfoMessage is 320124, and the tags through IsNew (320134) follow it in order.
        /// </summary>
        PaidVideoInfoMessage,
        VideoName,
        CoverToken,
        Classes,
        Categories,
        TeacherName,
        PaidCount,
        /// <summary>
        /// VideoPrice is 320131, a separate tag from the explicit Price at 320055.
        /// </summary>
        VideoPrice,
        PaidAllAmount,
        BrowsedCount,
        IsNew,
        CanUploadDocument,
        /// <summary>
        /// LabelsItem is 320136 and Labels 320137.
        /// </summary>
        LabelsItem,
        Labels,
        /// <summary>
        /// IsFinished is 320138; TerminalTagId's IsFinished is 210033, an unrelated number in a
        /// different enum.
        /// </summary>
        IsFinished,
        StandardizedCategoryMessage,
        /// <summary>
        /// StandardizedClassMessage is 320140, the highest value in the enum; a member appended
        /// after it would take 320141 without shifting any existing tag.
        /// </summary>
        StandardizedClassMessage,
    }


}
