/*
 * Converts ReportInfo to and from XML with a single DataContractSerializer, through strings, files
 * or streams. The static constructor builds that serializer once, with every exported report
 * element and element value type in this assembly registered as a known type, so interface-typed
 * members resolve on both write and read. The string and file overloads only open a stream and
 * delegate to the stream methods. Reading logs and returns null on any serializer failure.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;


namespace Alsaren.vCloud.Report.Shared.Serializer
{
    public static class ReportDataContractSerializer
    {
        static ReportDataContractSerializer()
        {
            // Only concrete types are registered, so interfaces and open generic definitions are
            // left out. A new IReportElement or IElementValue class is picked up only if it is
            // public in this assembly.
            var types = Assembly.GetExecutingAssembly().GetExportedTypes()
                .Where(x => !x.IsInterface && !x.IsGenericTypeDefinition)
                .Where(x => typeof(IReportElement).IsAssignableFrom(x) || typeof(IElementValue).IsAssignableFrom(x));
            Serializer = new DataContractSerializer(typeof(ReportInfo), "ReportInfo", "", types);
            // Entitize writes newlines as character references so they survive a round trip. The
            // XML declaration is left out of the output.
            WriterSettings = new XmlWriterSettings
            {
                Indent = true,
                NewLineHandling = NewLineHandling.Entitize,
                OmitXmlDeclaration = true
            };
        }

        /// <summary>
        /// The string is read as the XML text produced by Serialize, encoded as UTF-8.
        /// </summary>
        public static ReportInfo Deserialize(string jsonStr)
        {
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
            {
                return DeSerialize(ms);
            }
        }

        /// <summary>
        /// A missing or unreadable file throws from File.OpenRead, because the open is outside the
        /// try block in the stream overload.
        /// </summary>
        public static ReportInfo DeSerialize(string filePath)
        {
            using (var fileStream = File.OpenRead(filePath))
            {
                return DeSerialize(fileStream);
            }
        }

        /// <summary>
        /// Any exception from ReadObject, including a cast failure, is logged and turned into null,
        /// so callers must check for null.
        /// </summary>
        public static ReportInfo DeSerialize(Stream stream)
        {
            try
            {
                return (ReportInfo)Serializer.ReadObject(stream);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Deserialize report info error {e}");
                return null;
            }
        }

        /// <summary>
        /// Disposing the XmlWriter inside the stream overload flushes all output before ms.ToArray
        /// runs.
        /// </summary>
        public static string Serialize(ReportInfo reportInfo, bool needLine = true)
        {
            using (var ms = new MemoryStream())
            {
                Serialize(ms, reportInfo);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static void Serialize(string filePath, ReportInfo reportInfo)
        {
            using (var fileStream = File.Create(filePath))
            {
                Serialize(fileStream, reportInfo);
            }
        }

        /// <summary>
        /// The root is written in three steps so that the arrays namespace prefix is declared once
        /// on the root element. Nested collections then reuse that prefix instead of each declaring
        /// it again.
        /// </summary>
        public static void Serialize(Stream stream, ReportInfo reportInfo)
        {
            using (XmlWriter writer = XmlWriter.Create(stream, WriterSettings))
            {
                Serializer.WriteStartObject(writer, reportInfo);
                writer.WriteAttributeString("xmlns", "arrays", null, "http://schemas.microsoft.com/2003/10/Serialization/Arrays");
                Serializer.WriteObjectContent(writer, reportInfo);
                Serializer.WriteEndObject(writer);
            }
        }

        private static readonly DataContractSerializer Serializer;
        private static readonly XmlWriterSettings WriterSettings;
    }
}
