/*
 * Defines the address-book protocol's shared tags as static MessageTag properties, each pairing an
 * AddressBookTagId with the TransferType its value travels as. The properties hold null until
 * InitializeTags runs. That method builds AddressBookTag objects into them and then raises a
 * static flag, so later calls return at once and keep the first instances. Only this class can set
 * the properties, so reading one before initialization yields null. A small AdminTag class at the
 * end turns an AdminTagId into the numeric id, name and transfer type that the MessageTag base
 * constructor takes.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Internal by default, since it has no access modifier. Every member is static, so nothing in
    /// it depends on an instance; it serves as one process-wide table of tags.
    /// </summary>
    class AddressBookTags
    {
        /// <summary>
        /// Guard for InitializeTags. It is false until a full pass of assignments completes, then
        /// true for the rest of the process, since nothing resets it. It is raised only after every
        /// assignment, so if a constructor throws part way the flag stays false and a later call
        /// rebuilds the tags from the start.
        /// </summary>
        private static bool _initialized = false;

        /// <summary>
        /// Each property has a private setter, so only code inside this class can fill it. Until
        /// InitializeTags runs, each one holds null. The properties are typed as MessageTag while
        /// InitializeTags stores AddressBookTag objects, so AddressBookTag must be assignable to
        /// MessageTag.
        /// </summary>
        public static MessageTag GetAddresses { get; private set; }
        /// <summary>
        /// Request tags such as GetAddresses come with a matching Result tag. In InitializeTags
        /// both sides of each such pair are given TransferType.Dictionary.
        /// </summary>
        public static MessageTag GetAddressesResult { get; private set; }
        public static MessageTag Addresses { get; private set; }
        public static MessageTag UserAddress { get; private set; }
        public static MessageTag GroupAddress { get; private set; }
        public static MessageTag AddressId { get; private set; }
        public static MessageTag AddressName { get; private set; }
        public static MessageTag UserFirstName { get; private set; }
        public static MessageTag UserLastName { get; private set; }
        public static MessageTag UserPhone { get; private set; }
        public static MessageTag UserEmail { get; private set; }
        public static MessageTag GetAddressInfo { get; private set; }
        public static MessageTag GetAddressInfoResult { get; private set; }
        public static MessageTag ApplyAddress { get; private set; }
        public static MessageTag ApplyId { get; private set; }
        public static MessageTag ApplyType { get; private set; }
        public static MessageTag ApplySenderId { get; private set; }
        public static MessageTag ApplyTargetId { get; private set; }
        public static MessageTag ApplyMessage { get; private set; }
        public static MessageTag ApplyAddressResult { get; private set; }
        public static MessageTag ApplyResultStatus { get; private set; }
        public static MessageTag GetUserAddress { get; private set; }
        public static MessageTag GetGroupAddress { get; private set; }
        public static MessageTag UserAddressId { get; private set; }
        public static MessageTag GroupAddressId { get; private set; }
        public static MessageTag GetUserAddressResult { get; private set; }
        public static MessageTag GetGroupAddressResult { get; private set; }
        public static MessageTag ApplyFriendRejectNotification { get; private set; }
        public static MessageTag BeFriendsNotification { get; private set; }
        public static MessageTag OtherPartyId { get; private set; }
        public static MessageTag OtherPartyName { get; private set; }
        public static MessageTag AddressKeywork { get; private set; }
        public static MessageTag FindUserAddresses { get; private set; }
        public static MessageTag FindUserAddressesResult { get; private set; }
        public static MessageTag FindGroupAddresses { get; private set; }
        public static MessageTag FindGroupAddressesResult { get; private set; }
        public static MessageTag AddressKeyword { get; private set; }
        public static MessageTag ApplyNotAvailableNotification { get; private set; }
        public static MessageTag GetUserAddressDetail { get; private set; }
        public static MessageTag GetUserAddressDetailResult { get; private set; }
        public static MessageTag GetSystemMessages { get; private set; }
        public static MessageTag GetSystemMessagesResult { get; private set; }
        public static MessageTag SystemMessage { get; private set; }
        public static MessageTag SystemMessages { get; private set; }
        public static MessageTag SystemMessageId { get; private set; }
        public static MessageTag SystemMessageContent { get; private set; }
        public static MessageTag TargetUserId { get; private set; }
        public static MessageTag GetSystemMessagesReply { get; private set; }
        public static MessageTag MessageIds { get; private set; }
        public static MessageTag ApplyFriendNotification { get; private set; }
        public static MessageTag ApplyJoinGroupNotification { get; private set; }
        public static MessageTag FriendId { get; private set; }
        public static MessageTag DeleteFriend { get; private set; }
        public static MessageTag DeleteFriendResult { get; private set; }
        public static MessageTag CreateGroup { get; private set; }
        public static MessageTag CreateGroupResult { get; private set; }
        public static MessageTag Group { get; private set; }
        public static MessageTag Groups { get; private set; }
        public static MessageTag GroupId { get; private set; }
        public static MessageTag GroupName { get; private set; }
        public static MessageTag CreatorId { get; private set; }
        public static MessageTag AddMemberIds { get; private set; }
        public static MessageTag RemoveMemberIds { get; private set; }
        public static MessageTag DuplicatedGroupName { get; private set; }
        public static MessageTag GetGroupAddressDetail { get; private set; }
        public static MessageTag GetGroupAddressDetailResult { get; private set; }
        public static MessageTag GroupCreator { get; private set; }
        public static MessageTag GroupMasterId { get; private set; }
        public static MessageTag GroupMaster { get; private set; }
        public static MessageTag GroupMembers { get; private set; }
        public static MessageTag ExitGroup { get; private set; }
        public static MessageTag DismissGroup { get; private set; }
        public static MessageTag GroupDismissedNotification { get; private set; }
        public static MessageTag SystemMessageType { get; private set; }
        public static MessageTag JoinGroupNotification { get; private set; }
        public static MessageTag NewMemberJoinedNotification { get; private set; }
        public static MessageTag ChangeGroupName { get; private set; }
        public static MessageTag GroupNameChangedNotification { get; private set; }
        public static MessageTag SmallHeadImage { get; private set; }
        public static MessageTag HeadImage { get; private set; }
        public static MessageTag ChangeHeadImage { get; private set; }
        public static MessageTag ChangeGroupMembers { get; private set; }
        public static MessageTag ChatTableId { get; private set; }
        public static MessageTag IsDeleted { get; private set; }
        public static MessageTag DeleteFriendNotification { get; private set; }
        public static MessageTag UserAddressNotExist { get; private set; }
        public static MessageTag NickName { get; private set; }
        public static MessageTag GenderType { get; private set; }
        public static MessageTag Region { get; private set; }
        public static MessageTag Hospital { get; private set; }
        public static MessageTag Department { get; private set; }
        public static MessageTag GetAccountsByPhoneNumbersRequest { get; private set; }
        public static MessageTag GetAccountsByPhoneNumbersResult { get; private set; }
        public static MessageTag UserPhones { get; private set; }
        public static MessageTag Contact { get; private set; }
        public static MessageTag Contacts { get; private set; }
        public static MessageTag ContactId { get; private set; }
        public static MessageTag IsFriend { get; private set; }
        public static MessageTag ConversationMemberRemovedNotification { get; private set; }
        public static MessageTag RemarkName { get; private set; }
        public static MessageTag GroupMemberChangeNotification { get; private set; }
        public static MessageTag FriendApplyByOtherExistResult { get; private set; }
        public static MessageTag GetApplyFormsRequest { get; private set; }
        public static MessageTag AccountId { get; private set; }
        public static MessageTag ContactIds { get; private set; }
        public static MessageTag GetApplyFormsResult { get; private set; }

        /// <summary>
        /// Builds an AddressBookTag for each property it names and stores it in that property. Each
        /// tag pairs the AddressBookTagId member of the same name with a TransferType. A second
        /// call is harmless: it sees _initialized and returns without building anything, so
        /// references read after the first call keep pointing at the same instances. Callers must
        /// run it before reading any tag, or they get null.
        /// </summary>
        internal static void InitializeTags()
        {
            // The whole body sits inside this check and there is no else branch, so a repeat call
            // falls straight through and returns with no effect.
            if (!_initialized)
            {
                // Each line takes the AddressBookTagId member whose name matches the property it
                // fills, so a tag's id and its property can be matched by name. Adding a tag needs
                // three steps: a property above, an AddressBookTagId member, and a line here.
                // Without the line here the property stays null.
                GetAddresses = new AddressBookTag(AddressBookTagId.GetAddresses, TransferType.Dictionary);
                GetAddressesResult = new AddressBookTag(AddressBookTagId.GetAddressesResult, TransferType.Dictionary);
                // Plural containers such as Addresses are given TransferType.List. Single records
                // such as UserAddress and GroupAddress are given TransferType.Dictionary.
                Addresses = new AddressBookTag(AddressBookTagId.Addresses, TransferType.List);
                UserAddress = new AddressBookTag(AddressBookTagId.UserAddress, TransferType.Dictionary);
                GroupAddress = new AddressBookTag(AddressBookTagId.GroupAddress, TransferType.Dictionary);
                // Identifiers and names are given TransferType.String, so ids in this protocol are
                // carried as strings, not integers.
                AddressId = new AddressBookTag(AddressBookTagId.AddressId, TransferType.String);
                AddressName = new AddressBookTag(AddressBookTagId.AddressName, TransferType.String);
                UserFirstName = new AddressBookTag(AddressBookTagId.UserFirstName, TransferType.String);
                UserLastName = new AddressBookTag(AddressBookTagId.UserLastName, TransferType.String);
                UserPhone = new AddressBookTag(AddressBookTagId.UserPhone, TransferType.String);
                UserEmail = new AddressBookTag(AddressBookTagId.UserEmail, TransferType.String);
                // SmallHeadImage is carried as TransferType.Binary while HeadImage, built next, is
                // carried as TransferType.String. The two image tags therefore take differently
                // typed values and cannot stand in for each other.
                SmallHeadImage = new AddressBookTag(AddressBookTagId.SmallHeadImage, TransferType.Binary);
                HeadImage = new AddressBookTag(AddressBookTagId.HeadImage, TransferType.String);
                GetAddressInfo = new AddressBookTag(AddressBookTagId.GetAddressInfo, TransferType.Dictionary);
                GetAddressInfoResult = new AddressBookTag(AddressBookTagId.GetAddressInfoResult, TransferType.Dictionary);
                ApplyAddress = new AddressBookTag(AddressBookTagId.ApplyAddress, TransferType.Dictionary);
                ApplyId = new AddressBookTag(AddressBookTagId.ApplyId, TransferType.String);
                // ApplyType, ApplyResultStatus, SystemMessageType and GenderType are the only tags
                // given TransferType.Integer. Values read through them are numeric, not text.
                ApplyType = new AddressBookTag(AddressBookTagId.ApplyType, TransferType.Integer);
                ApplySenderId = new AddressBookTag(AddressBookTagId.ApplySenderId, TransferType.String);
                ApplyMessage = new AddressBookTag(AddressBookTagId.ApplyMessage, TransferType.String);
                ApplyTargetId = new AddressBookTag(AddressBookTagId.ApplyTargetId, TransferType.String);
                ApplyTargetId = new AddressBookTag(AddressBookTagId.ApplyTargetId, TransferType.String);
                // The apply result is a Dictionary tag. The status carried with it,
                // ApplyResultStatus, is an Integer tag.
                ApplyAddressResult = new AddressBookTag(AddressBookTagId.ApplyAddressResult, TransferType.Dictionary);
                ApplyResultStatus = new AddressBookTag(AddressBookTagId.ApplyResultStatus, TransferType.Integer);
                GetUserAddress = new AddressBookTag(AddressBookTagId.GetUserAddress, TransferType.Dictionary);
                GetGroupAddress = new AddressBookTag(AddressBookTagId.GetGroupAddress, TransferType.Dictionary);
                UserAddressId = new AddressBookTag(AddressBookTagId.UserAddressId, TransferType.String);
                GroupAddressId = new AddressBookTag(AddressBookTagId.GroupAddressId, TransferType.String);
                GetUserAddressResult = new AddressBookTag(AddressBookTagId.GetUserAddressResult, TransferType.Dictionary);
                GetGroupAddressResult = new AddressBookTag(AddressBookTagId.GetGroupAddressResult, TransferType.Dictionary);
                BeFriendsNotification = new AddressBookTag(AddressBookTagId.BeFriendsNotification, TransferType.Dictionary);
                ApplyFriendRejectNotification = new AddressBookTag(AddressBookTagId.ApplyFriendRejectNotification, TransferType.Dictionary);
                OtherPartyId = new AddressBookTag(AddressBookTagId.OtherPartyId, TransferType.String);
                OtherPartyName = new AddressBookTag(AddressBookTagId.OtherPartyName, TransferType.String);

                // The find requests and their results use the same Dictionary pairing as the get
                // requests. AddressKeyword, built just after them, is a String tag.
                FindUserAddresses = new AddressBookTag(AddressBookTagId.FindUserAddresses, TransferType.Dictionary);
                FindUserAddressesResult = new AddressBookTag(AddressBookTagId.FindUserAddressesResult, TransferType.Dictionary);
                FindGroupAddresses = new AddressBookTag(AddressBookTagId.FindGroupAddresses, TransferType.Dictionary);
                FindGroupAddressesResult = new AddressBookTag(AddressBookTagId.FindGroupAddressesResult, TransferType.Dictionary);
                AddressKeyword = new AddressBookTag(AddressBookTagId.AddressKeyword, TransferType.String);

                // ApplyNotAvailableNotification and the detail request and result are Dictionary
                // tags, like every other request, result and notification here.
                ApplyNotAvailableNotification = new AddressBookTag(AddressBookTagId.ApplyNotAvailableNotification, TransferType.Dictionary);
                GetUserAddressDetail = new AddressBookTag(AddressBookTagId.GetUserAddressDetail, TransferType.Dictionary);
                GetUserAddressDetailResult = new AddressBookTag(AddressBookTagId.GetUserAddressDetailResult, TransferType.Dictionary);

                // In the system-message group, SystemMessages and MessageIds are List tags and
                // SystemMessage is a Dictionary. Its id, content and target user are String tags,
                // and GetSystemMessagesReply is a Dictionary like the request and result.
                GetSystemMessages = new AddressBookTag(AddressBookTagId.GetSystemMessages, TransferType.Dictionary);
                GetSystemMessagesResult = new AddressBookTag(AddressBookTagId.GetSystemMessagesResult, TransferType.Dictionary);
                SystemMessage = new AddressBookTag(AddressBookTagId.SystemMessage, TransferType.Dictionary);
                SystemMessages = new AddressBookTag(AddressBookTagId.SystemMessages, TransferType.List);
                SystemMessageId = new AddressBookTag(AddressBookTagId.SystemMessageId, TransferType.String);
                SystemMessageContent = new AddressBookTag(AddressBookTagId.SystemMessageContent, TransferType.String);
                TargetUserId = new AddressBookTag(AddressBookTagId.TargetUserId, TransferType.String);
                GetSystemMessagesReply = new AddressBookTag(AddressBookTagId.GetSystemMessagesReply, TransferType.Dictionary);
                MessageIds = new AddressBookTag(AddressBookTagId.MessageIds, TransferType.List);

                // Every tag whose name ends in Notification is given TransferType.Dictionary,
                // including the two apply notifications here.
                ApplyFriendNotification = new AddressBookTag(AddressBookTagId.ApplyFriendNotification, TransferType.Dictionary);
                ApplyJoinGroupNotification = new AddressBookTag(AddressBookTagId.ApplyJoinGroupNotification, TransferType.Dictionary);

                // FriendId is a String tag. The delete request and its result are Dictionary tags.
                FriendId = new AddressBookTag(AddressBookTagId.FriendId, TransferType.String);
                DeleteFriend = new AddressBookTag(AddressBookTagId.DeleteFriend, TransferType.Dictionary);
                DeleteFriendResult = new AddressBookTag(AddressBookTagId.DeleteFriendResult, TransferType.Dictionary);

                // Groups is a List tag while Group is a Dictionary. AddMemberIds and
                // RemoveMemberIds are List tags, and GroupId, GroupName and CreatorId are Strings.
                // DuplicatedGroupName is a Dictionary tag, not a String or Bool.
                CreateGroup = new AddressBookTag(AddressBookTagId.CreateGroup, TransferType.Dictionary);
                CreateGroupResult = new AddressBookTag(AddressBookTagId.CreateGroupResult, TransferType.Dictionary);
                Group = new AddressBookTag(AddressBookTagId.Group, TransferType.Dictionary);
                Groups = new AddressBookTag(AddressBookTagId.Groups, TransferType.List);
                GroupId = new AddressBookTag(AddressBookTagId.GroupId, TransferType.String);
                GroupName = new AddressBookTag(AddressBookTagId.GroupName, TransferType.String);
                CreatorId = new AddressBookTag(AddressBookTagId.CreatorId, TransferType.String);
                AddMemberIds = new AddressBookTag(AddressBookTagId.AddMemberIds, TransferType.List);
                RemoveMemberIds = new AddressBookTag(AddressBookTagId.RemoveMemberIds, TransferType.List);
                DuplicatedGroupName = new AddressBookTag(AddressBookTagId.DuplicatedGroupName, TransferType.Dictionary);


                GetGroupAddressDetail = new AddressBookTag(AddressBookTagId.GetGroupAddressDetail, TransferType.Dictionary);
                // The constructor call is only split across two lines; it builds the tag the same
                // way as its neighbours.
                GetGroupAddressDetailResult = new AddressBookTag(
                    AddressBookTagId.GetGroupAddressDetailResult, TransferType.Dictionary);
                // GroupCreator and GroupMaster are Dictionary tags, separate from the String tags
                // GroupMasterId and CreatorId. GroupMembers is a List.
                GroupCreator = new AddressBookTag(AddressBookTagId.GroupCreator, TransferType.Dictionary);
                GroupMasterId = new AddressBookTag(AddressBookTagId.GroupMasterId, TransferType.String);
                GroupMaster = new AddressBookTag(AddressBookTagId.GroupMaster, TransferType.Dictionary);
                GroupMembers = new AddressBookTag(AddressBookTagId.GroupMembers, TransferType.List);

                // Exiting and dismissing a group are Dictionary tags, as is the dismissal
                // notification built after them.
                ExitGroup = new AddressBookTag(AddressBookTagId.ExitGroup, TransferType.Dictionary);
                DismissGroup = new AddressBookTag(AddressBookTagId.DismissGroup, TransferType.Dictionary);
                GroupDismissedNotification = new AddressBookTag(AddressBookTagId.GroupDismissedNotification, TransferType.Dictionary);

                SystemMessageType = new AddressBookTag(AddressBookTagId.SystemMessageType, TransferType.Integer);

                JoinGroupNotification = new AddressBookTag(AddressBookTagId.JoinGroupNotification, TransferType.Dictionary);
                NewMemberJoinedNotification = new AddressBookTag(AddressBookTagId.NewMemberJoinedNotification, TransferType.Dictionary);

                // The rename and head-image change requests are Dictionary tags, as is
                // ChangeGroupMembers, whose id lists come from AddMemberIds and RemoveMemberIds
                // above.
                ChangeGroupName = new AddressBookTag(AddressBookTagId.ChangeGroupName, TransferType.Dictionary);
                GroupNameChangedNotification = new AddressBookTag(AddressBookTagId.GroupNameChangedNotification, TransferType.Dictionary);

                ChangeHeadImage = new AddressBookTag(AddressBookTagId.ChangeHeadImage, TransferType.Dictionary);
                ChangeGroupMembers = new AddressBookTag(AddressBookTagId.ChangeGroupMembers, TransferType.Dictionary);

                // ChatTableId is a String tag like the other ids.
                ChatTableId = new AddressBookTag(AddressBookTagId.ChatTableId, TransferType.String);

                // IsDeleted and, further down, IsFriend are the only tags given TransferType.Bool.
                IsDeleted = new AddressBookTag(AddressBookTagId.IsDeleted, TransferType.Bool);
                DeleteFriendNotification = new AddressBookTag(AddressBookTagId.DeleteFriendNotification, TransferType.Dictionary);
                UserAddressNotExist = new AddressBookTag(AddressBookTagId.UserAddressNotExist, TransferType.Dictionary);



                // The profile fields built here are String tags, except GenderType, which is an
                // Integer.
                NickName = new AddressBookTag(AddressBookTagId.NickName, TransferType.String);
                GenderType = new AddressBookTag(AddressBookTagId.GenderType, TransferType.Integer);
                Region = new AddressBookTag(AddressBookTagId.Region, TransferType.String);
                Hospital = new AddressBookTag(AddressBookTagId.Hospital, TransferType.String);
                Department = new AddressBookTag(AddressBookTagId.Department, TransferType.String);

                // The phone lookup's request and result are Dictionary tags. UserPhones, built
                // next to them, is a List tag.
                GetAccountsByPhoneNumbersRequest = new AddressBookTag(AddressBookTagId.GetAccountsByPhoneNumbersRequest, TransferType.Dictionary);
                GetAccountsByPhoneNumbersResult = new AddressBookTag(AddressBookTagId.GetAccountsByPhoneNumbersResult, TransferType.Dictionary);
                UserPhones = new AddressBookTag(AddressBookTagId.UserPhones, TransferType.List);

                // Contacts is a List tag and Contact is a Dictionary. ContactId is a String and
                // IsFriend is a Bool.
                Contact = new AddressBookTag(AddressBookTagId.Contact, TransferType.Dictionary);
                Contacts = new AddressBookTag(AddressBookTagId.Contacts, TransferType.List);
                ContactId = new AddressBookTag(AddressBookTagId.ContactId, TransferType.String);
                IsFriend = new AddressBookTag(AddressBookTagId.IsFriend, TransferType.Bool);

                ConversationMemberRemovedNotification = new AddressBookTag(AddressBookTagId.ConversationMemberRemovedNotification, TransferType.Dictionary);

                // RemarkName is a String tag.
                RemarkName = new AddressBookTag(AddressBookTagId.RemarkName, TransferType.String);

                GroupMemberChangeNotification = new AddressBookTag(AddressBookTagId.GroupMemberChangeNotification, TransferType.Dictionary);

                // FriendApplyByOtherExistResult is a Dictionary tag, like the other results.
                FriendApplyByOtherExistResult = new AddressBookTag(AddressBookTagId.FriendApplyByOtherExistResult, TransferType.Dictionary);

                // The apply-forms request and result are Dictionary tags. AccountId is a String
                // and ContactIds is a List.
                GetApplyFormsRequest = new AddressBookTag(AddressBookTagId.GetApplyFormsRequest, TransferType.Dictionary);
                GetApplyFormsResult = new AddressBookTag(AddressBookTagId.GetApplyFormsResult, TransferType.Dictionary);
                AccountId = new AddressBookTag(AddressBookTagId.AccountId, TransferType.String);
                ContactIds = new AddressBookTag(AddressBookTagId.ContactIds, TransferType.List);

                // Raised only after every assignment above has run. From here on the properties
                // keep these instances for the life of the process, since nothing else in the
                // class assigns them.
                _initialized = true;
            }

        }
    }

    /// <summary>
    /// Derives from MessageTag and adds no members of its own. It only maps an AdminTagId onto the
    /// arguments of the base constructor.
    /// </summary>
    class AdminTag : MessageTag
    {
        /// <summary>
        /// Passes the enum's numeric value as the int id and the member name from ToString as the
        /// tag's name, along with the transfer type. Renaming an AdminTagId member changes the name
        /// passed to the base, and renumbering it changes the id, even if this class is untouched.
        /// For a value with no named member, ToString gives the number as text, so the name becomes
        /// digits.
        /// </summary>
        public AdminTag(AdminTagId id, TransferType type) : base((int)id, id.ToString(), type) { }
    }
}
