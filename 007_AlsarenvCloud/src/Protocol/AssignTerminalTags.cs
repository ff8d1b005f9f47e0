/*
 * Defines the message tags for terminal assignment and organization messages. AssignTerminalTag
 * turns an AssignTerminalTagId into a MessageTag carrying the enum's integer value, its member
 * name and a TransferType. AssignTerminalTags keeps one shared instance per tag in static fields
 * and exposes them through static read-only properties. Those properties return null until
 * InitializeTags has run, so it must be called before any message is built or read with these
 * tags. Requests, results and notifications are Dictionary tags, identifiers and names are String,
 * flags are Bool, CreateTime is DateTime, and collections are List.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{

    /// <summary>
    /// A MessageTag whose identity comes only from an AssignTerminalTagId value and a TransferType;
    /// it adds no members of its own.
    /// </summary>
    internal class AssignTerminalTag : MessageTag
    {

        #region Constructors

        /// <summary>
        /// Passes the enum's underlying integer as the tag id and id.ToString() as the tag name.
        /// Renumbering an AssignTerminalTagId member therefore changes the id passed, and renaming
        /// it changes the name; for example, AssignTerminalTagId.TerminalId yields the name
        /// "TerminalId".
        /// </summary>
        public AssignTerminalTag(AssignTerminalTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        { }

        #endregion
    }

    /// <summary>
    /// Static registry of the assign-terminal tags. Every member is static, so the tag objects are
    /// shared by all users of the class for the lifetime of the process.
    /// </summary>
    internal class AssignTerminalTags
    {
        #region Field

        /// <summary>
        /// Backing fields for the read-only properties below. All start as null and are assigned
        /// only inside InitializeTags; match a field to its property by reading the property body
        /// rather than by spelling.
        /// </summary>
        static private AssignTerminalTag _findTerminalByNameReuest;
        static private AssignTerminalTag _findTerminalByNameResult;
        static private AssignTerminalTag _addTerminalWithNewOrganizationRequest;
        static private AssignTerminalTag _addNewTerminalRequest;
        static private AssignTerminalTag _addNewTermianlResult;
        static private AssignTerminalTag _addTerminalResult;
        static private AssignTerminalTag _assignUserTerminalByNameRequest;
        static private AssignTerminalTag _deleteUserTerminalRequest;
        static private AssignTerminalTag _terminalMessage;
        static private AssignTerminalTag _findOrganizationInfosRequest;
        static private AssignTerminalTag _findOrganizationInfosResult;
        static private AssignTerminalTag _getStorageURLRequest;
        static private AssignTerminalTag _getStorageURLResult;
        static private AssignTerminalTag _changeTerminalCoverRequest;
        static private AssignTerminalTag _terminalId;
        static private AssignTerminalTag _accountId;
        static private AssignTerminalTag _adminId;
        static private AssignTerminalTag _description;
        static private AssignTerminalTag _terminalName;
        static private AssignTerminalTag _terminalPassword;
        static private AssignTerminalTag _serialNumber;
        static private AssignTerminalTag _terminalModel;
        static private AssignTerminalTag _organizationId;
        static private AssignTerminalTag _createTime;
        static private AssignTerminalTag _supportLive;
        static private AssignTerminalTag _assignedToUser;
        static private AssignTerminalTag _organizationName;
        static private AssignTerminalTag _provinceName;
        static private AssignTerminalTag _cityName;
        static private AssignTerminalTag _fileToken;
        static private AssignTerminalTag _errorMessage;
        static private AssignTerminalTag _organizationNames;
        static private AssignTerminalTag _storageURL;
        static private AssignTerminalTag _organizationDescription;
        static private AssignTerminalTag _passwordError;
        static private AssignTerminalTag _creatorUserId;
        static private AssignTerminalTag _assignUserTerminalsNotification;
        static private AssignTerminalTag _terminals;
        static private AssignTerminalTag _organizationInfos;
        static private AssignTerminalTag _addTerminalWithOrganizationIdRequest;
        static private AssignTerminalTag _isLive;
        static private AssignTerminalTag _terminalChangeNotification;
        static private AssignTerminalTag _isAdd;
        static private AssignTerminalTag _duplicatedOrganizationNameResult;
        static private AssignTerminalTag _hasExccedRegisterTerminalNumber;
        static private AssignTerminalTag _countryName;

        /// <summary>
        /// Guards InitializeTags so the tag objects are created once. After it becomes true, later
        /// calls return without replacing instances that callers may already hold.
        /// </summary>
        static private bool _initialized = false;

        #endregion

        #region Properties

        /// <summary>
        /// Each property returns the current field value with no null check and no lazy creation,
        /// so reading one before InitializeTags gives null rather than a tag.
        /// </summary>
        static public AssignTerminalTag FindTerminalByNameRequest => _findTerminalByNameReuest;

        static public AssignTerminalTag FindTerminalByNameResult => _findTerminalByNameResult;

        static public AssignTerminalTag AddTerminalWithNewOrganizationRequest => _addTerminalWithNewOrganizationRequest;

        static public AssignTerminalTag AddTerminalResult => _addTerminalResult;

        static public AssignTerminalTag AssignUserTerminalByNameRequest => _assignUserTerminalByNameRequest;

        static public AssignTerminalTag DeleteUserTerminalRequest => _deleteUserTerminalRequest;

        static public AssignTerminalTag TerminalMessage => _terminalMessage;

        static public AssignTerminalTag FindOrganizationInfosRequest => _findOrganizationInfosRequest;

        static public AssignTerminalTag FindOrganizationInfosResult => _findOrganizationInfosResult;

        static public AssignTerminalTag GetStorageURLRequest => _getStorageURLRequest;

        static public AssignTerminalTag GetStorageURLResult => _getStorageURLResult;

        static public AssignTerminalTag AddNewTerminalRequest => _addNewTerminalRequest;

        static public AssignTerminalTag AddNewTermianlResult => _addNewTermianlResult;

        static public AssignTerminalTag ChangeTerminalCoverRequest => _changeTerminalCoverRequest;

        static public AssignTerminalTag TerminalId => _terminalId;

        static public AssignTerminalTag AccountId => _accountId;

        static public AssignTerminalTag AdminId => _adminId;

        static public AssignTerminalTag Description => _description;

        static public AssignTerminalTag TerminalName => _terminalName;

        static public AssignTerminalTag TerminalPassword => _terminalPassword;

        static public AssignTerminalTag SerialNumber => _serialNumber;

        static public AssignTerminalTag TerminalModel => _terminalModel;

        static public AssignTerminalTag OrganizationId => _organizationId;

        static public AssignTerminalTag CreateTime => _createTime;

        static public AssignTerminalTag SupportLive => _supportLive;

        static public AssignTerminalTag AssignedToUser => _assignedToUser;

        static public AssignTerminalTag OrganizationName => _organizationName;

        static public AssignTerminalTag ProvinceName => _provinceName;

        static public AssignTerminalTag CityName => _cityName;

        static public AssignTerminalTag FileToken => _fileToken;

        static public AssignTerminalTag ErrorMessage => _errorMessage;

        static public AssignTerminalTag OrganizationNames => _organizationNames;

        static public AssignTerminalTag StorageURL => _storageURL;

        static public AssignTerminalTag OrganizationDescription => _organizationDescription;

        static public AssignTerminalTag PasswordError => _passwordError;

        static public AssignTerminalTag CreatorUserId => _creatorUserId;

        static public AssignTerminalTag AssignUserTerminalsNotification => _assignUserTerminalsNotification;

        static public AssignTerminalTag Terminals => _terminals;

        static public AssignTerminalTag OrganizationInfos => _organizationInfos;

        static public AssignTerminalTag AddTerminalWithOrganizationIdRequest => _addTerminalWithOrganizationIdRequest;

        static public AssignTerminalTag IsLive => _isLive;

        static public AssignTerminalTag TerminalChangeNotification => _terminalChangeNotification;

        static public AssignTerminalTag IsAdd => _isAdd;

        static public AssignTerminalTag DuplicatedOrganizationNameResult => _duplicatedOrganizationNameResult;

        static public AssignTerminalTag HasExccedRegisterTerminalNumber => _hasExccedRegisterTerminalNumber;

        static public AssignTerminalTag CountryName => _countryName;
        #endregion

        #region Methods

        /// <summary>
        /// Creates the tag objects on the first call and sets _initialized last, so a second call
        /// does nothing. The method is public but the class is internal, so it can be reached from
        /// anywhere in the assembly.
        /// </summary>
        static public void InitializeTags()
        {
            if (!_initialized)
            {
                // Every request and result tag in this block is declared with
                // TransferType.Dictionary, the same type used for the notification tags further
                // down. The field-level tags take String, Bool, DateTime or List instead.
                _findTerminalByNameReuest = new AssignTerminalTag(AssignTerminalTagId.FindTerminalByNameRequest, TransferType.Dictionary);
                _findTerminalByNameResult = new AssignTerminalTag(AssignTerminalTagId.FindTerminalByNameResult, TransferType.Dictionary);
                _addTerminalWithNewOrganizationRequest = new AssignTerminalTag(AssignTerminalTagId.AddTerminalWithNewOrganizationRequest, TransferType.Dictionary);
                _addNewTerminalRequest = new AssignTerminalTag(AssignTerminalTagId.AddNewTerminalRequest, TransferType.Dictionary);
                _addNewTermianlResult = new AssignTerminalTag(AssignTerminalTagId.AddNewTermianlResult, TransferType.Dictionary);
                _addTerminalResult = new AssignTerminalTag(AssignTerminalTagId.AddTerminalResult, TransferType.Dictionary);
                _assignUserTerminalByNameRequest = new AssignTerminalTag(AssignTerminalTagId.AssignUserTerminalByNameRequest, TransferType.Dictionary);
                _deleteUserTerminalRequest = new AssignTerminalTag(AssignTerminalTagId.DeleteUserTerminalRequest, TransferType.Dictionary);
                _findOrganizationInfosRequest = new AssignTerminalTag(AssignTerminalTagId.FindOrganizationInfosRequest, TransferType.Dictionary);
                _findOrganizationInfosResult = new AssignTerminalTag(AssignTerminalTagId.FindOrganizationInfosResult, TransferType.Dictionary);
                _getStorageURLRequest = new AssignTerminalTag(AssignTerminalTagId.GetStorageURLRequest, TransferType.Dictionary);
                _getStorageURLResult = new AssignTerminalTag(AssignTerminalTagId.GetStorageURLResult, TransferType.Dictionary);
                _changeTerminalCoverRequest = new AssignTerminalTag(AssignTerminalTagId.ChangeTerminalCoverRequest, TransferType.Dictionary);

                // TerminalMessage sits with the field tags but is still a Dictionary tag. From
                // here on, the transfer type follows each value's kind; for example, TerminalId is
                // String and CreateTime is DateTime.
                _terminalMessage = new AssignTerminalTag(AssignTerminalTagId.TerminalMessage, TransferType.Dictionary);
                _terminalId = new AssignTerminalTag(AssignTerminalTagId.TerminalId, TransferType.String);
                _accountId = new AssignTerminalTag(AssignTerminalTagId.AccountId, TransferType.String);
                _adminId = new AssignTerminalTag(AssignTerminalTagId.AdminId, TransferType.String);
                _description = new AssignTerminalTag(AssignTerminalTagId.Description, TransferType.String);
                _terminalName = new AssignTerminalTag(AssignTerminalTagId.TerminalName, TransferType.String);
                _terminalPassword = new AssignTerminalTag(AssignTerminalTagId.TerminalPassword, TransferType.String);
                _serialNumber = new AssignTerminalTag(AssignTerminalTagId.SerialNumber, TransferType.String);
                _terminalModel = new AssignTerminalTag(AssignTerminalTagId.TerminalModel, TransferType.String);
                _organizationId = new AssignTerminalTag(AssignTerminalTagId.OrganizationId, TransferType.String);
                // CreateTime is the only DateTime tag in this registry.
                _createTime = new AssignTerminalTag(AssignTerminalTagId.CreateTime, TransferType.DateTime);
                // SupportLive and AssignedToUser are Bool tags, as are IsLive and IsAdd further
                // down.
                _supportLive = new AssignTerminalTag(AssignTerminalTagId.SupportLive, TransferType.Bool);
                _assignedToUser = new AssignTerminalTag(AssignTerminalTagId.AssignedToUser, TransferType.Bool);
                _organizationName = new AssignTerminalTag(AssignTerminalTagId.OrganizationName, TransferType.String);
                _provinceName = new AssignTerminalTag(AssignTerminalTagId.ProvinceName, TransferType.String);
                _cityName = new AssignTerminalTag(AssignTerminalTagId.CityName, TransferType.String);
                _fileToken = new AssignTerminalTag(AssignTerminalTagId.FileToken, TransferType.String);
                _errorMessage = new AssignTerminalTag(AssignTerminalTagId.ErrorMessage, TransferType.String);
                // OrganizationNames is a List tag, unlike the String OrganizationName. The two
                // carry different value kinds and are not interchangeable.
                _organizationNames = new AssignTerminalTag(AssignTerminalTagId.OrganizationNames, TransferType.List);
                _storageURL = new AssignTerminalTag(AssignTerminalTagId.StorageURL, TransferType.String);
                _organizationDescription = new AssignTerminalTag(AssignTerminalTagId.OrganizationDescription, TransferType.String);
                // PasswordError is a Dictionary tag, not String or Bool, so code reading it must
                // expect a keyed value like the request and result tags.
                _passwordError = new AssignTerminalTag(AssignTerminalTagId.PasswordError, TransferType.Dictionary);
                _creatorUserId = new AssignTerminalTag(AssignTerminalTagId.CreatorUserId, TransferType.String);
                _assignUserTerminalsNotification = new AssignTerminalTag(AssignTerminalTagId.AssignUserTerminalsNotification, TransferType.Dictionary);
                // Terminals, and OrganizationInfos on the next line, are List tags that sit
                // alongside the singular String fields.
                _terminals = new AssignTerminalTag(AssignTerminalTagId.Terminals, TransferType.List);
                _organizationInfos = new AssignTerminalTag(AssignTerminalTagId.OrganizationInfos, TransferType.List);
                _addTerminalWithOrganizationIdRequest = new AssignTerminalTag(AssignTerminalTagId.AddTerminalWithOrganizationIdRequest, TransferType.Dictionary);
                _isLive = new AssignTerminalTag(AssignTerminalTagId.IsLive, TransferType.Bool);
                _terminalChangeNotification = new AssignTerminalTag(AssignTerminalTagId.TerminalChangeNotification, TransferType.Dictionary);
                _isAdd = new AssignTerminalTag(AssignTerminalTagId.IsAdd, TransferType.Bool);
                _duplicatedOrganizationNameResult = new AssignTerminalTag(AssignTerminalTagId.DuplicatedOrganizationNameResult, TransferType.Dictionary);
                // CountryName is created last, just before the flag is set. Any tag added to this
                // block must also go before the _initialized assignment, or a later call will skip
                // it.
                _countryName =new AssignTerminalTag(AssignTerminalTagId.CountryName, TransferType.String);
                // Set only after every assignment above has run. If one constructor throws, the
                // flag stays false and the next call rebuilds the whole block, reassigning the
                // fields that were already set.
                _initialized = true;
            }
        }

        #endregion
    }

    

}
