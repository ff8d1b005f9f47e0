/*
 * Writes a list of serialized sections as JSON-shaped text by hand, one object per section,
 * indented four spaces per level. Each writer leaves a trailing comma on every entry, and the
 * caller strips the one after the last entry by removing the last comma it finds. Values pick
 * their layout by runtime type: range and option objects become nested objects through reflection
 * over their properties, a list of parameters becomes an array of objects, numbers and bools are
 * written bare, and anything else is quoted.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Alsaren.IUS.Common.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.ConfigModel.Serializable.ParademeterModels;

namespace Alsaren.IUS.Common.Utilities.ConfigHelper
{
    public class FormatSerializableParameter
    {
        /// <summary>
        /// One indentation level; fillStr grows by this at each nested level.
        /// </summary>
        private readonly string _emptyStr ;

        public FormatSerializableParameter()
        {
            _emptyStr = "    ";
        }

        public string WriteSectionsFormat(List<ISerializableParameterSection> sections)
        {
            // With an empty list no comma is found, and Remove(-1, 1) throws
            // ArgumentOutOfRangeException.
            if (sections == null) throw new ArgumentNullException(nameof(sections));
            var strBuilder = new StringBuilder();
            strBuilder.AppendLine("{");
            foreach (var section in sections)
            {
                // The cast means each section must be a SerializableParameterSection; any other
                // implementation throws InvalidCastException.
                var sectionFormatedString = WriteSectionFormat((SerializableParameterSection)section, _emptyStr);
                strBuilder.Append(sectionFormatedString);
            }
            // Removes the comma left by the last section's closing line, so the final "    },"
            // becomes "    }".
            strBuilder.Remove(strBuilder.ToString().LastIndexOf(','), 1);
            strBuilder.AppendLine("}");
            return strBuilder.ToString();
        }

        private string WriteSectionFormat(SerializableParameterSection section, string fillStr)
        {
            if(section==null) throw new ArgumentNullException(nameof(section));
            var sectionSb = new StringBuilder();
            sectionSb.AppendLine($"{_emptyStr}\"{section.Name}\": {{");
            var headerLength = sectionSb.Length;
            foreach (var parameter in section.Parameters)
            {
                if (parameter == null)
                {
                    continue;
                }
                sectionSb.AppendLine(WriteParameterFormat(parameter, fillStr + _emptyStr));
            }
            // Drops the comma after the last parameter; a section with no written parameters has
            // none to drop.
            if (sectionSb.Length > headerLength)
            {
                sectionSb.Remove(sectionSb.ToString().LastIndexOf(','), 1);
            }
            // Every section closes with "},"; WriteSectionsFormat strips the comma from the last
            // one.
            sectionSb.AppendLine($"{fillStr}}},");
            return sectionSb.ToString();
        }

        private string WriteParameterFormat(ISerializableParameter parameter, string fillStr)
        {
            string itemString;
            var paraSb = new StringBuilder();
            // Range values are matched by exact type and written as a nested object with one bare
            // line per property, such as "MaxValue": 10. A null Value throws
            // NullReferenceException at this check.
            if (parameter.Value.GetType() == typeof(LongRangeValue) || parameter.Value.GetType() == typeof(IntRangeValue))
            {
                var child = RangeValueFormatString(parameter.Value, fillStr + _emptyStr);
                paraSb.AppendLine($"{fillStr}\"{parameter.Name}\": {{");
                paraSb.Append(child);
                paraSb.Append($"{fillStr}}},");
                itemString = paraSb.ToString();
            }
            else if (parameter.Value.GetType() == typeof(SourceValue))
            {
                var child = SourceValueFormatString(parameter.Value, fillStr + _emptyStr);
                paraSb.AppendLine($"{fillStr}\"{parameter.Name}\": {{");
                paraSb.Append(child);
                paraSb.Append($"{ fillStr}}},");
                itemString = paraSb.ToString();
            }
            else if (parameter.Value.GetType() == typeof(List<ISerializableParameter>))
            {
                // A List<ISerializableParameter> value becomes an array; each element's own Value
                // must be a List<SerializableParameter> and forms one object in it.
                var child = ParameterFormatString((List<ISerializableParameter>)parameter.Value, fillStr + _emptyStr);
                paraSb.AppendLine($"{fillStr}\"{parameter.Name}\": [");
                paraSb.Append(child);
                paraSb.Append($"{fillStr}],");
                itemString = paraSb.ToString();
            }
            else
            {
                // Type patterns on the boxed value: int and long print through ToString, bool is
                // lower-cased so True becomes true, and every other type, strings included, is
                // wrapped in quotes as its ToString text.
                switch (parameter.Value)
                {
                    case int _:
                    case long _:
                        itemString = $"{fillStr}\"{parameter.Name}\": {parameter.Value.ToString()},";
                        break;
                    case bool _:
                        itemString = $"{fillStr}\"{parameter.Name}\": {parameter.Value.ToString().ToLower()},";
                        break;
                    default:
                        itemString = $"{fillStr}\"{parameter.Name}\": \"{parameter.Value.ToString()}\",";
                        break;
                }

            }
            return itemString;
        }

        private string ParameterFormatString(List<ISerializableParameter> parameter, string fillStr)
        {
            var childSb = new StringBuilder();
            foreach (var item in parameter)
            {
                var child = ListParameterFormatString((List<SerializableParameter>)item.Value, fillStr + _emptyStr);
                childSb.AppendLine($"{fillStr}{{");
                childSb.Append(child);
                childSb.AppendLine($"{fillStr}}},");
            }

            // Each written element adds at least "{" and a newline, so a length above 1 means
            // there is a comma to remove.
            if (childSb.Length > 1)
            {
                childSb.Remove(childSb.ToString().LastIndexOf(','), 1);
            }
            return childSb.ToString();
        }

        private string ListParameterFormatString(List<SerializableParameter> items, string fillStr)
        {
            var sb = new StringBuilder();
            foreach (var serParameter in items)
            {
                // Entries with a null name or value are skipped; the rest are quoted as text, so a
                // value of 5 is written as "5".
                if (serParameter.Name != null && serParameter.Value != null)
                {
                    var item = $"{fillStr}\"{serParameter.Name}\": \"{serParameter.Value.ToString()}\",";
                    sb.AppendLine(item);
                }

            }
            if (sb.Length > 0)
            {
                sb.Remove(sb.ToString().LastIndexOf(','), 1);
            }
            return sb.ToString();
        }

        private string RangeValueFormatString(object range, string fillStr)
        {
            // Reflects over the public properties of the range object and writes each value bare;
            // the trailing comma is removed without a check, which needs the type to have at least
            // one property.
            var properties = range.GetType().GetProperties();
            var sb = new StringBuilder();
            foreach (var info in properties)
            {
                var value = info.GetValue(range, null);
                sb.AppendLine($"{fillStr}\"{info.Name}\": {value},");
            }
            sb.Remove(sb.ToString().LastIndexOf(','), 1);
            return sb.ToString();
        }

        private string SourceValueFormatString(object source, string fillStr)
        {
            var properties = source.GetType().GetProperties();
            var fieldString = new StringBuilder();
            foreach (var info in properties)
            {
                var o = info.GetValue(source,null);
                // Only a value whose exact type is List<object> is written as an array of quoted
                // strings; any other IList<object> goes to the quoted branch below. A null
                // property value throws here.
                if (o.GetType() == typeof(List<object>))
                {
                    fieldString.AppendLine($"{fillStr}\"{info.Name}\": [");
                    foreach (var item in (List<object>) o)
                    {
                        fieldString.AppendLine($"{(fillStr+_emptyStr)}\"{item.ToString()}\",");
                    }
                    // An empty list has no item comma, so nothing is removed and the array prints
                    // as "[" followed by "],".
                    if (((List<object>) o).Count > 0)
                    {
                        fieldString.Remove(fieldString.ToString().LastIndexOf(','), 1);
                    }
                    fieldString.AppendLine($"{fillStr}],");
                }
                else
                {
                    fieldString.AppendLine($"{fillStr}\"{info.Name}\": \"{o}\",");
                }

            }
            // Drops the comma from the last property line, so a closing "DefaultValue": "a", loses
            // its comma.
            fieldString.Remove(fieldString.ToString().LastIndexOf(','), 1);
            return fieldString.ToString();
        }
    }
}
