/*
 * Extension helpers for reading measurement XML. Missing attributes or child elements come back as
 * null rather than throwing, except for the unit, which falls back to "None".
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Alsaren.vCloud.Report.Shared.Models
{
    internal static class MeasureXmlDataHelper
    {
        public static string GetAttributeUnitValue(this XElement output)
        {
            return GetAttributeValue(output, "Unit") ?? "None";
        }

        public static string GetAttributeValue(this XElement element, string name)
        {
            return element.Attribute(name)?.Value;
        }

        public static string GetElementValue(this XElement element, string name)
        {
            return element.Element(name)?.Value;
        }

        /// <summary>
        /// Empty pieces are dropped, so "a;;b;" gives ["a", "b"].
        /// </summary>
        public static string[] SplitSemicolon(this string src)
        {
            return src.Split(new[] { ";" }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Keys on the Id attribute. ToDictionary throws on two elements with the same Id, or on an
        /// element with no Id, because that gives a null key.
        /// </summary>
        public static Dictionary<string, XElement> ToIdDictionary(this IEnumerable<XElement> element)
        {
            return element.ToDictionary(x => GetAttributeValue(x, "Id"));
        }
    }
}
