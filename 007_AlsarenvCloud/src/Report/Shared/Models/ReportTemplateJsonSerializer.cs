/*
 * Saves and loads report template documents as JSON with Newtonsoft.Json. Serializing stamps the
 * current template version on the document, writes indented JSON with enums as strings and a
 * custom converter for the cell dictionary, and skips reference loops. The file save encodes that
 * text as UTF-8. Loading from a stream or a string uses a document converter; on any failure it
 * logs and returns null rather than throwing.
 */
namespace Alsaren.vCloud.Report.Shared.Models
{
    using Interfaces;
    using IUS.Common.Log;
    using IUS.Common.Utilities;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;
    using System.IO;
    using System.Text;
    using vCloud.Report.Shared.JsonConverters;

    public class ReportTemplateJsonSerializer : IReportTemplateSerializer
    {
        public void Serialize(string filePath, IReportTemplateDocument reportTemplateDocument)
        {
            reportTemplateDocument.Version = ReportTemplateVersion.GetReportTemplateVersion();
            string line = GetSerializeJson(reportTemplateDocument);

            var encoding = new UTF8Encoding();
            // GetBytes emits no byte order mark, so the file starts directly with the JSON text.
            byte[] buffer = encoding.GetBytes(line);
            FileHelper.SaveFile(filePath, buffer);
        }

        public string GetSerializeJson(IReportTemplateDocument reportTemplateDocument)
        {
            reportTemplateDocument.Version = ReportTemplateVersion.GetReportTemplateVersion();
            var settings = new JsonSerializerSettings();
            // A reference pointing back to an object already being written is skipped instead of
            // making the serializer throw.
            settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;

            settings.Converters = new System.Collections.Generic.List<JsonConverter>
            {
                new StringEnumConverter(),
                new ReadOnlyCellDictionaryJsonConverter()
            };
            return JsonConvert.SerializeObject(reportTemplateDocument, Formatting.Indented,
                settings);
        }

        public IReportTemplateDocument DeSerialize(string filePath)
        {
            // Opening the file happens outside the stream overload's try block, so a missing or
            // unreadable file throws to the caller instead of returning null; the file stream is
            // closed once reading ends.
            using (var fs = File.OpenRead(filePath))
            {
                return this.DeSerialize(fs);
            }
        }

        public IReportTemplateDocument DeSerialize(Stream stream)
        {
            try
            {
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                settings.Converters = new System.Collections.Generic.List<JsonConverter>()
                {
                    new ReportTemplateDocumentJsonConverter()
                };
                // Reads into the concrete ReportTemplateDocument type; the document converter
                // supplied above takes part in building it.
                return (IReportTemplateDocument)JsonSerializer.Create(settings).Deserialize(new JsonTextReader(new StreamReader(stream)), typeof(ReportTemplateDocument));
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Deserialize report template document error {ex}");
                return null;
            }
        }

        public IReportTemplateDocument DeSerializeJson(string json)
        {
            try
            {
                // A string of the wrong shape returns null without logging. A null string throws
                // inside the check, which the catch logs before returning null.
                if (IsValidJson(json))
                {
                    JsonSerializerSettings settings = new JsonSerializerSettings();
                    settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;

                    settings.Converters = new System.Collections.Generic.List<JsonConverter>()
                        {
                            new ReportTemplateDocumentJsonConverter()
                        };
                    return JsonConvert.DeserializeObject<ReportTemplateDocument>(json, settings);
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Deserialize report template document error {ex}");
                return null;
            }
        }

        /// <summary>
        /// Only the first and last characters are checked: "{x}" passes, but " {}" with leading
        /// whitespace fails.
        /// </summary>
        private bool IsValidJson(string value)
        {
            if ((value.StartsWith("{") && value.EndsWith("}")) || //For object
                (value.StartsWith("[") && value.EndsWith("]"))) //For array
            {
                return true;
            }
            else
                return false;
        }
    }
}
