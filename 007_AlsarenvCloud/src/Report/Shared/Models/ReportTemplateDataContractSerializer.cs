/*
 * Saves and loads report template documents as XML through one shared DataContractSerializer,
 * which the static constructor builds once. It registers this assembly's concrete report-element
 * types as known types, so elements held through interfaces can round-trip. Saving stamps the
 * current template version and declares the arrays namespace on the root. Loading from a stream
 * logs failures and returns null.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Report.Shared.Interfaces;
using System.Linq;
using System.Xml;

namespace Alsaren.vCloud.Report.Shared.Models
{
    public class ReportTemplateDataContractSerializer : IReportTemplateSerializer
    {
        private static readonly DataContractSerializer Serializer;
        private static readonly XmlWriterSettings WriterSettings;

        static ReportTemplateDataContractSerializer()
        {
            // Only exported types that implement IReportElement qualify, and interfaces and open
            // generic definitions are excluded. An element class that is internal or lives in
            // another assembly is not registered as a known type.
            var reportElements = Assembly.GetExecutingAssembly().GetExportedTypes()
                .Where(x => !x.IsInterface && !x.IsGenericTypeDefinition)
                .Where(x => typeof(IReportElement).IsAssignableFrom(x));
            // The root element is named ReportTemplateDocument and has an empty namespace.
            Serializer = new DataContractSerializer(typeof(ReportTemplateDocument), "ReportTemplateDocument", "",
                reportElements);
            // The output is indented and has no XML declaration line.
            WriterSettings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
        }

        public IReportTemplateDocument DeSerialize(string filePath)
        {
            // The stream is disposed once reading ends. Errors from opening the file are not
            // caught here and reach the caller.
            using (var stream = File.OpenRead(filePath))
            {
                return DeSerialize(stream);
            }
        }
        public string GetSerializeJson(IReportTemplateDocument reportTemplateDocument)
        {
            return "";
        }

        public void Serialize(string filePath, IReportTemplateDocument reportTemplateDocument)
        {
            // The version is set on the passed document itself, so the caller's object changes
            // too.
            reportTemplateDocument.Version = ReportTemplateVersion.GetReportTemplateVersion();
            using (var writer = XmlWriter.Create(filePath, WriterSettings))
            {
                Serializer.WriteStartObject(writer, reportTemplateDocument);
                // The arrays prefix is declared on the root between WriteStartObject and
                // WriteObjectContent. It has to be written before any child content.
                writer.WriteAttributeString("xmlns", "arrays", null, "http://schemas.microsoft.com/2003/10/Serialization/Arrays");
                Serializer.WriteObjectContent(writer, reportTemplateDocument);
                Serializer.WriteEndObject(writer);
            }
        }


        public IReportTemplateDocument DeSerialize(Stream stream)
        {
            try
            {
                // Any read or cast error is logged below and turned into a null result.
                return (IReportTemplateDocument)Serializer.ReadObject(stream);
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Deserialize report template document error {0}", e));
                return null;
            }
        }
    }
}
