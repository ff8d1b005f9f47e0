// stubs/Server — stand-in for the vCloud server: the community area (contact details, chat tables and their
// messages). Chat tables and messages live in memory from the start; a message is stored and pushed
// (ReceiveMessageNotification) to each other member's client leaf while that member is logged in.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public class ChatTableData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string MasterId { get; set; }
        public bool IsGroup { get; set; }
        public List<string> MemberIds { get; set; } = new List<string>();
    }

    public class ChatMessageData
    {
        public string Id { get; set; }
        public string TableId { get; set; }
        public string SenderId { get; set; }
        public string NickName { get; set; }
        public string Content { get; set; }
        public DateTime Time { get; set; }
    }

    public static class CommunityHandlers
    {
        public static void Register(StandInServer server, StartData data)
        {
            var chatTables = new ConcurrentDictionary<string, ChatTableData>();
            var messages = new List<ChatMessageData>();
            var handlers = server.Handlers;
            handlers.Register<GetUserAddressDetailRequest>((request, leaf) =>
            {
                var account = data.FindById(request.AddressId);
                if (LoginHandlers.AccountOf(data, request) == null) return CCR.SessionUnauthenticated;
                if (account == null) return CCR.GivenAccountNotExists;
                return new GetUserAddressDetailResult
                {
                    Id = account.Id, Name = account.Name, NickName = account.NickName, FullName = account.FullName,
                    Phone = account.Phone, Email = account.Email, Region = account.Region, Hospital = account.Hospital,
                    Department = account.Department, HeadImage = string.Empty,
                };
            });
            // A one-to-one table of two accounts is made once; more members make a group table.
            handlers.Register<CreateChatTableRequest>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                var memberIds = request.MemberIds.Distinct().ToList();
                if (memberIds.Any(id => data.FindById(id) == null)) return CCR.GivenAccountNotExists;
                var isGroup = memberIds.Count > 2;
                var table = isGroup ? null : chatTables.Values.FirstOrDefault(t => !t.IsGroup
                    && t.MemberIds.Count == memberIds.Count && !t.MemberIds.Except(memberIds).Any());
                if (table == null)
                {
                    table = new ChatTableData
                    {
                        Id = Guid.NewGuid().ToString("N"), IsGroup = isGroup, MasterId = account.Id, MemberIds = memberIds,
                        Name = isGroup ? string.Join(", ", memberIds.Select(id => data.FindById(id).NickName)) : string.Empty,
                    };
                    chatTables[table.Id] = table;
                }
                return new CreateChatTableResult { TableId = table.Id, TableName = table.Name, IsGroup = table.IsGroup };
            });
            handlers.Register<GetChatTableRequest>((request, leaf) =>
            {
                if (!chatTables.TryGetValue(request.TableId ?? string.Empty, out var table)) return CCR.TableNotExits;
                return new GetChatTableResult
                {
                    TableId = table.Id, TableName = table.Name, MasterId = table.MasterId, IsGroup = table.IsGroup,
                    Members = Members(data, table),
                };
            });
            handlers.Register<GetChatTableByIdsRequest>((request, leaf) => new GetChatTableByIdsResult
            {
                ChatTableMessages = request.ChatTableIds.Where(chatTables.ContainsKey).Select(id => chatTables[id])
                    .Select(table => new ChatTableMessage
                    {
                        TableId = table.Id, TableName = table.Name, MasterId = table.MasterId, IsGroup = table.IsGroup,
                        Members = Members(data, table),
                    }).ToList(),
            });
            handlers.Register<SendMessageRequest>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                if (!chatTables.TryGetValue(request.TableId ?? string.Empty, out var table)) return CCR.TableNotExits;
                if (!table.MemberIds.Contains(account.Id)) return CCR.NoSpeaking;
                var message = new ChatMessageData
                {
                    Id = Guid.NewGuid().ToString("N"), TableId = table.Id, SenderId = account.Id,
                    NickName = request.NickName, Content = request.Content, Time = DateTime.UtcNow,
                };
                lock (messages) messages.Add(message);
                foreach (var memberId in table.MemberIds.Where(id => id != account.Id))
                {
                    Push(server, data, memberId, () => new ReceiveMessageNotification
                    {
                        TableId = table.Id, Id = message.Id, SenderId = message.SenderId, ReceiverId = memberId,
                        Content = message.Content, Time = message.Time,
                    });
                }
                return new SendMessageResult { MessageId = message.Id, Time = message.Time };
            });
            // The newest Limit messages of the table before LastChatTime.
            handlers.Register<GetChatMessagesRequest>((request, leaf) =>
            {
                List<ChatMessageData> found;
                lock (messages)
                    found = messages.Where(m => m.TableId == request.TableId && m.Time < request.LastChatTime.ToUniversalTime())
                        .OrderByDescending(m => m.Time).Take(request.Limit > 0 ? request.Limit : int.MaxValue).ToList();
                return new GetChatMessagesResult
                {
                    ChatInfoMessages = found.OrderBy(m => m.Time).Select(m => new ChatInfoMessage
                    {
                        MessageId = m.Id, SenderId = m.SenderId, Content = m.Content, Time = m.Time, TableId = m.TableId,
                        NickName = m.NickName,
                    }).ToList(),
                };
            });
        }

        private static List<ChatMemberMessage> Members(StartData data, ChatTableData table) =>
            table.MemberIds.Select(data.FindById).Where(a => a != null).Select(a => new ChatMemberMessage
            {
                MemberId = a.Id, MemberName = a.Name, MemberNickName = a.NickName, SmallAvatar = new byte[0],
            }).ToList();

        /// <summary>
        /// Sends a push to the account's client leaf when the account is logged in (in the background: the handler's
        /// reply does not wait for the other client).
        /// </summary>
        public static void Push(StandInServer server, StartData data, string accountId, Func<Message> message)
        {
            if (!data.Sessions.Values.Contains(accountId) || !data.LeafIds.TryGetValue(accountId, out var leafId)) return;
            var leaf = server.GetLeaf(leafId);
            if (leaf == null) return;
            Task.Run(() =>
            {
                try
                {
                    using var push = message();
                    server.Push(leaf, push);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"push to {accountId} failed: {ex.Message}");
                }
            });
        }
    }
}
