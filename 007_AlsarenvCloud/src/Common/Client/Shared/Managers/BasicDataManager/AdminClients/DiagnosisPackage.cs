/*
 * Plain data holder for a diagnosis package, its creating admin, its diagnosis items and a
 * selection flag.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    public class DiagnosisPackage : IDiagnosisPackage
    {
        public string Id { get; set; }
        public DateTime CreateTime { get; set; }
        public IAccountInfo CreateAdmin { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ICollection<IDiagnosisItem> DiagnosisItems { get; set; }
        public bool IsSelected { get; set; }
    }
}
