/*
 * Holds the criteria for filtering consultation records: a keyword, a date window, and checkable
 * option lists of superior and lower hospitals. The constructor subscribes to
 * IAccountManager.AccountDetailUpdated. Each update rebuilds the hospital options from the current
 * account's hospital info and raises DataUpdated. Selected hospital IDs are read live from the
 * options' IsSelected flags. Dispose must be called to remove the event subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation
{
    public class AppointmentFilter : IClientConsultationRecordFilter
    {
        private readonly IAccountManager _accountManager;

        public AppointmentFilter()
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountManager.AccountDetailUpdated += OnAccountDetailUpdated;

            SuperiorHospitals = new List<OrgainzationOption>();
            LowerHospitals = new List<OrgainzationOption>();

            // Start with empty option lists and the default keyword and date window until account
            // details arrive.
            Reset();
        }

        private void OnAccountDetailUpdated(object sender, AccountDetailUpdatedArgs e)
        {
            // Without hospital info the event is ignored: the lists stay as they were and
            // DataUpdated does not fire.
            if (_accountManager.CurrentAccountDetail?.HospitalInfo != null)
            {
                // A UnionDoctor account keeps its previous superior list, which is empty unless it
                // was filled before the role changed.
                if (_accountManager.CurrentAccountDetail?.ConsultationRoleType != ConsultationRoleType.UnionDoctor)
                {
                    SuperiorHospitals = _accountManager.CurrentAccountDetail.HospitalInfo.SuperiorHospitals
                        .Select(h => new OrgainzationOption(new OrganizationInfo(h.Id, h.Name))).ToList();
                }
                
                // Rebuilding creates new option objects, so any earlier IsSelected choices are
                // lost.
                LowerHospitals = _accountManager.CurrentAccountDetail.HospitalInfo.LowerHospitals
                    .Select(h => new OrgainzationOption(new OrganizationInfo(h.Id, h.Name))).ToList();

                DataUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        public DateTime StartDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public event EventHandler DataUpdated;

        public string Keyword { get; set; }
        /// <summary>
        /// These are evaluated on every read, so they always reflect the current IsSelected states.
        /// </summary>
        public IReadOnlyList<string> SuperiorHospitalIds => SuperiorHospitals.Where(x => x.IsSelected).Select(x => x.Id).ToList();
        public IReadOnlyList<string> LowerHospitalIds => LowerHospitals.Where(x => x.IsSelected).Select(x => x.Id).ToList();

        public List<OrgainzationOption> SuperiorHospitals { get; private set; }

        public List<OrgainzationOption> LowerHospitals { get; private set; }

        public bool? IsCreateTime { get; set; }

        public void Reset()
        {
            Keyword = string.Empty;
            // If today is day D, the window runs from midnight of D−30 to 23:59:59 on D+30; Reset
            // does not clear IsCreateTime or the hospital selections.
            StartDateTime = DateTime.Today.AddDays(-30).Date;
            EndDateTime = DateTime.Today.AddDays(30).AddHours(23).AddMinutes(59).AddSeconds(59);
        }

        public void Dispose()
        {
            // Detaches the handler added in the constructor so that the account manager no longer
            // holds on to this filter.
            _accountManager.AccountDetailUpdated -= OnAccountDetailUpdated;
        }
    }
}
