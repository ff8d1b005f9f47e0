// stubs/Server — stand-in for the vCloud server: the account's own jobs. Sign-up and password recovery by a
// verification code (the code the server "sends" by mail or text message is printed on its console), changing the
// password (the old one checked), editing the account's info and avatar, and the duplicate log-in: a second login of
// an account pushes ConnectionReplacedNotification to the client logged in before and ends its session.
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using Alsaren.vCloud.Protocol.Messages.Login;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public static class MyAccountHandlers
    {
        private static readonly Random Codes = new Random();

        public static void Register(StandInServer server, StartData data)
        {
            var handlers = server.Handlers;
            handlers.Register<SendVerifyCodeRequest>((request, leaf) => new RegistAccountResult
            {
                RegistAccountStatus = data.FindByContact(request.RegistInfo) != null
                    ? (IsEmail(request.RegistInfo) ? RegistAccountStatus.DuplicateEmailAddress : RegistAccountStatus.DuplicatePhoneNumber)
                    : SendCode(data, "register", request.RegistInfo) && IsEmail(request.RegistInfo)
                        ? RegistAccountStatus.SendEmailSuccess : RegistAccountStatus.SendVerifyCodeSuccess,
            });
            handlers.Register<RegistAccountRequest>((request, leaf) => new RegistAccountResult { RegistAccountStatus = Regist(data, request) });
            handlers.Register<SendRecoverPasswordVerifyCodeRequest>((request, leaf) => new RecoverPasswordResult
            {
                RecoverPasswordStatus = data.FindByContact(request.AccountInfo) == null ? RecoverPasswordStatus.UserNotExist
                    : SendCode(data, "recover", request.AccountInfo) && IsEmail(request.AccountInfo)
                        ? RecoverPasswordStatus.SendEmailSuccess : RecoverPasswordStatus.SendVerifyCodeSuccess,
            });
            handlers.Register<RecoverPasswordRequest>((request, leaf) =>
            {
                var account = data.FindByContact(request.AccountInfo);
                var status = account == null ? RecoverPasswordStatus.UserNotExist
                    : !TakeCode(data, "recover", request.AccountInfo, request.VerifyCode) ? RecoverPasswordStatus.VerifyCodeIsInvalid
                    : RecoverPasswordStatus.RecoverPasswordSuccessful;
                if (status == RecoverPasswordStatus.RecoverPasswordSuccessful)
                {
                    account.Password = request.Password;
                }
                Console.WriteLine($"recover password {request.AccountInfo}: {status}");
                return new RecoverPasswordResult { RecoverPasswordStatus = status };
            });
            handlers.Register<ChangePasswordRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                if (account.Password != request.OriginalPassword) return new OriginalPasswordErrorResult();
                account.Password = request.Password;
                Console.WriteLine($"password of {account.Name} changed");
                return CCR.OK;
            });
            handlers.Register<UpdateUserInfoRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null || request.User == null) return CCR.SessionUnauthenticated;
                account.NickName = request.User.NickName;
                account.Gender = request.User.GenderType;
                account.Region = request.User.Region;
                account.Hospital = request.User.Hospital;
                account.Department = request.User.Department;
                return CCR.OK;
            });
            handlers.Register<ChangeHeadImageRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null || account.Id != request.AddressId) return CCR.SessionUnauthenticated;
                account.Avatar = request.HeadImage;
                account.SmallAvatar = request.SmallHeadImage;
                Console.WriteLine($"avatar of {account.Name}: {request.HeadImage}");
                return CCR.OK;
            });
        }

        /// <summary>
        /// After <paramref name="leaf"/> logged <paramref name="accountId"/> in as <paramref name="sessionId"/>: every
        /// other client of that account gets ConnectionReplacedNotification and loses its session.
        /// </summary>
        public static void ReplaceConnections(StandInServer server, StartData data, string accountId, string sessionId, ServerLeaf leaf)
        {
            foreach (var ended in data.SessionLeaves.Keys.Where(s => !data.Sessions.ContainsKey(s)).ToList())
                data.SessionLeaves.TryRemove(ended, out _);
            data.SessionLeaves[sessionId] = leaf;
            foreach (var other in data.Sessions.Where(s => s.Value == accountId && s.Key != sessionId).Select(s => s.Key).ToList())
            {
                data.Sessions.TryRemove(other, out _);
                if (data.SessionLeaves.TryRemove(other, out var otherLeaf) && otherLeaf != leaf && !otherLeaf.IsClosed)
                {
                    Console.WriteLine($"connection of {accountId} replaced");
                    Task.Run(() => server.Push(otherLeaf, new ConnectionReplacedNotification()));
                }
            }
        }

        private static RegistAccountStatus Regist(StartData data, RegistAccountRequest request)
        {
            var status = data.FindByName(request.AccountName) != null ? RegistAccountStatus.DuplicateAccount
                : data.FindByContact(request.RegistInfo) != null ? (IsEmail(request.RegistInfo) ? RegistAccountStatus.DuplicateEmailAddress : RegistAccountStatus.DuplicatePhoneNumber)
                : !TakeCode(data, "register", request.RegistInfo, request.VerifyCode) ? RegistAccountStatus.VerifyCodeIsInvalid
                : RegistAccountStatus.RegistSuccessful;
            if (status == RegistAccountStatus.RegistSuccessful)
            {
                var email = IsEmail(request.RegistInfo);
                data.Accounts.Add(new AccountData
                {
                    Id = "acc-" + Guid.NewGuid().ToString("N"), Name = request.AccountName, Password = request.Password,
                    NickName = request.AccountName, FullName = string.Empty,
                    Email = email ? request.RegistInfo : string.Empty, Phone = email ? string.Empty : request.RegistInfo,
                    Features = { "HomePage", "Community", "Training" }, // a new user's, with no terminals or organization
                });
            }
            Console.WriteLine($"register {request.AccountName} ({request.RegistInfo}): {status}");
            return status;
        }

        private static bool SendCode(StartData data, string purpose, string contact)
        {
            var code = Codes.Next(100000, 1000000).ToString();
            data.VerifyCodes[purpose + ":" + contact.ToLowerInvariant()] = code;
            Console.WriteLine($"verify code for {contact}: {code}");
            return true;
        }

        /// <summary>True when <paramref name="code"/> is the last one sent to the contact; a right code is used up.</summary>
        private static bool TakeCode(StartData data, string purpose, string contact, string code)
        {
            var key = purpose + ":" + (contact ?? string.Empty).ToLowerInvariant();
            return data.VerifyCodes.TryGetValue(key, out var sent) && sent == code && data.VerifyCodes.TryRemove(key, out _);
        }

        private static bool IsEmail(string contact) => contact != null && contact.Contains("@");
    }
}
