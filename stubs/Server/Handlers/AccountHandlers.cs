// stubs/Server — stand-in for the vCloud server: what the app loads for the logged-in account after login and on
// its main tabs (account details with the licensed features that make the tabs, groups, contacts, failed
// messages, storage and display servers), answered from StartData for the session's account.
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.Storage;
using Alsaren.vCloud.Protocol.Messages.Admin;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using Alsaren.vCloud.Protocol.Messages.Common;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public static class AccountHandlers
    {
        public static void Register(StandInServer server, StartData data, string storageUrl)
        {
            var handlers = server.Handlers;
            handlers.Register<GetAccountDetailInfoRequest8>((request, leaf) =>
            {
                var account = data.FindById(request.AccountId) ?? LoginHandlers.AccountOf(data, request);
                return account == null ? (Message)CCR.AccountUnauthenticated : AccountDetail(data, account, storageUrl);
            });
            // The account's user groups (the app looks for a "Marketing Kits" group): none in the data file.
            handlers.Register<FindGroupsByUserRequest>((request, leaf) => new FindAllUserGroupsResult
            {
                UserGroupInfoes = new List<UserGroupInfoMessage>(),
            });
            // Organizations whose screenshots the account may take: none in the data file.
            handlers.Register<FindScreenshotOrganizationRequest>((request, leaf) => new FindScreenshotOrganizationResult
            {
                Organizations = new List<ScreenshotOrganizationMessage>(),
            });
            handlers.Register<LoadFailedMessagesRequest>((request, leaf) => new LoadFailedMessagesResult
            {
                FailedMessages = new List<FailedMessage>(),
            });
            handlers.Register<GetRemedicalStorageInfoRequest>((request, leaf) => new GetServiceStorageInfoResult
            {
                StorageServerUrl = storageUrl, StorageType = StorageType.UFile, Config = string.Empty,
            });
            handlers.Register<GetDisplayServerInfoRequest>((request, leaf) => new GetDisplayServerInfoResult
            {
                DisplayServerUrl = storageUrl, StorageType = StorageType.UFile,
            });
            TabHandlers.Register(server, data);
            ExamHandlers.Register(server, data, storageUrl);
            ReportHandlers.Register(server, data, storageUrl);
            MainPageHandlers.Register(server, data, storageUrl);
            TerminalHandlers.Register(server, data);
            AfterSalesHandlers.Register(server, data);
            QrCodeHandlers.Register(server, data);
            TrainingHandlers.Register(server, data, storageUrl);
            CommunityHandlers.Register(server, data);
        }

        private static Message AccountDetail(StartData data, AccountData account, string storageUrl)
        {
            var organizations = data.Organizations.Where(o => account.OrganizationIds.Contains(o.Id)).ToList();
            return new GetAccountDetailInfoSuccess8
            {
                Name = account.Name,
                NickName = account.NickName,
                FullName = account.FullName,
                Phone = account.Phone,
                Email = account.Email,
                Region = account.Region,
                Hospital = account.Hospital,
                Department = account.Department,
                ConsultationRoleType = account.ConsultationRole,
                GenderType = account.Gender,
                Avatar = account.Avatar ?? string.Empty,
                SmallAvatar = account.SmallAvatar,
                ElectronSignUrl = string.Empty,
                ReportTemplates = ReportHandlers.TemplateInfos(storageUrl),
                DefaultTemplateId = ReportHandlers.Templates.FirstOrDefault()?.Id,
                AssignedTerminals = data.Terminals.Where(t => account.TerminalIds.Contains(t.Id)).Select(t =>
                {
                    var organization = data.Organizations.FirstOrDefault(o => o.Id == t.OrganizationId);
                    return new TerminalInfoMessage
                    {
                        Id = t.Id, TerminalName = t.Name, Description = t.Description, TerminalModel = t.Model,
                        OrganizationId = t.OrganizationId, OrganizationName = organization?.Name,
                        OrganizationDescription = organization?.Description, SerialNumber = t.UniqueId, UniquedId = t.UniqueId,
                        FileToken = t.FileToken ?? string.Empty, IsRecommendedPoster = t.IsRecommendedPoster, CreatorUserId = account.Id,
                        SupportLive = !string.IsNullOrEmpty(t.LiveUrl), TerminalIsOnline = t.Online, TerminalLiveEnabled = !string.IsNullOrEmpty(t.LiveUrl),
                    };
                }).ToList(),
                AssignedOrganizations = organizations.Select(o => new OrganBaseInfoMessage
                {
                    OrganizationId = o.Id, Name = o.Name, Description = o.Description,
                }).ToList(),
                AssignedFeatures = account.Features.Select(f => new Protocol.Messages.Client.Account.ApplicationInfoMessage
                {
                    ApplicationId = f, ApplicationName = f,
                }).ToList(),
            };
        }
    }
}
