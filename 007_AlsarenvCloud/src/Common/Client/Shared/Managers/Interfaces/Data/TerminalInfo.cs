/*
 * Describes one terminal as the client tracks it: organization, names, online state, live support,
 * channel sizes and the live members filled from protocol messages. Two display properties prefer
 * descriptions over names. Equality compares a subset of fields, including the online flag. It
 * leaves out Id, the organization names, CreatorUserId, CreateTime, IsRecommendedPoster, the RTC
 * sizes, URLs, room ids and State. The hash uses a smaller subset of the compared fields, so equal
 * terminals still hash alike.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class TerminalInfo : LocalDbModelBase, IEquatable<TerminalInfo>
    {
        /// <summary>
        /// Sets every value it takes, but not CreateTime, which stays default(DateTime). Use the
        /// overload below to record a creation time.
        /// </summary>
        public TerminalInfo(string id, string description, bool isOnline, string name, string model, string organizationId, string organizationDescription, string fileToken, string organizationName, string creatorUserId, bool supportLive, bool isRecommendedPoster)
        {
            Description = description;
            IsOnline = isOnline;
            Name = name;
            Model = model;
            OrganizationId = organizationId;
            OrganizationDecription = organizationDescription;
            Id = id;
            FileToken = fileToken;
            OrganizationName = organizationName;
            CreatorUserId = creatorUserId;
            SupportLive = supportLive;
            IsRecommendedPoster = isRecommendedPoster;
        }

        /// <summary>
        /// Chains to the constructor above for all shared values, then sets CreateTime. The
        /// argument order matches, except that the time comes before the poster flag.
        /// </summary>
        public TerminalInfo(string id, string description, bool isOnline, string name, string model, string organizationId, string organizationDescription, string fileToken, string organizationName, string creatorUserId, bool supportLive, DateTime time, bool isRecommendPoster) : this(id, description, isOnline, name, model, organizationId, organizationDescription, fileToken, organizationName, creatorUserId, supportLive, isRecommendPoster)
        {
            CreateTime = time;
        }

        public TerminalInfo()
        {
        }

        public string OrganizationId { get; set; }

        public string OrganizationDecription { get; set; }

        public string OrganizationName { get; set; }

        public string Name { get; set; }

        public string Model { get; set; }

        public string Description { get; set; }

        public string FileToken { get; set; }

        public string CreatorUserId { get; set; }

        public DateTime CreateTime { get; set; }

        /// <summary>
        /// IsOnline takes part in Equals and GetHashCode, so the same terminal before and after
        /// going offline compares unequal and hashes differently.
        /// </summary>
        [CustomIgnore]
        public bool IsOnline { get; set; }
        public bool SupportLive { get; set; }

        public bool IsRecommendedPoster { get; set; }
        /// <summary>
        /// This Unique id is used in live modules.
        /// </summary>
        public string UniqueId { get; set; }

        public bool TerminalLiveEnabled { get; set; }

        public bool CameraLiveEnabled { get; set; }

        [CustomIgnore]
        public string TerminalDisplayName
        {
            get
            {
                // A null, empty or whitespace description falls back to Name, so description ""
                // with name "T" displays "T".
                if (!string.IsNullOrWhiteSpace(Description)) return Description;

                return Name;
            }
        }

        [CustomIgnore]
        public string OrganizationDisplayName
        {
            get
            {
                // The organization uses the same fallback: the description first, then
                // OrganizationName.
                if (!string.IsNullOrWhiteSpace(OrganizationDecription)) return OrganizationDecription;
                return OrganizationName;
            }
        }

        public bool IsMergeChannel { get; set; }

        public int TerminalWidth
        {
            get;
            set;
        }

        public int TerminalHeight
        {
            get;
            set;
        }

        public int CameraWidth
        {
            get;
            set;
        }

        public int CameraHeight
        {
            get;
            set;
        }

        public int RtcTerminalWidth { get; set; }

        public int RtcTerminalHeight { get; set; }

        public int RtcCameraWidth { get; set; }

        public int RtcCameraHeight { get; set; }

        public bool IsSupportRtc { get; set; }

        // Live members 013 fills from the protocol's live terminal messages (MeetingRecipient / MeetingInitiator,
        // TerminalVideo, AccountManager).
        public bool IsVirtualDevice { get; set; }

        public bool IsMultiChannels { get; set; }

        public Alsaren.vCloud.Protocol.Infrastructures.ClientMessageOperationType OperationType { get; set; }

        public string TerminalUrl { get; set; }

        public string CameraUrl { get; set; }

        /// <summary>User id of the camera channel when it is a separate live member.</summary>
        public string CameraId { get; set; }

        public Alsaren.vCloud.Protocol.Infrastructures.LiveProtocol TerminalLiveProtocol { get; set; }

        public int IntegerRoomId { get; set; }

        public int TerminalIntegerRoomId { get; set; }

        /// <summary>Live state of the terminal as the server reports it.</summary>
        public Alsaren.vCloud.Protocol.Infrastructures.LiveStates State { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact-type test stops a derived instance from equaling a plain TerminalInfo.
            if (obj.GetType() != GetType()) return false;

            return Equals((TerminalInfo)obj);
        }

        public bool Equals(TerminalInfo info)
        {
            if (info == null) return false;
            if (ReferenceEquals(this, info)) return true;

            // Only these sixteen fields count. A change in a URL, room id, live State or RTC size
            // leaves two instances equal, so any comparison through Equals does not see such
            // changes.
            return string.Equals(OrganizationId, info.OrganizationId) &&
                   string.Equals(UniqueId, info.UniqueId) &&
                   string.Equals(Name, info.Name) &&
                   string.Equals(Model, info.Model) &&
                   string.Equals(Description, info.Description) &&
                   IsOnline == info.IsOnline &&
                   SupportLive == info.SupportLive &&
                   TerminalLiveEnabled == info.TerminalLiveEnabled &&
                   CameraLiveEnabled == info.CameraLiveEnabled &&
                   string.Equals(FileToken, info.FileToken) &&
                   IsMergeChannel == info.IsMergeChannel &&
                   TerminalWidth == info.TerminalWidth &&
                   TerminalHeight == info.TerminalHeight &&
                   CameraWidth == info.CameraWidth &&
                   CameraHeight == info.CameraHeight &&
                   IsSupportRtc == info.IsSupportRtc;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines five of the compared fields with the multiply-by-397-then-XOR pattern,
                // using 0 for null strings. Each of the five is part of Equals, so equal terminals
                // always share a hash; UniqueId and the other compared fields affect only Equals.
                var hashCode = OrganizationId != null ? OrganizationId.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Model != null ? Model.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsOnline.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Static object.Equals handles null on either side, then calls Equals(object).
        /// </summary>
        public static bool operator ==(TerminalInfo left, TerminalInfo right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TerminalInfo left, TerminalInfo right)
        {
            return !Equals(left, right);
        }
    }
}
