/*
 * Defines immutable change notices for a contact, each pairing the contact id required by
 * IChangedContactInfo with one new value: the small avatar bytes, the display name, or the full
 * name. A receiver tells which field changed by the concrete type.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class ChangedContactAvatar : IChangedContactInfo
    {
        public ChangedContactAvatar(string contactId, byte[] smallAvatar)
        {
            ContactId = contactId;
            SmallAvatar = smallAvatar;
        }

        public string ContactId { get; }
        /// <summary>
        /// The avatar array reference is kept exactly as passed in.
        /// </summary>
        public byte[] SmallAvatar { get; }
    }

    public class ChangedContactDisplayName : IChangedContactInfo
    {
        public ChangedContactDisplayName(string contactId, string displayName)
        {
            ContactId = contactId;
            DisplayName = displayName;
        }

        public string ContactId { get; }
        public string DisplayName { get; }
    }

    public class ChangedContactFullName : IChangedContactInfo
    {
        public string ContactId { get; }
        public string FullName { get; }

        public ChangedContactFullName(string contactId, string fullName)
        {
            ContactId = contactId;
            FullName = fullName;
        }
    }
}
