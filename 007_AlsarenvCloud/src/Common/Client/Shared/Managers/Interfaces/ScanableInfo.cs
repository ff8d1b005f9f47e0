/*
 * Groups small data holders: internal shapes that pair a status or success value with a nested
 * content object for video, DICOM and ultrasound details, an event argument saying whether drawing
 * is allowed, and three IChangedContactInfo records that each carry a contact id and one changed
 * value.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// Internal with settable properties; Terminal and Camera each use DeviceContent for an enabled
    /// flag and a size, and Error holds text beside IsSuccess.
    /// </summary>
    class VideoContent
    {
        public bool IsSuccess { get; set; }
        public string Error { get; set; }
        public DeviceContent Terminal { get; set; }
        public DeviceContent Camera { get; set; }
    }

    /// <summary>
    /// Public, unlike VideoContent which uses it, so it can be used outside this assembly.
    /// </summary>
    public class DeviceContent
    {
        public bool IsEnabled { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }


    /// <summary>
    /// Status is a plain int, and Content carries the DICOM service switch and its port.
    /// </summary>
    class DicomMessage
    {
        public int Status { get; set; }
        public DicomContent Content { get; set; }
    }

    class DicomContent
    {
        public bool UseDicomService { get; set; }
        public int DicomPort { get; set; }
    }

    class UltrasoundMessage
    {
        public int Status { get; set; }
        public UltrasoundContent Content { get; set; }
    }

    /// <summary>
    /// Holds a server address, a unique id and a user name as plain strings.
    /// </summary>
    class UltrasoundContent
    {
        public string ServerAddress { get; set; }
        public string UniqueId { get; set; }

        public string UserName { get; set; }
    }

    /// <summary>
    /// 是否可以绘图的参数集
    /// </summary>
    public class DrawableEventArgs : EventArgs
    {
        /// <summary>
        /// 是否可以绘图
        /// </summary>
        public bool CanDrawable { get; set; }
    }

    /// <summary>
    /// 修改的头像
    /// </summary>
    public class ChangedContactAvatar : IChangedContactInfo
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="contactId">联系人Id</param>
        /// <param name="smallAvatar">小头像</param>
        public ChangedContactAvatar(string contactId, byte[] smallAvatar)
        {
            // The avatar array is stored as given, so null stays null here, unlike
            // ApplyBeFriendEventArgs, which replaces null with an empty array.
            ContactId = contactId;
            SmallAvatar = smallAvatar;
        }

        /// <summary>
        /// 联系人Id
        /// </summary>
        public string ContactId { get; }

        /// <summary>
        /// 小头像
        /// </summary>
        public byte[] SmallAvatar { get; }
    }

    /// <summary>
    /// 修改的显示名
    /// </summary>
    public class ChangedContactDisplayName : IChangedContactInfo
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="contactId">联系人Id</param>
        /// <param name="displayName">显示名</param>
        public ChangedContactDisplayName(string contactId, string displayName)
        {
            // Stores the id and the new display name without any check.
            ContactId = contactId;
            DisplayName = displayName;
        }

        /// <summary>
        /// 联系人Id
        /// </summary>
        public string ContactId { get; }

        /// <summary>
        /// 显示名
        /// </summary>
        public string DisplayName { get; }
    }

    /// <summary>
    /// 修改的显示全名
    /// </summary>
    public class ChangedContactFullName : IChangedContactInfo
    {
        /// <summary>联系人</summary>
        public string ContactId { get; }

        /// <summary>全名</summary>
        public string FullName { get; }

        /// <summary>构造函数</summary>
        /// <param name="contactId">联系人Id</param>
        /// <param name="fullName">全名</param>
        public ChangedContactFullName(string contactId, string fullName)
        {
            // Same shape as the other two records, with the full name as the changed value.
            ContactId = contactId;
            FullName = fullName;
        }
    }
}
