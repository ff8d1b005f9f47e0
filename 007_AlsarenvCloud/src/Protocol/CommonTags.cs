/*
 * Defines the shared tags for organization and terminal records. CommonTag turns a CommonTagId
 * into a MessageTag with the enum's integer value and member name, and CommonTags holds one static
 * instance per tag behind read-only properties. InitializeTags fills those fields once, guarded by
 * _initialized, and the properties return null before that call.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    internal class CommonTag : MessageTag
    {

        #region Constructors

        public CommonTag(CommonTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        { }

        #endregion

    }

    internal class CommonTags
    {

        #region Fields

        static private MessageTag _description;
        static private MessageTag _organizationInfo;
        static private MessageTag _organizationId;
        static private MessageTag _organizationName;
        static private MessageTag _organizationDescription;
        static private MessageTag _terminalInfo;
        /// <summary>
        /// TerminalId and TerminalName here, like OrganizationId above, are built from CommonTagId.
        /// They are separate from the same-named tags in AssignTerminalTags, which use
        /// AssignTerminalTagId.
        /// </summary>
        static private MessageTag _terminalId;
        static private MessageTag _terminalName;
        static private MessageTag _terminalDescription;
        static private MessageTag _isShared;
        static private bool _initialized = false;

        #endregion

        #region Properties

        static public MessageTag Description => _description;

        static public MessageTag OrganizationInfo => _organizationInfo;

        static public MessageTag OrganizationId => _organizationId;

        static public MessageTag OrganizationName => _organizationName;

        static public MessageTag OrganizationDescription => _organizationDescription;

        static public MessageTag TerminalInfo => _terminalInfo;

        static public MessageTag TerminalId => _terminalId;

        static public MessageTag TerminalName => _terminalName;

        static public MessageTag TerminalDescription => _terminalDescription;

        static public MessageTag IsShared => _isShared;

        #endregion

        #region Methods

        static internal void InitializeTags()
        {
            if (!_initialized)
            {
                _description = new CommonTag(CommonTagId.Description, TransferType.String);
                // OrganizationInfo and TerminalInfo are Dictionary tags, while the ids, names and
                // descriptions are String and IsShared is Bool.
                _organizationInfo = new CommonTag(CommonTagId.OrganizationInfo, TransferType.Dictionary);
                _organizationId = new CommonTag(CommonTagId.OrganizationId, TransferType.String);
                _organizationName = new CommonTag(CommonTagId.OrganizationName, TransferType.String);
                _organizationDescription = new CommonTag(CommonTagId.OrganizationDescription, TransferType.String);
                _terminalInfo = new CommonTag(CommonTagId.TerminalInfo, TransferType.Dictionary);
                _terminalId = new CommonTag(CommonTagId.TerminalId, TransferType.String);
                _terminalName = new CommonTag(CommonTagId.TerminalName, TransferType.String);
                _terminalDescription = new CommonTag(CommonTagId.TerminalDescription, TransferType.String);
                _isShared = new CommonTag(CommonTagId.IsShared, TransferType.Bool);
                // Set after all ten assignments, so a failed constructor leaves the flag false and
                // a later call retries.
                _initialized = true;
            }
        }

        #endregion
    }
}
