/*
 * Renders configuration sections as indented JSON-style text, one object per section with each
 * parameter as a member. WriteSectionsFormat walks the sections, WriteSectionFormat walks their
 * parameters, and WriteParameterFormat picks a layout from the value's type. Ranged values and
 * choice lists become nested objects built by reflection over their properties, parameter lists
 * become arrays of objects, numbers and booleans are written bare, and everything else becomes a
 * quoted string. Each level writes a comma after every entry and then removes the last comma in
 * its own buffer, so the final entry of each object or array has none.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.ParameterModels;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigHelper
{
    /// <summary>
    /// Writes sections as indented JSON-like text by string concatenation; names and string values
    /// have their backslashes and double quotes escaped.
    /// </summary>
    public class FormatSerializableParameter
    {
        /// <summary>
        /// One indent level of four spaces; each nesting level adds another copy to fillStr.
        /// </summary>
        private readonly string _emptyStr;

        public FormatSerializableParameter()
        {
            _emptyStr = "    ";
        }
        public string WriteSectionsFormat(List<ISerializableParameterSection> sections)
        {
            if (sections == null) throw new ArgumentNullException(nameof(sections));
            var formatBuilder = new StringBuilder();
            formatBuilder.AppendLine("{");
            foreach (var section in sections)
            {
                // The cast requires every section to be the concrete SerializableParameterSection
                // type, otherwise InvalidCastException is thrown; sections are written one indent
                // deep.
                var sectionStr = WriteSectionFormat((SerializableParameterSection)section, _emptyStr);
                formatBuilder.Append(sectionStr);
            }

            // Each section's text ends with "}," so the last comma in the whole buffer is the one
            // after the final section; with two sections, A keeps its "}," and B ends as "}"
            // before the outer brace.
            formatBuilder.Remove(formatBuilder.ToString().LastIndexOf(','), 1);

            formatBuilder.AppendLine("}");

            var result = formatBuilder.ToString();
            return result;
        }

        private string WriteSectionFormat(SerializableParameterSection section, string fillStr)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            var formatBuilder = new StringBuilder();
            // Indents the name with _emptyStr rather than fillStr; the only caller passes
            // _emptyStr, so both give the same depth.
            formatBuilder.AppendLine(_emptyStr + "\"" + Escape(section.Name) + "\": {");
            // Recorded so the comma trim below can tell whether anything was appended after the
            // header line.
            var headerLength = formatBuilder.Length;

            foreach (var parameter in section.Parameters)
            {
                if (parameter != null)
                {

                    // Parameters sit one level deeper than the section name; each returned string
                    // ends with a comma, and AppendLine adds the line break.
                    formatBuilder.AppendLine(WriteParameterFormat(parameter, fillStr + _emptyStr));
                }
            }

            // Removes the last comma written by the parameters so the final entry has none; a
            // section with no written parameters has none to remove.
            if (formatBuilder.Length > headerLength)
            {
                formatBuilder.Remove(formatBuilder.ToString().LastIndexOf(','), 1);
            }

            formatBuilder.AppendLine(fillStr + "},");
            return formatBuilder.ToString();
        }

        private string WriteParameterFormat(ISerializableParameter parameter, string fillStr)
        {
            string paraStr;
            var formatBuilder = new StringBuilder();
            // Checks run in this order and compare exact types, so a subclass of a range or source
            // type falls through to the quoted-string case; the List<SerializableParameter> test
            // uses is and so also accepts subclasses.
            if (parameter.Value.GetType() == typeof(LongRangeValue) || parameter.Value.GetType() == typeof(IntRangeValue))
            {
                var rangeStr = RangeValueFormatString(parameter.Value, fillStr + _emptyStr);
                formatBuilder.AppendLine(fillStr + "\"" + Escape(parameter.Name) + "\": {");
                formatBuilder.Append(rangeStr);
                // Composite entries end with "}," or "]," and no line break, because the caller's
                // AppendLine supplies it.
                formatBuilder.Append(fillStr + "},");
                paraStr = formatBuilder.ToString();
            }
            else if (parameter.Value.GetType() == typeof(SourceValue))
            {
                var rangeStr = SourceValueFormatString(parameter.Value, fillStr + _emptyStr);
                formatBuilder.AppendLine(fillStr + "\"" + Escape(parameter.Name) + "\": {");
                formatBuilder.Append(rangeStr);
                formatBuilder.Append(fillStr + "},");
                paraStr = formatBuilder.ToString();
            }
            else if (parameter.Value.GetType() == typeof(List<ISerializableParameter>))
            {
                var rangeStr = ParameterFormatString((List<ISerializableParameter>)parameter.Value, fillStr + _emptyStr);
                formatBuilder.AppendLine(fillStr + "\"" + Escape(parameter.Name) + "\": [");
                formatBuilder.Append(rangeStr);
                formatBuilder.Append(fillStr + "],");
                paraStr = formatBuilder.ToString();
            }
            else if (parameter.Value is List<SerializableParameter> SerializableParameteritems)
            {
                var rangeStr = ParameterArratFormatString(SerializableParameteritems, fillStr + _emptyStr);
                formatBuilder.AppendLine(fillStr + "\"" + Escape(parameter.Name) + "\": [");
                formatBuilder.Append(rangeStr);
                formatBuilder.Append(fillStr + "],");
                paraStr = formatBuilder.ToString();
            }

            else
                switch (parameter.Value)
                {
                    case int _:
                    case long _:
                        // With fillStr of eight spaces, name Port and value 8080, this gives the
                        // line: "Port": 8080, indented eight spaces.
                        paraStr = fillStr + "\"" + Escape(parameter.Name) + "\": " + parameter.Value.ToString() + ",";
                        break;
                    case bool _:
                        // bool.ToString gives True or False, lowered here to the JSON literals
                        // true and false.
                        paraStr = fillStr + "\"" + Escape(parameter.Name) + "\": " + parameter.Value.ToString().ToLower() + ",";
                        break;
                    default:
                        // All other values are written as escaped quoted strings via ToString.
                        paraStr = fillStr + "\"" + Escape(parameter.Name) + "\": \"" + Escape(parameter.Value.ToString()) + "\",";
                        break;
                }
            return paraStr;
        }
        private string ParameterFormatString(List<ISerializableParameter> parameter, string fillStr)
        {
            var formatBuilder = new StringBuilder();
            foreach (var parameterList in parameter)
            {
                // Each element's own Value must itself be a List<SerializableParameter>; it is
                // written as one object in the array.
                var parameterStr = ListParameterFormatString((List<SerializableParameter>)parameterList.Value, fillStr + _emptyStr);
                formatBuilder.AppendLine(fillStr + "{");
                formatBuilder.Append(parameterStr);
                formatBuilder.AppendLine(fillStr + "},");
            }

            // Any written element adds far more than one character, so this holds when at least
            // one element was written; the comma removed is the one after the last closing brace.
            if (formatBuilder.Length > 1)
            {
                formatBuilder.Remove(formatBuilder.ToString().LastIndexOf(','), 1);
            }

            return formatBuilder.ToString();
        }

        private string ParameterArratFormatString(List<SerializableParameter> parameter, string fillStr)
        {
            var formatBuilder = new StringBuilder();
            foreach (var parameterList in parameter)
            {
                // Same layout as ParameterFormatString, but the outer list holds
                // SerializableParameter entries directly.
                var parameterStr = ListParameterFormatString((List<SerializableParameter>)parameterList.Value, fillStr + _emptyStr);
                formatBuilder.AppendLine(fillStr + "{");
                formatBuilder.Append(parameterStr);
                formatBuilder.AppendLine(fillStr + "},");
            }

            if (formatBuilder.Length > 1)
            {
                formatBuilder.Remove(formatBuilder.ToString().LastIndexOf(','), 1);
            }

            return formatBuilder.ToString();
        }

        private string ArrayParameterToString(ISerializableParameter parameter)
        {
            if (parameter.Value is List<SerializableParameter> itemlist)
            {
                foreach (var item in itemlist)
                {
                    WriteParameterFormat(item, _emptyStr);
                }
            }

            return parameter.Value.ToString();

        }

        private string ListParameterFormatString(List<SerializableParameter> items, string fillStr)
        {
            var formatBuilder = new StringBuilder();
            foreach (var item in items)
            {
                // Entries with a null name or value are dropped without a placeholder; every kept
                // value is quoted, so a number here comes out as a string such as "5".
                if (item.Name != null && item.Value != null)
                {
                    var itemStr = fillStr + "\"" + Escape(item.Name) + "\": \"" + Escape(item.Value.ToString()) + "\",";
                    formatBuilder.AppendLine(itemStr);
                }
            }
            // With no written entries there is no comma to remove.
            if (formatBuilder.Length > 0)
            {
                formatBuilder.Remove(formatBuilder.ToString().LastIndexOf(','), 1);
            }
            return formatBuilder.ToString();
        }

        private string RangeValueFormatString(object range, string fillStr)
        {
            // Reads each public property of the range object and writes names unescaped and values
            // unquoted, which suits numeric bounds; MinValue 1, MaxValue 10 and DefaultValue 5
            // give three such lines, and the last one loses its comma.
            var properInfos = range.GetType().GetProperties();
            var formatBuilder = new StringBuilder();
            foreach (var properInfo in properInfos)
            {
                var value = properInfo.GetValue(range, null);
                formatBuilder.AppendLine($"{fillStr}\"{properInfo.Name}\": {value},");
            }
            formatBuilder.Remove(formatBuilder.ToString().LastIndexOf(','), 1);
            return formatBuilder.ToString();
        }

        private string SourceValueFormatString(object source, string fillStr)
        {
            var properInfos = source.GetType().GetProperties();
            var formatBuilder = new StringBuilder();
            foreach (var properInfo in properInfos)
            {
                var value = properInfo.GetValue(source, null);

                // Only a property whose runtime type is exactly List<object> is written as an
                // array, with each item as an escaped, quoted string.
                if (value.GetType() == typeof(List<object>))
                {
                    formatBuilder.AppendLine($"{fillStr}\"{properInfo.Name}\": [");
                    foreach (var listValue in (List<object>)value)
                    {
                        formatBuilder.AppendLine($"{fillStr + _emptyStr}\"{Escape(listValue.ToString())}\",");
                    }
                    // Only a written item leaves a comma to strip.
                    if (((List<object>)value).Count > 0)
                    {
                        formatBuilder.Remove(formatBuilder.ToString().LastIndexOf(','), 1);
                    }
                    formatBuilder.AppendLine($"{fillStr}],");
                }
                else
                {
                    formatBuilder.AppendLine($"{fillStr}\"{properInfo.Name}\": \"{Escape(value)}\",");

                }
            }
            // Strips the last comma in this buffer, which follows either the last plain property
            // or the closing bracket of a list written last.
            if (formatBuilder.ToString().Contains(","))
            {
                formatBuilder.Remove(formatBuilder.ToString().LastIndexOf(','), 1);
            }

            return formatBuilder.ToString();
        }

        /// <summary>
        /// Doubles each backslash and puts one before each double quote, so a name or string
        /// written between quotes reads back as it was: C:\a "b" is written as C:\\a \"b\".
        /// </summary>
        private static string Escape(object text)
        {
            return Convert.ToString(text).Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
