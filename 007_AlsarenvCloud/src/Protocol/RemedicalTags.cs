/*
 * Holds the named message tags this protocol uses. Each tag is a MessageTag property, created as a
 * RemedicalTag from the RemedicalTagId member with the same name and from a TransferType that
 * gives the kind of value carried under it. Every property is null until InitializeTags runs. That
 * method fills them all in one pass, then sets a flag so later calls leave the existing instances
 * alone. The setters are private and InitializeTags is the only place that assigns them, so after
 * initialization each property keeps one instance for the rest of the process. The comment above
 * each declaration names the .NET value expected under that tag.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// No access modifier is given, so the class is internal to its assembly. It is not declared
    /// static, but every member is static, so an instance would hold no state of its own and all
    /// readers share the one set of tags.
    /// </summary>
    class RemedicalTags
    {
        #region field

        /// <summary>
        /// This becomes true only in the last statement of InitializeTags, after every assignment
        /// has finished. If any constructor call before that throws, the flag stays false. The next
        /// call then runs all the assignments again from the top instead of leaving the remaining
        /// properties null.
        /// </summary>
        private static bool _initialized = false;

        #endregion

        //Dictionary<string, object>
        public static MessageTag TerminalDataFile { get; private set; }

        //Dictionary<string, object>
        public static MessageTag TerminalData { get; private set; }

        //List<terminalData>
        public static MessageTag TerminalDatas { get; private set; }

        //List<TerminalDataFile>
        public static MessageTag TerminalDataFiles { get; private set; }

        //int
        public static MessageTag DataType { get; private set; }

        //Dictionary<string, object>
        public static MessageTag GetTerminalRecords { get; private set; }

        //Dictionary<string, object>
        public static MessageTag RecordFilter { get; private set; }

        //DateTime
        public static MessageTag StartDateTime { get; private set; }

        //DateTime
        public static MessageTag EndDateTime { get; private set; }

        //Dictionary<string, object>
        public static MessageTag TerminalRecord { get; private set; }

        //List<Dictionary<string, object>>
        public static MessageTag TerminalRecords { get; private set; }

        //int
        public static MessageTag TerminalRecordFilterType { get; private set; }

        //Dictionary<string, object>
        public static MessageTag ObtainTerminalRecord { get; private set; }

        //Dictionary<string, object>
        public static MessageTag FinishTerminalRecord { get; private set; }

        //Dictionary<string, object>
        public static MessageTag DeleteFinishedTerminalRecord { get; private set; }

        //Dictionary<string, object>
        public static MessageTag CheckToDoTerminalRecord { get; private set; }

        //string
        public static MessageTag TerminalRecordId { get; private set; }

        //string
        public static MessageTag ExamId { get; private set; }
        //string
        public static MessageTag AccessionNumber { get; private set; }

        //int
        public static MessageTag PageIndex { get; private set; }

        //int
        public static MessageTag PageSize { get; private set; }

        //int
        public static MessageTag TotalCount { get; private set; }

        //string
        public static MessageTag Keyword { get; private set; }

        //bool
        public static MessageTag LoadAll { get; private set; }

        //Dictionary<string, object>
        public static MessageTag GetTerminalRecordsSuccess { get; private set; }

        //DateTime
        public static MessageTag LastUpdateDateTime { get; private set; }

        //Dictionary<string, object>
        public static MessageTag GetUnfinishedTerminalRecords { get; private set; }

        //List<string>
        public static MessageTag OrganizationIds { get; private set; }

        //string
        public static MessageTag OrganizationId { get; private set; }

        //List<string>
        public static MessageTag TerminalIds { get; private set; }

        //string
        public static MessageTag TerminalId { get; private set; }

        //bool
        public static MessageTag IsFilterByCurrentUser { get; private set; }

        //Dictionary<string, object>
        public static MessageTag GetPreviewImages { get; private set; }


        //string
        public static MessageTag TerminalDataId { get; private set; }

        //List<string>
        public static MessageTag TerminalDataIds { get; private set; }

        //Dictionary<string, object>
        public static MessageTag GetPreviewImagesSuccess { get; private set; }

        //Dictionary<string, object>
        public static MessageTag GetTerminalDatas { get; private set; }

        //bool
        public static MessageTag NeedCheckRecord { get; private set; }

        //Dictionary<string, object>
        public static MessageTag GetTerminalDatasSuccess { get; private set; }

        //bool
        public static MessageTag Valid { get; private set; }

        //Dictionary<string, object>
        public static MessageTag PreviewImage { get; private set; }

        //List<Dictionary>
        public static MessageTag PreviewImages { get; private set; }

        //string
        public static MessageTag PreviewImageFileToken { get; private set; }

        //DateTime
        public static MessageTag ExamDate { get; private set; }

        //DateTime
        public static MessageTag UpdateTime { get; private set; }

        //string
        public static MessageTag PerformingPhysician { get; private set; }

        //string
        public static MessageTag ReferringPhysician { get; private set; }

        //string
        public static MessageTag Desc { get; private set; }

        //string
        public static MessageTag PatientId { get; private set; }

        //DateTime
        public static MessageTag Birthday { get; private set; }

        //bool
        public static MessageTag IsMale { get; private set; }

        //string
        public static MessageTag NickName { get; private set; }

        //string
        public static MessageTag FirstName { get; private set; }

        //string
        public static MessageTag LastName { get; private set; }

        //DateTime
        public static MessageTag CreateTime { get; private set; }

        //string
        public static MessageTag Password { get; private set; }

        //List<Dictionary> terminalBasicProperties
        public static MessageTag Terminals { get; private set; }

        //List<terminalDataComment>
        public static MessageTag TerminalDataComments { get; private set; }

        //Dictionary<string,object>
        public static MessageTag Report { get; private set; }

        //string
        public static MessageTag ID { get; private set; }

        //string
        public static MessageTag Name { get; private set; }

        // int
        public static MessageTag UserType { get; private set; }

        //int
        public static MessageTag UserPermission { get; private set; }

        //List<organization>
        public static MessageTag Organizations { get; private set; }

        //Dictionary<string, object>
        public static MessageTag TerminalDataComment { get; private set; }

        //double?
        public static MessageTag Score { get; private set; }

        //DateTime
        public static MessageTag ModifyTime { get; private set; }

        //string
        public static MessageTag TerminalDataDesc { get; private set; }

        //string
        public static MessageTag TerminalDataFileId { get; private set; }

        //string
        public static MessageTag TerminalDataFileName { get; private set; }

        //string
        public static MessageTag TerminalDataCommentId{get; private set;}

        //string
        public static MessageTag TerminalDataCommentDesc { get; private set; }

        //DateTime
        public static MessageTag TerminalDataCommentCreateTime { get; private set; }


        //Dictionary<string, object>
        public static MessageTag AddTerminalDataComment { get; private set; }

        //Dictionary<string, object>
        public static MessageTag AddTerminalDataCommentSuccess { get; private set; }

        //Dictionary<string, object>
        public static MessageTag DeleteTerminalDataComment { get; private set; }

        //Dictionary<string, object>
        public static MessageTag GetTerminalDataComments { get; private set; }

        //Dictionary<string, object>
        public static MessageTag GetTerminalDataCommentsSuccess { get; private set; }

        //Dictionary<string, object>
        public static MessageTag UpdateTerminalDataComment { get; private set; }

        //Dictionary<string, object>
        public static MessageTag UpdateTerminalDataCommentSuccess { get; private set; }


        //string
        public static MessageTag ReportCode { get; private set; }


        //string
        public static MessageTag RdAccountId { get; private set; }

        // Dictionary
        public static MessageTag Patient { get; private set; }      
         

        //Dictionary<string, object>
        public static MessageTag GetUserTerminalRecords { get; private set; }      
        
        //Dictionary
        public static MessageTag UserTerminalRecord { get; private set; }

        //int
        public static MessageTag CommentCount { get; private set; }
        //int
        public static MessageTag ReportCount { get; private set; }
        //Dictionary<string,object>
        public static MessageTag DiagnosisResult { get; private set; }
        //Dictionary<string,object>
        public static MessageTag ResultFilter { get; private set; } 

        //string
        public static MessageTag ReportCreator { get; private set; } 

        //Dictionary<string, object>
        public static MessageTag GetUserDiagnosisResults { get; private set; }
        /// <summary>
        /// This is the one property with no type comment above it. Its kind comes only from
        /// InitializeTags, which creates it with TransferType.Dictionary, the same as the other
        /// request and result tags.
        /// </summary>
        public static MessageTag RemedicalUserInfo { get; private set; }
        //List<Dictionary<string, object>>
        public static MessageTag DiagnosisResults { get; private set; }

        //Dictionary<string, object>
        public static MessageTag FindDiagnosisResultsSuccess { get; private set; } 

        //Dictionary<string, object> 
        public static MessageTag FindDataHasCommentRequest { get; private set; }

        //Dictionary<string, object> 
        public static MessageTag FindDatasHasCommentResult { get; private set; }

        //Dictionary<string, object>
        public static MessageTag GetTerminalData { get; private set; }

        //Dictionary<string, object>
        public static MessageTag GetTerminalDataSuccess { get; private set; }

         //int
        public static MessageTag ImageQuality { get; private set; }

        //Dictionary<string, object>
        public static MessageTag GetDisplayServerUrl { get; private set; }


        //Dictionary<string, object>
        public static MessageTag GetDisplayServerUrlResult { get; private set; }    
                
        //string
        public static MessageTag DisplayServerUrl { get; private set; }

        //Dictionary <string, object>
        public static MessageTag CheckFinishedTerminalRecord { get; private set; }

        //Dictionary <string, object>
        public static MessageTag GetExamRecord { get; private set; }

        //Dictionary <string, object>
        public static MessageTag GetExamRecordResult { get; private set; }

        //string
        public static MessageTag TerminalDescription { get; private set; }

        //string
        public static MessageTag OrganizationDescription { get; private set; }
        #region method

        /// <summary>
        /// This must run before any property of this class is read, because until then each
        /// property returns null and a caller would pass on no tag at all. Repeated calls cost only
        /// the flag check. A property declared above but never assigned here stays null for good,
        /// so a new tag needs both a declaration and a line in this block.
        /// </summary>
        internal static void InitializeTags()
        {
            // Without this guard, a second call would replace every property with a new
            // RemedicalTag. Code still holding the earlier objects would then hold different
            // instances from the ones the properties return.
            if (!_initialized)
            {
                // The statements do not follow declaration order; RdAccountId is declared near the
                // end but created first. Each assignment stands alone, so their order does not
                // matter, as long as all of them finish before the flag is set.
                RdAccountId = new RemedicalTag(RemedicalTagId.RdAccountId, TransferType.String);
                // Singular names such as TerminalDataFile and TerminalData use
                // TransferType.Dictionary, and their plurals on the next two lines use
                // TransferType.List. The same singular/plural split appears below for records,
                // preview images, comments and diagnosis results.
                TerminalDataFile = new RemedicalTag(RemedicalTagId.TerminalDataFile, TransferType.Dictionary);
                TerminalData = new RemedicalTag(RemedicalTagId.TerminalData, TransferType.Dictionary);
                TerminalDatas = new RemedicalTag(RemedicalTagId.TerminalDatas, TransferType.List);
                TerminalDataFiles = new RemedicalTag(RemedicalTagId.TerminalDataFiles, TransferType.List);
                // DataType is an Integer tag, so whatever kinds of data it separates travel as
                // plain numbers. Their meaning is not defined in this class.
                DataType = new RemedicalTag(RemedicalTagId.DataType, TransferType.Integer);

                // Operation tags such as GetTerminalRecords are Dictionary tags whose type comment
                // is Dictionary<string, object>. Each one carries a keyed map of values rather
                // than a single scalar.
                GetTerminalRecords = new RemedicalTag(RemedicalTagId.GetTerminalRecords, TransferType.Dictionary);
                RecordFilter = new RemedicalTag(RemedicalTagId.RecordFilter, TransferType.Dictionary);
                // StartDateTime and EndDateTime are both DateTime tags and form a range only by
                // their names. This class sets no order between them and no rule about inclusive
                // bounds.
                StartDateTime = new RemedicalTag(RemedicalTagId.StartDateTime, TransferType.DateTime);
                EndDateTime = new RemedicalTag(RemedicalTagId.EndDateTime, TransferType.DateTime);
                TerminalRecord = new RemedicalTag(RemedicalTagId.TerminalRecord, TransferType.Dictionary);
                TerminalRecords = new RemedicalTag(RemedicalTagId.TerminalRecords, TransferType.List);
                // TerminalRecordFilterType is an Integer tag, so a filter choice goes out as a
                // number. The mapping from numbers to filters lives outside this class.
                TerminalRecordFilterType = new RemedicalTag(RemedicalTagId.TerminalRecordFilterType, TransferType.Integer);
                // ObtainTerminalRecord, FinishTerminalRecord, DeleteFinishedTerminalRecord and
                // CheckToDoTerminalRecord all use TransferType.Dictionary. They differ only in
                // their RemedicalTagId member, so each id must be distinct for a receiver to tell
                // the operations apart.
                ObtainTerminalRecord = new RemedicalTag(RemedicalTagId.ObtainTerminalRecord, TransferType.Dictionary);
                FinishTerminalRecord = new RemedicalTag(RemedicalTagId.FinishTerminalRecord, TransferType.Dictionary);
                DeleteFinishedTerminalRecord = new RemedicalTag(RemedicalTagId.DeleteFinishedTerminalRecord, TransferType.Dictionary);
                CheckToDoTerminalRecord = new RemedicalTag(RemedicalTagId.CheckToDoTerminalRecord, TransferType.Dictionary);
                // TerminalRecordId, ExamId and AccessionNumber are all String tags. Nothing here
                // checks their format or length.
                TerminalRecordId = new RemedicalTag(RemedicalTagId.TerminalRecordId, TransferType.String);
                ExamId = new RemedicalTag(RemedicalTagId.ExamId, TransferType.String);
                AccessionNumber = new RemedicalTag(RemedicalTagId.AccessionNumber, TransferType.String);
                // PageIndex, PageSize and TotalCount are Integer tags. Whether the index starts at
                // zero or one, and what a zero page size means, is not decided by this class.
                PageIndex = new RemedicalTag(RemedicalTagId.PageIndex, TransferType.Integer);
                PageSize = new RemedicalTag(RemedicalTagId.PageSize, TransferType.Integer);
                TotalCount = new RemedicalTag(RemedicalTagId.TotalCount, TransferType.Integer);
                Keyword = new RemedicalTag(RemedicalTagId.Keyword, TransferType.String);
                // LoadAll is one of five Bool tags, together with IsFilterByCurrentUser,
                // NeedCheckRecord, Valid and IsMale.
                LoadAll = new RemedicalTag(RemedicalTagId.LoadAll, TransferType.Bool);
                // GetTerminalRecordsSuccess is a Dictionary tag like its request counterpart,
                // GetTerminalRecords.
                GetTerminalRecordsSuccess = new RemedicalTag(RemedicalTagId.GetTerminalRecordsSuccess, TransferType.Dictionary);
                LastUpdateDateTime = new RemedicalTag(RemedicalTagId.LastUpdateDateTime, TransferType.DateTime);
                GetUnfinishedTerminalRecords = new RemedicalTag(RemedicalTagId.GetUnfinishedTerminalRecords, TransferType.Dictionary);
                // Plural id sets (OrganizationIds, TerminalIds, TerminalDataIds) are List tags
                // whose type comments say List<string>. Each singular id beside them is a String
                // tag.
                OrganizationIds = new RemedicalTag(RemedicalTagId.OrganizationIds, TransferType.List);
                OrganizationId = new RemedicalTag(RemedicalTagId.OrganizationId, TransferType.String);
                TerminalIds = new RemedicalTag(RemedicalTagId.TerminalIds, TransferType.List);
                TerminalId = new RemedicalTag(RemedicalTagId.TerminalId, TransferType.String);
                IsFilterByCurrentUser = new RemedicalTag(RemedicalTagId.IsFilterByCurrentUser, TransferType.Bool);
                // GetPreviewImages and GetPreviewImagesSuccess are Dictionary tags. The images
                // themselves travel under PreviewImages, a List of PreviewImage dictionaries.
                GetPreviewImages = new RemedicalTag(RemedicalTagId.GetPreviewImages, TransferType.Dictionary);
                TerminalDataId = new RemedicalTag(RemedicalTagId.TerminalDataId, TransferType.String);
                TerminalDataIds = new RemedicalTag(RemedicalTagId.TerminalDataIds, TransferType.List);
                GetPreviewImagesSuccess = new RemedicalTag(RemedicalTagId.GetPreviewImagesSuccess, TransferType.Dictionary);
                GetTerminalDatas = new RemedicalTag(RemedicalTagId.GetTerminalDatas, TransferType.Dictionary);
                // NeedCheckRecord is a Bool tag created between the GetTerminalDatas request and
                // its success tag.
                NeedCheckRecord = new RemedicalTag(RemedicalTagId.NeedCheckRecord, TransferType.Bool);
                GetTerminalDatasSuccess = new RemedicalTag(RemedicalTagId.GetTerminalDatasSuccess, TransferType.Dictionary);
                Valid = new RemedicalTag(RemedicalTagId.Valid, TransferType.Bool);
                PreviewImage = new RemedicalTag(RemedicalTagId.PreviewImage, TransferType.Dictionary);
                PreviewImages = new RemedicalTag(RemedicalTagId.PreviewImages, TransferType.List);
                // PreviewImageFileToken is a String tag; the token is carried as text.
                PreviewImageFileToken = new RemedicalTag(RemedicalTagId.PreviewImageFileToken, TransferType.String);
                // ExamDate, UpdateTime, Birthday, CreateTime, ModifyTime and
                // TerminalDataCommentCreateTime are all DateTime tags. Time zone handling is left
                // to the transfer layer.
                ExamDate = new RemedicalTag(RemedicalTagId.ExamDate, TransferType.DateTime);
                UpdateTime = new RemedicalTag(RemedicalTagId.UpdateTime, TransferType.DateTime);
                PerformingPhysician = new RemedicalTag(RemedicalTagId.PerformingPhysician, TransferType.String);
                ReferringPhysician = new RemedicalTag(RemedicalTagId.ReferringPhysician, TransferType.String);
                Desc = new RemedicalTag(RemedicalTagId.Desc, TransferType.String);
                PatientId = new RemedicalTag(RemedicalTagId.PatientId, TransferType.String);
                Birthday = new RemedicalTag(RemedicalTagId.Birthday, TransferType.DateTime);
                IsMale = new RemedicalTag(RemedicalTagId.IsMale, TransferType.Bool);
                NickName = new RemedicalTag(RemedicalTagId.NickName, TransferType.String);
                FirstName = new RemedicalTag(RemedicalTagId.FirstName, TransferType.String);
                LastName = new RemedicalTag(RemedicalTagId.LastName, TransferType.String);
                CreateTime = new RemedicalTag(RemedicalTagId.CreateTime, TransferType.DateTime);
                // Password is created as a String tag, in the same way as every other text field
                // in this block.
                Password = new RemedicalTag(RemedicalTagId.Password, TransferType.String);
                // Terminals is a List tag whose type comment says it holds dictionaries of
                // terminal basic properties.
                Terminals = new RemedicalTag(RemedicalTagId.Terminals, TransferType.List);
                TerminalDataComments = new RemedicalTag(RemedicalTagId.TerminalDataComments, TransferType.List);
                Report = new RemedicalTag(RemedicalTagId.Report, TransferType.Dictionary);
                // ID and Name are generic String tags that are not tied to one kind of entity.
                ID = new RemedicalTag(RemedicalTagId.ID, TransferType.String);
                Name = new RemedicalTag(RemedicalTagId.Name, TransferType.String);
                // UserType and UserPermission are Integer tags, so user roles and rights travel as
                // numbers.
                UserType = new RemedicalTag(RemedicalTagId.UserType, TransferType.Integer);
                UserPermission = new RemedicalTag(RemedicalTagId.UserPermission, TransferType.Integer);
                Organizations = new RemedicalTag(RemedicalTagId.Organizations, TransferType.List);
                TerminalDataComment = new RemedicalTag(RemedicalTagId.TerminalDataComment, TransferType.Dictionary);
                // Score is the only tag in this class created with TransferType.Double.
                Score = new RemedicalTag(RemedicalTagId.Score, TransferType.Double);
                ModifyTime = new RemedicalTag(RemedicalTagId.ModifyTime, TransferType.DateTime);
                // These String tags name the fields of a terminal data item, its file and its
                // comments. The comment fields run through TerminalDataCommentCreateTime, which is
                // a DateTime tag.
                TerminalDataDesc = new RemedicalTag(RemedicalTagId.TerminalDataDesc, TransferType.String);
                TerminalDataFileId = new RemedicalTag(RemedicalTagId.TerminalDataFileId, TransferType.String);
                TerminalDataFileName = new RemedicalTag(RemedicalTagId.TerminalDataFileName, TransferType.String);
                TerminalDataCommentId = new RemedicalTag(RemedicalTagId.TerminalDataCommentId, TransferType.String);
                TerminalDataCommentDesc = new RemedicalTag(RemedicalTagId.TerminalDataCommentDesc, TransferType.String);
                TerminalDataCommentCreateTime = new RemedicalTag(RemedicalTagId.TerminalDataCommentCreateTime, TransferType.DateTime);
                // Add, Delete, Get and Update of terminal data comments are all Dictionary tags.
                // Add, Get and Update each have a matching Success tag; Delete has none in this
                // class.
                AddTerminalDataComment = new RemedicalTag(RemedicalTagId.AddTerminalDataComment, TransferType.Dictionary);
                AddTerminalDataCommentSuccess = new RemedicalTag(RemedicalTagId.AddTerminalDataCommentSuccess, TransferType.Dictionary);
                DeleteTerminalDataComment = new RemedicalTag(RemedicalTagId.DeleteTerminalDataComment, TransferType.Dictionary);
                GetTerminalDataComments = new RemedicalTag(RemedicalTagId.GetTerminalDataComments, TransferType.Dictionary);
                GetTerminalDataCommentsSuccess = new RemedicalTag(RemedicalTagId.GetTerminalDataCommentsSuccess, TransferType.Dictionary);
                UpdateTerminalDataComment = new RemedicalTag(RemedicalTagId.UpdateTerminalDataComment, TransferType.Dictionary);
                UpdateTerminalDataCommentSuccess = new RemedicalTag(RemedicalTagId.UpdateTerminalDataCommentSuccess, TransferType.Dictionary);
                // ReportCode is a String tag, while Report, created earlier, is a Dictionary tag.
                ReportCode = new RemedicalTag(RemedicalTagId.ReportCode, TransferType.String);
                // Patient is a Dictionary tag, although its declaration comment says only
                // Dictionary, without type arguments.
                Patient = new RemedicalTag(RemedicalTagId.Patient, TransferType.Dictionary);

                // GetUserTerminalRecords and UserTerminalRecord are Dictionary tags. CommentCount
                // and ReportCount on the next lines are Integer tags, so these counts arrive as
                // whole numbers.
                GetUserTerminalRecords = new RemedicalTag(RemedicalTagId.GetUserTerminalRecords, TransferType.Dictionary);
                UserTerminalRecord= new RemedicalTag(RemedicalTagId.UserTerminalRecord, TransferType.Dictionary);
                CommentCount= new RemedicalTag(RemedicalTagId.CommentCount, TransferType.Integer);
                ReportCount= new RemedicalTag(RemedicalTagId.ReportCount, TransferType.Integer);
                // DiagnosisResult and ResultFilter are Dictionary tags. ReportCreator is a String
                // tag.
                DiagnosisResult= new RemedicalTag(RemedicalTagId.DiagnosisResult, TransferType.Dictionary);
                ResultFilter = new RemedicalTag(RemedicalTagId.ResultFilter, TransferType.Dictionary);
                ReportCreator = new RemedicalTag(RemedicalTagId.ReportCreator, TransferType.String);

                // GetUserDiagnosisResults is a Dictionary request tag. DiagnosisResults is a List
                // tag whose type comment says List<Dictionary<string, object>>, and
                // FindDiagnosisResultsSuccess is a Dictionary tag.
                GetUserDiagnosisResults = new RemedicalTag(RemedicalTagId.GetUserDiagnosisResults, TransferType.Dictionary);
                DiagnosisResults = new RemedicalTag(RemedicalTagId.DiagnosisResults, TransferType.List);
                FindDiagnosisResultsSuccess = new RemedicalTag(RemedicalTagId.FindDiagnosisResultsSuccess, TransferType.Dictionary);
                // The request name uses Data and the result name uses Datas. Each line refers to
                // its own RemedicalTagId member, so each spelling must match that member exactly
                // or the class will not compile.
                FindDataHasCommentRequest = new RemedicalTag(RemedicalTagId.FindDataHasCommentRequest, TransferType.Dictionary);
                FindDatasHasCommentResult = new RemedicalTag(RemedicalTagId.FindDatasHasCommentResult, TransferType.Dictionary); 
                // GetTerminalData and GetTerminalDataSuccess are the single-item pair, apart from
                // the GetTerminalDatas pair created earlier.
                GetTerminalData = new RemedicalTag(RemedicalTagId.GetTerminalData, TransferType.Dictionary); 
                GetTerminalDataSuccess = new RemedicalTag(RemedicalTagId.GetTerminalDataSuccess, TransferType.Dictionary); 
                RemedicalUserInfo = new RemedicalTag(RemedicalTagId.RemedicalUserInfo, TransferType.Dictionary);
                // ImageQuality is an Integer tag, so a quality level is sent as a number whose
                // scale is not defined here.
                ImageQuality = new RemedicalTag(RemedicalTagId.ImageQuality,TransferType.Integer);

                // GetDisplayServerUrl and GetDisplayServerUrlResult are Dictionary tags, while the
                // address itself is the String tag DisplayServerUrl.
                GetDisplayServerUrl = new RemedicalTag(RemedicalTagId.GetDisplayServerUrl, TransferType.Dictionary);
                GetDisplayServerUrlResult = new RemedicalTag(RemedicalTagId.GetDisplayServerUrlResult, TransferType.Dictionary);
                DisplayServerUrl = new RemedicalTag(RemedicalTagId.DisplayServerUrl,TransferType.String);
                // CheckFinishedTerminalRecord is a Dictionary tag alongside
                // CheckToDoTerminalRecord.
                CheckFinishedTerminalRecord = new RemedicalTag(RemedicalTagId.CheckFinishedTerminalRecord, TransferType.Dictionary);

                // GetExamRecord and GetExamRecordResult are a Dictionary pair. TerminalDescription
                // and OrganizationDescription are String tags.
                GetExamRecord = new RemedicalTag(RemedicalTagId.GetExamRecord, TransferType.Dictionary);
                GetExamRecordResult = new RemedicalTag(RemedicalTagId.GetExamRecordResult, TransferType.Dictionary);
                TerminalDescription = new RemedicalTag(RemedicalTagId.TerminalDescription, TransferType.String);
                OrganizationDescription = new RemedicalTag(RemedicalTagId.OrganizationDescription, TransferType.String);
                // The flag is set only after every property has been assigned, so a run that stops
                // partway never marks the set as complete.
                _initialized = true;
            }
        }
        #endregion
    }
}
