/*
 * Gives each tag of the terminal teaching messages a fixed number from 410001 to 410028. The tags
 * cover teaching login and logoff requests and results, the unique-code exchange and scan
 * notification, the teaching storage-server lookup, and teaching-record upload, plus the field
 * tags these carry. Every member has an explicit value, so moving declarations around never
 * changes a number.
 */
namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag编码
    /// </summary>
    enum TerminalTeachingTagId
    {
        // 学生Id
        StudentId = 410001,

        // 添加教学记录数据请求
        AddTeachingRecordDatasRequest = 410002,
        // 添加教学记录数据返回
        AddTeachingRecordDataSuccess = 410003,

        // 终端数据Id
        TerminalDataId = 410004,
        // 数据类型
        DataType = 410005,
        // 目标应用程序
        Application = 410006,
        // 图片文件标识。
        ImageFileToken = 410007,

        // 获取教学存储服务器请求
        GetTeachingStorageServerRequest = 410008,
        // 获取教学存储服务器返回
        GetTeachingStorageServerResult = 410009,

        // 服务器Url
        ServerUrl = 410010,

        //终端教学登录请求
        TerminalTeachingLoginRequest = 410011,
        //终端Id
        TerminalId = 410012,
        //用户名
        UserName = 410013,
        //登录密码
        UserPassword = 410014,
        //登录源
        LoginSource = 410015,
        //登录类型
        LoginType = 410016,

        //终端教学退出请求
        TerminalTeachingLogoffRequest = 410017,
        //账户Id
        AccountId = 410018,
        //教学账户被替换通知
        TeachingAccountReplacedNotification = 410019,
        //终端教学登录响应
        TerminalTeachingLoginResult = 410020,
        //退出状态
        LogoffStatus = 410021,
        //登录状态
        LoginStatus = 410022,
        //终端教学退出响应
        TerminalTeachingLogoffResult = 410023,
        //获取终端登录相关唯一码请求
        GetTeachingUniqueCodeRequest =410024,
        //唯一码
        UniqueCode = 410026,
        // 获取终端登录相关唯一码响应
        GetTeachingUniqueCodeResult = 410025,
        //教学扫描成功通知
        TeachingScanSuccessNotification=410027,
        /// <summary>
        /// Takes 410028, the next number after the scan notification's 410027. The unique-code
        /// result holds 410025 and the unique code 410026, even though their declarations appear in
        /// the opposite order.
        /// </summary>
        AccountName = 410028,
    }
}
