using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting all organizations information.
    /// </summary>
    [MessageClass(AdminTagId.FindOrganizations)]
    class FindOrganizationsRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// The administrator identifier
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string AdminId { get; set; }

        /// <summary>
        /// Gets or sets the is select hospital.
        /// </summary>
        /// <value>
        /// The is select hospital.
        /// </value>
        [MessageMember(AdminTagId.IsSelectHospital)]
        public bool IsSelectHospital { get; set; }

        /// <summary>
        /// This is a paged request. Note that the admin identifier goes under the generic Id tag,
        /// not AdminId. IsSelectHospital is a bool, and it decodes as false when it is absent from
        /// the message.
        /// </summary>
        public static new FindOrganizationsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindOrganizationsRequest>(message);
        }
    }
}
