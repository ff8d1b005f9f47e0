/*
 * Saves and loads upload records as JSON files. The two Serialize overloads differ only in the
 * record type. Each writes indented JSON with enums as names and the shared element-value and
 * dictionary converters, encodes it as UTF-8 without a byte-order mark, and hands the bytes to
 * FileHelper.SaveFile. The two loaders each use a single type-specific converter and, like
 * ReportInfoSerializer, log any failure and return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Plugins.Report.JsonConverters;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.JsonConverters;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.Models
{
    public class UploadInfoSerializer
    {
        public static void Serialize(string filePath, ConsultationReportUploadInfo uploadInfo)
        {
            // Keeps the same converter list as the UploadInfo overload, so both record types write
            // element values and measure dictionaries in the same form.
            var jsonSettings = new JsonSerializerSettings()
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Converters = new List<JsonConverter>()
                {
                    new StringEnumConverter(),
                    new ReadOnlyCellDictionaryJsonConverter(),
                    new ElementValueDictionaryJsonConverter(),
                    new ElementValueJsonConverter(),
                    new DictionaryJsonConverter<MeasureTag, TextElementValue>(),
                    new DictionaryJsonConverter<ElementTag, Dictionary<MeasureTag, TextElementValue>>()
                }
            };

            // ReferenceLoopHandling.Ignore skips a property that points back to an object already
            // being written, instead of throwing on the loop.
            var jsonString = JsonConvert.SerializeObject(uploadInfo, Formatting.Indented, jsonSettings);
            // Passing false to UTF8Encoding leaves out the byte-order mark, so the file starts
            // directly with the JSON text.
            byte[] byteArray = new UTF8Encoding(false).GetBytes(jsonString);
            FileHelper.SaveFile(filePath, byteArray);
        }

        public static void Serialize(string filePath, UploadInfo uploadInfo)
        {
            var jsonSettings = new JsonSerializerSettings()
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Converters = new List<JsonConverter>()
                {
                    new StringEnumConverter(),
                    new ReadOnlyCellDictionaryJsonConverter(),
                    new ElementValueDictionaryJsonConverter(),
                    new ElementValueJsonConverter(),
                    new DictionaryJsonConverter<MeasureTag, TextElementValue>(),
                    new DictionaryJsonConverter<ElementTag, Dictionary<MeasureTag, TextElementValue>>()
                }
            };

            var jsonString = JsonConvert.SerializeObject(uploadInfo, Formatting.Indented, jsonSettings);
            byte[] byteArray = new UTF8Encoding(false).GetBytes(jsonString);
            FileHelper.SaveFile(filePath, byteArray);
        }

        /// <summary>
        /// Reading relies on UploadInfoJsonConverter alone; the converters used for writing are not
        /// registered here. Any exception is logged and gives null.
        /// </summary>
        public static UploadInfo? DeSerialize(string filePath)
        {
            try
            {
                var jsonSettings = new JsonSerializerSettings()
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    Converters = new List<JsonConverter>() { new UploadInfoJsonConverter() }
                };
                return JsonConvert.DeserializeObject<UploadInfo>(File.ReadAllText(filePath), jsonSettings);
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Deserialize report info error {ex}");
                return null;
            }
        }

        /// <summary>
        /// Counterpart of the ConsultationReportUploadInfo overload of Serialize. Bad JSON or a
        /// failed read is logged and returns null.
        /// </summary>
        public static ConsultationReportUploadInfo? DeSerializeConsultationUploadInfo(string filePath)
        {
            try
            {
                var jsonSettings = new JsonSerializerSettings()
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    Converters = new List<JsonConverter>() { new ConsultationReportUploadInfoJsonConverter() }
                };
                return JsonConvert.DeserializeObject<ConsultationReportUploadInfo>(File.ReadAllText(filePath), jsonSettings);
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Deserialize report info error {ex}");
                return null;
            }
        }
    }
}
