/*
 * Defines the API protocol's message tags. APITag turns an APITagId into a MessageTag by passing
 * the id's integer value, its string form and a TransferType to the base constructor. APITags
 * keeps one shared tag per id in static properties with private setters. Every property stays null
 * until InitializeTags has run, so callers must initialize before reading any tag; later calls
 * change nothing.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Adds no members of its own; it only fixes the constructor to take an APITagId, so the number
    /// and name a tag receives both come from that one id value.
    /// </summary>
    class APITag : MessageTag
    {
        public APITag(APITagId id,TransferType type) : base((int)id, id.ToString(),type)
        {
        }
    }
    class APITags
    {
        /// <summary>
        /// Set only after every property below has been assigned; while it is false each property
        /// still holds its default of null.
        /// </summary>
        private static bool _initialized = false;
		/// <summary>
		/// In InitializeTags, request and result tags are typed Dictionary, single values such as
		/// ReportId or ServerUrl are String, and plural tags such as PatientIds, ExamDatas and
		/// ExamDataImages are List.
		/// </summary>
		public static MessageTag FindReportByIdRequest{get;private set;}
		public static MessageTag FindReportByIdResult{get;private set;}
		public static MessageTag ReportId{get;private set;}
		public static MessageTag FindApiStorageServerRequest{get;private set;}
		public static MessageTag FindApiStorageServerResult{get;private set;}
		public static MessageTag ServerUrl{get;private set;}
		public static MessageTag FindExamDatasRequest{get;private set;}
		public static MessageTag FindExamDatasResult{get;private set;}
		public static MessageTag PatientNotExistResult{get;private set;}
		public static MessageTag ExamNotExistResult{get;private set;}
		public static MessageTag PatientIds{get;private set;}
		public static MessageTag PatientId{get;private set;}
		public static MessageTag ExamDatas{get;private set;}
		public static MessageTag ExamId{get;private set;}
		public static MessageTag ExamDate{get;private set;}
		public static MessageTag ExamData{get;private set;}
		public static MessageTag FindExamDataImagesByRecordIdRequest{get;private set;}
		public static MessageTag ExamDatasNotExistResult{get;private set;}
		public static MessageTag FindExamDataImagesResult{get;private set;}
		public static MessageTag TerminalRecordId{get;private set;}
		public static MessageTag ExamDataImages{get;private set;}
		public static MessageTag ExamDataImage{get;private set;}
		public static MessageTag Application{get;private set;}
		public static MessageTag FileName{get;private set;}
		public static MessageTag VidType{get;private set;}
		public static MessageTag FindExamDataImagesByRecordIdWithImageTypeRequest{get;private set;}
		public static MessageTag ImageType{get;private set;}

        /// <summary>
        /// Creates one APITag per property with the TransferType chosen for that id. The flag is
        /// set only at the end, so an exception thrown partway leaves it false and the next call
        /// rebuilds every tag. A call after success returns at once and keeps the existing
        /// instances.
        /// </summary>
        internal static void InitializeTags()
        {
            if (!_initialized)
            {
				FindReportByIdRequest = new APITag(APITagId.FindReportByIdRequest, TransferType.Dictionary);
				FindReportByIdResult = new APITag(APITagId.FindReportByIdResult, TransferType.Dictionary);
				ReportId = new APITag(APITagId.ReportId, TransferType.String);
				FindApiStorageServerRequest = new APITag(APITagId.FindApiStorageServerRequest, TransferType.Dictionary);
				FindApiStorageServerResult = new APITag(APITagId.FindApiStorageServerResult, TransferType.Dictionary);
				ServerUrl = new APITag(APITagId.ServerUrl, TransferType.String);
				FindExamDatasRequest = new APITag(APITagId.FindExamDatasRequest, TransferType.Dictionary);
				FindExamDatasResult = new APITag(APITagId.FindExamDatasResult, TransferType.Dictionary);
				PatientNotExistResult = new APITag(APITagId.PatientNotExistResult, TransferType.Dictionary);
				ExamNotExistResult = new APITag(APITagId.ExamNotExistResult, TransferType.Dictionary);
				PatientIds = new APITag(APITagId.PatientIds, TransferType.List);
				PatientId = new APITag(APITagId.PatientId, TransferType.String);
				ExamDatas = new APITag(APITagId.ExamDatas, TransferType.List);
				ExamId = new APITag(APITagId.ExamId, TransferType.String);
				// ExamDate is the only tag here typed DateTime.
				ExamDate = new APITag(APITagId.ExamDate, TransferType.DateTime);
				ExamData = new APITag(APITagId.ExamData, TransferType.Dictionary);
				FindExamDataImagesByRecordIdRequest = new APITag(APITagId.FindExamDataImagesByRecordIdRequest, TransferType.Dictionary);
				ExamDatasNotExistResult = new APITag(APITagId.ExamDatasNotExistResult, TransferType.Dictionary);
				FindExamDataImagesResult = new APITag(APITagId.FindExamDataImagesResult, TransferType.Dictionary);
				TerminalRecordId = new APITag(APITagId.TerminalRecordId, TransferType.String);
				ExamDataImages = new APITag(APITagId.ExamDataImages, TransferType.List);
				ExamDataImage = new APITag(APITagId.ExamDataImage, TransferType.Dictionary);
				Application = new APITag(APITagId.Application, TransferType.String);
				FileName = new APITag(APITagId.FileName, TransferType.String);
				// VidType and ImageType are the only two tags here typed Integer.
				VidType = new APITag(APITagId.VidType, TransferType.Integer);
				FindExamDataImagesByRecordIdWithImageTypeRequest = new APITag(APITagId.FindExamDataImagesByRecordIdWithImageTypeRequest, TransferType.Dictionary);
				ImageType = new APITag(APITagId.ImageType, TransferType.Integer);
                _initialized = true;
            }
        }
    }
}
