/*
 * Declares the message classes for terminal live video: queries of a terminal's live settings,
 * updates to its name and stream sizes, live on/off switches, channel data, online checks, closing
 * video, and terminal searches with their results. Each class is bound to a wire tag through
 * MessageClass, and each property to a field tag through MessageMember or, for lists,
 * MessageListMember. Several classes come in numbered versions that share tags for the common
 * fields and differ only in their class tag and in the extra fields they carry. Every class has
 * the same static Convert, which turns a generic Message into that class through ConvertToMessage.
 */
using System;
using System.Collections.Generic;

using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live {
	/// <summary>
	/// Live settings of a terminal: on/off flags for the terminal and camera streams, the merge and
	/// RTC flags, and the pixel size of each stream.
	/// </summary>
	[MessageClass(LiveVideoTagId.GetTerminalLiveInfoResult2)]
	internal class GetTerminalLiveInfoResult2 : ClientRequestMessage {
		/// <summary>
		/// The same TerminalLiveEnabled tag is reused by many classes below; what a tag means is
		/// fixed per class by the attribute, not globally.
		/// </summary>
		[MessageMember(LiveVideoTagId.TerminalLiveEnabled)] public bool TerminalLiveEnabled { get; set; }
		[MessageMember(LiveVideoTagId.CameraLiveEnabled)] public bool CameraLiveEnabled { get; set; }
		[MessageMember(LiveVideoTagId.IsMergeChannel)] public bool IsMergeChannel { get; set; }
		[MessageMember(LiveVideoTagId.IsSupportRtc)] public bool IsSupportRtc { get; set; }
		[MessageMember(LiveVideoTagId.TerminalWidth)] public int TerminalWidth { get; set; }
		[MessageMember(LiveVideoTagId.TerminalHeight)] public int TerminalHeight { get; set; }
		[MessageMember(LiveVideoTagId.CameraWidth)] public int CameraWidth { get; set; }
		[MessageMember(LiveVideoTagId.CameraHeight)] public int CameraHeight { get; set; }

		/// <summary>
		/// Convert is static, so `new` hides the inherited Convert rather than overriding it; a
		/// call through the base type binds to the base version and does not return this class.
		/// </summary>
		public static new GetTerminalLiveInfoResult2 Convert(Message message) {
			return ConvertToMessage<GetTerminalLiveInfoResult2>(message);
		}
	}

	/// <summary>
	/// Version 3 of the settings result: the eight fields of version 2 under the same tags, plus
	/// four RTC sizes.
	/// </summary>
	[MessageClass(LiveVideoTagId.GetTerminalLiveInfoResult3)]
	internal class GetTerminalLiveInfoResult3 : ClientRequestMessage {
		[MessageMember(LiveVideoTagId.TerminalLiveEnabled)] public bool TerminalLiveEnabled { get; set; }
		[MessageMember(LiveVideoTagId.CameraLiveEnabled)] public bool CameraLiveEnabled { get; set; }
		[MessageMember(LiveVideoTagId.IsMergeChannel)] public bool IsMergeChannel { get; set; }
		[MessageMember(LiveVideoTagId.IsSupportRtc)] public bool IsSupportRtc { get; set; }
		[MessageMember(LiveVideoTagId.TerminalWidth)] public int TerminalWidth { get; set; }
		[MessageMember(LiveVideoTagId.TerminalHeight)] public int TerminalHeight { get; set; }
		[MessageMember(LiveVideoTagId.CameraWidth)] public int CameraWidth { get; set; }
		[MessageMember(LiveVideoTagId.CameraHeight)] public int CameraHeight { get; set; }
		/// <summary>
		/// Kept apart from TerminalWidth and the other plain sizes, so the RTC stream and the
		/// regular stream can report different resolutions.
		/// </summary>
		[MessageMember(LiveVideoTagId.RtcTerminalWidth)] public int RtcTerminalWidth { get; set; }
		[MessageMember(LiveVideoTagId.RtcTerminalHeight)] public int RtcTerminalHeight { get; set; }
		[MessageMember(LiveVideoTagId.RtcCameraWidth)] public int RtcCameraWidth { get; set; }
		[MessageMember(LiveVideoTagId.RtcCameraHeight)] public int RtcCameraHeight { get; set; }

		/// <summary>
		/// Same conversion pattern as version 2, bound to this version's own class tag.
		/// </summary>
		public static new GetTerminalLiveInfoResult3 Convert(Message message) {
			return ConvertToMessage<GetTerminalLiveInfoResult3>(message);
		}
	}

	/// <summary>
	/// Update of a terminal's name, merge flag and the plain sizes of its terminal and camera
	/// streams, with no RTC data.
	/// </summary>
	[MessageClass(LiveVideoTagId.UpdateTerminalRelatedInfo)]
	internal class UpdateTerminalRelatedInfoRequest : ClientRequestMessage {
		[MessageMember(LiveVideoTagId.TerminalName)] public string TerminalName { get; set; }
		[MessageMember(LiveVideoTagId.IsMergeChannel)] public bool IsMergeChannel { get; set; }
		[MessageMember(LiveVideoTagId.TerminalWidth)] public int TerminalWidth { get; set; }
		[MessageMember(LiveVideoTagId.TerminalHeight)] public int TerminalHeight { get; set; }
		[MessageMember(LiveVideoTagId.CameraWidth)] public int CameraWidth { get; set; }
		[MessageMember(LiveVideoTagId.CameraHeight)] public int CameraHeight { get; set; }

		public static new UpdateTerminalRelatedInfoRequest Convert(Message message) {
			return ConvertToMessage<UpdateTerminalRelatedInfoRequest>(message);
		}
	}

	/// <summary>
	/// Version 2 of the update: the fields of version 1 plus IsSupportRtc.
	/// </summary>
	[MessageClass(LiveVideoTagId.UpdateTerminalRelatedInfo2)]
	internal class UpdateTerminalRelatedInfoRequest2 : ClientRequestMessage {
		[MessageMember(LiveVideoTagId.TerminalName)] public string TerminalName { get; set; }
		[MessageMember(LiveVideoTagId.IsMergeChannel)] public bool IsMergeChannel { get; set; }
		[MessageMember(LiveVideoTagId.TerminalWidth)] public int TerminalWidth { get; set; }
		[MessageMember(LiveVideoTagId.TerminalHeight)] public int TerminalHeight { get; set; }
		[MessageMember(LiveVideoTagId.CameraWidth)] public int CameraWidth { get; set; }
		[MessageMember(LiveVideoTagId.CameraHeight)] public int CameraHeight { get; set; }
		/// <summary>
		/// Declared last here, but it is matched by its IsSupportRtc tag like every other member.
		/// </summary>
		[MessageMember(LiveVideoTagId.IsSupportRtc)] public bool IsSupportRtc { get; set; }

		public static new UpdateTerminalRelatedInfoRequest2 Convert(Message message) {
			return ConvertToMessage<UpdateTerminalRelatedInfoRequest2>(message);
		}
	}

	/// <summary>
	/// Version 3 of the update adds the four RTC sizes to the fields of version 2, all under the
	/// same tags as in GetTerminalLiveInfoResult3.
	/// </summary>
	[MessageClass(LiveVideoTagId.UpdateTerminalRelatedInfo3)]
	internal class UpdateTerminalRelatedInfoRequest3 : ClientRequestMessage {
		[MessageMember(LiveVideoTagId.TerminalName)] public string TerminalName { get; set; }
		[MessageMember(LiveVideoTagId.IsMergeChannel)] public bool IsMergeChannel { get; set; }
		[MessageMember(LiveVideoTagId.TerminalWidth)] public int TerminalWidth { get; set; }
		[MessageMember(LiveVideoTagId.TerminalHeight)] public int TerminalHeight { get; set; }
		[MessageMember(LiveVideoTagId.CameraWidth)] public int CameraWidth { get; set; }
		[MessageMember(LiveVideoTagId.CameraHeight)] public int CameraHeight { get; set; }
		/// <summary>
		/// RTC sizes use their own tags, so a reader of version 1 or 2 sees only the plain sizes.
		/// </summary>
		[MessageMember(LiveVideoTagId.RtcTerminalWidth)] public int RtcTerminalWidth { get; set; }
		[MessageMember(LiveVideoTagId.RtcTerminalHeight)] public int RtcTerminalHeight { get; set; }
		[MessageMember(LiveVideoTagId.RtcCameraWidth)] public int RtcCameraWidth { get; set; }
		[MessageMember(LiveVideoTagId.RtcCameraHeight)] public int RtcCameraHeight { get; set; }
		[MessageMember(LiveVideoTagId.IsSupportRtc)] public bool IsSupportRtc { get; set; }

		public static new UpdateTerminalRelatedInfoRequest3 Convert(Message message) {
			return ConvertToMessage<UpdateTerminalRelatedInfoRequest3>(message);
		}
	}

	/// <summary>
	/// Switches the terminal stream and camera stream on or off separately, together with the
	/// terminal name.
	/// </summary>
	[MessageClass(LiveVideoTagId.ChangeTerminalLiveEnabledRequest)]
	internal class ChangeTerminalLiveEnabledRequest : ClientRequestMessage {
		[MessageMember(LiveVideoTagId.TerminalLiveEnabled)] public bool TerminalLiveEnabled { get; set; }
		[MessageMember(LiveVideoTagId.CameraLiveEnabled)] public bool CameraLiveEnabled { get; set; }
		[MessageMember(LiveVideoTagId.TerminalName)] public string TerminalName { get; set; }

		public static new ChangeTerminalLiveEnabledRequest Convert(Message message) {
			return ConvertToMessage<ChangeTerminalLiveEnabledRequest>(message);
		}
	}


	/// <summary>
	/// Public channel record with an address, an identifier and a description object.
	/// </summary>
	[MessageClass(LiveVideoTagId.ChannelInfoMessage)]
	public class ChannelInfoMessage : DictionaryMessage {
		[MessageMember(LiveVideoTagId.Url)] public string Url { get; set; }
		/// <summary>
		/// The property is named Cid, but it is stored under the shared Id tag, so code reading the
		/// raw message must look up Id.
		/// </summary>
		[MessageMember(LiveVideoTagId.Id)] public string Cid { get; set; }
		/// <summary>
		/// A nested value typed as ChannelDescription; how it is written depends on how that type
		/// is handled.
		/// </summary>
		[MessageMember(LiveVideoTagId.ChannelDescription)] public ChannelDescription ChannelDescription { get; set; }

		public static new ChannelInfoMessage Convert(Message message) {
			return ConvertToMessage<ChannelInfoMessage>(message);
		}
	}

	/// <summary>
	/// Asks whether one terminal, named by TerminalId, is online.
	/// </summary>
	[MessageClass(LiveVideoTagId.CheckTerminalOnlineStatusRequest)]
	internal class CheckTerminalOnlineStatusRequest : ClientRequestMessage {
		[MessageMember(LiveVideoTagId.TerminalId)] public string TerminalId { get; set; }

		public static new CheckTerminalOnlineStatusRequest Convert(Message message) {
			return ConvertToMessage<CheckTerminalOnlineStatusRequest>(message);
		}
	}

	/// <summary>
	/// Answer to the online check; unlike the request, it derives from DictionaryMessage.
	/// </summary>
	[MessageClass(LiveVideoTagId.CheckTerminalOnlineStatusResult)]
	internal class CheckTerminalOnlineStatusResult : DictionaryMessage {
		/// <summary>
		/// The state comes back as a TerminalOnlineStatus value rather than a bool, while
		/// FindTerminalDetailResult and the terminal info classes use a bool under
		/// TerminalIsOnline.
		/// </summary>
		[MessageMember(LiveVideoTagId.TerminalOnlineStatus)] public TerminalOnlineStatus Status { get; set; }

		public static new CheckTerminalOnlineStatusResult Convert(Message message) {
			return ConvertToMessage<CheckTerminalOnlineStatusResult>(message);
		}
	}

	/// <summary>
	/// Public request to close video for a terminal and user pair.
	/// </summary>
	[MessageClass(LiveVideoTagId.CloseVideo)]
	public class CloseVideoRequest : ClientRequestMessage {
		[MessageMember(LiveVideoTagId.TerminalId)] public string TerminalId { get; set; }
		[MessageMember(LiveVideoTagId.UserId)] public string UserId { get; set; }
		/// <summary>
		/// LoginSource travels as its own field, so the same user and terminal can be told apart by
		/// where the login came from.
		/// </summary>
		[MessageMember(LiveVideoTagId.LoginSource)] public LoginSource LoginSource { get; set; }

		public static new CloseVideoRequest Convert(Message message) {
			return ConvertToMessage<CloseVideoRequest>(message);
		}
	}

	/// <summary>
	/// Lookup of one terminal by id; this request derives from DictionaryMessage, not
	/// ClientRequestMessage like most requests here.
	/// </summary>
	[MessageClass(LiveVideoTagId.FindTerminalDetailRequest)]
	internal class FindTerminalDetailRequest : DictionaryMessage {
		[MessageMember(LiveVideoTagId.TerminalId)] public string TerminalId { get; set; }

		public static new FindTerminalDetailRequest Convert(Message message) {
			return ConvertToMessage<FindTerminalDetailRequest>(message);
		}
	}

	/// <summary>
	/// Details of one terminal: name, model, description, online flag, and organization, city and
	/// province names.
	/// </summary>
	[MessageClass(LiveVideoTagId.FindTerminalDetailResult)]
	internal class FindTerminalDetailResult : DictionaryMessage {
		[MessageMember(LiveVideoTagId.TerminalName)] public string TerminalName { get; set; }
		[MessageMember(LiveVideoTagId.TerminalModel)] public string TerminalModel { get; set; }
		[MessageMember(LiveVideoTagId.TerminalDescription)] public string TerminalDescription { get; set; }
		[MessageMember(LiveVideoTagId.TerminalIsOnline)] public bool TerminalIsOnline { get; set; }
		[MessageMember(LiveVideoTagId.OrganizationDescription)] public string OrganizationDescription { get; set; }
		[MessageMember(LiveVideoTagId.CityName)] public string CityName { get; set; }
		[MessageMember(LiveVideoTagId.ProvinceName)] public string ProvinceName { get; set; }

		public static new FindTerminalDetailResult Convert(Message message) {
			return ConvertToMessage<FindTerminalDetailResult>(message);
		}
	}

	/// <summary>
	/// Search for terminals visible to a user, filtered by FindString.
	/// </summary>
	[MessageClass(LiveVideoTagId.FindTerminalsRequest)]
	public class FindTerminalsRequest : ClientRequestMessage {
		[MessageMember(LiveVideoTagId.UserId)] public string UserId { get; set; }
		[MessageMember(LiveVideoTagId.FindString)] public string FindString { get; set; }

		public static new FindTerminalsRequest Convert(Message message) {
			return ConvertToMessage<FindTerminalsRequest>(message);
		}
	}

	/// <summary>
	/// Same two fields and tags as version 1; only the class tag differs, so the class tag alone
	/// tells a receiver which version was sent.
	/// </summary>
	[MessageClass(LiveVideoTagId.FindTerminalsRequest2)]
	public class FindTerminalsRequest2 : ClientRequestMessage {
		[MessageMember(LiveVideoTagId.UserId)] public string UserId { get; set; }
		[MessageMember(LiveVideoTagId.FindString)] public string FindString { get; set; }

		public static new FindTerminalsRequest2 Convert(Message message) {
			return ConvertToMessage<FindTerminalsRequest2>(message);
		}
	}

	/// <summary>
	/// Third search version, again with the same fields as version 1 and its own class tag.
	/// </summary>
	[MessageClass(LiveVideoTagId.FindTerminalsRequest3)]
	public class FindTerminalsRequest3 : ClientRequestMessage {
		[MessageMember(LiveVideoTagId.UserId)] public string UserId { get; set; }
		[MessageMember(LiveVideoTagId.FindString)] public string FindString { get; set; }

		public static new FindTerminalsRequest3 Convert(Message message) {
			return ConvertToMessage<FindTerminalsRequest3>(message);
		}
	}

	/// <summary>
	/// Search result holding the found terminals as a list of LiveTerminalInfoMessage.
	/// </summary>
	[MessageClass(LiveVideoTagId.FindTerminalsResult)]
	public class FindTerminalsResult : DictionaryMessage {
		/// <summary>
		/// The first tag, Terminals, names the list field; the second matches the MessageClass tag
		/// of LiveTerminalInfoMessage, so each element is read as that class.
		/// </summary>
		[MessageListMember(LiveVideoTagId.Terminals, LiveVideoTagId.LiveTerminalInfoMessage)]
		public IReadOnlyList<LiveTerminalInfoMessage> EntityMessages { get; set; }

		public static new FindTerminalsResult Convert(Message message) {
			return ConvertToMessage<FindTerminalsResult>(message);
		}
	}

	/// <summary>
	/// Second result version; its elements are LiveTerminalInfoMessage2, bound by that class's tag.
	/// </summary>
	[MessageClass(LiveVideoTagId.FindTerminalsResult2)]
	public class FindTerminalsResult2 : DictionaryMessage {
		/// <summary>
		/// Same Terminals list tag as version 1, so the element tag is what sets the two versions
		/// apart.
		/// </summary>
		[MessageListMember(LiveVideoTagId.Terminals, LiveVideoTagId.LiveTerminalInfoMessage2)]
		public IReadOnlyList<LiveTerminalInfoMessage2> EntityMessages { get; set; }

		public static new FindTerminalsResult2 Convert(Message message) {
			return ConvertToMessage<FindTerminalsResult2>(message);
		}
	}

	/// <summary>
	/// Third result version; the list again sits under the Terminals tag.
	/// </summary>
	[MessageClass(LiveVideoTagId.FindTerminalsResult3)]
	public class FindTerminalsResult3 : DictionaryMessage {
		[MessageListMember(LiveVideoTagId.Terminals, LiveVideoTagId.LiveTerminalInfoMessage2)]
		public IReadOnlyList<LiveTerminalInfoMessage3> EntityMessages { get; set; }

		public static new FindTerminalsResult3 Convert(Message message) {
			return ConvertToMessage<FindTerminalsResult3>(message);
		}
	}

	/// <summary>
	/// Full record of one terminal in search results: identity, deletion flag, organization, live
	/// switches, stream sizes and addresses, protocol and room numbers.
	/// </summary>
	[MessageClass(LiveVideoTagId.LiveTerminalInfoMessage)]
	public class LiveTerminalInfoMessage : DictionaryMessage {
		[MessageMember(LiveVideoTagId.Id)] public string Id { get; set; }
		[MessageMember(LiveVideoTagId.Description)] public string Description { get; set; }
		/// <summary>
		/// A DateTime member; its wire form is set by the message layer, not here.
		/// </summary>
		[MessageMember(LiveVideoTagId.CreateTime)] public DateTime CreateTime { get; set; }
		[MessageMember(LiveVideoTagId.IsDeleted)] public bool IsDeleted { get; set; }

		[MessageMember(LiveVideoTagId.TerminalIsOnline)] public bool TerminalIsOnline { get; set; }
		[MessageMember(LiveVideoTagId.OrganizationDescription)] public string OrganizationDescription { get; set; }
		[MessageMember(LiveVideoTagId.TerminalModel)] public string TerminalModel { get; set; }
		[MessageMember(LiveVideoTagId.OrganizationId)] public string OrganizationId { get; set; }
		[MessageMember(LiveVideoTagId.TerminalName)] public string TerminalName { get; set; }
		[MessageMember(LiveVideoTagId.FileToken)] public string FileToken { get; set; }
		[MessageMember(LiveVideoTagId.OrganizationName)] public string OrganizationName { get; set; }
		[MessageMember(LiveVideoTagId.CreatorUserId)] public string CreatorUserId { get; set; }
		[MessageMember(LiveVideoTagId.SupportLive)] public bool SupportLive { get; set; }
		[MessageMember(LiveVideoTagId.IsRecommendedPoster)] public bool IsRecommendedPoster { get; set; }
		[MessageMember(LiveVideoTagId.TerminalLiveEnabled)] public bool TerminalLiveEnabled { get; set; }
		[MessageMember(LiveVideoTagId.CameraLiveEnabled)] public bool CameraLiveEnabled { get; set; }

		// Members the newer client reads.
		[MessageMember(LiveVideoTagId.State)]
		public LiveStates State { get; set; }

		/// <summary>
		/// An operation type is carried on each terminal record, so one record can state which
		/// client operation it belongs to.
		/// </summary>
		[MessageMember(LiveVideoTagId.OperationType)]
		public ClientMessageOperationType OperationType { get; set; }

		[MessageMember(LiveVideoTagId.IsMergeChannel)]
		public bool IsMergeChannel { get; set; }

		[MessageMember(LiveVideoTagId.TerminalWidth)]
		public int TerminalWidth { get; set; }

		[MessageMember(LiveVideoTagId.TerminalHeight)]
		public int TerminalHeight { get; set; }

		/// <summary>
		/// Each stream has its own address field, TerminalUrl here and CameraUrl below, matching
		/// the separate size fields for terminal and camera.
		/// </summary>
		[MessageMember(LiveVideoTagId.TerminalUrl)]
		public string TerminalUrl { get; set; }

		[MessageMember(LiveVideoTagId.CameraWidth)]
		public int CameraWidth { get; set; }

		[MessageMember(LiveVideoTagId.CameraHeight)]
		public int CameraHeight { get; set; }

		[MessageMember(LiveVideoTagId.CameraUrl)]
		public string CameraUrl { get; set; }

		/// <summary>
		/// The protocol is sent per terminal, so records in one list can use different protocols.
		/// </summary>
		[MessageMember(LiveVideoTagId.LiveProtocol)]
		public LiveProtocol LiveProtocol { get; set; }

		/// <summary>
		/// Two integer room numbers are kept: IntegerRoomId and TerminalIntegerRoomId, each under
		/// its own tag.
		/// </summary>
		[MessageMember(LiveVideoTagId.IntegerRoomId)]
		public int IntegerRoomId { get; set; }

		[MessageMember(LiveVideoTagId.TerminalIntegerRoomId)]
		public int TerminalIntegerRoomId { get; set; }

		/// <summary>
		/// Returns this full record type, which FindTerminalsResult uses for its list elements.
		/// </summary>
		public static new LiveTerminalInfoMessage Convert(Message message) {
			return ConvertToMessage<LiveTerminalInfoMessage>(message);
		}
	}

	/// <summary>
	/// Smaller terminal record: the identity, organization and live flags of
	/// LiveTerminalInfoMessage plus the merge flag and plain sizes, but no state, operation type,
	/// addresses, protocol or room numbers.
	/// </summary>
	[MessageClass(LiveVideoTagId.LiveTerminalInfoMessage2)]
	public class LiveTerminalInfoMessage2 : DictionaryMessage {
		[MessageMember(LiveVideoTagId.Id)] public string Id { get; set; }
		[MessageMember(LiveVideoTagId.Description)] public string Description { get; set; }
		[MessageMember(LiveVideoTagId.CreateTime)] public DateTime CreateTime { get; set; }
		[MessageMember(LiveVideoTagId.IsDeleted)] public bool IsDeleted { get; set; }

		[MessageMember(LiveVideoTagId.TerminalIsOnline)] public bool TerminalIsOnline { get; set; }
		[MessageMember(LiveVideoTagId.OrganizationDescription)] public string OrganizationDescription { get; set; }
		[MessageMember(LiveVideoTagId.TerminalModel)] public string TerminalModel { get; set; }
		[MessageMember(LiveVideoTagId.OrganizationId)] public string OrganizationId { get; set; }
		[MessageMember(LiveVideoTagId.TerminalName)] public string TerminalName { get; set; }
		[MessageMember(LiveVideoTagId.FileToken)] public string FileToken { get; set; }
		[MessageMember(LiveVideoTagId.OrganizationName)] public string OrganizationName { get; set; }
		[MessageMember(LiveVideoTagId.CreatorUserId)] public string CreatorUserId { get; set; }
		[MessageMember(LiveVideoTagId.SupportLive)] public bool SupportLive { get; set; }
		[MessageMember(LiveVideoTagId.IsRecommendedPoster)] public bool IsRecommendedPoster { get; set; }
		[MessageMember(LiveVideoTagId.TerminalLiveEnabled)] public bool TerminalLiveEnabled { get; set; }
		[MessageMember(LiveVideoTagId.CameraLiveEnabled)] public bool CameraLiveEnabled { get; set; }
		/// <summary>
		/// From here on the fields match the ones in UpdateTerminalRelatedInfoRequest, so a record
		/// can report the values set by that request.
		/// </summary>
		[MessageMember(LiveVideoTagId.IsMergeChannel)] public bool IsMergeChannel { get; set; }
		[MessageMember(LiveVideoTagId.TerminalWidth)] public int TerminalWidth { get; set; }
		[MessageMember(LiveVideoTagId.TerminalHeight)] public int TerminalHeight { get; set; }
		[MessageMember(LiveVideoTagId.CameraWidth)] public int CameraWidth { get; set; }
		[MessageMember(LiveVideoTagId.CameraHeight)] public int CameraHeight { get; set; }

		/// <summary>
		/// Used for the list elements of FindTerminalsResult2.
		/// </summary>
		public static new LiveTerminalInfoMessage2 Convert(Message message) {
			return ConvertToMessage<LiveTerminalInfoMessage2>(message);
		}
	}
}
