/*
 * Base for Json.NET converters of report elements. InitializeElement fills the fields every
 * element shares from a JToken that has already been read, so derived converters call it first and
 * then read their own fields from the same token.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.JsonConverters
{
    public abstract class AbstractElementConverter : JsonConverter
    {
        protected void InitializeElement(IElement element, JToken jToken)
        {
            // Id, Index, Tag, HorizontalAlignment, VerticalAlignment and Margin must be present,
            // because a missing key yields null and ToString then throws. An Index or alignment
            // name that fails to parse leaves the element's current value.
            element.Id = jToken["Id"].ToString();
            if (int.TryParse(jToken["Index"].ToString(), out int index))
            {
                element.Index = index;
            }
            var settings = new JsonSerializerSettings
            {
                Converters = new List<JsonConverter> { new ElementTagJsonConverter() }
            };
            element.Tag = JsonConvert.DeserializeObject<ElementTag>(jToken["Tag"].ToString(), settings);
            // MeasureTag is the only field that may be absent; when it is missing, an empty string
            // is passed on instead.
            element.MeasureTag = JsonConvert.DeserializeObject<MeasureTag>(jToken["MeasureTag"]?.ToString() ?? "");
            if (Enum.TryParse(jToken["HorizontalAlignment"].ToString(), out HorizontalLayout horizontalLayout))
            {
                element.HorizontalAlignment = horizontalLayout;
            }

            if (Enum.TryParse(jToken["VerticalAlignment"].ToString(), out VerticalLayout verticalLayout))
            {
                element.VerticalAlignment = verticalLayout;
            }
            element.Margin = JsonConvert.DeserializeObject<RTThickness>(jToken["Margin"].ToString());
        }
    }
}
