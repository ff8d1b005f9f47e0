/*
 * Holds one report path entry per organization as a settings parameter and tracks whether that
 * list was edited. ChangeParameterValue loads entries from another instance and records how many
 * it loaded. IsChanged compares the list against that count and against each entry's own flag.
 * SychronizeReportPathInfoes reconciles the entries with the current organization list. Only
 * ReportsPathInfoes is a data member, so the data contract serializer does not write Name or
 * Section.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Parameter
{
    [DataContract]
    public class EnumReportStorageParameter : IParameter
    {
        private int _initializeCount;
        private bool _isChanged;

        public string Name { get; set; }
        public string Section { get; set; }

        [DataMember]
        public List<ReportPathInfo> ReportsPathInfoes { get; private set; }
        
        public bool IsChanged
        {
            get
            {
                // True when any entry reports its own change, or when entries were added or
                // removed since the last load (the count differs from _initializeCount, which is 0
                // on a fresh instance). It is also true once ChangeParameterValue has run, because
                // nothing here clears _isChanged.
                return ReportsPathInfoes.Any(m => m.IsChanged)
                       || ReportsPathInfoes.Count != _initializeCount
                       || _isChanged;
            }
        }

        public EnumReportStorageParameter()
        {
            ReportsPathInfoes = new List<ReportPathInfo>();
        }

        public void ChangeInitialValue()
        {
        }

        public void ChangeSavedValue()
        {
        }

        public void ChangeParameterValue(object value)
        {
            if (!(value is EnumReportStorageParameter enumReportStorageParameter))
                return;
            // Copies the list, so later adds and removes here do not alter the source's list; the
            // ReportPathInfo objects themselves are shared, so an edit to an entry is seen by
            // both.
            ReportsPathInfoes = new List<ReportPathInfo>(enumReportStorageParameter.ReportsPathInfoes);
            _initializeCount = ReportsPathInfoes.Count;
            _isChanged = true;
        }

        public void AddReportParameter(ReportPathInfo parameter)
        {
            ReportsPathInfoes.Add(parameter);
        }

        public void RemoveReportParameter(ReportPathInfo parameter)
        {
            ReportsPathInfoes.Remove(parameter);
        }

        /// <summary>
        /// Keeps entries whose Organization matches an organization Id, drops the rest, and appends
        /// a blank entry for each organization left without one. Example: entries A, B, A with
        /// organizations A, C give entries A, C. The first A claims A, B matches nothing, and the
        /// second A finds A already taken, so it is removed like B.
        /// </summary>
        public void SychronizeReportPathInfoes(IReadOnlyList<OrganizationInfo> organizations)
        {
            var existOrganizations = organizations.ToList();
            // Iterates a snapshot because entries are removed from ReportsPathInfoes inside the
            // loop, which would break enumeration of the live list.
            var existReports = ReportsPathInfoes.ToList();
            foreach (var pathInfo in existReports)
            {
                var organization = existOrganizations.FirstOrDefault(x => x.Id == pathInfo.Organization);
                if (organization != null)
                {
                    // Removing the matched organization lets each organization claim at most one
                    // entry, and what remains afterwards is the set that still needs an entry.
                    existOrganizations.Remove(organization);
                }
                else
                {
                    ReportsPathInfoes.Remove(pathInfo);
                }
            }

            if (existOrganizations.Any())
            {
                foreach (var organization in existOrganizations)
                {
                    // New entries set only Organization and OrganizationName, which leave the
                    // entry's IsChanged false; they count toward the parent's IsChanged only
                    // through the list count.
                    ReportsPathInfoes.Add(new ReportPathInfo
                    {
                        Organization = organization.Id,
                        OrganizationName = organization.DisplayName
                    });
                }
            }
        }
    }
}
