/*
 * Rebuilds a ReportTemplateDocument from a JSON token field by field and tolerates absent optional
 * values. Unparseable flags and times keep their defaults, Version falls back to a fixed string,
 * and empty header or footer heights become null. Header, body and footer block lists are
 * deserialized through BlockJsonConverter. Each block gets the document as Parent before it is
 * added to its section. WriteJson is empty.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Report.Shared.JsonConverters
{
    public class ReportTemplateDocumentJsonConverter : JsonConverter {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
        

        /// <summary>
        /// 解碼套版資料
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var json = JToken.ReadFrom(reader);
            // An empty token text yields null rather than a half-filled document.
            if (string.IsNullOrEmpty(json.ToString()))
            {
                return null;
            }
            var doc = new ReportTemplateDocument();
            doc.Id = json["Id"].ToString();
            bool isCustom;
            // The ?. operator turns a missing IsCustom into null, which TryParse rejects, so the
            // document's default stays.
            if(bool.TryParse(json["IsCustom"]?.ToString(), out isCustom))
            {
                doc.IsCustom = isCustom;
            }
            DateTime time;
            if (DateTime.TryParse(json["UpdateTime"]?.ToString(), out time))
            {
                doc.UpdateTime = time;
            }
            // A missing or empty Version is replaced by a fixed default version string.
            if (json["Version"] == null || string.IsNullOrEmpty(json["Version"].ToString()))
            {
                doc.Version = "1.0_1.5.0.8564";
            }
            else
            {
                doc.Version = json["Version"].ToString();
            }
            doc.Name = json["Name"].ToString();
            doc.Author = json["Author"].ToString();
            
            // Nested objects are turned back into JSON text and parsed as their own types.
            doc.PagePadding = JsonConvert.DeserializeObject<RTThickness>(json["PagePadding"].ToString());
            doc.PageSize = JsonConvert.DeserializeObject<RTPageSize>(json["PageSize"].ToString());


            // An absent or empty height becomes null. Otherwise the text is parsed with the
            // current culture, so "12.5" becomes 12.5 under an invariant-style culture.
            if (json["HeaderHeight"] != null && !string.IsNullOrEmpty(json["HeaderHeight"].ToString()))
            {
                doc.HeaderHeight = Convert.ToDouble(json["HeaderHeight"].ToString());
            }
            else
            {
                doc.HeaderHeight = null;
            }

            if (json["FooterHeight"] != null && !string.IsNullOrEmpty(json["FooterHeight"].ToString()))
            {
                doc.FooterHeight = Convert.ToDouble(json["FooterHeight"].ToString());
            }
            else
            {
                doc.FooterHeight = null;
            }

            // Unlike the heights, a missing distance leaves the value the new document already
            // holds.
            if (json["HeaderDistance"] != null && !string.IsNullOrEmpty(json["HeaderDistance"].ToString()))
            {
                doc.HeaderDistance = Convert.ToDouble(json["HeaderDistance"].ToString());
            }
            if (json["FooterDistance"] != null && !string.IsNullOrEmpty(json["FooterDistance"].ToString()))
            {
                doc.FooterDistance = Convert.ToDouble(json["FooterDistance"].ToString());
            }
            // A missing key gives "", which deserializes to null, so ?? keeps the existing
            // default. "14" yields 14.
            doc.BaseFontSize = JsonConvert.DeserializeObject<double?>(json["BaseFontSize"]?.ToString() ?? "") ?? doc.BaseFontSize;

            // A JSON boolean's token text is "True" or "False", and lowercasing turns it into a
            // JSON literal Json.NET can parse.
            doc.InvertColor = JsonConvert.DeserializeObject<bool?>(json["InvertColor"]?.ToString().ToLower() ?? "") ?? doc.InvertColor;

            // Parsed tags are added one by one to the document's own Tags collection instead of
            // replacing it.
            var dic = JsonConvert.DeserializeObject<Dictionary<string, ElementTag>>(json["Tags"].ToString());
            if (dic != null && dic.Any())
            {
                foreach (var pair in dic)
                {
                    doc.Tags.Add(pair.Key, pair.Value);
                }
            }
            
            // BlockJsonConverter supplies the concrete type for each IBlockElement entry, which
            // the interface alone cannot be instantiated as.
            var jsonSettings = new JsonSerializerSettings()
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Converters = new List<JsonConverter>()
                {
                      new BlockJsonConverter(),
                },
            };
            
            var headerBlocks = JsonConvert.DeserializeObject<List<IBlockElement>>(json["Header"].ToString(), jsonSettings);
            foreach (var block in headerBlocks)
            {
                // Blocks keep their JSON order as they are appended to the header section.
                block.Parent = doc;
                doc.AddHeaderBlock(block);
            }


            var blocks = JsonConvert.DeserializeObject<List<IBlockElement>>(json["Blocks"].ToString(),jsonSettings);
            foreach (var blk in blocks)
            {
                blk.Parent = doc;
                doc.AddBlock(blk);
            }

            var footerBlocks = JsonConvert.DeserializeObject<List<IBlockElement>>(json["Footer"].ToString(), jsonSettings);
            foreach (var block in footerBlocks)
            {
                block.Parent = doc;
                doc.AddFooterBlock(block);
            }
            return doc;
        }

        public override bool CanConvert(Type objectType)
        {
            // Matches any type implementing IReportTemplateDocument, while ReadJson always builds
            // a ReportTemplateDocument.
            return typeof(IReportTemplateDocument).IsAssignableFrom(objectType);
        }
    }
}
