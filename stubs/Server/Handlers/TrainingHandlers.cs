// stubs/Server — stand-in for the vCloud server: training. Courses (StartData.Courses) listed by the request's filters
// and the account's sign-ups, sign-up and its cancelling, a course by id with its channel and conversation, raised
// hands in its live class; video categories and videos (Handlers/training-data.json); orders for paid courses and
// videos, which stay unpaid: no payment provider answers here, only a caller of TrainingState.Pay (a test) marks one
// paid; the payment service agreements (training-data.json), each a page put in the storage when its address is
// asked for; browse records.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Client.OrderForm;
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Alsaren.vCloud.Protocol.Messages.Client.Training.Video;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public static class TrainingHandlers
    {
        static readonly ConditionalWeakTable<StartData, TrainingState> states = new ConditionalWeakTable<StartData, TrainingState>();

        /// <summary>The training state (videos, orders) that the handlers of <paramref name="data"/> serve.</summary>
        public static TrainingState Of(StartData data) => states.GetValue(data, d => TrainingState.Load(
            Path.Combine(AppContext.BaseDirectory, "Handlers", "training-data.json")));

        public static void Register(StandInServer server, StartData data, string storageUrl)
        {
            var handlers = server.Handlers;
            var state = Of(data);
            state.Server = server;
            handlers.Register<FindCoursesByFilterRequest3>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var filters = request.CourseFilters ?? new List<CourseFilter>();
                var courses = data.Courses.Where(c => filters.Any(f => Matches(c, f, account.Id))
                    && (string.IsNullOrEmpty(request.KeyWord) || c.Name.IndexOf(request.KeyWord, StringComparison.OrdinalIgnoreCase) >= 0));
                return new GetCoursesSuccess3
                {
                    Courses = Page(courses, request.PageIndex, request.PageSize).Select(c => Course(server, data, c, account.Id)).ToList(),
                };
            });
            handlers.Register<FindCourseByIdRequest1>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                var course = data.Courses.FirstOrDefault(c => c.Id == request.CourseId);
                if (account == null) return CCR.SessionUnauthenticated;
                return course == null ? (Message)CCR.ApplyFailed : new FindCourseByIdResult1 { Course = Course(server, data, course, account.Id) };
            });
            handlers.Register<SignUpCourseRequest>((request, leaf) => ChangeSignUp(data, request, request.CourseId, (account, course) =>
            {
                if (DateTime.UtcNow > (course.Deadline ?? course.StartTime)) return CCR.CourseSignedUpDeadlineHasBeenUp;
                if (course.StudentIds.Contains(account.Id)) return CCR.DuplicatedName;
                course.StudentIds.Add(account.Id);
                return CCR.OK;
            }));
            handlers.Register<CancelSignedUpCourseRequest>((request, leaf) => ChangeSignUp(data, request, request.CourseId,
                (account, course) => course.StudentIds.Remove(account.Id) ? CCR.OK : (Message)CCR.ApplyFailed));
            handlers.Register<BrowseTrainingRequest>((request, leaf) =>
            {
                state.Browses.Enqueue((request.UserId, request.ItemId, request.TrainingType));
                return CCR.OK;
            });
            Register<FindValuableVideoCategoriesRequest2>(handlers, FindValuableVideoCategoriesRequest2.Convert, (request, leaf) =>
                new FindVideoCategoriesResult
                {
                    VideoCategories = state.VideoCategories.Where(c => state.Videos.Any(v => v.CategoryId == c.Id && state.MaySee(v, request.UserId)))
                        .Select(c => new VideoCategoryMessage { Id = c.Id, Name = c.Name, CreateTime = c.CreateTime }).ToList(),
                });
            Register<FindVideosByUserIdRequest2>(handlers, FindVideosByUserIdRequest2.Convert, (request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var keyword = request.VideoFilter?.Keyword;
                var videos = state.Videos.Where(v => state.MaySee(v, account.Id)
                    && (string.IsNullOrEmpty(request.CategoryId) || v.CategoryId == request.CategoryId)
                    && (string.IsNullOrEmpty(keyword) || v.Title.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0))
                    .OrderByDescending(v => v.CreateTime);
                return new FindVideosByUserIdResult2
                {
                    UserId = account.Id,
                    VideoInfos = Page(videos, request.VideoFilter?.PageIndex ?? 0, request.VideoFilter?.PageSize ?? 0).Select(v => new UploadVideoMessage2
                    {
                        Id = v.Id, Title = v.Title, PosterToken = string.Empty, Duration = v.Duration, Size = v.Size,
                        Description = v.Description, Url = storageUrl + v.File, Importance = VideoImportance.Normal,
                        CreateTime = v.CreateTime, UpdateTime = v.CreateTime, CreatorId = v.CreatorId,
                        Permissions = v.Permissions, UserIds = v.UserIds, Courses = new List<UploadVideoLinkCourseInfoMessage>(),
                        CurrencyType = v.CurrencyType, Price = v.Price, IsPaid = v.PaidUserIds.Contains(account.Id),
                    }).ToList(),
                };
            });
            handlers.Register<CreateOrderFormRequest2>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var course = request.Commodity == Commodity.Course ? data.Courses.FirstOrDefault(c => c.Id == request.CommodityId) : null;
                var video = request.Commodity == Commodity.Video ? state.Videos.FirstOrDefault(v => v.Id == request.CommodityId) : null;
                if (course == null && video == null) return CCR.ApplyFailed;
                var order = new OrderData
                {
                    Id = "order-" + Interlocked.Increment(ref state.OrderCount).ToString("D4"), Commodity = request.Commodity,
                    CommodityId = request.CommodityId, ConsumerId = account.Id,
                    CurrencyType = course?.CurrencyType ?? video.CurrencyType, Amount = (course?.Price ?? video.Price) * request.Quantity,
                };
                state.Orders[order.Id] = order;
                Console.WriteLine($"order {order.Id} {account.Name}: {order.Commodity} {order.CommodityId} {order.Amount} {order.CurrencyType}");
                // A payment provider's links open its app on the phone (the phone's web view hands them on).
                var urls = order.CurrencyType == CurrencyType.RMB
                    ? new List<PaymentUrlMessage>
                    {
                        new PaymentUrlMessage { PaymentMethod = PaymentMethod.Alipay, Url = "alipays://platformapi/startapp?orderId=" + order.Id },
                        new PaymentUrlMessage { PaymentMethod = PaymentMethod.Wechat, Url = "weixin://wxpay/bizpayurl?orderId=" + order.Id },
                    }
                    : new List<PaymentUrlMessage> { new PaymentUrlMessage { PaymentMethod = PaymentMethod.Paypal, Url = "paypal://checkout?orderId=" + order.Id } };
                return new CreateOrderFormSuccess2
                {
                    Id = order.Id, CurrencyType = order.CurrencyType, TotalAmount = order.Amount, PaymentUrls = urls,
                    Referer = state.Referer, CallbackRegexStr = "^" + System.Text.RegularExpressions.Regex.Escape(state.Referer) + "/paid",
                };
            });
            handlers.Register<FindOrderFormRequest>((request, leaf) =>
            {
                var order = state.Orders.Values.Where(o => o.Commodity == request.Commodity && o.CommodityId == request.CommodityId
                    && o.ConsumerId == request.ConsumerId).OrderByDescending(o => o.State).ThenByDescending(o => o.Id).FirstOrDefault();
                return order == null ? (Message)CCR.ApplyFailed : new FindOrderFormResult
                {
                    Id = order.Id, Commodity = order.Commodity, CommodityId = order.CommodityId, ConsumerId = order.ConsumerId,
                    PaymentState = order.State,
                };
            });
            // A student raises a hand to the teacher of a started course, both in the course's conversation; the teacher
            // hears of it. Hanging up lowers it (the teacher's lowers every hand).
            handlers.Register<StartTrainningChatRequest>((request, leaf) =>
            {
                var account = LoginHandlers.AccountOf(data, request);
                if (account == null) return CCR.SessionUnauthenticated;
                var course = data.Courses.FirstOrDefault(c => c.Id == request.RoomId && c.State == CourseState.Started);
                if (course == null) return new TrainningLiveChatResult { State = LiveStates.RoomNotExisting };
                var members = Conversation(data, course).MemberIds;
                if (!members.Contains(account.Id) || !members.Contains(request.RecipientId)) return new TrainningLiveChatResult { State = LiveStates.Refuse };
                lock (course) course.RaisedHandIds.Add(account.Id);
                Console.WriteLine($"course {course.Name}: {account.Name} raises a hand to {data.FindById(request.RecipientId)?.Name}");
                CommunityHandlers.Push(server, data, request.RecipientId, () => new StartTrainningChatNotification
                {
                    RoomId = course.Id, InitiatorId = account.Id, InitiatorName = request.InitiatorName, Mode = request.Mode,
                    TrainningRoleTypeInChatting = request.TrainningRoleType, RecipientTypeInChatting = request.TrainningRecipientRoleType,
                });
                return new TrainningLiveChatResult { State = LiveStates.Success };
            });
            handlers.Register<TrainningChatHangupRequest>((request, leaf) =>
            {
                var course = data.Courses.FirstOrDefault(c => c.Id == request.RoomId);
                if (course == null) return new TrainningLiveChatResult { State = LiveStates.RoomNotExisting };
                List<string> lowered;
                lock (course)
                {
                    lowered = request.MemberToLeave == course.TeacherId ? course.RaisedHandIds.ToList()
                        : course.RaisedHandIds.Where(id => id == request.MemberToLeave).ToList();
                    course.RaisedHandIds.ExceptWith(lowered);
                }
                foreach (var id in lowered)
                {
                    Console.WriteLine($"course {course.Name}: {data.FindById(id)?.Name} lowers the hand");
                    var other = id == request.MemberToLeave ? course.TeacherId : id;
                    CommunityHandlers.Push(server, data, other, () => new TrainningChatHangupNotification { RoomId = course.Id, UserId = request.MemberToLeave });
                }
                return new TrainningLiveChatResult { State = LiveStates.Success };
            });
            // The agreement of the type asked, in the language asked where the data has it: its page is put in the storage.
            handlers.Register<GetAgreementUrlRequest>((request, leaf) =>
            {
                var agreement = state.Agreements.Where(a => a.Type == request.AgreementType)
                    .OrderByDescending(a => a.Language == request.Language).FirstOrDefault();
                if (agreement == null) return CCR.ApplyFailed;
                var url = storageUrl + "agreements/" + agreement.Type + "-" + agreement.Language + ".html";
                using (var client = new HttpClient())
                    client.PutAsync(url, new StringContent(agreement.Page())).Result.EnsureSuccessStatusCode();
                return new GetAgreementUrlResult { Url = url };
            });
        }

        private static void Register<T>(MessageHandlers handlers, Func<Message, T> convert, Func<T, Alsaren.IUS.Common.Network.Leaf.ServerLeaf, Message> handler)
            where T : Message =>
            handlers.Register(TransferMessageHelper.GetMessageTagByType(typeof(T)), (message, leaf) => handler(convert(message), leaf));

        // Signing up and cancelling: only for a course that has not started; the change is logged.
        private static Message ChangeSignUp(StartData data, Message request, string courseId, Func<AccountData, CourseData, Message> change)
        {
            var account = LoginHandlers.AccountOf(data, request);
            var course = data.Courses.FirstOrDefault(c => c.Id == courseId);
            if (account == null) return CCR.SessionUnauthenticated;
            if (course == null) return CCR.ApplyFailed;
            Message result;
            lock (course)
            {
                result = course.State != CourseState.NotStarted ? CCR.CourseAlreadyStarted : change(account, course);
            }
            if (result == CCR.OK) Console.WriteLine($"{request.GetType().Name} {account.Name}: {course.Name}");
            return result;
        }

        private static bool Matches(CourseData course, CourseFilter filter, string accountId)
        {
            var isStudent = course.StudentIds.Contains(accountId);
            switch (filter)
            {
                case CourseFilter.Subscribed: return isStudent;
                case CourseFilter.UnSubscribed: return !isStudent && course.TeacherId != accountId;
                case CourseFilter.MyCreated:
                case CourseFilter.Course: return course.TeacherId == accountId;
                case CourseFilter.HasEnded: return course.State == CourseState.HasEnded;
                case CourseFilter.OverDue: return course.State == CourseState.Overdue;
                case CourseFilter.All: return true;
                default: return false;
            }
        }

        // Pages count from 0.
        private static IEnumerable<T> Page<T>(IEnumerable<T> items, int pageIndex, int pageSize) =>
            pageSize > 0 ? items.Skip(pageIndex * pageSize).Take(pageSize) : items;

        // A course's conversation: a group chat table of its teacher and students, kept with the community's tables.
        private static ChatTableData Conversation(StartData data, CourseData c)
        {
            var table = CommunityHandlers.ChatTablesOf(data).GetOrAdd(c.Id + "-chat",
                id => new ChatTableData { Id = id, Name = c.Name, MasterId = c.TeacherId, IsGroup = true, IsCourse = true });
            table.MemberIds = new[] { c.TeacherId }.Concat(c.StudentIds).ToList();
            return table;
        }

        private static CourseMessage3 Course(StandInServer server, StartData data, CourseData c, string viewerId)
        {
            var teacher = data.FindById(c.TeacherId);
            return new CourseMessage3
            {
                Id = c.Id, Name = c.Name, Information = c.Information, StarTime = c.StartTime, Duration = c.Duration,
                Deadline = c.Deadline ?? c.StartTime, CreateTime = c.CreateTime ?? c.StartTime, Poster = string.Empty, State = c.State,
                ApplyState = ApplyState.Passed, TeacherState = c.State == CourseState.Started ? TeacherState.OnLine : TeacherState.NotEnter,
                CourseAvailability = c.Availability, Price = c.Price, CurrencyType = c.CurrencyType, CredentialCode = c.CredentialCode,
                IsPaid = c.PaidUserIds.Contains(viewerId), MyCourseRole = c.StudentIds.Contains(viewerId) ? CourseRole.Student : CourseRole.None,
                ConversationId = Conversation(data, c).Id, CourseNotice = string.Empty, LiveDataSourceType = LiveDataSourceType.VideoInputDevice,
                TeacherMessage = new TeacherMessage { TeacherId = c.TeacherId, TeacherName = teacher?.FullName, NickName = teacher?.NickName,
                    FullName = teacher?.FullName },
                StudentIds = c.StudentIds.ToList(),
                ChannelDatas = c.Channel == null ? new List<ChannelMessage>() : new List<ChannelMessage>
                {
                    new ChannelMessage { Id = c.Channel.Id, UpLoadUrl = TerminalHandlers.StreamUrl(server, c.Channel.UpLoadUrl),
                        DownLoadUrl = TerminalHandlers.StreamUrl(server, c.Channel.DownLoadUrl),
                        Description = ChannelDescription.DeskChannel, IsActive = c.State == CourseState.Started },
                },
                AssistantIds = new List<string>(), GuestIds = new List<string>(), MeetingMemberIds = new List<string>(),
            };
        }
    }

    /// <summary>Videos and their categories (training-data.json), and the orders and browse records made since the start.</summary>
    public class TrainingState
    {
        public List<VideoCategoryData> VideoCategories { get; set; } = new List<VideoCategoryData>();
        public List<VideoData> Videos { get; set; } = new List<VideoData>();
        public List<AgreementData> Agreements { get; set; } = new List<AgreementData>();
        /// <summary>The site the payment pages are opened from.</summary>
        public string Referer { get; set; } = "pay.vcloud.example";
        [JsonIgnore] public ConcurrentDictionary<string, OrderData> Orders { get; } = new ConcurrentDictionary<string, OrderData>();
        [JsonIgnore] public ConcurrentQueue<(string UserId, string ItemId, TrainingType Type)> Browses { get; } =
            new ConcurrentQueue<(string, string, TrainingType)>();
        [JsonIgnore] public int OrderCount;
        [JsonIgnore] internal StandInServer Server;

        public static TrainingState Load(string file) =>
            File.Exists(file) ? JsonConvert.DeserializeObject<TrainingState>(File.ReadAllText(file)) : new TrainingState();

        public bool MaySee(VideoData video, string userId) => video.Permissions != VideoPermissions.Private || video.UserIds.Contains(userId);

        /// <summary>What the payment provider reports once the consumer has paid: the order, and what it bought, are paid;
        /// the consumer's client is told.</summary>
        public void Pay(StartData data, string orderId)
        {
            var order = Orders[orderId];
            order.State = PaymentState.Paid;
            if (order.Commodity == Commodity.Course)
                data.Courses.First(c => c.Id == order.CommodityId).PaidUserIds.Add(order.ConsumerId);
            else
                Videos.First(v => v.Id == order.CommodityId).PaidUserIds.Add(order.ConsumerId);
            CommunityHandlers.Push(Server, data, order.ConsumerId, () => new OrderFormPaySuccessNotification
            {
                Id = order.Id, Commodity = order.Commodity, CommodityId = order.CommodityId, ConsumerId = order.ConsumerId,
                PaymentState = order.State,
            });
        }
    }

    public class CourseData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Information { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? CreateTime { get; set; }
        /// <summary>The last moment to sign up (the start by default).</summary>
        public DateTime? Deadline { get; set; }
        public int Duration { get; set; }
        public string TeacherId { get; set; }
        public CourseState State { get; set; } = CourseState.NotStarted;
        public CourseAvailability Availability { get; set; } = CourseAvailability.Public;
        public float Price { get; set; }
        public CurrencyType CurrencyType { get; set; }
        public string CredentialCode { get; set; }
        public ChannelData Channel { get; set; }
        /// <summary>The accounts signed up for the course.</summary>
        public List<string> StudentIds { get; set; } = new List<string>();
        public List<string> PaidUserIds { get; set; } = new List<string>();
        /// <summary>The students whose hand is raised in the live class.</summary>
        [JsonIgnore] public HashSet<string> RaisedHandIds { get; } = new HashSet<string>();
    }

    public class ChannelData
    {
        public string Id { get; set; }
        public string UpLoadUrl { get; set; }
        public string DownLoadUrl { get; set; }
    }

    public class VideoCategoryData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public DateTime CreateTime { get; set; }
    }

    public class VideoData
    {
        public string Id { get; set; }
        public string CategoryId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>The video's path in the file storage.</summary>
        public string File { get; set; }
        public int Duration { get; set; }
        public int Size { get; set; }
        public string CreatorId { get; set; }
        public DateTime CreateTime { get; set; }
        public VideoPermissions Permissions { get; set; }
        public List<string> UserIds { get; set; } = new List<string>();
        public float Price { get; set; }
        public CurrencyType CurrencyType { get; set; }
        public List<string> PaidUserIds { get; set; } = new List<string>();
    }

    public class AgreementData
    {
        /// <summary>What the agreement is for, as the app asks for it (Course).</summary>
        public string Type { get; set; }
        public string Language { get; set; }
        public string Title { get; set; }
        public List<string> Paragraphs { get; set; } = new List<string>();

        /// <summary>The agreement as a plain web page: its title, then its paragraphs.</summary>
        public string Page() => "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(Title)
            + "</title></head><body><h1>" + WebUtility.HtmlEncode(Title) + "</h1>"
            + string.Concat(Paragraphs.Select(p => "<p>" + WebUtility.HtmlEncode(p) + "</p>")) + "</body></html>";
    }

    public class OrderData
    {
        public string Id { get; set; }
        public Commodity Commodity { get; set; }
        public string CommodityId { get; set; }
        public string ConsumerId { get; set; }
        public CurrencyType CurrencyType { get; set; }
        public float Amount { get; set; }
        public PaymentState State { get; set; } = PaymentState.Unpaid;
    }
}
