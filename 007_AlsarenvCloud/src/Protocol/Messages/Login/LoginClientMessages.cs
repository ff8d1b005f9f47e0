/*
 * Declares the login-stage shapes: register config lookup, home page domain lookup, server lookup
 * by account, the GetTowFactor code request, the auth type query, and the login request itself.
 * Requests derive from ClientRequestMessage, while replies and items derive from
 * DictionaryMessage, and every class and property is bound to a LoginTagId. Most requests have a
 * matching Result class here. The only nested item is RegisterConfigMessage, listed inside
 * FindRegisterConfigsResult. Every Convert passes a received Message to
 * DictionaryMessage.ConvertToMessage with its own type.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Login
{
    /// <summary>
    /// Request: find register configs.
    /// </summary>
    [MessageClass(LoginTagId.FindRegisterConfigsRequest)]
    public class FindRegisterConfigsRequest : ClientRequestMessage
    {
        /// <summary>
        /// With no members, the request tag alone asks for the configs.
        /// </summary>
        public static FindRegisterConfigsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindRegisterConfigsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find register configs.
    /// </summary>
    [MessageClass(LoginTagId.FindRegisterConfigsResult)]
    public class FindRegisterConfigsResult : DictionaryMessage
    {
        /// <summary>
        /// The item tag is also RegisterConfigMessage's MessageClass tag, which links each entry to
        /// that class.
        /// </summary>
        [MessageListMember(LoginTagId.RegisterConfigs, LoginTagId.RegisterConfigMessage)]
        public List<RegisterConfigMessage> RegisterConfigs { get; set; }

        public static FindRegisterConfigsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindRegisterConfigsResult>(message);
        }
    }

    /// <summary>
    /// Request: get home page domain.
    /// </summary>
    [MessageClass(LoginTagId.GetHomePageDomainRequest)]
    public class GetHomePageDomainRequest : ClientRequestMessage
    {
        public static GetHomePageDomainRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetHomePageDomainRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get home page domain.
    /// </summary>
    [MessageClass(LoginTagId.GetHomePageDomainResult)]
    public class GetHomePageDomainResult : DictionaryMessage
    {
        /// <summary>
        /// The domain comes back as a single string.
        /// </summary>
        [MessageMember(LoginTagId.Domain)]
        public string Domain { get; set; }

        public static GetHomePageDomainResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetHomePageDomainResult>(message);
        }
    }

    /// <summary>
    /// Request: get specified url by account info.
    /// </summary>
    [MessageClass(LoginTagId.GetSpecifiedUrlByAccountInfoRequest)]
    public class GetSpecifiedUrlByAccountInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// The account name and AccountType are sent together. AccountType reuses the LoginType
        /// enum that LoginRequest4 sends as Type.
        /// </summary>
        [MessageMember(LoginTagId.Name)]
        public string Name { get; set; }

        [MessageMember(LoginTagId.AccountType)]
        public LoginType AccountType { get; set; }

        public static GetSpecifiedUrlByAccountInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetSpecifiedUrlByAccountInfoRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get specified url by account info.
    /// </summary>
    [MessageClass(LoginTagId.GetSpecifiedUrlByAccountInfoResult)]
    public class GetSpecifiedUrlByAccountInfoResult : DictionaryMessage
    {
        /// <summary>
        /// The reply pairs a server name with its URL, both as strings.
        /// </summary>
        [MessageMember(LoginTagId.ServerName)]
        public string ServerName { get; set; }

        [MessageMember(LoginTagId.ServerUrl)]
        public string ServerUrl { get; set; }

        public static GetSpecifiedUrlByAccountInfoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetSpecifiedUrlByAccountInfoResult>(message);
        }
    }

    /// <summary>
    /// Request: get tow factor verify code client.
    /// </summary>
    [MessageClass(LoginTagId.GetTowFactorVerifyCodeClientRequest)]
    public class GetTowFactorVerifyCodeClientRequest : ClientRequestMessage
    {
        /// <summary>
        /// Only the account name is sent with this request.
        /// </summary>
        [MessageMember(LoginTagId.Name)]
        public string Name { get; set; }

        public static GetTowFactorVerifyCodeClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetTowFactorVerifyCodeClientRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get tow factor verify code client.
    /// </summary>
    [MessageClass(LoginTagId.GetTowFactorVerifyCodeClientResult)]
    public class GetTowFactorVerifyCodeClientResult : DictionaryMessage
    {
        /// <summary>
        /// IsSuccess is a bool, so it never reads as null and starts false on a new instance.
        /// </summary>
        [MessageMember(LoginTagId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static GetTowFactorVerifyCodeClientResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetTowFactorVerifyCodeClientResult>(message);
        }
    }

    /// <summary>
    /// Request: get user login auth type.
    /// </summary>
    [MessageClass(LoginTagId.GetUserLoginAuthTypeRequest)]
    public class GetUserLoginAuthTypeRequest : ClientRequestMessage
    {
        [MessageMember(LoginTagId.Name)]
        public string Name { get; set; }

        public static GetUserLoginAuthTypeRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUserLoginAuthTypeRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get user login auth type.
    /// </summary>
    [MessageClass(LoginTagId.GetUserLoginAuthTypeResult)]
    public class GetUserLoginAuthTypeResult : DictionaryMessage
    {
        /// <summary>
        /// The reply gives a LoginAuthType and a phone string together under separate tags.
        /// </summary>
        [MessageMember(LoginTagId.AuthType)]
        public LoginAuthType AuthType { get; set; }

        [MessageMember(LoginTagId.Phone)]
        public string Phone { get; set; }

        public static GetUserLoginAuthTypeResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUserLoginAuthTypeResult>(message);
        }
    }

    /// <summary>
    /// login request4.
    /// </summary>
    [MessageClass(LoginTagId.LoginRequest4)]
    public class LoginRequest4 : ClientRequestMessage
    {
        /// <summary>
        /// Several property names differ from their tags: Name from UserName, Password from
        /// UserPassword, Source from LoginSource, Force from ForceLogin and Type from LoginType.
        /// The attribute binds the tag, not the property name.
        /// </summary>
        [MessageMember(LoginTagId.UserName)]
        public string Name { get; set; }

        [MessageMember(LoginTagId.UserPassword)]
        public string Password { get; set; }

        [MessageMember(LoginTagId.LoginSource)]
        public LoginSource Source { get; set; }

        [MessageMember(LoginTagId.ClientId)]
        public string ClientId { get; set; }

        /// <summary>
        /// VerifyCode travels in the same request as the password, as a separate string tag.
        /// </summary>
        [MessageMember(LoginTagId.VerifyCode)]
        public string VerifyCode { get; set; }

        [MessageMember(LoginTagId.ClientVersion)]
        public string ClientVersion { get; set; }

        /// <summary>
        /// Force is a bool under the ForceLogin tag and starts false on a new instance.
        /// </summary>
        [MessageMember(LoginTagId.ForceLogin)]
        public bool Force { get; set; }

        [MessageMember(LoginTagId.LoginType)]
        public LoginType Type { get; set; }

        public static LoginRequest4 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LoginRequest4>(message);
        }
    }

    /// <summary>
    /// Item: register config.
    /// </summary>
    [MessageClass(LoginTagId.RegisterConfigMessage)]
    public class RegisterConfigMessage : DictionaryMessage
    {
        /// <summary>
        /// One Code and Value pair of strings, as listed in
        /// FindRegisterConfigsResult.RegisterConfigs.
        /// </summary>
        [MessageMember(LoginTagId.Code)]
        public string Code { get; set; }

        [MessageMember(LoginTagId.Value)]
        public string Value { get; set; }

        public static RegisterConfigMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RegisterConfigMessage>(message);
        }
    }
}
