/*
 * Base for list filters over the account's organizations and terminals. It keeps two observable
 * option lists, rebuilds them from the account manager on Reset or when the assigned terminals
 * change, and keeps the terminal list in step as organizations are selected or deselected. Changes
 * to either list are forwarded through OrganizationOptionsChanged and TerminalOptionsChanged, and
 * the selected ids and descriptions are read as snapshots. Paging uses StartIndex with a page size
 * of 20, or 30 on a PersonalComputer login. Subclasses call InternalExecute to raise
 * InternalExecuted, and Dispose detaches the filter from the account manager's event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Models
{
    internal abstract class AssignedTerminalsFilter : IAssignedTerminalsFilter
    {
        public event EventHandler InternalExecuted;
        public event EventHandler<CollectionChangedArgs<OrgainzationOption>> OrganizationOptionsChanged;
        public event EventHandler<CollectionChangedArgs<TerminalOption>> TerminalOptionsChanged;

        private readonly IAccountManager _accountManager;
        /// <summary>
        /// Both lists are empty after construction. RestAssignTerminals fills them, and it is
        /// reached through Reset/SetDefaults or the account manager's TerminalsChanged event.
        /// </summary>
        private NotificationList<OrgainzationOption> _organizationInfos;
        private NotificationList<TerminalOption> _terminalInfos;

        public string Keyword { get; set; }
        public int StartIndex { get; set; }
        /// <summary>
        /// Page size. The field initializer sets 20 and the constructor raises it to 30 for a
        /// PersonalComputer login; a readonly field may still be assigned in the constructor body.
        /// </summary>
        public int Count
        {
            get { return _defaultRecordCount; }
        }

        /// <summary>
        /// Each read builds a new list of the currently selected options, so callers get a snapshot
        /// that later selection changes do not alter; the three properties below work the same way.
        /// </summary>
        public IEnumerable<string> OrganizationIds =>
            _organizationInfos.Where(x => x.IsSelected).Select(x => x.Id).ToList();

        public IEnumerable<string> TerminalIds => _terminalInfos.Where(x => x.IsSelected).Select(x => x.Id).ToList();


        public IEnumerable<string> OrganizationDescriptions =>
            _organizationInfos.Where(x => x.IsSelected).Select(x => x.Description).ToList();

        public IEnumerable<string> TerminalDescriptions
            => _terminalInfos.Where(x => x.IsSelected).Select(x => x.Description).ToList();


        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        private readonly int _defaultRecordCount = 20;

        protected AssignedTerminalsFilter()
        {
            _organizationInfos = new NotificationList<OrgainzationOption>(OnOrganizationCollectionChangedCallback);
            _terminalInfos = new NotificationList<TerminalOption>(OnTerminalCollectionChangedCallback);
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            // This subscription lasts until Dispose removes it, and until then the account
            // manager's event keeps the filter reachable.
            _accountManager.TerminalsChanged += OnAssignedTerminalsChanged;

            IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            if (platformManager.LoginSource == Protocol.Infrastructures.LoginSource.PersonalComputer)
            {
                _defaultRecordCount = 30;
            }
        }

        private void OnTerminalCollectionChangedCallback(object sender,
            CollectionChangedArgs<TerminalOption> collectionChangedArgs)
        {
            OnTerminalOptionsChanged(collectionChangedArgs);
        }

        private void OnOrganizationCollectionChangedCallback(object sender,
            CollectionChangedArgs<OrgainzationOption> collectionChangedArgs)
        {
            OnOrganizationOptionsChanged(collectionChangedArgs);
        }

        /// <summary>
        /// Any change to the account's terminals rebuilds both option lists from scratch. Earlier
        /// selections are therefore lost, and every option starts selected again.
        /// </summary>
        private void OnAssignedTerminalsChanged(object sender, EventArgs e)
        {
            RestAssignTerminals();
        }

        /// <summary>
        /// Lets subclasses announce that the filter has run; OnInternalExecuted logs the notice and
        /// raises the event.
        /// </summary>
        protected void InternalExecute()
        {
            OnInternalExecuted();
        }

        /// <summary>
        ///     重置
        /// </summary>
        public void Reset()
        {
            // Goes through the virtual SetDefaults, so subclass overrides take part in a reset.
            SetDefaults();
        }

        /// <summary>
        ///     设定默认值
        /// </summary>
        protected virtual void SetDefaults()
        {
            // Only Keyword, StartIndex and the option lists are reset here. StartTime and EndTime
            // keep their values unless a subclass override sets them.
            Keyword = string.Empty;
            StartIndex = 0;

            RestAssignTerminals();
        }

        /// <summary>
        /// Rebuilds both lists inside LockOnCollectionChanged scopes. Organization options are
        /// replaced one by one, and terminals are cleared and re-added with the newest CreateTime
        /// first. New options start selected, so after a rebuild every organization and terminal
        /// counts as chosen.
        /// </summary>
        private void RestAssignTerminals()
        {
            using (_organizationInfos.LockOnCollectionChanged())
            {
                // The removal loop walks a ToList copy so the list is not changed under its own
                // enumerator. Each old option is unhooked first, so its later selection changes no
                // longer edit the terminal list.
                List<OrgainzationOption> removedOption = _organizationInfos.ToList();
                foreach (var orgOption in removedOption)
                {
                    orgOption.SelectedChanged -= OrgOnSelectedChanged;
                    _organizationInfos.Remove(orgOption);
                }

                var organizationInfos = _accountManager.Organizations.ToList();

                foreach (OrganizationInfo organizationInfo in organizationInfos)
                {
                    OrgainzationOption orgainzationOption = new OrgainzationOption(organizationInfo);
                    orgainzationOption.SelectedChanged += OrgOnSelectedChanged;
                    _organizationInfos.Add(orgainzationOption);
                }
            }


            using (_terminalInfos.LockOnCollectionChanged())
            {
                // Terminal options carry no handlers from this class, so a plain Clear is enough
                // here.
                _terminalInfos.Clear();

                // Example: terminals created on days 1, 3 and 2 are listed as 3, 2, 1.
                var terminalInfos = _accountManager.Terminals
                    .OrderByDescending(t => t.CreateTime)
                    .ToList();
                
                foreach (TerminalInfo terminalInfo in terminalInfos)
                {
                    _terminalInfos.Add(new TerminalOption(terminalInfo));
                }
            }
        }

        /// <summary>
        /// Keeps the terminal list in step with one organization's selection. Selecting it adds
        /// that organization's terminals and deselecting it removes them, all inside one
        /// LockOnCollectionChanged scope.
        /// </summary>
        private void OrgOnSelectedChanged(object sender, EventArgs eventArgs)
        {
            OrgainzationOption orgOption = sender as OrgainzationOption;

            if (orgOption != null)
            {
                using (_terminalInfos.LockOnCollectionChanged())
                {
                    if (orgOption.IsSelected)
                    {
                        // Terminals that are already listed are skipped, so no duplicate options
                        // are added.
                        var containTers = _accountManager.Terminals.Where(x => x.OrganizationId == orgOption.Id)
                            .ToList();

                        foreach (var ter in containTers)
                        {
                            if (_terminalInfos.All(t => t.Id != ter.Id))
                            {
                                // Re-added terminals go to the end of the list. After an
                                // organization is deselected and selected again, its terminals
                                // therefore no longer follow the CreateTime order.
                                _terminalInfos.Add(new TerminalOption(ter));
                            }
                        }
                    }
                    else
                    {
                        // Example: deselecting organization A with terminals t1 and t2 removes
                        // both options. Only the first option matching each id is removed, and ids
                        // not in the list are ignored.
                        var containTers = _accountManager.Terminals.Where(x => x.OrganizationId == orgOption.Id)
                            .ToList();
                        foreach (var ter in containTers)
                        {
                            var find = _terminalInfos.FirstOrDefault(x => x.Id == ter.Id);
                            if (find != null)
                            {
                                _terminalInfos.Remove(find);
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
        /// Only the account manager subscription is released here; the option lists and the
        /// handlers on organization options are left as they are.
        /// </summary>
        public virtual void Dispose()
        {
            _accountManager.TerminalsChanged -= OnAssignedTerminalsChanged;
        }

        protected virtual void OnInternalExecuted()
        {
            // Logs the concrete subclass name before raising the event.
            Logger.WriteLineVerbose("Filter " + GetType().Name + " InternalExecuted");
            InternalExecuted?.Invoke(this, EventArgs.Empty);
        }
    }
}
