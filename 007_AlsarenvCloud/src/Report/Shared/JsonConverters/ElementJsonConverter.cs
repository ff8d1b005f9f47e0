/*
 * Turns a single leaf report element from JSON into its concrete model, choosing the class from
 * ElementType.Name. Most types are read whole with converters for string enums, colours and
 * ElementTag values. Spacing and text-input types get derived widths after reading.
 * BlockJsonConverter hands paragraph children to this converter, and an unknown name gives null,
 * so such a child is dropped there.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Report.Shared.JsonConverters
{
    public class ElementJsonConverter : AbstractElementConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var jsonElement = JToken.ReadFrom(reader);
            // The token is turned back into text once so every branch can deserialize it into its
            // own target type.
            var json = jsonElement.ToString();
            var elementTypeName = jsonElement?["ElementType"]?["Name"].ToString();
            var converter = new JsonSerializerSettings
            {
                Converters = new List<JsonConverter>
                {
                    new StringEnumConverter(),
                    new RTColorJsonConverter(),
                    new ElementTagJsonConverter()
                }
            };

            switch (elementTypeName)
            {
                case nameof(Space):
                    // Space is read with default settings, so none of the custom converters listed
                    // above are applied to it.
                    Space space = JsonConvert.DeserializeObject<Space>(json);
                    // A positive unit count replaces the width at 9 per unit, e.g. 3 units give
                    // 27; a zero or negative count keeps the width read from JSON.
                    if (space.SpaceUnitCount > 0)
                        space.SpaceWidth = space.SpaceUnitCount * 9;
                    return space;
                case nameof(Line):
                    return JsonConvert.DeserializeObject<Line>(json, converter);
                case nameof(StaticImage):
                    return JsonConvert.DeserializeObject<StaticImage>(json, converter);
                case nameof(InputImage):
                    return JsonConvert.DeserializeObject<InputImage>(json, converter);
                case nameof(StaticText):
                    return JsonConvert.DeserializeObject<StaticText>(json, converter);
                case nameof(InputText):
                    InputText inputText = JsonConvert.DeserializeObject<InputText>(json, converter);
                    // Input and selection elements get a width derived from their length when none
                    // was stored; see SetLineWidth.
                    SetLineWidth(inputText);
                    return inputText;
                case nameof(SingleSelected):
                    SingleSelected singleSelected = JsonConvert.DeserializeObject<SingleSelected>(json, converter);
                    SetLineWidth(singleSelected);
                    return singleSelected;
                case nameof(MultiSelected):
                    MultiSelected multiSelected = JsonConvert.DeserializeObject<MultiSelected>(json, converter);
                    SetLineWidth(multiSelected);
                    return multiSelected;
                case nameof(MultiSelectedVertical):
                    MultiSelectedVertical multiSelectedVertical = JsonConvert.DeserializeObject<MultiSelectedVertical>(json, converter);
                    SetLineWidth(multiSelectedVertical);
                    return multiSelectedVertical;
                // DateTime and PageNumber are matched by literal names, while their classes carry
                // an Element suffix.
                case "DateTime":
                    return JsonConvert.DeserializeObject<DateTimeElement>(json, converter);
                case "PageNumber":
                    return JsonConvert.DeserializeObject<PageNumberElement>(json, converter);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Fills LineWidth only when it is zero or less and LineLength is positive, so a stored
        /// positive width is never replaced.
        /// </summary>
        private void SetLineWidth(IElement element)
        {
            if (element is ITextElement textElement
                && textElement.LineWidth <= 0
                && textElement.LineLength > 0)
            {
                // Report summary and description tags stop growing past 46 characters: 46 × 10.5
                // is 483, so a length of 60 gives 483 instead of 630.
                if ((ElementTag.ReportSummary.Equals(textElement.Tag) ||
                     ElementTag.ReportDescription.Equals(textElement.Tag))
                    && textElement.LineLength > 46)
                {
                    textElement.LineWidth = 483;
                }
                else
                {
                    // All other cases use 10.5 per character, e.g. a length of 20 gives 210, and a
                    // summary of length 40 gives 420.
                    textElement.LineWidth = textElement.LineLength * 10.5;
                }
            }
        }

        public override bool CanConvert(Type objectType)
        {
            // Claims any type implementing IElement, including the interface used for a
            // paragraph's child list.
            return typeof(IElement).IsAssignableFrom(objectType);
        }
    }
}
