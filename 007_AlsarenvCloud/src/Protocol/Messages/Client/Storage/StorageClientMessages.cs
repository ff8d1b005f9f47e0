/*
 * Defines the storage request and reply messages of the client protocol. Each type is bound to a
 * StorageTagId by its MessageClass attribute, and each property is bound to a member tag. Requests
 * derive from ClientRequestMessage, while replies and list items derive from DictionaryMessage.
 * Every type has a static Convert that passes a received Message to
 * DictionaryMessage.ConvertToMessage with its own type as the target. The token info list request
 * nests GetObjectStorageTokenInfoRequest entries, and its reply nests
 * ObjectStorageTokenInfoMessage entries.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.Storage;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
    /// <summary>
    /// Request: get authorization.
    /// </summary>
    [MessageClass(StorageTagId.GetAuthorizationRequest)]
    public class GetAuthorizationRequest : ClientRequestMessage
    {
        /// <summary>
        /// The member tag, not the property name, identifies this value in the message, and
        /// FileName uses this same tag in every type below.
        /// </summary>
        [MessageMember(StorageTagId.FileName)]
        public string FileName { get; set; }

        /// <summary>
        /// Gives a typed view of a received message; each Convert differs only in its type
        /// argument, so a new message type needs its own copy naming itself.
        /// </summary>
        public static GetAuthorizationRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetAuthorizationRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get authorization.
    /// </summary>
    [MessageClass(StorageTagId.GetAuthorizationResult)]
    public class GetAuthorizationResult : DictionaryMessage
    {
        /// <summary>
        /// Authorization shares its tag with the same property on the token info reply and on the
        /// list item, so all three read the same member.
        /// </summary>
        [MessageMember(StorageTagId.Authorization)]
        public string Authorization { get; set; }

        public static GetAuthorizationResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetAuthorizationResult>(message);
        }
    }

    /// <summary>
    /// Request: get object storage token info list.
    /// </summary>
    [MessageClass(StorageTagId.GetObjectStorageTokenInfoListRequest)]
    public class GetObjectStorageTokenInfoListRequest : ClientRequestMessage
    {
        /// <summary>
        /// The second tag names the element type and equals the class tag of
        /// GetObjectStorageTokenInfoRequest, so each entry is read and written as that request
        /// type; the two tags are kept equal here.
        /// </summary>
        [MessageListMember(StorageTagId.RequestList, StorageTagId.GetObjectStorageTokenInfoRequest)]
        public List<GetObjectStorageTokenInfoRequest> RequestList { get; set; }

        /// <summary>
        /// StorageNode sits on the list and again on each nested request, so the outer value and
        /// the item values are carried separately and can differ.
        /// </summary>
        [MessageMember(StorageTagId.StorageNode)]
        public StorageNodeType StorageNode { get; set; }

        public static GetObjectStorageTokenInfoListRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetObjectStorageTokenInfoListRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get object storage token info list.
    /// </summary>
    [MessageClass(StorageTagId.GetObjectStorageTokenInfoListResult)]
    public class GetObjectStorageTokenInfoListResult : DictionaryMessage
    {
        /// <summary>
        /// The element tag is the class tag of ObjectStorageTokenInfoMessage, the item type, not
        /// that of GetObjectStorageTokenInfoResult.
        /// </summary>
        [MessageListMember(StorageTagId.ResultList, StorageTagId.ObjectStorageTokenInfoMessage)]
        public List<ObjectStorageTokenInfoMessage> ResultList { get; set; }

        public static GetObjectStorageTokenInfoListResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetObjectStorageTokenInfoListResult>(message);
        }
    }

    /// <summary>
    /// Request: get object storage token info.
    /// </summary>
    [MessageClass(StorageTagId.GetObjectStorageTokenInfoRequest)]
    public class GetObjectStorageTokenInfoRequest : ClientRequestMessage
    {
        [MessageMember(StorageTagId.FilePath)]
        public string FilePath { get; set; }

        [MessageMember(StorageTagId.FileName)]
        public string FileName { get; set; }

        /// <summary>
        /// Method is a plain string, and this type places no limit on its value.
        /// </summary>
        [MessageMember(StorageTagId.Method)]
        public string Method { get; set; }

        [MessageMember(StorageTagId.StorageNode)]
        public StorageNodeType StorageNode { get; set; }

        public static GetObjectStorageTokenInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetObjectStorageTokenInfoRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get object storage token info.
    /// </summary>
    [MessageClass(StorageTagId.GetObjectStorageTokenInfoResult)]
    public class GetObjectStorageTokenInfoResult : DictionaryMessage
    {
        /// <summary>
        /// The single-request reply carries only FileUrl and Authorization; the list item type adds
        /// FileName and FilePath.
        /// </summary>
        [MessageMember(StorageTagId.FileUrl)]
        public string FileUrl { get; set; }

        [MessageMember(StorageTagId.Authorization)]
        public string Authorization { get; set; }

        public static GetObjectStorageTokenInfoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetObjectStorageTokenInfoResult>(message);
        }
    }

    /// <summary>
    /// Request: get object storage url.
    /// </summary>
    [MessageClass(StorageTagId.GetObjectStorageUrlRequest)]
    public class GetObjectStorageUrlRequest : ClientRequestMessage
    {
        [MessageMember(StorageTagId.FileName)]
        public string FileName { get; set; }

        [MessageMember(StorageTagId.StorageNode)]
        public StorageNodeType StorageNode { get; set; }

        public static GetObjectStorageUrlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetObjectStorageUrlRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get object storage url.
    /// </summary>
    [MessageClass(StorageTagId.GetObjectStorageUrlResult)]
    public class GetObjectStorageUrlResult : DictionaryMessage
    {
        /// <summary>
        /// The URL reply returns FileName beside FileUrl but has no Authorization member.
        /// </summary>
        [MessageMember(StorageTagId.FileUrl)]
        public string FileUrl { get; set; }

        [MessageMember(StorageTagId.FileName)]
        public string FileName { get; set; }

        public static GetObjectStorageUrlResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetObjectStorageUrlResult>(message);
        }
    }

    /// <summary>
    /// Item: object storage token info.
    /// </summary>
    [MessageClass(StorageTagId.ObjectStorageTokenInfoMessage)]
    public class ObjectStorageTokenInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// These four members together combine the fields of a single token info reply with the
        /// FileName and FilePath of the request.
        /// </summary>
        [MessageMember(StorageTagId.Authorization)]
        public string Authorization { get; set; }

        [MessageMember(StorageTagId.FileName)]
        public string FileName { get; set; }

        [MessageMember(StorageTagId.FilePath)]
        public string FilePath { get; set; }

        [MessageMember(StorageTagId.FileUrl)]
        public string FileUrl { get; set; }

        public static ObjectStorageTokenInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ObjectStorageTokenInfoMessage>(message);
        }
    }
}
