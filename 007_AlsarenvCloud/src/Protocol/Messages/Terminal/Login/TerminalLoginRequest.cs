/*
 * Declares the tagged messages a terminal uses to log in and off: three new-style request
 * variants, a result carrying ids and a status, a logoff request, and thin subclasses that bind
 * the shared login, result and logoff messages to terminal class tags. Each attribute maps a
 * property to a tag id, and each static Convert rebuilds the typed message from a generic Message
 * through ConvertToMessage. Only the logoff subclass changes inherited state, setting its type to
 * terminal in its constructor.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Common;
using Alsaren.vCloud.Protocol.Messages.Login;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Login
{
    /// <summary>
    /// First request variant. Its member tags are the same as the other two variants', so only the
    /// class tag tells them apart when a message is received.
    /// </summary>
    [MessageClass(LoginTagId.NewTerminalLoginRequest)]
    class NewTerminalLoginRequest : ClientRequestMessage
    {
        [MessageMember(LoginTagId.UserName)]
        public string Name { get; set; }

        [MessageMember(LoginTagId.UserPassword)]
        public string Password { get; set; }

        [MessageMember(LoginTagId.SupportLive)]
        public bool SupportLive { get; set; }

        [MessageMember(LoginTagId.ClientId)]
        public string ClientId { get; set; }

        [MessageMember(LoginTagId.IsUserDefinedAccount)]
        public bool IsUserDefinedAccount { get; set; }
        [MessageMember(LoginTagId.LoginSource)]
        public LoginSource Source { get; set; }

        public static NewTerminalLoginRequest Convert(Message message) => ConvertToMessage<NewTerminalLoginRequest>(message);
    }

    /// <summary>
    /// Repeats every member and tag of NewTerminalLoginRequest rather than inheriting them, so a
    /// change to one variant leaves the others as they are.
    /// </summary>
    [MessageClass(LoginTagId.NewTerminalLoginRequest2)]
    class NewTerminalLoginRequest2 : ClientRequestMessage
    {
        [MessageMember(LoginTagId.UserName)]
        public string Name { get; set; }

        [MessageMember(LoginTagId.UserPassword)]
        public string Password { get; set; }

        [MessageMember(LoginTagId.SupportLive)]
        public bool SupportLive { get; set; }

        [MessageMember(LoginTagId.ClientId)]
        public string ClientId { get; set; }

        [MessageMember(LoginTagId.IsUserDefinedAccount)]
        public bool IsUserDefinedAccount { get; set; }
        [MessageMember(LoginTagId.LoginSource)]
        public LoginSource Source { get; set; }

        public static NewTerminalLoginRequest2 Convert(Message message) => ConvertToMessage<NewTerminalLoginRequest2>(message);

    }
    /// <summary>
    /// Third variant with the same member tags. A member that every variant must carry has to be
    /// added to each class separately.
    /// </summary>
    [MessageClass(LoginTagId.NewTerminalLoginRequest3)]
    class NewTerminalLoginRequest3 : ClientRequestMessage
    {
        [MessageMember(LoginTagId.UserName)]
        public string Name { get; set; }

        [MessageMember(LoginTagId.UserPassword)]
        public string Password { get; set; }

        [MessageMember(LoginTagId.SupportLive)]
        public bool SupportLive { get; set; }

        [MessageMember(LoginTagId.ClientId)]
        public string ClientId { get; set; }

        [MessageMember(LoginTagId.IsUserDefinedAccount)]
        public bool IsUserDefinedAccount { get; set; }
        [MessageMember(LoginTagId.LoginSource)]
        public LoginSource Source { get; set; }

        public static NewTerminalLoginRequest3 Convert(Message message) => ConvertToMessage<NewTerminalLoginRequest3>(message);
    }

    /// <summary>
    /// Plain DictionaryMessage returning the terminal's unique id, the account id, the account
    /// session id and a LoginStatus.
    /// </summary>
    [MessageClass(LoginTagId.NewTerminalLoginResult)]
    class NewTerminalLoginResult : DictionaryMessage
    {
        [MessageMember(LoginTagId.TerminalUniqueId)]
        public string TerminalUniqueId { get; set; }

        [MessageMember(LoginTagId.AccountId)]
        public string AccountId { get; set; }

        [MessageMember(LoginTagId.AccountSessionId)]
        public string AccountSessionId { get; set; }

        [MessageMember(LoginTagId.LoginStatus)]
        public LoginStatus Status { get; set; }

        public static NewTerminalLoginResult Convert(Message message) => ConvertToMessage<NewTerminalLoginResult>(message);
    }

    /// <summary>
    /// Logoff counterpart that repeats the credential, source and user-defined flag tags but sends
    /// no client id or live flag.
    /// </summary>
    [MessageClass(LoginTagId.NewTerminalLogoffRequest)]
    class NewTerminalLogoffRequest : ClientRequestMessage
    {
        [MessageMember(LoginTagId.UserName)]
        public string Name { get; set; }
        [MessageMember(LoginTagId.UserPassword)]
        public string Password { get; set; }
        [MessageMember(LoginTagId.LoginSource)]
        public LoginSource Source { get; set; }
        [MessageMember(LoginTagId.IsUserDefinedAccount)]
        public bool IsUserDefinedAccount { get; set; }
        public static NewTerminalLogoffRequest Convert(Message message) => ConvertToMessage<NewTerminalLogoffRequest>(message);
    }

    /// <summary>
    /// Binds the inherited LoginRequest members to the Login tag. It sets nothing itself, so any
    /// default comes from the base.
    /// </summary>
    [MessageClass(LoginTagId.Login)]
    class TerminalLoginRequest : LoginRequest
    {
        public TerminalLoginRequest()
        {
        }
    }

    [MessageClass(LoginTagId.LoginResult)]
    class TerminalLoginResult : LoginResult
    {
        public TerminalLoginResult()
        {

        }
    }

    [MessageClass(LoginTagId.Logoff)]
    class TerminalLogoffRequest : LogoffRequest
    {
        /// <summary>
        /// Unlike the login subclass, this constructor marks the request as a terminal logoff, so
        /// callers need not set Type.
        /// </summary>
        public TerminalLogoffRequest()
        {
            Type = LoginType.Terminal;
        }
    }

    /// <summary>
    /// Inherits every member from LogoffResult and only rebinds the class tag.
    /// </summary>
    [MessageClass(LoginTagId.LogoffResult)]
    class TerminalLogoffResult : LogoffResult
    {
    }
}
