/*
 * Wraps a list of report titles for storage; only Titles is a data member, and Id is never
 * assigned and is ignored.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report
{
    [DataContract]
    public class ReportTitleInfo : IFileStorage
    {
        [DataMember]
        public IList<string> Titles { get; set; }

        [IgnoreDataMember]
        public string Id { get; }

        public ReportTitleInfo(IList<string> titles)
        {
            // Keeps the given list itself, so later changes to that list show here.
            Titles = titles;
        }
    }
}
