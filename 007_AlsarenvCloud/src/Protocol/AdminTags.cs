/*
 * Holds the administration protocol's message tags as static properties, each built once by
 * InitializeTags from an AdminTagId member paired with a TransferType. The properties start at
 * their default value and have private setters, so InitializeTags is the only code that gives them
 * values, and it must run before any reader uses a tag. A static flag turns every call after the
 * first completed one into a no-op, so all readers share the instances that call built. Request,
 * result and record tags are declared with Dictionary, plural collections with List, and single
 * ids such as UserId and TerminalId with String.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
	/// <summary>
	/// Has no access modifier, so it is internal to its assembly. It declares only static members,
	/// so the program holds one shared set of tags however the class is reached. Adding a tag takes
	/// two edits: a property here and an assignment inside the guarded block of InitializeTags. A
	/// property with no assignment keeps its default value even after initialization.
	/// </summary>
	class AdminTags
	{
	    /// <summary>
	    /// Stays false until InitializeTags has run its whole block, because it is set only as the
	    /// final step. If an AdminTag constructor throws partway through, the flag is still false,
	    /// and the next call rebuilds every tag from the start, including the ones already made.
	    /// Nothing in this class resets it, so once it is true, later calls never replace the
	    /// instances.
	    /// </summary>
	    static bool _initialized;

        /// <summary>
        /// Core account fields. InitializeTags gives ID, Name, Password, LastName, FirstName, Phone
        /// and Email the String transfer type, and CreateTime the DateTime type. Each getter is
        /// public but each setter is private, so code outside this class can read these tags but
        /// never swap them, and a read before InitializeTags returns the unset default.
        /// </summary>
        public static MessageTag ID { get; private set; }
		public static MessageTag CreateTime { get; private set; }
		public static MessageTag Name { get; private set; }
		public static MessageTag Password { get; private set; }
		public static MessageTag LastName { get; private set; }
		public static MessageTag FirstName { get; private set;}
		public static MessageTag Phone { get; private set; }
		public static MessageTag Email { get; private set; }
		/// <summary>
		/// Paging and search fields. PageIndex, PageSize and TotalCount are built with
		/// TransferType.Integer and Keyword with String, so page positions and counts travel as
		/// whole numbers while the search text travels as a string.
		/// </summary>
		public static MessageTag PageIndex { get; private set; }
		public static MessageTag PageSize { get;private set; }
		public static MessageTag Keyword { get; private set; }
        public static MessageTag TotalCount { get; private set; }
        /// <summary>
        /// AdminInfo and the admin request and result tags that follow are all built with
        /// TransferType.Dictionary. They carry structured bodies rather than single scalar values,
        /// unlike the field tags above them.
        /// </summary>
        public static MessageTag AdminInfo { get; private set; }
        public static MessageTag NewAdmin { get; private set; }
        public static MessageTag FindAdmin { get; private set; }
        public static MessageTag FindAdmins { get; private set; }
        public static MessageTag FindAdminsResult { get; private set; }
        public static MessageTag RemoveAdmin { get; private set; }
        public static MessageTag ModifyAdmin { get; private set; }
        public static MessageTag ChangeAdminPassword { get; private set; }
        /// <summary>
        /// AdminInfoes is built with List, the collection counterpart of the Dictionary-typed
        /// AdminInfo. AdminType is built with Integer, so the admin kind is sent as a number, not
        /// as text.
        /// </summary>
        public static MessageTag AdminInfoes { get; private set; }
        public static MessageTag AdminType { get; private set; }
        /// <summary>
        /// User tags. UserInfo and the user request and result tags use Dictionary, while
        /// UserInfoes and UserIds use List. The two Find…Result tags here are separate tags from
        /// their requests, each with its own AdminTagId member.
        /// </summary>
        public static MessageTag UserInfo { get; private set; }
        public static MessageTag UserInfoes { get; private set; }
        public static MessageTag UserIds { get; private set; }
        public static MessageTag NewUser { get; private set; }
        public static MessageTag RemoveUser { get; private set; }
        public static MessageTag FindUserInfo { get; private set; }
        public static MessageTag FindUserInfoResult { get; private set; }
        public static MessageTag FindUserInfoes { get; private set; }
        public static MessageTag FindUserInfoesResult { get; private set; }
        public static MessageTag ChangeUserPassword { get; private set; }
        /// <summary>
        /// DuplicatedRegistName and ExccedMaxLimit are built with Dictionary and MaxLimitValue with
        /// String, so a limit value is carried as text rather than as an Integer. The assignments
        /// for the last two sit near the end of InitializeTags, not beside DuplicatedRegistName.
        /// </summary>
        public static MessageTag DuplicatedRegistName { get; private set; }
        public static MessageTag ExccedMaxLimit { get; private set; }
        public static MessageTag MaxLimitValue { get; private set; }
        /// <summary>
        /// Terminal tags. TerminalIds is a List, while TerminalId and TerminalDescription are
        /// Strings. RemoveTerminalRequest, NewTerminalRequest, NewTerminalResult and
        /// AssignUserTerminalRequest are Dictionaries. UserId, also a String, is declared among
        /// them because the assign request sits next to it.
        /// </summary>
        public static MessageTag TerminalIds { get; private set; }
        public static MessageTag TerminalId { get; private set; }
        public static MessageTag RemoveTerminalRequest { get; private set; }
        public static MessageTag TerminalDescription { get; private set; }
        public static MessageTag NewTerminalRequest { get; private set; }
        public static MessageTag NewTerminalResult { get; private set; }
        public static MessageTag AssignUserTerminalRequest { get; private set; }
        public static MessageTag UserId { get; private set; }
        /// <summary>
        /// Terminals is the List tag among these terminal lookups.
        /// FindTerminalsByAdminRequest/Result, TerminalMessage, FindTerminalRequest/Result,
        /// ModifyTerminal, ChangeTerminalPassword, ModifyUser, FindUserTerminalsResult and the
        /// FindAllTerminals pair are Dictionaries.
        /// </summary>
        public static MessageTag FindTerminalsByAdminRequest { get; private set; }
        public static MessageTag Terminals { get; private set; }
        public static MessageTag FindTerminalsByAdminResult { get; private set; }
        public static MessageTag TerminalMessage { get; private set; }
        public static MessageTag FindTerminalRequest { get; private set; }
        public static MessageTag FindTerminalResult { get; private set; }
        public static MessageTag ModifyTerminal { get; private set; }
        public static MessageTag ChangeTerminalPassword { get; private set; }
        public static MessageTag ModifyUser { get; private set; }
        public static MessageTag FindUserTerminalsResult { get; private set; }
        public static MessageTag FindAllTerminalsRequest { get; private set; }
        public static MessageTag FindAllTerminalsResult { get; private set; }
        /// <summary>
        /// Application tags follow the same split: ApplyDescription and ApplicationId are String,
        /// Applications and ApplicationIds are List, and Application and the request tags are
        /// Dictionary. FindUserTerminals, FindUserApplications and AssignUserApplicationsRequest
        /// are also Dictionary.
        /// </summary>
        public static MessageTag ApplyDescription { get; private set; }
        public static MessageTag FindApplications { get; private set; }
        public static MessageTag Applications { get; private set; }
        public static MessageTag Application { get; private set; }
        public static MessageTag ApplicationIds { get; private set; }
        public static MessageTag ApplicationId { get; private set; }
        public static MessageTag FindUserTerminals { get; private set; }
        public static MessageTag FindUserApplications { get; private set; }
        public static MessageTag AssignUserApplicationsRequest { get; private set; }        

        /// <summary>
        /// AdminIds is built with List, for a set of admin ids, as opposed to the single
        /// String-typed AdminId declared further down.
        /// </summary>
        public static MessageTag AdminIds { get; private set; }
        /// <summary>
        /// Organization tags. OrganizationId is String, OrganizationIds and Organizations are List,
        /// and Organization and the find, new, modify and remove messages are Dictionary.
        /// </summary>
        public static MessageTag FindOrganizations { get; private set; }
        public static MessageTag NewOrganization { get; private set; }
        public static MessageTag ModifyOrganization { get; private set; }
        public static MessageTag RemoveOrganization { get; private set; }
        public static MessageTag OrganizationId { get; private set; }
        public static MessageTag Organization { get; private set; }
        public static MessageTag OrganizationIds { get; private set; }
        public static MessageTag Organizations { get; private set; }
        public static MessageTag FindOrganizationsResult { get; private set; }
        /// <summary>
        /// Region lookups. ProvinceMessage, CityMessage and the two find requests are Dictionary,
        /// Provinces and Cities are List, and ProvinceId and CityId are String. The country tags
        /// declared near the end use the same layout, with CountryId also String.
        /// </summary>
        public static MessageTag ProvinceMessage { get; private set; }
        public static MessageTag CityMessage { get; private set; }
        public static MessageTag FindProvinces { get; private set; }
        public static MessageTag FindCitiesByProvince { get; private set; }
        public static MessageTag Provinces { get; private set; }
        public static MessageTag Cities { get; private set; }
        public static MessageTag ProvinceId { get; private set; }
        public static MessageTag CityId { get; private set; }
        /// <summary>
        /// NewOrganizationResult and the FindOrganization pair are Dictionary. AccountName is
        /// String, and its assignment is made early in InitializeTags, beside the admin tags rather
        /// than beside these.
        /// </summary>
        public static MessageTag NewOrganizationResult { get; private set; }
        public static MessageTag FindOrganization { get; private set; }
        public static MessageTag FindOrganizationResult { get; private set; }
        public static MessageTag AccountName { get; private set; }

        /// <summary>
        /// SerialNumber and Model are both built with TransferType.String, so even a
        /// numeric-looking serial is carried as text.
        /// </summary>
        public static MessageTag SerialNumber { get; private set; }
        public static MessageTag Model { get; private set; }       

        /// <summary>
        /// OrganizationName is the String tag in this group. The FindAllOrganizations and
        /// FindAllAdmins request/result pairs and ChangeOrganizationCreateAdmin are Dictionary.
        /// </summary>
        public static MessageTag FindAllOrganizationsRequest { get; private set; }
        public static MessageTag FindAllOrganizationsResult { get; private set; }
        public static MessageTag OrganizationName { get; private set; }
        public static MessageTag FindAllAdminsRequest { get; private set; }
        public static MessageTag FindAllAdminsResult { get; private set; }
        public static MessageTag ChangeOrganizationCreateAdmin { get; private set; }

        /// <summary>
        /// FindUserWithExtendRequest/Result and UserInfoWithExtend are Dictionary. SupportLive and
        /// IsFindActiveUser are Bool, two of the six Bool-typed tags in the class, the others being
        /// IsShare, AssignedToUser, IsDefault and AssignToAllUsers.
        /// </summary>
        public static MessageTag FindUserWithExtendRequest { get; private set; }
        public static MessageTag FindUserWithExtendResult { get; private set; }
        public static MessageTag UserInfoWithExtend { get; private set; }
        public static MessageTag SupportLive { get; private set; }
        public static MessageTag IsFindActiveUser { get; private set; }

        /// <summary>
        /// DuplicatedNameType is built with Integer, so the kind of duplicate is signalled as a
        /// number. DuplicatedNameResult and DuplicatedPhoneNumber are Dictionary messages.
        /// </summary>
        public static MessageTag DuplicatedNameType { get; private set; }
        public static MessageTag DuplicatedNameResult { get; private set; }
        public static MessageTag DuplicatedPhoneNumber { get; private set; }

        /// <summary>
        /// Share mapping tags. ShareAdminId, ReceiveAdminId, ShareAdminName and ReceiveAdminName
        /// are String scalars. AdminShareMappings and AdminShareMappingIds are List, and the
        /// mapping record and its find, new and remove messages are Dictionary.
        /// </summary>
        public static MessageTag AdminShareMapping { get; private set; }
        public static MessageTag AdminShareMappings { get; private set; }
        public static MessageTag FindAdminShareMappingsRequest { get; private set; }
        public static MessageTag FindAdminShareMappingsResult { get; private set; }
        public static MessageTag NewAdminShareMapping { get; private set; }
        public static MessageTag ShareAdminId { get; private set; }
        public static MessageTag ReceiveAdminId { get; private set; }
        public static MessageTag ShareAdminName { get; private set; }
        public static MessageTag ReceiveAdminName { get; private set; }
        public static MessageTag RemoveAdminShareMappings { get; private set; }
        public static MessageTag AdminShareMappingIds { get; private set; }

        /// <summary>
        /// Admin share tags use the same pattern as the mappings: AdminShareId is String,
        /// AdminShares and AdminShareIds are List, and AdminShare and the find, new, modify and
        /// remove messages, including the FindAdminShare pair, are Dictionary.
        /// </summary>
        public static MessageTag FindAdminSharesRequest { get; private set; }
        public static MessageTag AdminShare { get; private set; }
        public static MessageTag AdminShares { get; private set; }
        public static MessageTag FindAdminSharesResult { get; private set; }
        public static MessageTag NewAdminShare { get; private set; }
        public static MessageTag ModifyAdminShare { get; private set; }
        public static MessageTag RemoveAdminShares { get; private set; }
        public static MessageTag AdminShareIds { get; private set; }
        public static MessageTag AdminShareId { get; private set; }
        public static MessageTag FindAdminShare { get; private set; }
        public static MessageTag FindAdminShareResult { get; private set; }

        /// <summary>
        /// RemedicalUser is built with Dictionary, and its name is used here as it stands.
        /// </summary>
        public static MessageTag RemedicalUser { get; private set; }

        /// <summary>
        /// UserType and UserPermission are both Integer, so these values travel as numbers. AdminId
        /// is a String, the single-id counterpart of the List-typed AdminIds.
        /// </summary>
        public static MessageTag UserType { get; private set; }
        public static MessageTag UserPermission { get; private set; }

        public static MessageTag AdminId { get; private set; }

        /// <summary>
        /// Diagnosis package tags. DiagnosisPackageId is String, DiagnosisPackages and
        /// DiagnosisPackageIds are List, and the record and its new, modify and remove messages are
        /// Dictionary.
        /// </summary>
        public static MessageTag NewDiagnosisPackage { get; private set; }
        public static MessageTag ModifyDiagnosisPackage { get; private set; }
        public static MessageTag RemoveDiagnosisPackages { get; private set; }
        public static MessageTag DiagnosisPackage { get; private set; }
        public static MessageTag DiagnosisPackages { get; private set; }
        public static MessageTag DiagnosisPackageIds { get; private set; }
        public static MessageTag DiagnosisPackageId { get; private set; }

        /// <summary>
        /// Diagnosis item tags mirror the package tags one for one: DiagnosisItemId is String,
        /// DiagnosisItems and DiagnosisItemIds are List, and the rest are Dictionary.
        /// </summary>
        public static MessageTag NewDiagnosisItem { get; private set; }
        public static MessageTag ModifyDiagnosisItem { get; private set; }
        public static MessageTag RemoveDiagnosisItems { get; private set; }
        public static MessageTag DiagnosisItem { get; private set; }
        public static MessageTag DiagnosisItems { get; private set; }
        public static MessageTag DiagnosisItemIds { get; private set; }
        public static MessageTag DiagnosisItemId { get; private set; }

        /// <summary>
        /// The diagnosis find requests, their …Success replies, the New…Result replies and the two
        /// Change…CreateAdmin messages are all built with Dictionary. Replies here are named
        /// …Success rather than …Result, and that name is what an AdminTagId member must match.
        /// </summary>
        public static MessageTag FindDiagnosisPackages { get; private set; }
        public static MessageTag FindDiagnosisPackage { get; private set; }
        public static MessageTag FindDiagnosisItems { get; private set; }
        public static MessageTag FindDiagnosisItem { get; private set; }

        public static MessageTag FindDiagnosisItemSuccess { get; private set; }
        public static MessageTag FindDiagnosisItemsSuccess { get; private set; }
        public static MessageTag FindDiagnosisPackagesSuccess { get; private set; }

        public static MessageTag NewDiagnosisPackageResult { get; private set; }
        public static MessageTag NewDiagnosisItemResult { get; private set; }

        public static MessageTag ChangeDiagnosisPackageCreateAdmin { get; private set; }
        public static MessageTag ChangeDiagnosisItemCreateAdmin { get; private set; }
        /// <summary>
        /// ModifyOrganizationPackages is Dictionary. FindAdminReceivesRequest/Result are
        /// Dictionary, AdminReceives is List, and IsShare is Bool.
        /// </summary>
        public static MessageTag ModifyOrganizationPackages { get; private set; }

        public static MessageTag FindAdminReceivesRequest { get; private set; }
        public static MessageTag AdminReceives { get; private set; }
        public static MessageTag FindAdminReceivesResult { get; private set; }
        public static MessageTag IsShare { get; private set; }

        /// <summary>
        /// Storage server tags. StorageServerAddress is String and StorageServerPort is Integer, so
        /// a port such as 8080 goes as a number. StorageServers and StorageServerIds are List, and
        /// the server record and its find, modify, new and remove messages are Dictionary.
        /// </summary>
        public static MessageTag FindStorageServer { get; private set; }
        public static MessageTag FindStorageServerResult { get; private set; }
        public static MessageTag StorageServer { get; private set; }

        public static MessageTag FindStorageServers { get; private set; }
        public static MessageTag FindStorageServersResult { get; private set; }
        public static MessageTag StorageServers { get; private set; }
        public static MessageTag ModifyStorageServer { get; private set; }

        public static MessageTag NewStorageServer { get; private set; }
        public static MessageTag StorageServerAddress { get; private set; }
        public static MessageTag StorageServerPort { get; private set; }

        public static MessageTag RemoveStorageServers { get; private set; }
        public static MessageTag StorageServerIds { get; private set; }

        public static MessageTag NewStorageServerResult { get; private set; }

        /// <summary>
        /// Patient and record tags. PatientInfo and AdminShareTerminalRecord are Dictionary.
        /// IdentityCardId, ExamId and AccessionNumber are all String, so these identifiers are
        /// carried as text even when they are numeric.
        /// </summary>
        public static MessageTag PatientInfo { get; private set; }
        public static MessageTag IdentityCardId { get; private set; }
        public static MessageTag AdminShareTerminalRecord { get; private set; }
        public static MessageTag ExamId { get; private set; }
        public static MessageTag AccessionNumber { get; private set; }

        /// <summary>
        /// Share and assignment record messages are Dictionary, and ShareRecords is List. NickName
        /// is String. ChangeUserCreateAdmin and the expert-user find pair and ExpertUserInfo are
        /// Dictionary. MaxWorkOrderNumber is Integer, and NewAssignTerminal is Dictionary.
        /// </summary>
        public static MessageTag FindShareRecords { get; private set; }
        public static MessageTag FindShareRecordsSuccess { get; private set; }
        public static MessageTag ShareRecords { get; private set; }

        public static MessageTag FindRecordsByReceiveAdmin { get; private set; }

        public static MessageTag NewShareRecord { get; private set; }

        public static MessageTag FindAssignedTerminalRecords { get; private set; }
        public static MessageTag FindAssignedRecordsSuccess { get; private set; }

        public static MessageTag NewAssignRecord { get; private set; }

        public static MessageTag ChangeUserCreateAdmin { get; private set; }

        public static MessageTag NickName { get; private set; }

        public static MessageTag FindExpertUserInfo { get; private set; }
        public static MessageTag FindExpertUserInfoResult { get; private set; }
        public static MessageTag ExpertUserInfo { get; private set; }
        public static MessageTag MaxWorkOrderNumber { get; private set; }
        public static MessageTag NewAssignTerminal { get; private set; }        

        /// <summary>
        /// Poster configuration tags. ServiceUrl is String. PosterTimeOut and
        /// PosterWebInterfaceType are Integer, so the timeout is a bare number with no unit
        /// attached by the tag. PosterConfigs and PosterConfigIds are List, and the config record
        /// and its find, new, delete, modify and assign messages are Dictionary.
        /// </summary>
        public static MessageTag FindPosterConfigs { get; private set; }
        public static MessageTag FindPosterConfigsResult { get; private set; }
        public static MessageTag FindPosterConfig { get; private set; }
        public static MessageTag FindPosterConfigResult { get; private set; }
        public static MessageTag NewPosterConfig { get; private set; }
        public static MessageTag DeletePosterConfig { get; private set; }
        public static MessageTag ModifyPosterConfig { get; private set; }
        public static MessageTag PosterConfig { get; private set; }
        public static MessageTag PosterConfigs { get; private set; }
        public static MessageTag AssignTerminalsToPosterConfig { get; private set; }
        public static MessageTag ServiceUrl { get; private set; }
        public static MessageTag PosterTimeOut { get; private set; }
        public static MessageTag PosterWebInterfaceType { get; private set; }
        public static MessageTag PosterConfigIds { get; private set; }

        /// <summary>
        /// Poster report lookups. TemplateName is String, and StartDate and EndDate are DateTime,
        /// which lets a date range travel as two typed values. The FindPosterReportInfoes,
        /// FindPosterReportInfo and FindPosterReportInfoResult messages are Dictionary.
        /// </summary>
        public static MessageTag TemplateName { get; private set; }
        public static MessageTag FindPosterReportInfoes { get; private set; }
        public static MessageTag FindPosterReportInfo { get; private set; }
        public static MessageTag FindPosterReportInfoResult { get; private set; }
        public static MessageTag StartDate { get; private set; }
        public static MessageTag EndDate { get; private set; }

        /// <summary>
        /// PosterReportInfo is Dictionary and PosterReportInfoes is List. PatientId,
        /// PatientFirstName and PatientLastName are String, and ReportPosterState is Integer, so
        /// the state arrives as a number.
        /// </summary>
        public static MessageTag PosterReportInfo { get; private set; }
        public static MessageTag PatientId { get; private set; }
        public static MessageTag PosterReportInfoes { get; private set; }
        public static MessageTag PatientFirstName { get; private set; }
        public static MessageTag PatientLastName { get; private set; }
        public static MessageTag ReportPosterState { get; private set; }

        /// <summary>
        /// PosterHistoyIds is List and PosterHistoyId is String; both names are used as spelled.
        /// ResendReports, RemoveReportHistories and ModifyResendPosterHistory are Dictionary,
        /// ReportCreateTime is DateTime, and AssignedToUser is Bool.
        /// </summary>
        public static MessageTag PosterHistoyIds { get; private set; }

        public static MessageTag ResendReports { get; private set; }
        public static MessageTag RemoveReportHistories { get; private set; }
        public static MessageTag PosterHistoyId { get; private set; }
        public static MessageTag ReportCreateTime { get; private set; }
        public static MessageTag AssignedToUser { get; private set; }
        public static MessageTag ModifyResendPosterHistory { get; private set; }

        /// <summary>
        /// Feature tags. FeatureInfoes and FeatureIds are List, IsDefault is Bool, and FeatureInfo
        /// and its find, new, modify and remove messages are Dictionary. UserNames, declared after
        /// them, is List.
        /// </summary>
        public static MessageTag FindFeatureInfoes { get; private set; }
        public static MessageTag FindFeatureInfoesResult { get; private set; }
        public static MessageTag FeatureInfoes { get; private set; }
        public static MessageTag IsDefault { get; private set; }
        public static MessageTag FeatureInfo { get; private set; }
        public static MessageTag NewFeatureRequest { get; private set; }
        public static MessageTag ModifyFeatureRequest { get; private set; }
        public static MessageTag RemoveFeatureRequest { get; private set; }
        public static MessageTag FeatureIds { get; private set; }
        public static MessageTag FindFeatureInfoRequest { get; private set; }
        public static MessageTag FindFeatureInfoResult { get; private set; }

        public static MessageTag UserNames { get; private set; }

        /// <summary>
        /// User group tags. UserGroupInfoes and UserGroupIds are List, and UserGroupInfo with its
        /// new, modify, remove and find messages are Dictionary. FindAdminFeaturesRequest/Result
        /// are also Dictionary.
        /// </summary>
        public static MessageTag UserGroupInfo { get; private set; }
        public static MessageTag NewUserGroupRequest { get; private set; }
        public static MessageTag ModifyUserGroupRequest { get; private set; }
        public static MessageTag RemoveUserGroupRequest { get; private set; }
        public static MessageTag FindUserGroupRequest { get; private set; }
        public static MessageTag FindUserGroupsRequest { get; private set; }
        public static MessageTag FindUserGroupResult { get; private set; }
        public static MessageTag FindUserGroupsResult { get; private set; }
        public static MessageTag UserGroupInfoes { get; private set; }
        public static MessageTag UserGroupIds { get; private set; }

        public static MessageTag FindAdminFeaturesRequest { get; private set; }
        public static MessageTag FindAdminFeaturesResult { get; private set; }

        /// <summary>
        /// The six Change…OwnersRequest tags (user, organization, terminal, diagnosis package,
        /// diagnosis item and user group) are all Dictionary. The course variant,
        /// AdminChangeCourseOwnersRequest, is declared with the course tags instead.
        /// </summary>
        public static MessageTag ChangeUserOwnersRequest { get; private set; }
        public static MessageTag ChangeOrganizationOwnersRequest { get; private set; }
        public static MessageTag ChangeTerminalOwnersRequest { get; private set; }
        public static MessageTag ChangeDiagnosisPackageOwnersRequest { get; private set; }
        public static MessageTag ChangeDiagnosisItemOwnersRequest { get; private set; }
        public static MessageTag ChangeUserGroupOwnersRequest { get; private set; }

        /// <summary>
        /// Owner lookups. Each Find…OwnersRequest/Result and OwnerInfo is Dictionary, while
        /// OwnerInfoes is List. The diagnosis and user-group owner requests declared just after
        /// have no matching …Result tag declared in this class.
        /// </summary>
        public static MessageTag FindUserOwnersRequest { get; private set; }
        public static MessageTag FindUserOwnersResult { get; private set; }
        public static MessageTag FindOrganizationOwnersRequest { get; private set; }
        public static MessageTag FindOrganizationOwnersResult { get; private set; }
        public static MessageTag FindTerminalOwnersRequest { get; private set; }
        public static MessageTag FindTerminalOwnersResult { get; private set; }
        public static MessageTag OwnerInfo { get; private set; }
        public static MessageTag OwnerInfoes { get; private set; }

        public static MessageTag FindDiagnosisPackageOwnersRequest { get; private set; }
        public static MessageTag FindDiagnosisItemOwnersRequest { get; private set; }

        /// <summary>
        /// Group membership tags. UserGroupId is String, AssignToAllUsers is Bool, and the
        /// remaining find, modify and change requests and results are Dictionary.
        /// </summary>
        public static MessageTag FindUserGroupOwnersRequest { get; private set; }
        public static MessageTag ModifyUserGroupUsersRequest { get; private set; }
        public static MessageTag UserGroupId { get; private set; }
        public static MessageTag FindAllUserGroupsRequest { get; private set; }
        public static MessageTag FindAllUserGroupsResult { get; private set; }
        public static MessageTag FindGroupsByUserRequest { get; private set; }
        public static MessageTag FindAllUsersRequest { get; private set; }
        public static MessageTag FindAllUsersResult { get; private set; }
        public static MessageTag FindGroupUsersRequest { get; private set; }
        public static MessageTag FindGroupUsersResult { get; private set; }
        public static MessageTag ChangeGroupUsersRequest { get; private set; }
        public static MessageTag AssignToAllUsers { get; private set; }

        /// <summary>
        /// Course and teacher tags mix more transfer types than any other group. Price is the only
        /// Float tag, and SmallAvatar is the only Binary one. StarTime and Deadline are DateTime.
        /// State, Duration, ApplyState and StudentNumber are Integer. CourseId, Information,
        /// TeacherId, TeacherName, Introduction and Poster are String. CourseIds and Courses are
        /// List.
        /// </summary>
        public static MessageTag AdminTeacherMessage { get; private set; }
        public static MessageTag AdminCourseMessage { get; private set; }
        public static MessageTag CourseId { get; private set; }
        public static MessageTag Information { get; private set; }
        public static MessageTag Price { get; private set; }
        public static MessageTag State { get; private set; }
        public static MessageTag StarTime { get; private set; }
        public static MessageTag Duration { get; private set; }
        public static MessageTag Deadline { get; private set; }
        public static MessageTag ApplyState { get; private set; }
        public static MessageTag TeacherId { get; private set; }
        public static MessageTag TeacherName { get; private set; }
        public static MessageTag Introduction { get; private set; }
        public static MessageTag SmallAvatar { get; private set; }
        public static MessageTag CourseIds { get; private set; }
        public static MessageTag Courses { get;private set; }
        public static MessageTag StudentNumber { get; private set; }
        public static MessageTag Poster { get; private set; }
        /// <summary>
        /// The AdminApplyCourse, AdminChangeApplyState, AdminChangeCourseInfo, AdminDeleteCourse
        /// and AdminFindCourses requests, plus their …Success replies, are Dictionary.
        /// </summary>
        public static MessageTag AdminApplyCourseRequest { get; private set; }
        public static MessageTag AdminApplyCourseSuccess { get; private set; }
        public static MessageTag AdminChangeApplyStateRequest { get; private set; }
        public static MessageTag AdminChangeCourseInfoRequest { get; private set; }
        public static MessageTag AdminDeleteCourseRequest { get; private set; }
        public static MessageTag AdminFindCoursesRequest { get; private set; }
        public static MessageTag AdminGetCoursesSuccess { get; private set; }

        /// <summary>
        /// Course ownership and feature assignment messages are Dictionary, except FeatureSource,
        /// which is Integer. AdminFindCourse, its result and FindCourseOwnersRequest are Dictionary
        /// too.
        /// </summary>
        public static MessageTag AdminChangeCourseOwnersRequest { get; private set; }
        public static MessageTag AssignFeatureToAllUsersRequest { get; private set; }
        public static MessageTag FindFeatureUsersRequest { get; private set; }
        public static MessageTag FindFeatureUsersResult { get; private set; }
        public static MessageTag FeatureSource { get; private set; }
        public static MessageTag AdminFindCourse { get; private set; }
        public static MessageTag AdminFindCourseResult { get; private set; }
        public static MessageTag FindCourseOwnersRequest { get; private set; }

        /// <summary>
        /// GetStorageServer and its result are Dictionary, and StorageServerUrl is String. The url
        /// tag is separate from StorageServerAddress and StorageServerPort, which carry host and
        /// port as two typed values.
        /// </summary>
        public static MessageTag GetStorageServer { get; private set; }
        public static MessageTag GetStorageServerResult { get; private set; }
        public static MessageTag StorageServerUrl { get; private set; }

        /// <summary>
        /// Country lookups. Countries is List and CountryId is String, and the find requests, their
        /// results and CountryMessage are Dictionary.
        /// </summary>
        public static MessageTag FindAllCountries { get; private set; }
        public static MessageTag FindAllCountriesResult { get; private set; }
        public static MessageTag CountryMessage { get; private set; }
        public static MessageTag Countries { get; private set; }
        public static MessageTag FindCitiesByCountry { get; private set; }
        public static MessageTag FindCitiesByCountryResult { get; private set; }
        public static MessageTag CountryId { get; private set; }

        /// <summary>
        /// User record tags. UserRecords is List, TerminalRecordId is String, and UserRecord and
        /// the find pair are Dictionary. ReportContent is String, and the GetReportStorageServer
        /// pair is Dictionary.
        /// </summary>
        public static MessageTag FindUserRecords { get; private set; }
        public static MessageTag FindUserRecordsResult { get; private set; }
        public static MessageTag UserRecord { get; private set; }
        public static MessageTag TerminalRecordId { get; private set; }
        public static MessageTag UserRecords { get; private set; }

        public static MessageTag ReportContent { get; private set; }
        public static MessageTag GetReportStorageServer { get; private set; }
        public static MessageTag GetReportStorageServerResult { get; private set; }

        /// <summary>
        /// Visitor tags. VistorName is String and FriendCount is Integer; both names are used as
        /// spelled. The add, assign and find visitor requests and FindAvailableCoursesRequest are
        /// Dictionary.
        /// </summary>
        public static MessageTag AddVisitorsRequest { get; private set; }
        public static MessageTag AssignTerminalsToVistorsRequest { get; private set; }
        public static MessageTag AssignCoursesToVistorsRequest { get; private set; }
        public static MessageTag VistorName { get; private set; }
        public static MessageTag FriendCount { get; private set; }
        public static MessageTag FindVisitorInfosRequest { get; private set; }
        public static MessageTag FindAllVisitorInfoRequest { get; private set; }
        public static MessageTag FindAvailableCoursesRequest { get; private set; }


        /// <summary>
        /// Builds the tag instances in place. Each line constructs an AdminTag from one AdminTagId
        /// member and one TransferType and stores it through the private setter. The result is
        /// assignable to the MessageTag-typed property. No assignment reads another property, so
        /// the order of lines inside the block does not affect the result. Only the flag must come
        /// last.
        /// </summary>
        internal static void InitializeTags()
		{
            // After a call has completed, this check skips the whole block. Repeated calls
            // therefore cost only a flag read and leave existing references held by callers
            // pointing at the same instances.
            if (!_initialized)
            {
                // The first assignments cover the account and paging fields. The String, DateTime
                // and Integer types set here must agree with the declarations read by any code
                // that builds or parses these fields.
                ID = new AdminTag(AdminTagId.Id, TransferType.String);
                CreateTime = new AdminTag(AdminTagId.CreateTime, TransferType.DateTime);
                Name = new AdminTag(AdminTagId.Name, TransferType.String);
                Password = new AdminTag(AdminTagId.Password, TransferType.String);
                LastName = new AdminTag(AdminTagId.LastName, TransferType.String);
                FirstName = new AdminTag(AdminTagId.FirstName, TransferType.String);
                Phone = new AdminTag(AdminTagId.Phone, TransferType.String);
                Email = new AdminTag(AdminTagId.Email, TransferType.String);
                PageIndex = new AdminTag(AdminTagId.PageIndex, TransferType.Integer);
                PageSize = new AdminTag(AdminTagId.PageSize, TransferType.Integer);
                Keyword = new AdminTag(AdminTagId.Keyword, TransferType.String);
                TotalCount = new AdminTag(AdminTagId.TotalCount, TransferType.Integer);
                // These Dictionary-typed admin messages are built next to the List-typed
                // AdminInfoes and the Integer-typed AdminType, following the declaration order
                // closely in this stretch.
                AdminInfo = new AdminTag(AdminTagId.AdminInfo, TransferType.Dictionary);
                NewAdmin = new AdminTag(AdminTagId.NewAdmin, TransferType.Dictionary);
                FindAdmin = new AdminTag(AdminTagId.FindAdmin, TransferType.Dictionary);
                FindAdmins = new AdminTag(AdminTagId.FindAdmins, TransferType.Dictionary);
                FindAdminsResult = new AdminTag(AdminTagId.FindAdminsResult, TransferType.Dictionary);
                RemoveAdmin = new AdminTag(AdminTagId.RemoveAdmin, TransferType.Dictionary);
                ModifyAdmin = new AdminTag(AdminTagId.ModifyAdmin, TransferType.Dictionary);
                ChangeAdminPassword = new AdminTag(AdminTagId.ChangeAdminPassword, TransferType.Dictionary);
                AdminInfoes = new AdminTag(AdminTagId.AdminInfoes, TransferType.List);
                AdminType = new AdminTag(AdminTagId.AdminType, TransferType.Integer);

                // AdminIds, AccountName, DuplicatedRegistName and ApplyDescription are assigned
                // here, away from where they are declared. Their position here does not matter
                // because each assignment stands alone.
                AdminIds = new AdminTag(AdminTagId.AdminIds, TransferType.List);

                AccountName = new AdminTag(AdminTagId.AccountName, TransferType.String);

                DuplicatedRegistName = new AdminTag(AdminTagId.DuplicatedRegistName, TransferType.Dictionary);

                ApplyDescription = new AdminTag(AdminTagId.ApplyDescription, TransferType.String);

                // User tags. The two collection tags, UserInfoes and UserIds, get List, and the
                // user request and result tags get Dictionary.
                UserInfo = new AdminTag(AdminTagId.UserInfo, TransferType.Dictionary);
                UserInfoes = new AdminTag(AdminTagId.UserInfoes, TransferType.List);
                UserIds = new AdminTag(AdminTagId.UserIds, TransferType.List);
                NewUser = new AdminTag(AdminTagId.NewUser, TransferType.Dictionary);
                RemoveUser = new AdminTag(AdminTagId.RemoveUser, TransferType.Dictionary);
                FindUserInfo = new AdminTag(AdminTagId.FindUserInfo, TransferType.Dictionary);
                FindUserInfoResult = new AdminTag(AdminTagId.FindUserInfoResult, TransferType.Dictionary);
                FindUserInfoes = new AdminTag(AdminTagId.FindUserInfoes, TransferType.Dictionary);
                FindUserInfoesResult = new AdminTag(AdminTagId.FindUserInfoesResult, TransferType.Dictionary);
                ChangeUserPassword = new AdminTag(AdminTagId.ChangeUserPassword, TransferType.Dictionary);

                // Application and extended-user assignments. IsFindActiveUser is the first Bool
                // built in the method. FindUserTerminals is assigned here, apart from the terminal
                // block that follows.
                FindUserTerminalsResult = new AdminTag(AdminTagId.FindUserTerminalsResult, TransferType.Dictionary);

                FindApplications = new AdminTag(AdminTagId.FindApplications, TransferType.Dictionary);
                Applications = new AdminTag(AdminTagId.Applications, TransferType.List);
                Application = new AdminTag(AdminTagId.Application, TransferType.Dictionary);
                ApplicationIds = new AdminTag(AdminTagId.ApplicationIds, TransferType.List);
                ApplicationId = new AdminTag(AdminTagId.ApplicationId, TransferType.String);

                FindUserTerminals = new AdminTag(AdminTagId.FindUserTerminals, TransferType.Dictionary);

                FindUserApplications = new AdminTag(AdminTagId.FindUserApplications, TransferType.Dictionary);
               
                AssignUserApplicationsRequest = new AdminTag(AdminTagId.AssignUserApplicationsRequest, TransferType.Dictionary);

                FindUserWithExtendRequest = new AdminTag(AdminTagId.FindUserWithExtendRequest, TransferType.Dictionary);
                FindUserWithExtendResult = new AdminTag(AdminTagId.FindUserWithExtendResult, TransferType.Dictionary);
                UserInfoWithExtend = new AdminTag(AdminTagId.UserInfoWithExtend, TransferType.Dictionary);

                IsFindActiveUser = new AdminTag(AdminTagId.IsFindActiveUser, TransferType.Bool);

                ChangeUserCreateAdmin = new AdminTag(AdminTagId.ChangeUserCreateAdmin, TransferType.Dictionary);


                FindExpertUserInfo = new AdminTag(AdminTagId.FindExpertUserInfo, TransferType.Dictionary);
                FindExpertUserInfoResult = new AdminTag(AdminTagId.FindExpertUserInfoResult, TransferType.Dictionary);
                ExpertUserInfo = new AdminTag(AdminTagId.ExpertUserInfo, TransferType.Dictionary);

                // Terminal assignments. The space in the member access to
                // FindTerminalsByAdminRequest is legal C#, and it resolves to the same enum member
                // as the usual form.
                TerminalIds = new AdminTag(AdminTagId.TerminalIds, TransferType.List);
                TerminalId = new AdminTag(AdminTagId.TerminalId, TransferType.String);
                RemoveTerminalRequest = new AdminTag(AdminTagId.RemoveTerminalRequest, TransferType.Dictionary);
                TerminalDescription = new AdminTag(AdminTagId.TerminalDescription, TransferType.String);
                NewTerminalRequest = new AdminTag(AdminTagId.NewTerminalRequest, TransferType.Dictionary);
                NewTerminalResult = new AdminTag(AdminTagId.NewTerminalResult, TransferType.Dictionary);

                AssignUserTerminalRequest = new AdminTag(AdminTagId.AssignUserTerminalRequest, TransferType.Dictionary);
                UserId = new AdminTag(AdminTagId.UserId, TransferType.String);

                FindTerminalsByAdminRequest = new AdminTag(AdminTagId .FindTerminalsByAdminRequest, TransferType.Dictionary);
                Terminals = new AdminTag(AdminTagId.Terminals, TransferType.List);
                FindTerminalsByAdminResult = new AdminTag(AdminTagId.FindTerminalsByAdminResult, TransferType.Dictionary);

                TerminalMessage = new AdminTag(AdminTagId.TerminalMessage, TransferType.Dictionary);

                FindTerminalRequest = new AdminTag(AdminTagId.FindTerminalRequest, TransferType.Dictionary);
                FindTerminalResult = new AdminTag(AdminTagId.FindTerminalResult, TransferType.Dictionary);
                ModifyTerminal = new AdminTag(AdminTagId.ModifyTerminal, TransferType.Dictionary);

                ChangeTerminalPassword = new AdminTag(AdminTagId.ChangeTerminalPassword, TransferType.Dictionary);
                ModifyUser = new AdminTag(AdminTagId.ModifyUser, TransferType.Dictionary);
                FindAllTerminalsRequest = new AdminTag(AdminTagId.FindAllTerminalsRequest, TransferType.Dictionary);
                FindAllTerminalsResult = new AdminTag(AdminTagId.FindAllTerminalsResult, TransferType.Dictionary);


                // SerialNumber and Model are built as String and SupportLive as Bool, though they
                // are declared in different places.
                SerialNumber = new AdminTag(AdminTagId.SerialNumber, TransferType.String);
                Model = new AdminTag(AdminTagId.Model, TransferType.String);

                SupportLive = new AdminTag(AdminTagId.SupportLive, TransferType.Bool);

                // Organization and region assignments follow the declaration grouping: Ids and
                // plurals get List, single ids get String, and messages get Dictionary.
                FindOrganizations = new AdminTag(AdminTagId.FindOrganizations, TransferType.Dictionary);
                NewOrganization = new AdminTag(AdminTagId.NewOrganization, TransferType.Dictionary);
                ModifyOrganization = new AdminTag(AdminTagId.ModifyOrganization, TransferType.Dictionary);
                RemoveOrganization = new AdminTag(AdminTagId.RemoveOrganization, TransferType.Dictionary);
                OrganizationId = new AdminTag(AdminTagId.OrganizationId, TransferType.String);
                Organization = new AdminTag(AdminTagId.Organization, TransferType.Dictionary);
                OrganizationIds = new AdminTag(AdminTagId.OrganizationIds, TransferType.List);
                Organizations = new AdminTag(AdminTagId.Organizations, TransferType.List);
                FindOrganizationsResult = new AdminTag(AdminTagId.FindOrganizationsResult, TransferType.Dictionary);

                ProvinceMessage = new AdminTag(AdminTagId.ProvinceMessage, TransferType.Dictionary);
                CityMessage = new AdminTag(AdminTagId.CityMessage, TransferType.Dictionary);
                FindProvinces = new AdminTag(AdminTagId.FindProvinces, TransferType.Dictionary);
                FindCitiesByProvince = new AdminTag(AdminTagId.FindCitiesByProvince, TransferType.Dictionary);
                Provinces = new AdminTag(AdminTagId.Provinces, TransferType.List);
                Cities = new AdminTag(AdminTagId.Cities, TransferType.List);
                ProvinceId = new AdminTag(AdminTagId.ProvinceId, TransferType.String);
                CityId = new AdminTag(AdminTagId.CityId, TransferType.String);

                NewOrganizationResult = new AdminTag(AdminTagId.NewOrganizationResult, TransferType.Dictionary);

                FindOrganization = new AdminTag(AdminTagId.FindOrganization, TransferType.Dictionary);
                FindOrganizationResult = new AdminTag(AdminTagId.FindOrganizationResult, TransferType.Dictionary);


                FindAllOrganizationsRequest = new AdminTag(AdminTagId.FindAllOrganizationsRequest, TransferType.Dictionary);
                FindAllOrganizationsResult = new AdminTag(AdminTagId.FindAllOrganizationsResult, TransferType.Dictionary);
                OrganizationName = new AdminTag(AdminTagId.OrganizationName, TransferType.String);
                FindAllAdminsRequest = new AdminTag(AdminTagId.FindAllAdminsRequest, TransferType.Dictionary);
                FindAllAdminsResult = new AdminTag(AdminTagId.FindAllAdminsResult, TransferType.Dictionary);
                ChangeOrganizationCreateAdmin = new AdminTag(AdminTagId.ChangeOrganizationCreateAdmin, TransferType.Dictionary);

                // Duplicate-check tags. DuplicatedNameType is assigned Integer between two
                // Dictionary messages. The share mapping assignments that follow give String to
                // the four admin id and name fields.
                DuplicatedNameResult = new AdminTag(AdminTagId.DuplicatedNameResult, TransferType.Dictionary);
                DuplicatedNameType = new AdminTag(AdminTagId.DuplicatedNameType, TransferType.Integer);
                DuplicatedPhoneNumber = new AdminTag(AdminTagId.DuplicatedPhoneNumber, TransferType.Dictionary);

                AdminShareMapping = new AdminTag(AdminTagId.AdminShareMapping, TransferType.Dictionary);
                ShareAdminId = new AdminTag(AdminTagId.ShareAdminId, TransferType.String);
                ReceiveAdminId = new AdminTag(AdminTagId.ReceiveAdminId, TransferType.String);
                ShareAdminName = new AdminTag(AdminTagId.ShareAdminName, TransferType.String);
                ReceiveAdminName = new AdminTag(AdminTagId.ReceiveAdminName, TransferType.String);
                AdminShareMappings = new AdminTag(AdminTagId.AdminShareMappings, TransferType.List);
                FindAdminShareMappingsRequest = new AdminTag(AdminTagId.FindAdminShareMappingsRequest, TransferType.Dictionary);
                FindAdminShareMappingsResult = new AdminTag(AdminTagId.FindAdminShareMappingsResult, TransferType.Dictionary);
                NewAdminShareMapping = new AdminTag(AdminTagId.NewAdminShareMapping, TransferType.Dictionary);
                RemoveAdminShareMappings = new AdminTag(AdminTagId.RemoveAdminShareMappings, TransferType.Dictionary);
                AdminShareMappingIds = new AdminTag(AdminTagId.AdminShareMappingIds, TransferType.List);

                FindAdminSharesRequest = new AdminTag(AdminTagId.FindAdminSharesRequest, TransferType.Dictionary);
                AdminShare = new AdminTag(AdminTagId.AdminShare, TransferType.Dictionary);
                AdminShares = new AdminTag(AdminTagId.AdminShares, TransferType.List);
                FindAdminSharesResult = new AdminTag(AdminTagId.FindAdminSharesResult, TransferType.Dictionary);
                NewAdminShare = new AdminTag(AdminTagId.NewAdminShare, TransferType.Dictionary);
                ModifyAdminShare = new AdminTag(AdminTagId.ModifyAdminShare, TransferType.Dictionary);
                RemoveAdminShares = new AdminTag(AdminTagId.RemoveAdminShares, TransferType.Dictionary);
                AdminShareIds = new AdminTag(AdminTagId.AdminShareIds, TransferType.List);
                AdminShareId = new AdminTag(AdminTagId.AdminShareId, TransferType.String);

                FindAdminShare = new AdminTag(AdminTagId.FindAdminShare, TransferType.Dictionary);
                FindAdminShareResult = new AdminTag(AdminTagId.FindAdminShareResult, TransferType.Dictionary);

                // NewAssignRecord and NewAssignTerminal are built here, far from where they are
                // declared. UserType and UserPermission get Integer, AdminId gets String, and
                // RemedicalUser gets Dictionary.
                NewAssignRecord = new AdminTag(AdminTagId.NewAssignRecord, TransferType.Dictionary);

                NewAssignTerminal = new AdminTag(AdminTagId.NewAssignTerminal, TransferType.Dictionary);

                UserType = new AdminTag(AdminTagId.UserType, TransferType.Integer);
                UserPermission = new AdminTag(AdminTagId.UserPermission, TransferType.Integer);

                AdminId = new AdminTag(AdminTagId.AdminId, TransferType.String);

                RemedicalUser =  new AdminTag(AdminTagId.RemedicalUser, TransferType.Dictionary);

                // Package and item assignments run in parallel blocks of seven tags each, with the
                // same type pattern per position: four Dictionary, two List, one String.
                NewDiagnosisPackage = new AdminTag(AdminTagId.NewDiagnosisPackage, TransferType.Dictionary);
                ModifyDiagnosisPackage = new AdminTag(AdminTagId.ModifyDiagnosisPackage, TransferType.Dictionary);
                RemoveDiagnosisPackages = new AdminTag(AdminTagId.RemoveDiagnosisPackages, TransferType.Dictionary);
                DiagnosisPackage = new AdminTag(AdminTagId.DiagnosisPackage, TransferType.Dictionary);
                DiagnosisPackages = new AdminTag(AdminTagId.DiagnosisPackages, TransferType.List);
                DiagnosisPackageIds = new AdminTag(AdminTagId.DiagnosisPackageIds, TransferType.List);
                DiagnosisPackageId = new AdminTag(AdminTagId.DiagnosisPackageId, TransferType.String);

                NewDiagnosisItem = new AdminTag(AdminTagId.NewDiagnosisItem, TransferType.Dictionary);
                ModifyDiagnosisItem = new AdminTag(AdminTagId.ModifyDiagnosisItem, TransferType.Dictionary);
                RemoveDiagnosisItems = new AdminTag(AdminTagId.RemoveDiagnosisItems, TransferType.Dictionary);
                DiagnosisItem = new AdminTag(AdminTagId.DiagnosisItem, TransferType.Dictionary);
                DiagnosisItems = new AdminTag(AdminTagId.DiagnosisItems, TransferType.List);
                DiagnosisItemIds = new AdminTag(AdminTagId.DiagnosisItemIds, TransferType.List);
                DiagnosisItemId = new AdminTag(AdminTagId.DiagnosisItemId, TransferType.String);

                FindDiagnosisPackages = new AdminTag(AdminTagId.FindDiagnosisPackages, TransferType.Dictionary);
                FindDiagnosisPackage = new AdminTag(AdminTagId.FindDiagnosisPackage, TransferType.Dictionary);
                FindDiagnosisItems = new AdminTag(AdminTagId.FindDiagnosisItems, TransferType.Dictionary);
                FindDiagnosisItem = new AdminTag(AdminTagId.FindDiagnosisItem, TransferType.Dictionary);


                FindDiagnosisItemSuccess = new AdminTag(AdminTagId.FindDiagnosisItemSuccess, TransferType.Dictionary);
                FindDiagnosisItemsSuccess = new AdminTag(AdminTagId.FindDiagnosisItemsSuccess, TransferType.Dictionary);
                FindDiagnosisPackagesSuccess = new AdminTag(AdminTagId.FindDiagnosisPackagesSuccess, TransferType.Dictionary);

                NewDiagnosisPackageResult = new AdminTag(AdminTagId.NewDiagnosisPackageResult, TransferType.Dictionary);
                NewDiagnosisItemResult = new AdminTag(AdminTagId.NewDiagnosisItemResult, TransferType.Dictionary);

                ChangeDiagnosisPackageCreateAdmin = new AdminTag(AdminTagId.ChangeDiagnosisPackageCreateAdmin, TransferType.Dictionary);
                ChangeDiagnosisItemCreateAdmin = new AdminTag(AdminTagId.ChangeDiagnosisItemCreateAdmin, TransferType.Dictionary);

                ModifyOrganizationPackages = new AdminTag(AdminTagId.ModifyOrganizationPackages, TransferType.Dictionary);

                // Receive lookups, IsShare and the storage server tags. StorageServerPort is the
                // only Integer in the storage block.
                FindAdminReceivesRequest = new AdminTag(AdminTagId.FindAdminReceivesRequest, TransferType.Dictionary);
                AdminReceives = new AdminTag(AdminTagId.AdminReceives, TransferType.List);
                FindAdminReceivesResult = new AdminTag(AdminTagId.FindAdminReceivesResult, TransferType.Dictionary);

                IsShare = new AdminTag(AdminTagId.IsShare, TransferType.Bool);

                FindStorageServer = new AdminTag(AdminTagId.FindStorageServer, TransferType.Dictionary);
                FindStorageServerResult = new AdminTag(AdminTagId.FindStorageServerResult, TransferType.Dictionary);
                StorageServer = new AdminTag(AdminTagId.StorageServer, TransferType.Dictionary);

                FindStorageServers = new AdminTag(AdminTagId.FindStorageServers, TransferType.Dictionary);
                FindStorageServersResult = new AdminTag(AdminTagId.FindStorageServersResult, TransferType.Dictionary);
                StorageServers = new AdminTag(AdminTagId.StorageServers, TransferType.List);
                ModifyStorageServer = new AdminTag(AdminTagId.ModifyStorageServer, TransferType.Dictionary);

                NewStorageServer = new AdminTag(AdminTagId.NewStorageServer, TransferType.Dictionary);
                StorageServerAddress = new AdminTag(AdminTagId.StorageServerAddress, TransferType.String);
                StorageServerPort = new AdminTag(AdminTagId.StorageServerPort, TransferType.Integer);

                RemoveStorageServers = new AdminTag(AdminTagId.RemoveStorageServers, TransferType.Dictionary);
                StorageServerIds = new AdminTag(AdminTagId.StorageServerIds, TransferType.List);

                NewStorageServerResult = new AdminTag(AdminTagId.NewStorageServerResult, TransferType.Dictionary);

                // Patient and record tags. NickName and MaxWorkOrderNumber are assigned at the end
                // of this run, not beside the expert-user tags they are declared with.
                PatientInfo = new AdminTag(AdminTagId.PatientInfo, TransferType.Dictionary);
                IdentityCardId = new AdminTag(AdminTagId.IdentityCardId, TransferType.String);
                AdminShareTerminalRecord = new AdminTag(AdminTagId.AdminShareTerminalRecord, TransferType.Dictionary);
                ExamId = new AdminTag(AdminTagId.ExamId,TransferType.String);
                AccessionNumber = new AdminTag(AdminTagId.AccessionNumber, TransferType.String);

                FindShareRecords = new AdminTag(AdminTagId.FindShareRecords, TransferType.Dictionary);
                FindShareRecordsSuccess = new AdminTag(AdminTagId.FindShareRecordsSuccess, TransferType.Dictionary);
                ShareRecords = new AdminTag(AdminTagId.ShareRecords, TransferType.List);

                FindRecordsByReceiveAdmin = new AdminTag(AdminTagId.FindRecordsByReceiveAdmin, TransferType.Dictionary);

                NewShareRecord = new AdminTag(AdminTagId.NewShareRecord, TransferType.Dictionary);

                FindAssignedTerminalRecords = new AdminTag(AdminTagId.FindAssignedTerminalRecords, TransferType.Dictionary);
                FindAssignedRecordsSuccess = new AdminTag(AdminTagId.FindAssignedRecordsSuccess, TransferType.Dictionary);
                NickName = new AdminTag(AdminTagId.NickName, TransferType.String);

                MaxWorkOrderNumber = new AdminTag(AdminTagId.MaxWorkOrderNumber, TransferType.Integer);

                // Poster configuration assignments. PosterTimeOut and PosterWebInterfaceType get
                // Integer, ServiceUrl gets String, and PosterConfigIds gets List.
                FindPosterConfigs = new AdminTag(AdminTagId.FindPosterConfigs, TransferType.Dictionary);
                FindPosterConfigsResult = new AdminTag(AdminTagId.FindPosterConfigsResult, TransferType.Dictionary);
                FindPosterConfig = new AdminTag(AdminTagId.FindPosterConfig, TransferType.Dictionary);
                FindPosterConfigResult = new AdminTag(AdminTagId.FindPosterConfigResult, TransferType.Dictionary);

                NewPosterConfig = new AdminTag(AdminTagId.NewPosterConfig, TransferType.Dictionary);
                DeletePosterConfig = new AdminTag(AdminTagId.DeletePosterConfig, TransferType.Dictionary);
                ModifyPosterConfig = new AdminTag(AdminTagId.ModifyPosterConfig, TransferType.Dictionary);

                PosterConfig = new AdminTag(AdminTagId.PosterConfig, TransferType.Dictionary);
                PosterConfigs = new AdminTag(AdminTagId.PosterConfigs, TransferType.List);

                AssignTerminalsToPosterConfig = new AdminTag(AdminTagId.AssignTerminalsToPosterConfig, TransferType.Dictionary);

                ServiceUrl = new AdminTag(AdminTagId.ServiceUrl, TransferType.String);
                PosterTimeOut = new AdminTag(AdminTagId.PosterTimeOut, TransferType.Integer);
                PosterWebInterfaceType = new AdminTag(AdminTagId.PosterWebInterfaceType, TransferType.Integer);
                PosterConfigIds = new AdminTag(AdminTagId.PosterConfigIds, TransferType.List);

                // Poster report and history assignments. StartDate, EndDate and ReportCreateTime
                // are three of the six DateTime tags here.
                TemplateName = new AdminTag(AdminTagId.TemplateName, TransferType.String);
                FindPosterReportInfoes = new AdminTag(AdminTagId.FindPosterReportInfoes, TransferType.Dictionary);
                FindPosterReportInfo = new AdminTag(AdminTagId.FindPosterReportInfo, TransferType.Dictionary);
                FindPosterReportInfoResult = new AdminTag(AdminTagId.FindPosterReportInfoResult, TransferType.Dictionary);
                StartDate = new AdminTag(AdminTagId.StartDate, TransferType.DateTime);
                EndDate = new AdminTag(AdminTagId.EndDate, TransferType.DateTime);

                PosterReportInfo = new AdminTag(AdminTagId.PosterReportInfo, TransferType.Dictionary);
                PatientId = new AdminTag(AdminTagId.PatientId, TransferType.String);
                PosterReportInfoes = new AdminTag(AdminTagId.PosterReportInfoes, TransferType.List);
                PatientFirstName = new AdminTag(AdminTagId.PatientFirstName, TransferType.String);
                PatientLastName = new AdminTag(AdminTagId.PatientLastName, TransferType.String);
                ReportPosterState = new AdminTag(AdminTagId.ReportPosterState, TransferType.Integer);

                PosterHistoyIds = new AdminTag(AdminTagId.PosterHistoyIds, TransferType.List);

                ResendReports = new AdminTag(AdminTagId.ResendReports, TransferType.Dictionary);
                RemoveReportHistories = new AdminTag(AdminTagId.RemoveReportHistories, TransferType.Dictionary);
                PosterHistoyId = new AdminTag(AdminTagId.PosterHistoyId, TransferType.String);
                ReportCreateTime = new AdminTag(AdminTagId.ReportCreateTime, TransferType.DateTime);
                AssignedToUser = new AdminTag(AdminTagId.AssignedToUser, TransferType.Bool);
                ModifyResendPosterHistory = new AdminTag(AdminTagId.ModifyResendPosterHistory, TransferType.Dictionary);

                // Feature, user group and owner assignments. Within this stretch, every
                // Find…Result and Change…Request tag is built with Dictionary.
                FindFeatureInfoes = new AdminTag(AdminTagId.FindFeatureInfoes, TransferType.Dictionary);
                FindFeatureInfoesResult = new AdminTag(AdminTagId.FindFeatureInfoesResult, TransferType.Dictionary);
                FeatureInfoes = new AdminTag(AdminTagId.FeatureInfoes, TransferType.List);
                IsDefault = new AdminTag(AdminTagId.IsDefault, TransferType.Bool);
                FeatureInfo = new AdminTag(AdminTagId.FeatureInfo, TransferType.Dictionary);
                NewFeatureRequest = new AdminTag(AdminTagId.NewFeatureRequest, TransferType.Dictionary);
                ModifyFeatureRequest = new AdminTag(AdminTagId.ModifyFeatureRequest, TransferType.Dictionary);
                RemoveFeatureRequest = new AdminTag(AdminTagId.RemoveFeatureRequest, TransferType.Dictionary);
                FeatureIds = new AdminTag(AdminTagId.FeatureIds, TransferType.List);
                FindFeatureInfoRequest = new AdminTag(AdminTagId.FindFeatureInfoRequest, TransferType.Dictionary);
                FindFeatureInfoResult = new AdminTag(AdminTagId.FindFeatureInfoResult, TransferType.Dictionary);

                UserNames = new AdminTag(AdminTagId.UserNames, TransferType.List);

                UserGroupInfo = new AdminTag(AdminTagId.UserGroupInfo, TransferType.Dictionary);
                NewUserGroupRequest = new AdminTag(AdminTagId.NewUserGroupRequest, TransferType.Dictionary);
                ModifyUserGroupRequest = new AdminTag(AdminTagId.ModifyUserGroupRequest, TransferType.Dictionary);
                RemoveUserGroupRequest = new AdminTag(AdminTagId.RemoveUserGroupRequest, TransferType.Dictionary);
                FindUserGroupRequest = new AdminTag(AdminTagId.FindUserGroupRequest, TransferType.Dictionary);
                FindUserGroupsRequest = new AdminTag(AdminTagId.FindUserGroupsRequest, TransferType.Dictionary);
                FindUserGroupResult = new AdminTag(AdminTagId.FindUserGroupResult, TransferType.Dictionary);
                FindUserGroupsResult = new AdminTag(AdminTagId.FindUserGroupsResult, TransferType.Dictionary);
                UserGroupInfoes = new AdminTag(AdminTagId.UserGroupInfoes, TransferType.List);
                UserGroupIds = new AdminTag(AdminTagId.UserGroupIds, TransferType.List);

                FindAdminFeaturesRequest = new AdminTag(AdminTagId.FindAdminFeaturesRequest, TransferType.Dictionary);
                FindAdminFeaturesResult = new AdminTag(AdminTagId.FindAdminFeaturesResult, TransferType.Dictionary);

                ChangeUserOwnersRequest = new AdminTag(AdminTagId.ChangeUserOwnersRequest, TransferType.Dictionary);
                ChangeOrganizationOwnersRequest = new AdminTag(AdminTagId.ChangeOrganizationOwnersRequest, TransferType.Dictionary);
                ChangeTerminalOwnersRequest = new AdminTag(AdminTagId.ChangeTerminalOwnersRequest, TransferType.Dictionary);
                ChangeDiagnosisPackageOwnersRequest = new AdminTag(AdminTagId.ChangeDiagnosisPackageOwnersRequest, TransferType.Dictionary);
                ChangeDiagnosisItemOwnersRequest = new AdminTag(AdminTagId.ChangeDiagnosisItemOwnersRequest, TransferType.Dictionary);
                ChangeUserGroupOwnersRequest = new AdminTag(AdminTagId.ChangeUserGroupOwnersRequest, TransferType.Dictionary);

                FindUserOwnersRequest = new AdminTag(AdminTagId.FindUserOwnersRequest, TransferType.Dictionary);
                FindUserOwnersResult = new AdminTag(AdminTagId.FindUserOwnersResult, TransferType.Dictionary);
                FindOrganizationOwnersRequest = new AdminTag(AdminTagId.FindOrganizationOwnersRequest, TransferType.Dictionary);
                FindOrganizationOwnersResult = new AdminTag(AdminTagId.FindOrganizationOwnersResult, TransferType.Dictionary);
                FindTerminalOwnersRequest = new AdminTag(AdminTagId.FindTerminalOwnersRequest, TransferType.Dictionary);
                FindTerminalOwnersResult = new AdminTag(AdminTagId.FindTerminalOwnersResult, TransferType.Dictionary);
                OwnerInfo = new AdminTag(AdminTagId.OwnerInfo, TransferType.Dictionary);
                OwnerInfoes = new AdminTag(AdminTagId.OwnerInfoes, TransferType.List);

                FindDiagnosisPackageOwnersRequest = new AdminTag(AdminTagId.FindDiagnosisPackageOwnersRequest, TransferType.Dictionary);
                FindDiagnosisItemOwnersRequest = new AdminTag(AdminTagId.FindDiagnosisItemOwnersRequest, TransferType.Dictionary);

                FindUserGroupOwnersRequest = new AdminTag(AdminTagId.FindUserGroupOwnersRequest, TransferType.Dictionary);
                ModifyUserGroupUsersRequest = new AdminTag(AdminTagId.ModifyUserGroupUsersRequest, TransferType.Dictionary);
                UserGroupId = new AdminTag(AdminTagId.UserGroupId, TransferType.String);

                FindAllUserGroupsRequest = new AdminTag(AdminTagId.FindAllUserGroupsRequest, TransferType.Dictionary);
                FindAllUserGroupsResult = new AdminTag(AdminTagId.FindAllUserGroupsResult, TransferType.Dictionary);
                FindGroupsByUserRequest = new AdminTag(AdminTagId.FindGroupsByUserRequest, TransferType.Dictionary);

                FindAllUsersRequest = new AdminTag(AdminTagId.FindAllUsersRequest, TransferType.Dictionary);
                FindAllUsersResult = new AdminTag(AdminTagId.FindAllUsersResult, TransferType.Dictionary);
                FindGroupUsersRequest = new AdminTag(AdminTagId.FindGroupUsersRequest, TransferType.Dictionary);
                FindGroupUsersResult = new AdminTag(AdminTagId.FindGroupUsersResult, TransferType.Dictionary);
                ChangeGroupUsersRequest = new AdminTag(AdminTagId.ChangeGroupUsersRequest, TransferType.Dictionary);

                AssignToAllUsers = new AdminTag(AdminTagId.AssignToAllUsers, TransferType.Bool);

                // Course assignments bring in the single Float (Price) and the single Binary
                // (SmallAvatar). Poster is built as String, unlike the Binary avatar.
                AdminTeacherMessage = new AdminTag(AdminTagId.AdminTeacherMessage, TransferType.Dictionary);
                AdminCourseMessage = new AdminTag(AdminTagId.AdminCourseMessage, TransferType.Dictionary);
                CourseId = new AdminTag(AdminTagId.CourseId, TransferType.String);
                Information = new AdminTag(AdminTagId.Information, TransferType.String);
                Price = new AdminTag(AdminTagId.Price, TransferType.Float);
                State = new AdminTag(AdminTagId.State, TransferType.Integer);
                StarTime = new AdminTag(AdminTagId.StarTime, TransferType.DateTime);
                Duration = new AdminTag(AdminTagId.Duration, TransferType.Integer);
                Deadline = new AdminTag(AdminTagId.Deadline, TransferType.DateTime);
                ApplyState = new AdminTag(AdminTagId.ApplyState, TransferType.Integer);
                TeacherId = new AdminTag(AdminTagId.TeacherId, TransferType.String);
                TeacherName = new AdminTag(AdminTagId.TeacherName, TransferType.String);
                Introduction = new AdminTag(AdminTagId.Introduction, TransferType.String);
                SmallAvatar = new AdminTag(AdminTagId.SmallAvatar, TransferType.Binary);
                CourseIds = new AdminTag(AdminTagId.CourseIds, TransferType.List);
                Courses = new AdminTag(AdminTagId.Courses, TransferType.List);
                StudentNumber = new AdminTag(AdminTagId.StudentNumber, TransferType.Integer);
                Poster = new AdminTag(AdminTagId.Poster, TransferType.String);
                AdminApplyCourseRequest = new AdminTag(AdminTagId.AdminApplyCourseRequest, TransferType.Dictionary);
                AdminApplyCourseSuccess = new AdminTag(AdminTagId.AdminApplyCourseSuccess, TransferType.Dictionary);
                AdminChangeApplyStateRequest = new AdminTag(AdminTagId.AdminChangeApplyStateRequest, TransferType.Dictionary);
                AdminChangeCourseInfoRequest = new AdminTag(AdminTagId.AdminChangeCourseInfoRequest, TransferType.Dictionary);
                AdminDeleteCourseRequest = new AdminTag(AdminTagId.AdminDeleteCourseRequest, TransferType.Dictionary);
                AdminFindCoursesRequest = new AdminTag(AdminTagId.AdminFindCoursesRequest, TransferType.Dictionary);
                AdminGetCoursesSuccess = new AdminTag(AdminTagId.AdminGetCoursesSuccess, TransferType.Dictionary);

                AdminChangeCourseOwnersRequest = new AdminTag(AdminTagId.AdminChangeCourseOwnersRequest, TransferType.Dictionary);
                AssignFeatureToAllUsersRequest = new AdminTag(AdminTagId.AssignFeatureToAllUsersRequest, TransferType.Dictionary);
                FindFeatureUsersRequest = new AdminTag(AdminTagId.FindFeatureUsersRequest, TransferType.Dictionary);
                FindFeatureUsersResult = new AdminTag(AdminTagId.FindFeatureUsersResult, TransferType.Dictionary);
                FeatureSource = new AdminTag(AdminTagId.FeatureSource, TransferType.Integer);
                AdminFindCourse = new AdminTag(AdminTagId.AdminFindCourse, TransferType.Dictionary);
                AdminFindCourseResult = new AdminTag(AdminTagId.AdminFindCourseResult, TransferType.Dictionary);
                FindCourseOwnersRequest = new AdminTag(AdminTagId.FindCourseOwnersRequest, TransferType.Dictionary);

                // Storage url, country, user record, limit, report and visitor assignments close
                // the block. ExccedMaxLimit and MaxLimitValue are built here, though they are
                // declared among the user tags.
                GetStorageServer = new AdminTag(AdminTagId.GetStorageServer, TransferType.Dictionary);
                GetStorageServerResult = new AdminTag(AdminTagId.GetStorageServerResult, TransferType.Dictionary);
                StorageServerUrl = new AdminTag(AdminTagId.StorageServerUrl, TransferType.String);

                FindAllCountries = new AdminTag(AdminTagId.FindAllCountries, TransferType.Dictionary);
                FindAllCountriesResult = new AdminTag(AdminTagId.FindAllCountriesResult, TransferType.Dictionary);
                CountryMessage = new AdminTag(AdminTagId.CountryMessage, TransferType.Dictionary);
                Countries = new AdminTag(AdminTagId.Countries, TransferType.List);
                FindCitiesByCountry = new AdminTag(AdminTagId.FindCitiesByCountry, TransferType.Dictionary);
                FindCitiesByCountryResult = new AdminTag(AdminTagId.FindCitiesByCountryResult, TransferType.Dictionary);
                CountryId = new AdminTag(AdminTagId.CountryId, TransferType.String);

                FindUserRecords = new AdminTag(AdminTagId.FindUserRecords, TransferType.Dictionary);
                FindUserRecordsResult = new AdminTag(AdminTagId.FindUserRecordsResult, TransferType.Dictionary);
                UserRecord = new AdminTag(AdminTagId.UserRecord, TransferType.Dictionary);
                TerminalRecordId = new AdminTag(AdminTagId.TerminalRecordId, TransferType.String);
                UserRecords = new AdminTag(AdminTagId.UserRecords, TransferType.List);

                ExccedMaxLimit = new AdminTag(AdminTagId.ExccedMaxLimit, TransferType.Dictionary);
                MaxLimitValue = new AdminTag(AdminTagId.MaxLimitValue, TransferType.String);

                ReportContent = new AdminTag(AdminTagId.ReportContent, TransferType.String);
                GetReportStorageServer = new AdminTag(AdminTagId.GetReportStorageServer, TransferType.Dictionary);
                GetReportStorageServerResult = new AdminTag(AdminTagId.GetReportStorageServerResult, TransferType.Dictionary);


                AddVisitorsRequest = new AdminTag(AdminTagId.AddVisitorsRequest, TransferType.Dictionary);
                AssignTerminalsToVistorsRequest = new AdminTag(AdminTagId.AssignTerminalsToVistorsRequest, TransferType.Dictionary);
                AssignCoursesToVistorsRequest = new AdminTag(AdminTagId.AssignCoursesToVistorsRequest, TransferType.Dictionary);
                VistorName = new AdminTag(AdminTagId.VistorName, TransferType.String);
                FriendCount = new AdminTag(AdminTagId.FriendCount, TransferType.Integer);
                FindVisitorInfosRequest = new AdminTag(AdminTagId.FindVisitorInfosRequest, TransferType.Dictionary);
                FindAllVisitorInfoRequest = new AdminTag(AdminTagId.FindAllVisitorInfoRequest, TransferType.Dictionary);

                FindAvailableCoursesRequest = new AdminTag(AdminTagId.FindAvailableCoursesRequest, TransferType.Dictionary);

                // Set only after every assignment above has run, so a throw from any constructor
                // leaves the flag false and lets a later call retry the whole block.
                _initialized = true;
            }
		}
	}
}
