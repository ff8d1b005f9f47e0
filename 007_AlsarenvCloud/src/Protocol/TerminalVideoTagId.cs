namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag编码
    /// </summary>
    enum TerminalVideoTagId
    {
        // 开启视频结果
        StartPushStreamResult = 180001,
        // 停止视频结果
        StopPushStreamResult = 180002,
        // 停止视频通知
        StopPushStreamNotification = 180003,
        // 开始视频请求
        StartPushStreamNotification = 180004,
        // 用户Id
        UserId = 180005,
        // 终端Id
        TerminalId = 180006,
        // 频道Id
        ChannelId = 180007,
        // 开启视频状态
        OpenVideoStatus = 180008,
        // 开启视频状态
        StartPushStreamStatus = 180009,
        // 停止视频状态
        StopPushStreamStatus = 180010,
        // 终端集合
        Terminals = 180011,
        // Url地址
        Url = 180012,
        // 描述
        Description = 180013,
        // 频道信息
        ChannelInformationMessage = 180014,
        // 频道描述
        ChannelDescription = 180015,
        // 频道集合
        Channels = 180016,
        // 推送状态
        PushStreamStatus = 180017,
        // 开始推送状态集合
        StartPushStreamStatusList = 180018,
        // 用户来源
        UserSource = 180019,
        // 终端来源
        TerminalSource = 180020,
        // 超声教学通知
        UltrasonicTeachingNotification = 180021
    }
}
