/*
 * Re-indents a compact JSON string by walking it one character at a time, with four spaces per
 * nesting level. It tracks whether the cursor is inside a string literal, so brackets, commas and
 * colons inside string values are copied untouched. Whitespace already present in the input is
 * copied as is, so the method expects unindented input such as DataContractJsonSerializer output.
 */
using System;
using System.Linq;
using System.Text;

namespace Alsaren.IUS.Common.Utilities
{
    /// <summary>
    /// JSON格式化
    /// </summary>
    internal class JsonFormatter
    {
        private const string IndentString = "    ";

        /// <summary>
        /// 格式化JSON代码
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns></returns>
        public static string FormatJson(string str)
        {
            int indent = 0;
            bool quoted = false;
            var sb = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                char ch = str[i];
                switch (ch)
                {
                    case '{':
                    case '[':
                        sb.Append(ch);
                        if (!quoted)
                        {
                            sb.AppendLine();
                            // An empty object shows the layout: "{}" becomes "{", a newline, four
                            // spaces, a newline and "}".
                            Enumerable.Range(0, ++indent).ToList().ForEach(item => sb.Append(IndentString));
                        }
                        break;
                    case '}':
                    case ']':
                        if (!quoted)
                        {
                            sb.AppendLine();
                            Enumerable.Range(0, --indent).ToList().ForEach(item => sb.Append(IndentString));
                        }
                        sb.Append(ch);
                        break;
                    case '"':
                        sb.Append(ch);
                        bool escaped = false;
                        int index = i;
                        // A quote counts as escaped only after an odd number of backslashes: after
                        // one backslash it is escaped, while after two the backslashes cancel and
                        // the quote ends the string.
                        while (index > 0 && str[--index] == '\\')
                            escaped = !escaped;
                        if (!escaped)
                            quoted = !quoted;
                        break;
                    case ',':
                        sb.Append(ch);
                        if (!quoted)
                        {
                            sb.AppendLine();
                            Enumerable.Range(0, indent).ToList().ForEach(item => sb.Append(IndentString));
                        }
                        break;
                    case ':':
                        sb.Append(ch);
                        if (!quoted)
                            sb.Append(" ");
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
