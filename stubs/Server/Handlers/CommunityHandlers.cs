// stubs/Server — stand-in for the vCloud server: the community area (the address list, contact details and search,
// friend applies, groups, chat tables and their messages). Applies, groups, chat tables and messages live in memory
// from the start; friendships are the accounts' Friends in StartData. What concerns another account (a message, an
// apply, a new friendship, a group change) is pushed to that account's client leaf while it is logged in.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public class ChatTableData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string MasterId { get; set; }
        public bool IsGroup { get; set; }
        public bool IsCourse { get; set; }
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

    public class ApplyData
    {
        public string Id { get; set; }
        public string SenderId { get; set; }
        public string TargetId { get; set; }
        public string Message { get; set; }
        public bool Delivered { get; set; }
    }

    public static class CommunityHandlers
    {
        static readonly ConditionalWeakTable<StartData, ConcurrentDictionary<string, ChatTableData>> tables =
            new ConditionalWeakTable<StartData, ConcurrentDictionary<string, ChatTableData>>();

        /// <summary>The chat tables (one-to-one tables and groups, by id) that the handlers of <paramref name="data"/> keep.</summary>
        public static ConcurrentDictionary<string, ChatTableData> ChatTablesOf(StartData data) =>
            tables.GetValue(data, d => new ConcurrentDictionary<string, ChatTableData>());

        public static void Register(StandInServer server, StartData data)
        {
            var handlers = server.Handlers;
            var chatTables = ChatTablesOf(data);
            var messages = new List<ChatMessageData>();
            var applies = new ConcurrentDictionary<string, ApplyData>();
            // A group is a group chat table whose id is the group's id (a course's conversation is none).
            IEnumerable<ChatTableData> groups(AccountData account) =>
                chatTables.Values.Where(t => t.IsGroup && !t.IsCourse && t.MemberIds.Contains(account.Id));
            // The account's friends and groups.
            handlers.Register<GetAllUserAddressRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                return new GetAddressesResult
                {
                    Addresses = account.Friends.Select(data.FindById).Where(f => f != null)
                        .Select(f => (AddressBaseMessagee)FullAddress(f))
                        .Concat(groups(account).Select(g => new GroupAddressMessage { Id = g.Id, Name = g.Name }))
                        .ToList(),
                };
            });
            // Accounts whose name, nick name or full name holds the keyword (not the asking account).
            handlers.Register<FindUserFullAddressesRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                var keyword = request.Keyword ?? string.Empty;
                return new FindUserFullAddressesResult
                {
                    Addresses = data.Accounts.Where(a => a.Id != account?.Id && keyword.Length > 0
                            && new[] { a.Name, a.NickName, a.FullName }.Any(n => n != null && n.Contains(keyword, StringComparison.OrdinalIgnoreCase)))
                        .Select(FullAddress).ToList(),
                };
            });
            handlers.Register<FindGroupAddressesRequest>((request, leaf) => new FindGroupAddressesResult
            {
                Addresses = chatTables.Values.Where(t => t.IsGroup && !t.IsCourse && !string.IsNullOrEmpty(request.Keyword)
                        && t.Name.Contains(request.Keyword, StringComparison.OrdinalIgnoreCase))
                    .Select(g => new GroupAddressMessage { Id = g.Id, Name = g.Name }).ToList(),
            });
            handlers.Register<GetUserAddressRequest>((request, leaf) => data.FindById(request.AddressId) is { } a
                ? new GetUserAddressResult
                {
                    UserAddress = new UserAddressMessage
                    {
                        Id = a.Id, Name = a.Name, NickName = a.NickName, Hospital = a.Hospital, Phone = a.Phone,
                        Region = a.Region, SmallHeadImage = a.SmallAvatar ?? new byte[0],
                    },
                }
                : CCR.GivenAccountNotExists);
            // A friend apply is kept and pushed to its target; when the target has applied already, its apply id.
            handlers.Register<ApplyFriendRequest>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                if (data.FindById(request.TargetId) is not { } target) return CCR.GivenAccountNotExists;
                if (applies.Values.FirstOrDefault(a => a.SenderId == target.Id && a.TargetId == account.Id) is { } byOther)
                    return new FriendApplyByOtherExistResult { ApplyId = byOther.Id };
                if (applies.Values.Any(a => a.SenderId == account.Id && a.TargetId == target.Id)) return CCR.ApplyExist;
                var apply = new ApplyData
                {
                    Id = request.Id ?? Guid.NewGuid().ToString("N"), SenderId = account.Id, TargetId = target.Id,
                    Message = request.Message, Delivered = data.Sessions.Values.Contains(target.Id),
                };
                applies[apply.Id] = apply;
                Push(server, data, target.Id, () => new ApplyFriendNotification
                {
                    ApplyId = apply.Id, SenderId = apply.SenderId, TargetId = apply.TargetId, Message = apply.Message,
                });
                return CCR.OK;
            });
            // The applies not delivered by push (their target was logged off), as system messages
            // "applyId;senderId;message"; the phone acknowledges those it has taken.
            handlers.Register<GetSystemMessagesRequest>((request, leaf) => new GetSystemMessagesResult
            {
                SystemMessages = applies.Values.Where(a => a.TargetId == request.TargetUserId && !a.Delivered)
                    .Select(a => new SystemMessage { Id = a.Id, Type = SystemMessageType.ApplyFriend, MessageContent = $"{a.Id};{a.SenderId};{a.Message}" })
                    .ToList(),
            });
            handlers.Register<GetSystemMessagesReply>((request, leaf) =>
            {
                foreach (var id in request.MessageIds ?? new List<string>())
                    if (applies.TryGetValue(id, out var apply) && apply.TargetId == request.UserId) apply.Delivered = true;
                return CCR.OK;
            });
            // The target agrees: both become friends, and both hear of the other party.
            handlers.Register<ApplyFriendResult>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                if (!applies.TryGetValue(request.ApplyId ?? string.Empty, out var apply) || apply.TargetId != account.Id)
                    return CCR.AcceptApplyFailed;
                applies.TryRemove(apply.Id, out _);
                if (request.Status != ApplyResultStatus.Agree) return CCR.OK;
                var sender = data.FindById(apply.SenderId);
                lock (data)
                {
                    if (!account.Friends.Contains(sender.Id)) account.Friends.Add(sender.Id);
                    if (!sender.Friends.Contains(account.Id)) sender.Friends.Add(account.Id);
                }
                Push(server, data, sender.Id, () => new BeFriendsNotification { OtherPartyId = account.Id });
                Push(server, data, account.Id, () => new BeFriendsNotification { OtherPartyId = sender.Id });
                return CCR.OK;
            });
            handlers.Register<DeleteFriendRequest>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                if (data.FindById(request.FriendId) is not { } friend) return CCR.GivenAccountNotExists;
                lock (data)
                {
                    account.Friends.Remove(friend.Id);
                    friend.Friends.Remove(account.Id);
                }
                var table = chatTables.Values.FirstOrDefault(t => !t.IsGroup && t.MemberIds.Count == 2
                    && t.MemberIds.Contains(account.Id) && t.MemberIds.Contains(friend.Id));
                Push(server, data, friend.Id, () => new DeleteFriendNotification { FriendId = account.Id });
                return new DeleteFriendResult { ChatTableId = table?.Id ?? string.Empty };
            });
            // A group of the creator and the members, with a group chat table of the same id; the members hear of it.
            handlers.Register<CreateGroupRequest>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                var memberIds = new[] { account.Id }.Concat(request.MemberIds ?? new List<string>()).Distinct().ToList();
                var missing = memberIds.Where(id => data.FindById(id) == null).ToList();
                if (missing.Any()) return new AccountsIsNotExsitingResult { AccountIds = missing };
                if (groups(account).Any(g => g.Name == request.Name)) return new DuplicatedGroupNameResult();
                var group = new ChatTableData
                {
                    Id = Guid.NewGuid().ToString("N"), Name = request.Name, MasterId = account.Id, IsGroup = true,
                    MemberIds = memberIds,
                };
                chatTables[group.Id] = group;
                foreach (var memberId in memberIds.Where(id => id != account.Id))
                    Push(server, data, memberId, () => new GroupCreatedNotification { GroupId = group.Id });
                return new CreateGroupResult { GroupId = group.Id };
            });
            handlers.Register<GetGroupAddressRequest>((request, leaf) =>
                chatTables.TryGetValue(request.AddressId ?? string.Empty, out var group) && group.IsGroup
                    ? new GetGroupAddressResult { GroupAddress = new GroupAddressMessage { Id = group.Id, Name = group.Name } }
                    : CCR.GroupNotExist);
            handlers.Register<GetGroupFullDetailRequest>((request, leaf) =>
            {
                if (!chatTables.TryGetValue(request.AddressId ?? string.Empty, out var group) || !group.IsGroup)
                    return CCR.GroupNotExist;
                var master = data.FindById(group.MasterId);
                return new GetGroupFullDetailResult
                {
                    Name = group.Name,
                    Creator = new GroupCreatorWithFullNameMessage
                    {
                        Id = master.Id, Name = master.Name, NickName = master.NickName, FullName = master.FullName,
                        SmallHeadImage = new byte[0],
                    },
                    Master = new GroupMasterWithFullNameMessage
                    {
                        Id = master.Id, Name = master.Name, NickName = master.NickName, FullName = master.FullName,
                        SmallHeadImage = new byte[0],
                    },
                    Members = group.MemberIds.Select(data.FindById).Where(a => a != null).Select(FullAddress).ToList(),
                };
            });
            // Members added and removed; the added hear of the group, the removed that they left it, the others the
            // table's member list.
            handlers.Register<ChangeGroupMembersRequest>((request, leaf) =>
            {
                if (!chatTables.TryGetValue(request.GroupId ?? string.Empty, out var group) || !group.IsGroup)
                    return CCR.GroupNotExist;
                var added = (request.AddMemberIds ?? new List<string>()).Except(group.MemberIds).ToList();
                var removed = (request.RemoveMemberIds ?? new List<string>()).Where(group.MemberIds.Contains).ToList();
                var missing = added.Where(id => data.FindById(id) == null).ToList();
                if (missing.Any()) return new AccountsIsNotExsitingResult { AccountIds = missing };
                lock (group)
                {
                    group.MemberIds.AddRange(added);
                    group.MemberIds.RemoveAll(removed.Contains);
                }
                foreach (var id in added)
                    Push(server, data, id, () => new GroupCreatedNotification { GroupId = group.Id });
                foreach (var id in removed)
                    Push(server, data, id, () => new ConversationMemberRemovedNotification { GroupId = group.Id, AccountId = id });
                foreach (var id in removed)
                    foreach (var memberId in group.MemberIds)
                        Push(server, data, memberId, () => new RemoveTableMemberNotification
                        {
                            TableId = group.Id, MemberId = id, MemberName = data.FindById(id)?.NickName,
                        });
                return CCR.OK;
            });
            handlers.Register<ExitGroupRequest>((request, leaf) =>
            {
                if (!chatTables.TryGetValue(request.GroupId ?? string.Empty, out var group) || !group.IsGroup)
                    return CCR.GroupNotExist;
                lock (group) group.MemberIds.Remove(request.MemberId);
                if (group.MasterId == request.MemberId && group.MemberIds.Any()) group.MasterId = group.MemberIds[0];
                foreach (var memberId in group.MemberIds)
                    Push(server, data, memberId, () => new RemoveTableMemberNotification
                    {
                        TableId = group.Id, MemberId = request.MemberId, MemberName = data.FindById(request.MemberId)?.NickName,
                    });
                return CCR.OK;
            });
            handlers.Register<DismissGroupRequest>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                if (!chatTables.TryGetValue(request.GroupId ?? string.Empty, out var group) || !group.IsGroup)
                    return CCR.GroupNotExist;
                if (group.MasterId != account.Id) return CCR.InsufficientAuthority;
                chatTables.TryRemove(group.Id, out _);
                foreach (var memberId in group.MemberIds.Where(id => id != account.Id))
                    Push(server, data, memberId, () => new GroupDismissedNotification { GroupId = group.Id });
                return CCR.OK;
            });
            handlers.Register<GetUserAddressDetailRequest>((request, leaf) =>
            {
                var account = data.FindById(request.AddressId);
                if (LoginHandlers.AccountOf(data, request) == null) return CCR.SessionUnauthenticated;
                if (account == null) return CCR.GivenAccountNotExists;
                return new GetUserAddressDetailResult
                {
                    Id = account.Id, Name = account.Name, NickName = account.NickName, FullName = account.FullName,
                    Phone = account.Phone, Email = account.Email, Region = account.Region, Hospital = account.Hospital,
                    Department = account.Department, HeadImage = account.Avatar ?? string.Empty, SmallHeadImage = account.SmallAvatar,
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
                    IsCourse = table.IsCourse, Members = Members(data, table),
                };
            });
            handlers.Register<GetChatTableByIdsRequest>((request, leaf) => new GetChatTableByIdsResult
            {
                ChatTableMessages = request.ChatTableIds.Where(chatTables.ContainsKey).Select(id => chatTables[id])
                    .Select(table => new ChatTableMessage
                    {
                        TableId = table.Id, TableName = table.Name, MasterId = table.MasterId, IsGroup = table.IsGroup,
                        IsCourse = table.IsCourse, Members = Members(data, table),
                    }).ToList(),
            });
            handlers.Register<SendMessageRequest>((request, leaf) =>
            {
                if (LoginHandlers.AccountOf(data, request) is not { } account) return CCR.SessionUnauthenticated;
                if (!chatTables.TryGetValue(request.TableId ?? string.Empty, out var table)) return CCR.TableNotExits;
                if (!table.MemberIds.Contains(account.Id)) return CCR.NoSpeaking;
                var message = Post(server, data, messages, table, account.Id, request.NickName, request.Content, account.Id);
                return new SendMessageResult { MessageId = message.Id, Time = message.Time };
            });
            // A call's record goes to every member of its table, the one who ended it too.
            CallHandlers.Register(server, data, (tableId, senderId, content) =>
            {
                if (chatTables.TryGetValue(tableId ?? string.Empty, out var table))
                    Post(server, data, messages, table, senderId, data.FindById(senderId)?.NickName, content, null);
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

        /// <summary>Stores a message of the table and pushes it to its members but <paramref name="skipId"/>.</summary>
        private static ChatMessageData Post(StandInServer server, StartData data, List<ChatMessageData> messages, ChatTableData table,
            string senderId, string nickName, string content, string skipId)
        {
            var message = new ChatMessageData
            {
                Id = Guid.NewGuid().ToString("N"), TableId = table.Id, SenderId = senderId, NickName = nickName,
                Content = content, Time = DateTime.UtcNow,
            };
            lock (messages) messages.Add(message);
            foreach (var memberId in table.MemberIds.Where(id => id != skipId))
            {
                Push(server, data, memberId, () => new ReceiveMessageNotification
                {
                    TableId = table.Id, Id = message.Id, SenderId = message.SenderId, ReceiverId = memberId,
                    Content = message.Content, Time = message.Time,
                });
            }
            return message;
        }

        private static UserAddressWithFullNameMessage FullAddress(AccountData a) => new UserAddressWithFullNameMessage
        {
            Id = a.Id, Name = a.Name, NickName = a.NickName, FullName = a.FullName, Hospital = a.Hospital,
            Phone = a.Phone, Region = a.Region, SmallHeadImage = a.SmallAvatar ?? new byte[0],
        };

        private static List<ChatMemberMessage> Members(StartData data, ChatTableData table) =>
            table.MemberIds.Select(data.FindById).Where(a => a != null).Select(a => new ChatMemberMessage
            {
                MemberId = a.Id, MemberName = a.Name, MemberNickName = a.NickName, SmallAvatar = a.SmallAvatar ?? new byte[0],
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
