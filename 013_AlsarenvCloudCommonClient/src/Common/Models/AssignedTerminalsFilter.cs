/*
 * Abstract filter that keeps two observable option lists, organizations and terminals, and exposes
 * the selected options as ids and descriptions, together with a keyword, a time range and paging.
 * Organization options come from the account manager's organizations merged with organizations
 * found in screenshot records. Terminal options come from the account's terminals, and toggling an
 * organization option adds or removes that organization's terminals. Changes to either list are
 * re-raised through OrganizationOptionsChanged and TerminalOptionsChanged. The constructor leaves
 * both lists empty; they fill on Reset or when the account's terminals or the screenshot records
 * change.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

#endregion

namespace Alsaren.vCloud.Common.Client.Common.Models
{
    internal abstract class AssignedTerminalsFilter : IAssignedTerminalsFilter, IDisposable
    {
        private readonly IAccountManager _accountManager;

        private readonly IvCloudClientManager _vCloudClientManager;

        /// <summary>
        /// Page size that Count returns: 20 by default, raised to 30 in the constructor when the
        /// login source is FirstAidDevice.
        /// </summary>
        private readonly int _defaultRecordCount = 20;

        private NotificationList<OrgainzationOption> _organizationInfos;

        private NotificationList<TerminalOption> _terminalInfos;

        /// <summary>
        /// Organizations from the previous FindScreenshotOrganization result. The next screenshot
        /// update compares against this list to drop options whose organization no longer appears.
        /// </summary>
        private List<OrganizationInfo> OldOrganizationInfos;

        protected AssignedTerminalsFilter()
        {
            // Each list reports its own changes through the callback given here, and the callback
            // re-raises them as this filter's public events.
            _organizationInfos = new NotificationList<OrgainzationOption>(OnOrganizationCollectionChangedCallback);
            _terminalInfos = new NotificationList<TerminalOption>(OnTerminalCollectionChangedCallback);
            // Both managers are fetched from AppManager and subscribed to at once, so they must
            // already be available when a subclass is constructed.
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountManager.TerminalsChanged += OnAssignedTerminalsChanged;

            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            // This handler is detached in Dispose, like TerminalsChanged.
            _vCloudClientManager.AssignTerminal.ScreenshotRecordChanged += OnScreenshotRecordChanged;

            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            if (platformManager.LoginSource == LoginSource.FirstAidDevice)
            {
                _defaultRecordCount = 30;
            }
        }

        private void OnTerminalCollectionChangedCallback(object sender, CollectionChangedArgs<TerminalOption> collectionChangedArgs)
        {
            OnTerminalOptionsChanged(collectionChangedArgs);
        }

        private void OnOrganizationCollectionChangedCallback(object sender, CollectionChangedArgs<OrgainzationOption> collectionChangedArgs)
        {
            OnOrganizationOptionsChanged(collectionChangedArgs);
        }

        private void OnAssignedTerminalsChanged(object sender, EventArgs e)
        {
            RestAssignTerminals();
        }

        /// <summary>
        /// Gives subclasses a way to raise InternalExecuted; it goes through the virtual
        /// OnInternalExecuted, so overrides can add to it.
        /// </summary>
        protected void InternalExecute()
        {
            OnInternalExecuted();
        }

        public string Keyword { get; set; }

        /// <summary>
        /// Paging offset; SetDefaults sets it back to 0, and Count gives the page size.
        /// </summary>
        public int StartIndex { get; set; }

        public int Count => _defaultRecordCount;

        public event EventHandler InternalExecuted;

        public event EventHandler<CollectionChangedArgs<OrgainzationOption>> OrganizationOptionsChanged;

        public event EventHandler<CollectionChangedArgs<TerminalOption>> TerminalOptionsChanged;

        /// <summary>
        /// These four properties filter on IsSelected when they are read and return a new list each
        /// time, so a caller's copy does not follow later selection or list changes.
        /// </summary>
        public IEnumerable<string> OrganizationIds => _organizationInfos.Where(x => x.IsSelected).Select(x => x.Id).ToList();

        public IEnumerable<string> TerminalIds => _terminalInfos.Where(x => x.IsSelected).Select(x => x.Id).ToList();

        public IEnumerable<string> OrganizationDescriptions => _organizationInfos.Where(x => x.IsSelected).Select(x => x.Description).ToList();

        public IEnumerable<string> TerminalDescriptions => _terminalInfos.Where(x => x.IsSelected).Select(x => x.Description).ToList();

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public void Reset()
        {
            SetDefaults();
        }

        /// <summary>
        /// An override that skips the base call leaves the keyword, start index and option lists
        /// unchanged when Reset runs.
        /// </summary>
        protected virtual void SetDefaults()
        {
            Keyword = string.Empty;
            StartIndex = 0;
            RestAssignTerminals();
        }

        /// <summary>
        /// Merges organizations from screenshot records into the organization options. First, each
        /// organization in the previous result that is missing from the new one loses its option;
        /// then each new organization without an option gets one, selected by default. Example: old
        /// result {A, B} and new {B, C}: A's option is removed, B's is kept, and C's is added.
        /// </summary>
        private void OnScreenshotRecordChanged(object sender, EventArgs e)
        {
            // Errors are logged rather than thrown, so a failure here neither reaches the event
            // raiser nor stops RestAssignTerminals from rebuilding the terminal list.
            try
            {
                using (_organizationInfos.LockOnCollectionChanged())
                {
                    var recordedOrganizations = _vCloudClientManager.FindScreenshotOrganization();
                    if (OldOrganizationInfos != null)
                    {
                        foreach (var oldOrganizationInfo in OldOrganizationInfos)
                        {
                            var oldOrgOption = _organizationInfos.FirstOrDefault(x => x.Id == oldOrganizationInfo.Id);
                            var newOrganizationInfo = recordedOrganizations.FirstOrDefault(x => x.Id == oldOrganizationInfo.Id);
                            if (oldOrgOption != null && newOrganizationInfo == null)
                            {
                                // The handler is detached before removal, so a removed option can
                                // no longer add or remove terminals when its selection changes.
                                oldOrgOption.SelectedChanged -= OrgOnSelectedChanged;
                                _organizationInfos.Remove(oldOrgOption);
                            }
                        }
                    }

                    foreach (var organizationInfo in recordedOrganizations)
                    {
                        var orgOption = _organizationInfos.FirstOrDefault(x => x.Id == organizationInfo.Id);
                        if (orgOption == null)
                        {
                            orgOption = new OrgainzationOption(organizationInfo);
                            orgOption.SelectedChanged += OrgOnSelectedChanged;
                            _organizationInfos.Add(orgOption);
                        }
                    }

                    // Kept for the removal pass of the next call.
                    OldOrganizationInfos = recordedOrganizations;
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"AssignedTerminalsFilter OnScreenshotRecordChanged error:{exception}");
            }
        }

        /// <summary>
        /// Rebuilds both lists from the account manager. Every organization option is detached and
        /// removed, one is created per account organization, and then screenshot organizations are
        /// merged in. The terminal list is cleared and refilled with all account terminals, newest
        /// CreateTime first. New options start selected, so after a rebuild every organization is
        /// selected and every terminal is listed.
        /// </summary>
        private void RestAssignTerminals()
        {
            // Each lock is held in a using block, so it is released even if the body throws.
            using (_organizationInfos.LockOnCollectionChanged())
            {
                // ToList takes a snapshot, so options can be removed while the loop runs.
                foreach (var organizationInfo in _organizationInfos.ToList())
                {
                    organizationInfo.SelectedChanged -= OrgOnSelectedChanged;
                    _organizationInfos.Remove(organizationInfo);
                }

                foreach (var organizationInfo in _accountManager.Organizations.ToList())
                {
                    var orgOption = new OrgainzationOption(organizationInfo);
                    orgOption.SelectedChanged += OrgOnSelectedChanged;
                    _organizationInfos.Add(orgOption);
                }
                OnScreenshotRecordChanged(null, EventArgs.Empty);
            }
            using (_terminalInfos.LockOnCollectionChanged())
            {
                _terminalInfos.Clear();
                foreach (var terminalInfo in _accountManager.Terminals.OrderByDescending(t => t.CreateTime).ToList())
                {
                    _terminalInfos.Add(new TerminalOption(terminalInfo));
                }
            }
        }

        /// <summary>
        /// Keeps the terminal list in step with the selection of one organization option. Only
        /// terminals known to the account manager are matched, so an organization that comes only
        /// from screenshot records adds or removes nothing.
        /// </summary>
        private void OrgOnSelectedChanged(object sender, EventArgs eventArgs)
        {
            if (sender is OrgainzationOption orgOption)
            {
                using (_terminalInfos.LockOnCollectionChanged())
                {
                    // Re-added terminals are appended at the end, so they lose the newest-first
                    // order that RestAssignTerminals built. Example: the list is T3, T2, T1;
                    // deselecting and then reselecting T2's organization gives T3, T1, T2.
                    if (orgOption.IsSelected)
                    {
                        // Terminals that are already listed are skipped, so no duplicate options
                        // are added.
                        foreach (var x in _accountManager.Terminals.Where(x => x.OrganizationId == orgOption.Id).ToList())
                        {
                            if (_terminalInfos.All(t => t.Id != x.Id))
                            {
                                _terminalInfos.Add(new TerminalOption(x));
                            }
                        }
                    }
                    else
                    {
                        // Deselecting removes every listed terminal of that organization, whether
                        // or not the terminal option itself is selected.
                        foreach (var ter in _accountManager.Terminals.Where(x => x.OrganizationId == orgOption.Id).ToList())
                        {
                            var terOption = _terminalInfos.FirstOrDefault(x => x.Id == ter.Id);
                            if (terOption != null)
                            {
                                _terminalInfos.Remove(terOption);
                            }
                        }
                    }
                }
            }
        }

        protected virtual void OnOrganizationOptionsChanged(CollectionChangedArgs<OrgainzationOption> e)
        {
            OrganizationOptionsChanged?.Invoke(this, e);
        }

        protected virtual void OnTerminalOptionsChanged(CollectionChangedArgs<TerminalOption> e)
        {
            TerminalOptionsChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The account-manager and screenshot-record subscriptions are released here.
        /// </summary>
        public virtual void Dispose()
        {
            // An override that skips base.Dispose leaves both handlers attached, so the managers
            // keep a reference to this filter and keep calling it.
            _accountManager.TerminalsChanged -= OnAssignedTerminalsChanged;
            _vCloudClientManager.AssignTerminal.ScreenshotRecordChanged -= OnScreenshotRecordChanged;
        }

        protected virtual void OnInternalExecuted()
        {
            // The runtime type name is logged, so the entry names the concrete subclass.
            Logger.WriteLineVerbose("Filter " + GetType().Name + " InternalExecuted");
            InternalExecuted?.Invoke(this, EventArgs.Empty);
        }
    }
}
