/*
 * Holds the shared MessageTags for terminal records and terminal data, exposed as static
 * properties that stay null until InitializeTags assigns them. InitializeTags creates each one as
 * a TerminalTag from a TerminalTagId member and a TransferType, and a private flag turns later
 * calls into no-ops, so the first instances persist. Several names here, such as ExamId, FirstName
 * and TerminalRecordId, also appear in ReportTags; those are separate instances built from a
 * different id enum.
 */
using Alsaren.IUS.Common.Transfer;
using System;

namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Has only static members, so although the class is not static, the tags are used through the
    /// class name and no instance is needed.
    /// </summary>
    internal class TerminalTags
    {
        /// <summary>
        /// GetTerminalDataTargetUrl and its Result partner are Dictionaries, while
        /// TerminalDataTargetUrl is a String; all three are assigned late in InitializeTags.
        /// </summary>
        public static MessageTag GetTerminalDataTargetUrl { get; private set; }
        public static MessageTag GetTerminalDataTargetUrlResult { get; private set; }
        public static MessageTag TerminalDataTargetUrl { get; private set; }
        public static MessageTag TerminalDataId { get; private set; }
        public static MessageTag DataType { get; private set; }
        public static MessageTag AddTerminalData { get; private set; }
        public static MessageTag AddTerminalDataSuccess { get; private set; }
        public static MessageTag
            TerminalRecordId { get; private set; }
        /// <summary>
        /// A String, as is ImageFileToken, while ImageFileTokens is a List.
        /// </summary>
        public static MessageTag PreivewImageFileToken { get; private set; }

        public static MessageTag GetTerminalRecord { get; private set; }
        public static MessageTag GetTerminalRecordSuccess { get; private set; }
        public static MessageTag ImageFileTokens { get; private set; }
        /// <summary>
        /// StoragerInfo is a Dictionary, StoragerAddress a String and StoragerPort an Integer.
        /// </summary>
        public static MessageTag StoragerInfo { get; private set; }
        public static MessageTag StoragerAddress { get; private set; }
        public static MessageTag StoragerPort { get; private set; }
        public static MessageTag TerminalId { get; private set; }
        public static MessageTag RecordInfo { get; private set; }
        public static MessageTag ExamId { get; private set; }
        public static MessageTag AccessionNumber { get; private set; }
        public static MessageTag CreateTime { get; private set; }
               
        /// <summary>
        /// GenderType is an Integer here, whereas ReportTags carries IsMale as a Bool.
        /// </summary>
        public static MessageTag GenderType { get; private set; }
        public static MessageTag FirstName { get; private set; }
        public static MessageTag LastName { get; private set; }

        public static MessageTag Desc { get; private set; }
       
        /// <summary>
        /// PreviewImage is the only Binary tag in this class.
        /// </summary>
        public static MessageTag PreviewImage { get; private set; }
        /// <summary>
        /// AddRecord, AddTerminalData and GetTerminalRecord are Dictionaries, and so is each of
        /// their Success partners.
        /// </summary>
        public static MessageTag AddRecord { get; private set; }
        public static MessageTag AddRecordSuccess { get; private set; }

        public static MessageTag PatientId { get; private set; }

        public static MessageTag Birthday { get; private set; }
        public static MessageTag ImageFileToken { get; private set; }

        public static MessageTag Application { get; private set; }

        /// <summary>
        /// Stays false until every assignment in InitializeTags has completed.
        /// </summary>
        private static bool _initialized;

        /// <summary>
        /// Must run before any property is read, since they are null until then; repeat calls leave
        /// the existing instances in place.
        /// </summary>
        internal static void InitializeTags()
        {
            if (!_initialized)
            {
                // Assignments do not follow declaration order; all thirty-one properties declared
                // above are assigned before the flag is set.
                TerminalDataId = new TerminalTag(TerminalTagId.TerminalDataId, TransferType.String);
                // DataType is an Integer, while TerminalDataId and TerminalRecordId are Strings.
                DataType = new TerminalTag(TerminalTagId.DataType, TransferType.Integer);
                AddTerminalData = new TerminalTag(TerminalTagId.AddTerminalData, TransferType.Dictionary);
                AddTerminalDataSuccess = new TerminalTag(TerminalTagId.AddTerminalDataSuccess, TransferType.Dictionary);
                TerminalRecordId = new TerminalTag(TerminalTagId.TerminalRecordId, TransferType.String);
                GetTerminalRecord = new TerminalTag(TerminalTagId.GetTerminalRecord, TransferType.Dictionary);
                GetTerminalRecordSuccess = new TerminalTag(TerminalTagId.GetTerminalRecordSuccess, TransferType.Dictionary);
                StoragerInfo = new TerminalTag(TerminalTagId.StoragerInfo, TransferType.Dictionary);
                StoragerAddress = new TerminalTag(TerminalTagId.StoragerAddress, TransferType.String);
                StoragerPort = new TerminalTag(TerminalTagId.StoragerPort, TransferType.Integer);
                TerminalId = new TerminalTag(TerminalTagId.TerminalId, TransferType.String);
                RecordInfo = new TerminalTag(TerminalTagId.RecordInfo, TransferType.Dictionary);               
                ExamId = new TerminalTag(TerminalTagId.ExamId, TransferType.String);
                AccessionNumber = new TerminalTag(TerminalTagId.AccessionNumber, TransferType.String); 
                CreateTime = new TerminalTag(TerminalTagId.CreateTime, TransferType.DateTime);
                GenderType = new TerminalTag(TerminalTagId.GenderType, TransferType.Integer);
                Desc = new TerminalTag(TerminalTagId.Desc, TransferType.String);
                PreviewImage = new TerminalTag(TerminalTagId.PreviewImage, TransferType.Binary);
                FirstName = new TerminalTag(TerminalTagId.FirstName, TransferType.String);
                LastName = new TerminalTag(TerminalTagId.LastName, TransferType.String);
               
                AddRecord = new TerminalTag(TerminalTagId.AddRecord, TransferType.Dictionary);
                AddRecordSuccess = new TerminalTag(TerminalTagId.AddRecordSuccess, TransferType.Dictionary);

                PatientId = new TerminalTag(TerminalTagId.PatientId, TransferType.String);

                Birthday = new TerminalTag(TerminalTagId.Birthday, TransferType.DateTime);

                GetTerminalDataTargetUrl = new TerminalTag(TerminalTagId.GetTerminalDataTargetUrl, TransferType.Dictionary);
                GetTerminalDataTargetUrlResult = new TerminalTag(TerminalTagId.GetTerminalDataTargetUrlResult, TransferType.Dictionary);
                TerminalDataTargetUrl = new TerminalTag(TerminalTagId.TerminalDataTargetUrl, TransferType.String);
                PreivewImageFileToken = new TerminalTag(TerminalTagId.PreivewImageFileToken, TransferType.String);
                ImageFileTokens = new TerminalTag(TerminalTagId.ImageFileTokens, TransferType.List);
                ImageFileToken = new TerminalTag(TerminalTagId.ImageFileToken, TransferType.String);

                // Application is a String.
                Application = new TerminalTag(TerminalTagId.Application, TransferType.String);
                // Set last, so a constructor that throws above leaves it false and the next call
                // rebuilds every tag.
                _initialized = true;
            }
        }
    }
}
