/*
 * Free-text remark fields attached to a terminal, with a keyword search and a hyphen-joined
 * display name.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    public class TerminalRemark
    {
        public string Country { get; set; }

        public string Province { get; set; }

        public string AgentName { get; set; }

        public string HospitalName { get; set; }

        public string OtherRemark { get; set; }

        public bool Contains(string keyword)
        {
            // Each field is lowercased but the keyword is not, so callers must pass it in
            // lowercase: field "Ab" matches "ab" but not "Ab". Null fields never match.
            return Country?.ToLower().Contains(keyword) == true || Province?.ToLower().Contains(keyword) == true || AgentName?.ToLower().Contains(keyword) == true
                   || HospitalName?.ToLower().Contains(keyword) == true || OtherRemark?.ToLower().Contains(keyword) == true;
        }

        public string DisplayName
        {
            get
            {
                // Trims each field, drops null or empty ones and joins the rest, so " A", null,
                // "B" gives "A-B"; if every field is empty, the result is an empty string.
                var list = new List<string> { Country?.Trim(), Province?.Trim(), AgentName?.Trim(), HospitalName?.Trim(), OtherRemark?.Trim() };
                list.RemoveAll(x => string.IsNullOrEmpty(x));
                return string.Join("-", list);
            }
        }
    }
}
