/*
 * Setting parameter that keeps one report storage path entry per organization. It tracks whether
 * the user changed anything. IsChanged combines three signals: any entry's own flag, a list size
 * different from the count recorded by ChangeParameterValue, and a flag set by that method.
 * SychronizeReportPathInfoes makes the entries match a given organization list by dropping unknown
 * organizations and adding missing ones.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter
{
    [DataContract]
    public class EnumReportStorageParameter : IParameter
    {
        /// <summary>
        /// Starts at 0, so entries added before ChangeParameterValue runs already make IsChanged
        /// true.
        /// </summary>
        private int _initializeCount = 0;
        private bool _isChanged = false;

        public string Name { get; set; }

        public string Section { get; set; }

        [DataMember]
        public List<ReportPathInfo> ReportsPathInfoes { get; private set; }

        /// <summary>
        /// Adding or removing entries after a load changes Count and so marks the parameter as
        /// changed.
        /// </summary>
        public bool IsChanged => ReportsPathInfoes.Any(m => m.IsChanged) || ReportsPathInfoes.Count != _initializeCount || _isChanged;

        public EnumReportStorageParameter()
        {
            ReportsPathInfoes = new List<ReportPathInfo>();
        }

        /// <summary>
        /// Both change hooks are empty here; change tracking relies only on the members used by
        /// IsChanged.
        /// </summary>
        public void ChangeInitialValue()
        {
            return;
        }

        public void ChangeSavedValue()
        {
            return;
        }

        public void ChangeParameterValue(object value)
        {
            if (!(value is EnumReportStorageParameter parameter))
                return;
            // Copies the list itself, but the ReportPathInfo objects are shared with the source
            // parameter.
            ReportsPathInfoes = new List<ReportPathInfo>(parameter.ReportsPathInfoes);
            _initializeCount = ReportsPathInfoes.Count;
            // Once a value has been applied this way, IsChanged stays true, because nothing here
            // resets the flag.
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

        public void SychronizeReportPathInfoes(IReadOnlyList<OrganizationInfo> organizations)
        {
            var organizationInfos = organizations.ToList();
            // Iterates over a snapshot so that entries can be removed from ReportsPathInfoes
            // inside the loop.
            foreach(var pathInfo in ReportsPathInfoes.ToList())
            {
                var isExisted = organizationInfos.FirstOrDefault(x => x.Id == pathInfo.Organization);
                if (isExisted != null)
                {
                    // Matched organizations are struck from the working list, so whatever remains
                    // afterwards is an organization with no entry; a second entry for the same
                    // organization finds no match and is removed.
                    organizationInfos.Remove(isExisted);
                }
                else
                {
                    ReportsPathInfoes.Remove(pathInfo);
                }
            }
            if (organizationInfos.Any())
            {
                foreach (var organization in organizationInfos)
                {
                    // For example, entries {A, B} with organizations {B, C} end as {B, C}: A is
                    // dropped, B is kept with its path, and C is added with Path and IsDefault
                    // unset.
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
