namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag编码
    /// </summary>
    enum TimeTagId
    {
        // 获取服务器时间
        GetServerTime = 300001,

        // 获取服务器时间成功
        GetServerTimeSuccess = 300002,
        // 当前服务器日期
        CurrentServerDateTime = 300003
    }
}
