/*
 * Holds one shared MessageTag for each report field or report message, exposed as static
 * properties that stay null until InitializeTags runs. InitializeTags builds each tag as a
 * ReportTag from a ReportTagId member and a TransferType, so the tag's numeric id and its name
 * both come from that enum member. A private flag turns every later call into a no-op, so the
 * instances made by the first call stay in place for the rest of the process. Any code that reads
 * these properties therefore depends on InitializeTags having run first.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Static, so tags are read as ReportTags.Name with no instance; nothing in the class fills the
    /// properties until InitializeTags is called explicitly.
    /// </summary>
    internal static class ReportTags
    {
        /// <summary>
        /// Stays false until InitializeTags has finished every assignment; once true, further calls
        /// skip creation and leave the existing tag instances untouched.
        /// </summary>
        private static bool _initialized;

        #region Add Report
        /// <summary>
        /// Setters are private, so only InitializeTags assigns these properties; before it runs
        /// each reads as null, and after it every reader sees the same instance.
        /// </summary>
        public static MessageTag FindDiagnosisResult { get; private set; }

        public static MessageTag FindDiagnosisResultSuccess { get; private set; }

        /// <summary>
        /// DiagnosisResult, ReportInfo and the FindDiagnosisResult pair are all typed as Dictionary
        /// in InitializeTags rather than as a scalar transfer type.
        /// </summary>
        public static MessageTag DiagnosisResult { get; private set; }
      

        public static MessageTag ReportInfo { get; private set; }

        /// <summary>
        /// TerminalName, ExamId, AccessionNumber, TemplateName and Title are all typed as String.
        /// </summary>
        public static MessageTag TerminalName { get; private set; }

        public static MessageTag ExamId { get; private set; }

        public static MessageTag AccessionNumber { get; private set; }

        public static MessageTag TemplateName { get; private set; }

        public static MessageTag Title { get; private set; }

        /// <summary>
        /// Age is typed as Integer, while ExamDate and UpdateTime below use DateTime.
        /// </summary>
        public static MessageTag Age { get; private set; }

        public static MessageTag ExamDate { get; private set; }
        public static MessageTag UpdateTime { get; private set; }

        /// <summary>
        /// Descriptions, Summary and the three physician tags are all Strings.
        /// </summary>
        public static MessageTag Descriptions { get; private set; }

        public static MessageTag Summary { get; private set; }

        public static MessageTag OperatorPhysician { get; private set; }

        public static MessageTag PerformingPhysician { get; private set; }

        public static MessageTag ReferringPhysician { get; private set; }

        /// <summary>
        /// Images is typed as List while ReportImageInfo is a Dictionary; ImageName, ImageBuffer
        /// and ImageType are the String, Binary and Integer tags created right after them.
        /// </summary>
        public static MessageTag Images { get; private set; }

        public static MessageTag ReportImageInfo { get; private set; }

        public static MessageTag ImageName { get; private set; }

        /// <summary>
        /// ImageBuffer is the only tag in this class typed as Binary.
        /// </summary>
        public static MessageTag ImageBuffer { get; private set; }

        public static MessageTag ImageType { get; private set; }

        /// <summary>
        /// Declared among the image tags but assigned near the end of InitializeTags, as a String.
        /// </summary>
        public static MessageTag ExamDataId { get; private set; }

        /// <summary>
        /// GetReportFile, AddReportImage, AddReport, UpdateReport, GetReport, GetReports and
        /// GetStorageServer are each typed as Dictionary, and each has a Success or Result partner
        /// of the same type.
        /// </summary>
        public static MessageTag GetReportFile { get; private set; }

        public static MessageTag GetReportFileSuccess { get; private set; }

        public static MessageTag AddReportImage { get; private set; }

        public static MessageTag AddReportImageSuccess { get; private set; }

        /// <summary>
        /// A separate instance from StorageTags.FileToken, built from ReportTagId rather than
        /// StorageTagId; both are typed as String.
        /// </summary>
        public static MessageTag FileToken { get; private set; }

        public static MessageTag AddReport { get; private set; }

        /// <summary>
        /// RdAccountId and TerminalRecordId are Strings; TerminalTags has its own TerminalRecordId
        /// instance, built from TerminalTagId.
        /// </summary>
        public static MessageTag
            RdAccountId { get; private set; }

        public static MessageTag
            TerminalRecordId { get; private set; }

        public static MessageTag AddReportSuccess { get; private set; }
        public static MessageTag ReportCode { get; private set; }

        /// <summary>
        /// ServerAddress is a String and ServerPort an Integer, so the port travels as a number
        /// rather than as text.
        /// </summary>
        public static MessageTag ServerAddress { get; private set; }

        public static MessageTag ServerPort { get; private set; }

        /// <summary>
        /// GetFinishedReportSuccess has no matching request tag in this class; like the other
        /// Success tags it is a Dictionary.
        /// </summary>
        public static MessageTag GetFinishedReportSuccess { get; private set; }

        public static MessageTag CreateTime { get; private set; }

        /// <summary>
        /// Reports is a List, the same transfer type as Images, ServerTypes and ServerInfos.
        /// </summary>
        public static MessageTag Reports { get; private set; }

        

        public static MessageTag UpdateReport { get; private set; }
        public static MessageTag UpdateReportSuccess { get; private set; }

        public static MessageTag GetReport { get; private set; }
        public static MessageTag GetReportSuccess { get; private set; }
        public static MessageTag GetReports { get; private set; }
        public static MessageTag GetReportsSuccess { get; private set; }

        /// <summary>
        /// FirstName and LastName are Strings; TerminalTags declares separate instances with the
        /// same names.
        /// </summary>
        public static MessageTag FirstName { get; private set; }

        public static MessageTag LastName { get; private set; }

        /// <summary>
        /// PatientInfo, PatientGYNInfo, PatientOBInfo and PatientURInfo are each typed as
        /// Dictionary.
        /// </summary>
        public static MessageTag PatientInfo { get; private set; }

        public static MessageTag PatientGYNInfo { get; private set; }

        public static MessageTag PatientOBInfo { get; private set; }

        public static MessageTag PatientURInfo { get; private set; }

        public static MessageTag PatientId { get; private set; }

        /// <summary>
        /// Birthday uses DateTime.
        /// </summary>
        public static MessageTag Birthday { get; private set; }

        /// <summary>
        /// IsMale is the only Bool tag in this class, whereas Height and Weight use Float.
        /// </summary>
        public static MessageTag IsMale { get; private set; }

        public static MessageTag Height { get; private set; }

        public static MessageTag Weight { get; private set; }

        public static MessageTag FetusNumber { get; private set; }

        /// <summary>
        /// BBT, EstimateDueDate and LMP use DateTime, while GestationalAge, GestationalAgeOrigin,
        /// AB, Gravida and Para use Integer.
        /// </summary>
        public static MessageTag BBT { get; private set; }

        public static MessageTag EstimateDueDate { get; private set; }

        public static MessageTag GestationalAge { get; private set; }

        public static MessageTag GestationalAgeOrigin { get; private set; }

        public static MessageTag AB { get; private set; }

        /// <summary>
        /// Ectopic is typed as String, not Integer like the counts around it.
        /// </summary>
        public static MessageTag Ectopic { get; private set; }

        public static MessageTag Gravida { get; private set; }

        public static MessageTag LMP { get; private set; }

        public static MessageTag Para { get; private set; }

        /// <summary>
        /// PPSACoefficient and PSA both use Float.
        /// </summary>
        public static MessageTag PPSACoefficient { get; private set; }

        public static MessageTag PSA { get; private set; }

        /// <summary>
        /// Identification and ReportId are Strings.
        /// </summary>
        public static MessageTag Identification { get; private set; }

        public static MessageTag ReportId { get; private set; }

        public static MessageTag GetStorageServer { get; private set; }

        public static MessageTag GetStorageServerResult { get; private set; }

        /// <summary>
        /// StorageServerUrl and DiagnosisResultId are Strings.
        /// </summary>
        public static MessageTag StorageServerUrl { get; private set; }

        public static MessageTag DiagnosisResultId { get; private set; }

        /// <summary>
        /// DigitalSignature is typed as Dictionary rather than as a String or Binary value.
        /// </summary>
        public static MessageTag DigitalSignature { get; private set; }

        /// <summary>
        /// CreateUserId and ServerUrl are Strings.
        /// </summary>
        public static MessageTag CreateUserId { get; private set; }
        public static MessageTag ServerUrl { get; private set; }

        /// <summary>
        /// The request and result tags here are both Dictionaries.
        /// </summary>
        public static MessageTag GetReportServersRequest { get; private set; }

        public static MessageTag GetReportServersResult { get; private set; }

        /// <summary>
        /// ServerTypes is a List while ServerType is an Integer; likewise ServerInfos is a List and
        /// ServerInfoMessage a Dictionary.
        /// </summary>
        public static MessageTag ServerTypes { get; private set; }

        public static MessageTag ServerType { get; private set; }

        public static MessageTag ServerInfoMessage { get; private set; }

        public static MessageTag ServerInfos { get; private set; }

        #endregion

        /// <summary>
        /// Creates every tag declared above on its first call and sets nothing on later calls; it
        /// has to run before any property is read, or callers get null.
        /// </summary>
        internal static void InitializeTags()
        {
            if (!_initialized)
            {
                // Each assignment passes an enum member and a transfer type; for Age below, the
                // resulting tag gets id (int)ReportTagId.Age, name "Age" and type Integer.
                FindDiagnosisResult = new ReportTag(ReportTagId.FindDiagnosisResult, TransferType.Dictionary);
                FindDiagnosisResultSuccess = new ReportTag(ReportTagId.FindDiagnosisResultSuccess, TransferType.Dictionary);
                DiagnosisResult = new ReportTag(ReportTagId.DiagnosisResult, TransferType.Dictionary);
                ReportInfo = new ReportTag(ReportTagId.ReportInfo, TransferType.Dictionary);
                TerminalName = new ReportTag(ReportTagId.TerminalName, TransferType.String);
                ExamId = new ReportTag(ReportTagId.ExamId, TransferType.String);
                AccessionNumber = new ReportTag(ReportTagId.AccessionNumber, TransferType.String);
                TemplateName = new ReportTag(ReportTagId.TemplateName, TransferType.String);
                Title = new ReportTag(ReportTagId.Title, TransferType.String);
                Age = new ReportTag(ReportTagId.Age, TransferType.Integer);
                ExamDate = new ReportTag(ReportTagId.ExamDate, TransferType.DateTime);
                UpdateTime = new ReportTag(ReportTagId.UpdateTime, TransferType.DateTime);
                Descriptions = new ReportTag(ReportTagId.Descriptions, TransferType.String);
                Summary = new ReportTag(ReportTagId.Summary, TransferType.String);
                OperatorPhysician = new ReportTag(ReportTagId.OperatorPhysician, TransferType.String);
                PerformingPhysician = new ReportTag(ReportTagId.PerformingPhysician, TransferType.String);
                ReferringPhysician = new ReportTag(ReportTagId.ReferringPhysician, TransferType.String);
                Images = new ReportTag(ReportTagId.Images, TransferType.List);
                ReportImageInfo = new ReportTag(ReportTagId.ReportImageInfo, TransferType.Dictionary);
                ImageName = new ReportTag(ReportTagId.ImageName, TransferType.String);
                ImageBuffer = new ReportTag(ReportTagId.ImageBuffer, TransferType.Binary);
                ImageType = new ReportTag(ReportTagId.ImageType, TransferType.Integer);
                

                // Assignments do not follow declaration order; what matters is that each property
                // is assigned before the flag is set.
                GetReportFile = new ReportTag(ReportTagId.GetReportFile, TransferType.Dictionary);
                GetReportFileSuccess = new ReportTag(ReportTagId.GetReportFileSuccess, TransferType.Dictionary);

                AddReportImage = new ReportTag(ReportTagId.AddReportImage, TransferType.Dictionary);
                AddReportImageSuccess = new ReportTag(ReportTagId.AddReportImageSuccess, TransferType.Dictionary);

                FileToken = new ReportTag(ReportTagId.FileToken, TransferType.String);

                AddReport = new ReportTag(ReportTagId.AddReport, TransferType.Dictionary);

                AddReportSuccess = new ReportTag(ReportTagId.AddReportSuccess, TransferType.Dictionary);

                RdAccountId = new ReportTag(ReportTagId.RdAccountId, TransferType.String);

                TerminalRecordId = new ReportTag(ReportTagId.TerminalRecordId, TransferType.String);

                ReportCode = new ReportTag(ReportTagId.ReportCode, TransferType.String);

                ServerAddress = new ReportTag(ReportTagId.ServerAddress, TransferType.String);

                ServerPort = new ReportTag(ReportTagId.ServerPort, TransferType.Integer);

                GetFinishedReportSuccess = new ReportTag(ReportTagId.GetFinishedReportSuccess, TransferType.Dictionary);

                CreateTime = new ReportTag(ReportTagId.CreateTime, TransferType.DateTime);

                Reports = new ReportTag(ReportTagId.Reports, TransferType.List);



                UpdateReport = new ReportTag(ReportTagId.UpdateReport, TransferType.Dictionary);
                UpdateReportSuccess = new ReportTag(ReportTagId.UpdateReportSuccess, TransferType.Dictionary);

                GetReport = new ReportTag(ReportTagId.GetReport, TransferType.Dictionary);
                GetReportSuccess = new ReportTag(ReportTagId.GetReportSuccess, TransferType.Dictionary);

                GetReports = new ReportTag(ReportTagId.GetReports, TransferType.Dictionary);
                GetReportsSuccess = new ReportTag(ReportTagId.GetReportsSuccess, TransferType.Dictionary);

                PatientInfo = new ReportTag(ReportTagId.PatientInfo, TransferType.Dictionary);

                PatientGYNInfo = new ReportTag(ReportTagId.PatientGYNInfo, TransferType.Dictionary);

                PatientOBInfo = new ReportTag(ReportTagId.PatientOBInfo, TransferType.Dictionary);

                PatientURInfo = new ReportTag(ReportTagId.PatientURInfo, TransferType.Dictionary);

                PatientId = new ReportTag(ReportTagId.PatientId, TransferType.String);

                FirstName = new ReportTag(ReportTagId.FirstName, TransferType.String);

                LastName = new ReportTag(ReportTagId.LastName, TransferType.String);

                Birthday = new ReportTag(ReportTagId.Birthday, TransferType.DateTime);

                IsMale = new ReportTag(ReportTagId.IsMale, TransferType.Bool);

                Height = new ReportTag(ReportTagId.Height, TransferType.Float);

                Weight = new ReportTag(ReportTagId.Weight, TransferType.Float);

                FetusNumber = new ReportTag(ReportTagId.FetusNumber, TransferType.Integer);

                BBT = new ReportTag(ReportTagId.BBT, TransferType.DateTime);

                EstimateDueDate = new ReportTag(ReportTagId.EstimateDueDate, TransferType.DateTime);

                GestationalAge = new ReportTag(ReportTagId.GestationalAge, TransferType.Integer);

                GestationalAgeOrigin = new ReportTag(ReportTagId.GestationalAgeOrigin, TransferType.Integer);

                AB = new ReportTag(ReportTagId.AB, TransferType.Integer);

                Ectopic = new ReportTag(ReportTagId.Ectopic, TransferType.String);

                Gravida = new ReportTag(ReportTagId.Gravida, TransferType.Integer);

                LMP = new ReportTag(ReportTagId.LMP, TransferType.DateTime);

                Para = new ReportTag(ReportTagId.Para, TransferType.Integer);

                PPSACoefficient = new ReportTag(ReportTagId.PPSACoefficient, TransferType.Float);

                PSA = new ReportTag(ReportTagId.PSA, TransferType.Float);

                Identification = new ReportTag(ReportTagId.Identification, TransferType.String);

                ReportId = new ReportTag(ReportTagId.ReportId, TransferType.String);

                GetStorageServer = new ReportTag(ReportTagId.GetStorageServer, TransferType.Dictionary);

                GetStorageServerResult = new ReportTag(ReportTagId.GetStorageServerResult, TransferType.Dictionary);

                StorageServerUrl = new ReportTag(ReportTagId.StorageServerUrl, TransferType.String);

                DiagnosisResultId = new ReportTag(ReportTagId.DiagnosisResultId, TransferType.String);

                DigitalSignature = new ReportTag(ReportTagId.DigitalSignature, TransferType.Dictionary);

                CreateUserId = new ReportTag(ReportTagId.CreateUserId, TransferType.String);

                // ExamDataId is assigned here, well after the image tags it is declared among.
                ExamDataId = new ReportTag(ReportTagId.ExamDataId, TransferType.String);

                ServerUrl=new ReportTag(ReportTagId.ServerUrl, TransferType.String);

                GetReportServersRequest = new ReportTag(ReportTagId.GetReportServersRequest, TransferType.Dictionary);

                GetReportServersResult  = new ReportTag(ReportTagId.GetReportServersResult, TransferType.Dictionary);

                ServerTypes = new ReportTag(ReportTagId.ServerTypes, TransferType.List);

                ServerType = new ReportTag(ReportTagId.ServerType, TransferType.Integer);

                ServerInfoMessage = new ReportTag(ReportTagId.ServerInfoMessage, TransferType.Dictionary);

                ServerInfos = new ReportTag(ReportTagId.ServerInfos, TransferType.List);

                // Set last, so the flag is true only once all tags exist; if a constructor above
                // throws, it stays false and the next call rebuilds everything from the start.
                _initialized = true;
            }
        }
    }
}
