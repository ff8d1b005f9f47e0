/*
 * Rebuilds a ConsultationReportUploadInfo from JSON whenever Newtonsoft.Json reads that type or a
 * type derived from it, and writing does nothing. ReadJson loads the whole token, copies Id and
 * maps the UploadState text to the enum through GetUploadState. It then hands the text of the
 * ReportInfo token to ReportInfoSerializer and wraps the result in a ConsultationReportInfo.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Models;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.JsonConverters
{
    public class ConsultationReportUploadInfoJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JToken.ReadFrom(reader);

            var consultationReportInfo = new ConsultationReportUploadInfo
            {
                Id = jObject["Id"]?.ToString(),
                UploadState = GetUploadState(jObject["UploadState"]?.ToString())
            };

            // JToken.ToString gives JSON text for a nested object but the bare value for a string
            // token, so ReportInfo can be stored either as an object or as an embedded JSON
            // string.
            var jsonString = jObject["ReportInfo"].ToString();
            var iReportInfo = ReportInfoSerializer.DeSerializeByJsonString(jsonString);
            var reportInfo = new ConsultationReportInfo(iReportInfo);
            
            consultationReportInfo.ReportInfo = reportInfo;

            return consultationReportInfo;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(ConsultationReportUploadInfo).IsAssignableFrom(objectType);
        }

        private UploadState GetUploadState(string updateState)
        {
            // Matching is exact and case-sensitive; null, empty or any other text falls through to
            // ReportUploadFailed, so "reportuploading" also becomes ReportUploadFailed.
            switch (updateState)
            {
                case "ReportWaitForUpload":
                    return UploadState.ReportWaitForUpload;
                case "ReportUploading":
                    return UploadState.ReportUploading;
                case "ReportUploadSuccess":
                    return UploadState.ReportUploadSuccess;
                case "ReportUploadFailed":
                    return UploadState.ReportUploadFailed;
                case "ReportWaitInUploadSequence":
                    return UploadState.ReportWaitInUploadSequence;
            }

            return UploadState.ReportUploadFailed;
        }
    }
}
