/*
 * Search and display helpers over a terminal's free-text remark fields.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// Free-text remarks about a terminal's location and owner; a field left null is skipped by
    /// Contains and DisplayName.
    /// </summary>
    public class TerminalRemark
    {
        public string Country { get; set; }

        public string Province { get; set; }

        public string AgentName { get; set; }

        public string HospitalName { get; set; }

        public string OtherRemark { get; set; }

        /// <summary>
        /// Fields are lower-cased but the keyword is not, so only a lower-case keyword gives a
        /// case-insensitive match. An empty keyword matches any non-null field.
        /// </summary>
        public bool Contains(string keyword)
        {
            return Country?.ToLower().Contains(keyword) == true || Province?.ToLower().Contains(keyword) == true || AgentName?.ToLower().Contains(keyword) == true || HospitalName?.ToLower().Contains(keyword) == true || OtherRemark?.ToLower().Contains(keyword) == true;
        }

        public string DisplayName
        {
            get
            {
                var val = new System.Collections.Generic.List<string>() {
                    this.Country?.Trim(), this.Province?.Trim(), this.AgentName?.Trim(), this.HospitalName?.Trim(), this.OtherRemark?.Trim() };
                // Fields that are whitespace only become empty after Trim and are dropped. For
                // example, Country "A", Province " " and HospitalName "C" give "A-C".
                val.RemoveAll(x => string.IsNullOrEmpty(x));
                return string.Join("-",val);
            }
        }

    }
}
