/*
 * Defines the typed messages for a terminal search in the live-video tag set: a request with user,
 * search text and a virtual flag, a result holding a list of terminal entries, and the entry type
 * itself. MessageClass binds each class to a tag, and MessageMember binds each property to a
 * member tag. Each static Convert turns a received generic Message into its class through
 * DictionaryMessage.ConvertToMessage. The result's list names the entry class's tag as its item
 * tag, and that shared tag is what links the result to its entries.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// find terminals request5.
    /// </summary>
    [MessageClass(LiveVideoTagId.FindTerminalsRequest5)]
    public class FindTerminalsRequest5 : ClientRequestMessage
    {
        [MessageMember(LiveVideoTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(LiveVideoTagId.FindString)]
        public string FindString { get; set; }

        /// <summary>
        /// Flag sent with the search request; each returned entry reports its own IsVirtualDevice
        /// value under a separate tag.
        /// </summary>
        [MessageMember(LiveVideoTagId.HasVirtual)]
        public bool HasVirtual { get; set; }

        /// <summary>
        /// Returns a typed view of an incoming generic Message through the shared DictionaryMessage
        /// helper; every class in this file converts the same way, varying only the type argument.
        /// </summary>
        public static FindTerminalsRequest5 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTerminalsRequest5>(message);
        }
    }

    /// <summary>
    /// find terminals result5.
    /// </summary>
    [MessageClass(LiveVideoTagId.FindTerminalsResult5)]
    public class FindTerminalsResult5 : DictionaryMessage
    {
        /// <summary>
        /// The first tag names the list and the second is the item tag. The item tag equals the
        /// MessageClass tag of LiveTerminalInfoMessage5, so each list element is read as that
        /// class.
        /// </summary>
        [MessageListMember(LiveVideoTagId.Terminals, LiveVideoTagId.LiveTerminalInfoMessage5)]
        public List<LiveTerminalInfoMessage5> EntityMessages { get; set; }

        public static FindTerminalsResult5 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTerminalsResult5>(message);
        }
    }

    /// <summary>
    /// live terminal info message5.
    /// </summary>
    [MessageClass(LiveVideoTagId.LiveTerminalInfoMessage5)]
    public class LiveTerminalInfoMessage5 : DictionaryMessage
    {
        /// <summary>
        /// Id and UniquedId are separate members under separate tags; nothing in this class relates
        /// one to the other.
        /// </summary>
        [MessageMember(LiveVideoTagId.Id)]
        public string Id { get; set; }

        [MessageMember(LiveVideoTagId.Description)]
        public string Description { get; set; }

        [MessageMember(LiveVideoTagId.TerminalIsOnline)]
        public bool TerminalIsOnline { get; set; }

        [MessageMember(LiveVideoTagId.TerminalName)]
        public string TerminalName { get; set; }

        [MessageMember(LiveVideoTagId.TerminalModel)]
        public string TerminalModel { get; set; }

        [MessageMember(LiveVideoTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        [MessageMember(LiveVideoTagId.OrganizationDescription)]
        public string OrganizationDescription { get; set; }

        [MessageMember(LiveVideoTagId.FileToken)]
        public string FileToken { get; set; }

        [MessageMember(LiveVideoTagId.OrganizationName)]
        public string OrganizationName { get; set; }

        [MessageMember(LiveVideoTagId.CreatorUserId)]
        public string CreatorUserId { get; set; }

        [MessageMember(LiveVideoTagId.SupportLive)]
        public bool SupportLive { get; set; }

        /// <summary>
        /// The only DateTime member in these messages; every other member is a string, a bool or an
        /// int.
        /// </summary>
        [MessageMember(LiveVideoTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(LiveVideoTagId.IsRecommendedPoster)]
        public bool IsRecommendedPoster { get; set; }

        [MessageMember(LiveVideoTagId.TerminalLiveEnabled)]
        public bool TerminalLiveEnabled { get; set; }

        [MessageMember(LiveVideoTagId.CameraLiveEnabled)]
        public bool CameraLiveEnabled { get; set; }

        [MessageMember(LiveVideoTagId.IsMergeChannel)]
        public bool IsMergeChannel { get; set; }

        /// <summary>
        /// Sizes come in two int pairs, one for the terminal and one for the camera, alongside the
        /// separate TerminalLiveEnabled and CameraLiveEnabled flags.
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalWidth)]
        public int TerminalWidth { get; set; }

        [MessageMember(LiveVideoTagId.TerminalHeight)]
        public int TerminalHeight { get; set; }

        [MessageMember(LiveVideoTagId.CameraWidth)]
        public int CameraWidth { get; set; }

        [MessageMember(LiveVideoTagId.CameraHeight)]
        public int CameraHeight { get; set; }

        [MessageMember(LiveVideoTagId.IsSupportRtc)]
        public bool IsSupportRtc { get; set; }

        [MessageMember(LiveVideoTagId.UniquedId)]
        public string UniquedId { get; set; }

        [MessageMember(LiveVideoTagId.IsVirtualDevice)]
        public bool IsVirtualDevice { get; set; }

        [MessageMember(LiveVideoTagId.IsDeleted)]
        public bool IsDeleted { get; set; }

        public static LiveTerminalInfoMessage5 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LiveTerminalInfoMessage5>(message);
        }
    }
}
