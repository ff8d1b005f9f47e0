/*
 * Writes parameter sections out as indented JSON text, built by hand with string builders.
 * WriteSectionsFormat wraps the sections in braces and hands each one to WriteSectionFormat. That
 * method writes every non-null parameter through WriteParameterFormat, which picks a layout from
 * the value's runtime type: range and source objects are read by reflection, lists become arrays
 * of objects, ints, longs and bools are written bare, and anything else is quoted. Every writer
 * ends each entry with a comma and then strips the last one, so the entries come out
 * comma-separated. The indent grows by four spaces per level, passed down as fillStr, and names
 * and string values go through Escape.
 */
namespace Alsaren.IUS.Common.Setting.ConfigHelper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using Alsaren.IUS.Common.Setting.ConfigModel.Serializable;
    using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
    using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels;

    public class FormatSerializableParameter
    {
        /// <summary>
        /// Four spaces, the indent added at each nesting level; each writer passes its caller's
        /// indent plus this string down as fillStr.
        /// </summary>
        private readonly string _emptyStr;
        public FormatSerializableParameter()
        {
            this._emptyStr = "    ";
        }

        /// <summary>
        /// Each element is cast to SerializableParameterSection, so any other implementation raises
        /// InvalidCastException. Worked example: one section "Net" holding int "Port" = 80 produces
        /// the lines {, then     "Net": {, then         "Port": 80, then     }, then }, once the
        /// comma after the last section has been stripped.
        /// </summary>
        public string WriteSectionsFormat(List<ISerializableParameterSection> sections)
        {
            if (sections == null)
            {
                throw new ArgumentNullException(nameof(sections));
            }

            StringBuilder format = new StringBuilder();
            format.AppendLine("{");
            foreach (ISerializableParameterSection section in sections)
            {
                var sectionStr = this.WriteSectionFormat((SerializableParameterSection) section, this._emptyStr);
                format.Append(sectionStr);
            }

            // Each section ends with "}," and nothing carrying a comma follows it, so the last
            // comma in the text is the one after the final section.
            format.Remove(format.ToString().LastIndexOf(','), 1);
            format.AppendLine("}");
            return format.ToString();
        }

        private string WriteSectionFormat(SerializableParameterSection section, string fillStr)
        {
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            StringBuilder sectionFormat = new StringBuilder();
            // The header is indented by _emptyStr rather than fillStr; the only caller passes
            // _emptyStr, so the two match and parameter lines sit one level deeper.
            sectionFormat.AppendLine(this._emptyStr + "\"" + Escape(section.Name) +"\": {");
            var headerLength = sectionFormat.Length;
           
            foreach (ISerializableParameter parameter in section.Parameters)
            {
                if (parameter == null)
                {
                    continue;
                }

                // Parameter strings end with their comma but no newline, so AppendLine supplies
                // the line break.
                sectionFormat.AppendLine(this.WriteParameterFormat(parameter, fillStr + this._emptyStr));
            }

            // Takes the comma off the last parameter line; a section with no non-null parameters
            // has none to take off.
            if (sectionFormat.Length > headerLength)
            {
                sectionFormat.Remove(sectionFormat.ToString().LastIndexOf(','), 1);
            }
            // The section closes with a comma, which the caller strips if this is the last
            // section.
            sectionFormat.AppendLine(fillStr + "},");
            return sectionFormat.ToString();
        }

        private string WriteParameterFormat(ISerializableParameter parameter, string fillStr)
        {
            StringBuilder sb = new StringBuilder();
            string str;

            // Branches are tested in order on the value's runtime type. Range and source objects
            // become nested JSON objects whose property lines are indented one level deeper. The
            // closing brace carries the separating comma and no newline, like every branch here.
            if (parameter.Value.GetType() == typeof(LongRangeValue) ||
                parameter.Value.GetType() == typeof(IntRangeValue))
            {
                string rangeStr = this.RangeValueFormatString(parameter.Value, fillStr + this._emptyStr);
                sb.AppendLine(fillStr + "\"" + Escape(parameter.Name) + "\": {");
                sb.Append(rangeStr);
                sb.Append(fillStr + "},");
                str = sb.ToString();
            }
            else if (parameter.Value.GetType() == typeof(SourceValue))
            {
                string sourceStr = this.SourceValueFormatString(parameter.Value, fillStr + this._emptyStr);
                sb.AppendLine(fillStr + "\"" + Escape(parameter.Name) + "\": {");
                sb.Append(sourceStr);
                sb.Append(fillStr + "},");
                str = sb.ToString();
            }
            
            else if (parameter.Value.GetType() == typeof(List<ISerializableParameter>))
            {
                string objectParameterStr = this.ParameterFormatString((List<ISerializableParameter>) parameter.Value, fillStr + this._emptyStr);
                sb.AppendLine(fillStr + "\"" + Escape(parameter.Name) + "\": [");
                sb.Append(objectParameterStr);
                sb.Append(fillStr + "],");
                str = sb.ToString();
            }
           
            else if (parameter.Value as List<SerializableParameter> != null)
            {
                string arrayParameterStr = this.ParameterArratFormatString((List<SerializableParameter>) parameter.Value, fillStr + this._emptyStr);
                sb.AppendLine(fillStr + "\"" + Escape(parameter.Name) + "\": [");
                sb.Append(arrayParameterStr);
                sb.Append(fillStr + "],");
                str = sb.ToString();
            }
            
            else if (parameter.Value is int || parameter.Value is long)
            {
                str = fillStr + "\"" + Escape(parameter.Name) + "\": " + parameter.Value.ToString() + ",";
            }
            
            else if (parameter.Value is bool)
            {
                str = fillStr + "\"" + Escape(parameter.Name) + "\": " + parameter.Value.ToString().ToLower() + ",";
            }
            else
            {
                // Everything else, including doubles, is written as an escaped quoted string.
                str = fillStr + "\"" + Escape(parameter.Name) + "\": \"" + Escape(parameter.Value) + "\",";
            }

            return str;
        }

        /// <summary>
        /// Each entry's Value is cast to List&lt;SerializableParameter&gt; and written as a brace
        /// block one level deeper, each block ending with "},". The final comma is then stripped so
        /// the blocks are comma-separated. With no entries the builder stays empty, and the length
        /// guard skips the removal.
        /// </summary>
        private string ParameterFormatString(List<ISerializableParameter> parameter, string fillStr)
        {
            StringBuilder example = new StringBuilder();
            foreach (ISerializableParameter parameterSw in parameter)
            {
                string sourceStr = this.ListParameterFormatString((List<SerializableParameter>) parameterSw.Value, fillStr + this._emptyStr);
                example.AppendLine(fillStr + "{");
                example.Append(sourceStr);
                example.AppendLine(fillStr + "},");
            }

            if (example.Length > 1)
            {
                example.Remove(example.ToString().LastIndexOf(','), 1);
            }


            return example.ToString();
        }
        /// <summary>
        /// Same layout as ParameterFormatString, for a list of concrete SerializableParameter
        /// entries.
        /// </summary>
        private string ParameterArratFormatString(List<SerializableParameter> parameter, string fillStr)
        {
            StringBuilder example = new StringBuilder();
            foreach (SerializableParameter parameterSw in parameter)
            {
                string sourceStr = this.ListParameterFormatString((List<SerializableParameter>) parameterSw.Value, fillStr + this._emptyStr);
                example.AppendLine(fillStr + "{");
                example.Append(sourceStr);
                example.AppendLine(fillStr + "},");
            }

            if (example.Length > 1)
            {
                example.Remove(example.ToString().LastIndexOf(','), 1);
            }
            return example.ToString();
        }

        private string ArrayParameterToString(ISerializableParameter parameter)
        {
            if (parameter.Value is List<SerializableParameter> array)
            {
                foreach (SerializableParameter sw in array)
                {
                    this.WriteParameterFormat(sw, this._emptyStr);
                }
            }

            return parameter.Value.ToString();
        }

        /// <summary>
        /// Items with a null name or value are skipped; if every item is skipped, nothing is
        /// written.
        /// </summary>
        private string ListParameterFormatString(List<SerializableParameter> items, string fillStr)
        {
            StringBuilder itemsStr = new StringBuilder();
            foreach (SerializableParameter parameter in items)
            {
                if(parameter.Name == null || parameter.Value == null)
                    continue;

                // Every value is quoted whatever its type, so an int 5 is written as "5".
                string itemStr = fillStr + "\"" + Escape(parameter.Name) + "\": \"" + Escape(parameter.Value) + "\",";
                itemsStr.AppendLine(itemStr);
            }

            if (itemsStr.Length > 0)
            {
                itemsStr.Remove(itemsStr.ToString().LastIndexOf(','), 1);
            }
            return itemsStr.ToString();
        }

        /// <summary>
        /// Writes each public property of the range object as "Name": value, unquoted, in the order
        /// GetProperties returns them. For example, an int range with MinValue 0 gives "MinValue":
        /// 0. The comma after the last property is then removed.
        /// </summary>
        private string RangeValueFormatString(object range, string fillStr)
        {
            PropertyInfo[] properties = range.GetType().GetProperties();
            StringBuilder rangeStr = new StringBuilder();
            foreach (PropertyInfo propertyInfo in properties)
            {
                var value = propertyInfo.GetValue(range, null);
                rangeStr.AppendLine($"{fillStr}\"{propertyInfo.Name}\": {value},");
            }

            rangeStr.Remove(rangeStr.ToString().LastIndexOf(','), 1);
            return rangeStr.ToString();
        }

        private string SourceValueFormatString(object source, string fillStr)
        {
            // A property whose value is exactly List<object> becomes a JSON array of escaped,
            // quoted items. Any other property is written as one escaped, quoted string.
            PropertyInfo[] properties = source.GetType().GetProperties();

            StringBuilder rangeStr = new StringBuilder();

            foreach (PropertyInfo propertyInfo in properties)
            {
                var value = propertyInfo.GetValue(source, null);
                if (value.GetType() == typeof(List<object>))
                {
                    rangeStr.AppendLine(fillStr + "\"" + propertyInfo.Name + "\": [");
                    foreach (object listitem in (List<object>) value)
                    {
                        rangeStr.AppendLine(fillStr + this._emptyStr + "\"" + Escape(listitem) + "\",");
                    }

                    // Only a written item leaves a comma to strip.
                    if (((List<object>) value).Count > 0)
                    {
                        rangeStr.Remove(rangeStr.ToString().LastIndexOf(','), 1);
                    }

                    rangeStr.AppendLine(fillStr + "],");
                }
                
                else
                {
                    rangeStr.AppendLine($"{fillStr}\"{propertyInfo.Name}\": \"{Escape(value)}\",");
                }
            }

            // Guarded because a source object with no properties writes nothing, which leaves no
            // comma to remove.
            if (rangeStr.ToString().Contains(","))
            {
                rangeStr.Remove(rangeStr.ToString().LastIndexOf(','), 1);
            }
            
            return rangeStr.ToString();
        }

        /// <summary>
        /// Doubles each backslash and puts one before each double quote, so a name or string
        /// written between quotes reads back as it was: C:\a "b" is written as C:\\a \"b\".
        /// </summary>
        private static string Escape(object text)
        {
            // Backslashes must be doubled before quotes are escaped. In the other order, the
            // backslash just added before a quote would itself be doubled, and the quote would
            // read back as a backslash followed by a bare quote.
            return Convert.ToString(text).Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
