namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    /// <summary>
    /// 课程详情类型
    /// </summary>
    public enum CourseDetailItemType
    {
        /// <summary>
        /// 名称
        /// </summary>
        Name,
        /// <summary>
        /// 介绍
        /// </summary>
        Information,
        /// <summary>
        /// 价格
        /// </summary>
        Price,
        /// <summary>
        /// 状态
        /// </summary>
        State,
        /// <summary>
        /// 开始时间
        /// </summary>
        StarTime,
        /// <summary>
        /// 持续时间
        /// </summary>
        Duration,
        /// <summary>
        /// 截止时间
        /// </summary>
        Deadline,
        /// <summary>
        /// 报名状态
        /// </summary>
        ApplyState,
        /// <summary>
        /// 讲师编号
        /// </summary>
        TeacherId,
        /// <summary>
        /// 讲师名字
        /// </summary>
        TeacherName,
        /// <summary>
        /// 讲师昵称
        /// </summary>
        NickName,
        /// <summary>
        /// 讲师别名
        /// </summary>
        SecondName,
        /// <summary>
        /// 讲师头像
        /// </summary>
        SmallAvatar,
        /// <summary>
        /// 讲师介绍
        /// </summary>
        Introduction,
        /// <summary>
        /// 课程海报
        /// </summary>
        Poster,
        /// <summary>
        /// 屏幕频道信号存在
        /// </summary>
        ScreenChannelActive,
        /// <summary>
        /// 摄像头频道信号存在
        /// </summary>
        CameraChannelActive,
        /// <summary>
        /// 终端频道信号存在
        /// </summary>
        TerminalChannelActive,
        /// <summary>
        /// 讲师状态
        /// </summary>
        TeacherState,
        /// <summary>
        /// 直播视频源类型  //摄像头 屏幕信号 虚拟终端
        /// </summary>
        TeminalLiveDataSourceType,
        /// <summary>
        /// 当前终端编号
        /// </summary>
        TerminalId,
        /// <summary>
        /// 课程是否可用 默认可用
        /// </summary>
        CourseAvailability,
        /// <summary>
        /// 凭证编号
        /// </summary>
        CredentialCode,
    }
}
