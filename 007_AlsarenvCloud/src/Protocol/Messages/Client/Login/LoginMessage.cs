/*
 * Binds client-side login, logoff and heartbeat messages to their protocol ids. The request
 * classes inherit their fields from shared LoginRequest, LoginRequest2 and LogoffRequest types,
 * and their constructors set Type to LoginType.User. The result classes only attach a class tag to
 * the shared result types and add nothing. The heartbeat request carries the session id that a
 * successful login returns.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Login;

namespace Alsaren.vCloud.Protocol.Messages.Client.Login
{
    #region 登录请求2
    [MessageClass(LoginTagId.Login2)]
    public class ClientLoginRequest2 : LoginRequest2
    {

        /// <summary>
        /// Type is set in the constructor, so every new instance starts as a user login; an object
        /// initializer runs after this and can still override it.
        /// </summary>
        public ClientLoginRequest2()
        {
            Type = LoginType.User;
        }
    }
    #endregion

    #region 登录请求
    [MessageClass(LoginTagId.Login)]
    public class ClientLoginRequest : LoginRequest
    {

        /// <summary>
        /// Same default as ClientLoginRequest2, for the first login message format.
        /// </summary>
        public ClientLoginRequest()
        {
            Type = LoginType.User;
        }
    }
    #endregion

    #region 登录结果2
    [MessageClass(LoginTagId.LoginResult2)]
    class ClientLoginResult2 : LoginResult2
    {
        /// <summary>
        /// Adds no fields; it exists so the shared LoginResult2 layout can be matched by the
        /// LoginResult2 class tag.
        /// </summary>
        public ClientLoginResult2()
        {

        }
    }
    #endregion

    #region 登录结果

    [MessageClass(LoginTagId.LoginResult)]
    class ClientLoginResult : LoginResult
    {
        /// <summary>
        /// Adds no fields; it only ties LoginResult to its class tag.
        /// </summary>
        public ClientLoginResult()
        {

        }
    }
    #endregion

    #region 登出请求
    [MessageClass(LoginTagId.Logoff)]
    class ClientLogoffRequest : LogoffRequest
    {
        /// <summary>
        /// Logoff requests built here also start with Type set to LoginType.User.
        /// </summary>
        public ClientLogoffRequest()
        {
            Type = LoginType.User;
        }
    }
    #endregion

    #region 登出结果
    [MessageClass(LoginTagId.LogoffResult)]
    class ClientLogoffResult : LogoffResult
    {
        public ClientLogoffResult()
        {
        }
    }
    #endregion

    #region 心跳请求
    [MessageClass(LoginTagId.Hartrate)]
    class HeartRateRequest : ClientRequestMessage
    {
        /// <summary>
        /// 会话Id
        /// 登录认证成功后后返回来的Id，每次请求的时候携带该会话id
        /// </summary>
        [MessageMember(LoginTagId.AccountSessionId)]
        public string AccountSessionId { get; set; }

        /// <summary>
        /// Reads AccountSessionId from the field tagged LoginTagId.AccountSessionId; a heartbeat
        /// carries no other member.
        /// </summary>
        public static HeartRateRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<HeartRateRequest>(message);
        }
    }
    #endregion
}
