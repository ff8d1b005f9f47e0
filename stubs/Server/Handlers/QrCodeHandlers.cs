// stubs/Server — stand-in for the vCloud server: what the phone's QR scans ask of it — a desktop client's login
// approved by the logged-in phone (the desktop's login page shows "TAG_QRLogin|<its leaf id>"), and joining the
// class on a teaching terminal (its code names the terminal's unique code) — answered from StartData.
using System;
using System.Collections.Concurrent;
using System.Linq;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;
using Alsaren.vCloud.Protocol.Messages.Client.Teaching;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public static class QrCodeHandlers
    {
        /// <summary>Desktop leaf id → the account that approved its login by scanning.</summary>
        public static ConcurrentDictionary<string, string> DesktopLogins { get; } = new ConcurrentDictionary<string, string>();

        public static void Register(StandInServer server, StartData data)
        {
            var handlers = server.Handlers;
            handlers.Register<SendQRLoginNotifyRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null || account.Id != request.UserId) return CCR.SessionUnauthenticated;
                if (string.IsNullOrWhiteSpace(request.LeafId)) return CCR.NotAllowedTarget;
                DesktopLogins[request.LeafId] = account.Id;
                Console.WriteLine($"QR login: desktop {request.LeafId} logs in as {account.Name}");
                return CCR.OK;
            });
            // Only an account licensed for training joins a class; the terminal must be one the server knows.
            handlers.Register<ScanLoginTeachingAccountRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var terminal = data.Terminals.FirstOrDefault(t => string.Equals(t.UniqueId, request.UniqueCode, StringComparison.OrdinalIgnoreCase));
                var answer = terminal == null ? "unknown terminal" : !account.Features.Contains("Training") ? "wrong role" : "joined";
                Console.WriteLine($"teaching login: {account.Name} on {request.UniqueCode} ({request.AdditionalInformation}): {answer}");
                return terminal == null ? CCR.NotAllowedTarget : answer == "wrong role" ? CCR.WrongRoleType : (Message)CCR.OK;
            });
        }
    }
}
