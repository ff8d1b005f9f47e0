/*
 * Reads JSON into a ConsultationReportUploadInfo by hand, field by field, instead of through
 * default binding. Id is copied as text, UploadState is mapped from its name, and the ReportInfo
 * token's text is parsed by ReportInfoSerializer and wrapped in a ConsultationReportInfo. Writing
 * is left as a no-op.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Plugins.Report.Models;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.JsonConverters
{
    public class ConsultationReportUploadInfoJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            //这里选择不重写，因为传进来的对象是ReportInfoSerializerObject类型，不符合需要的反序列化目标对象，所以不需要重写Write
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken jToken = JToken.ReadFrom(reader);

            ConsultationReportUploadInfo uploadInfo = new ConsultationReportUploadInfo
            {
                Id = jToken["Id"]?.ToString()
            };

            // A missing UploadState gives null here, and GetUploadState maps null to
            // ReportUploadFailed.
            uploadInfo.UploadState = GetUploadState(jToken["UploadState"]?.ToString());

            // The ReportInfo token is turned back into text and handed to ReportInfoSerializer
            // rather than bound by the serializer passed in.
            var reportInfoObject = ReportInfoSerializer.DeSerializeByJsonString(jToken["ReportInfo"].ToString());
            var reportInfo = new ConsultationReportInfo(reportInfoObject);
            uploadInfo.ReportInfo = reportInfo;

            return uploadInfo;
        }

        public override bool CanConvert(Type objectType)
        {
            // Also matches types derived from ConsultationReportUploadInfo.
            return typeof(ConsultationReportUploadInfo).IsAssignableFrom(objectType);
        }

        private UploadState GetUploadState(string updateState)
        {
            // Matching is exact and case-sensitive against enum member names: "ReportUploading"
            // gives ReportUploading, while "reportUploading", an unknown name or null falls to
            // default and yields ReportUploadFailed.
            switch (updateState)
            {
                case nameof(UploadState.ReportWaitForUpload):
                    return UploadState.ReportWaitForUpload;
                case nameof(UploadState.ReportUploading):
                    return UploadState.ReportUploading;
                case nameof(UploadState.ReportUploadSuccess):
                    return UploadState.ReportUploadSuccess;
                case nameof(UploadState.ReportUploadFailed):
                    return UploadState.ReportUploadFailed;
                case nameof(UploadState.ReportWaitInUploadSequence):
                    return UploadState.ReportWaitInUploadSequence;
                default:
                    return UploadState.ReportUploadFailed;
            }
        }
    }
}
