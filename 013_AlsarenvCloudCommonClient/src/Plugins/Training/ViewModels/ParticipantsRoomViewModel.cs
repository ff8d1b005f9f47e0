/*
 * Keeps an observable copy of the small-class manager's participant list. The constructor copies
 * the current members and subscribes to ParticipantMemberChanged. Each change first removes and
 * then adds members, matched by Id. All changes to Members go through Invoke, which uses the main
 * dispatcher when there is one and otherwise runs the change at once. The local terminal flag is
 * set from outside and is reset, along with the list, when the room is cleared.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// The members of a small-class training meeting (of ParticipantCourseLivePageViewModel):
    /// mirrors ISmallClassTrainingManager.ParticipantMembers, marks whether this device shares its terminal, and is
    /// cleared when the meeting ends.
    /// </summary>
    public class ParticipantsRoomViewModel : ViewModel
    {
        private readonly ISmallClassTrainingManager _manager;
        private readonly IPlatformManager _platformManager;
        private bool _isLocalTerminalLive;

        public ParticipantsRoomViewModel()
        {
            _manager = AppManager.Instance.GetManager<ISmallClassTrainingManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Members = new ObservableCollection<ParticipantMember>();
            // A missing manager leaves Members empty and never updated, since no handler is
            // attached either.
            if (_manager?.ParticipantMembers != null)
            {
                foreach (var member in _manager.ParticipantMembers.ToList())
                {
                    Members.Add(member);
                }
            }
            if (_manager != null)
            {
                _manager.ParticipantMemberChanged += OnParticipantMemberChanged;
            }
        }

        public ObservableCollection<ParticipantMember> Members { get; }

        /// <summary>True while this device's terminal is shared into the meeting.</summary>
        public bool IsLocalTerminalLive
        {
            get => _isLocalTerminalLive;
            private set { if (_isLocalTerminalLive != value) { _isLocalTerminalLive = value; OnPropertyChanged(() => IsLocalTerminalLive); } }
        }

        /// <summary>This device starts (true) or stops (false) sharing its terminal.</summary>
        public void InvokeLocalMemeberTerminalLive(bool isLive)
        {
            IsLocalTerminalLive = isLive;
        }

        /// <summary>The meeting ended: no members, nothing shared.</summary>
        public void ClearParticipantsRoomData()
        {
            Invoke(() => Members.Clear());
            // Clearing does not unsubscribe, so later manager changes can refill the list; only
            // DoDispose detaches.
            IsLocalTerminalLive = false;
        }

        private void OnParticipantMemberChanged(object sender, CollectionChangedArgs<ParticipantMember> e)
        {
            Invoke(() =>
            {
                // Removals run first and match by Id, not by reference. A member reported as both
                // removed and added in one change therefore ends up present once, as the newly
                // added object. Null item lists count as empty.
                foreach (var removed in e.RemovedItems ?? Enumerable.Empty<ParticipantMember>())
                {
                    var existing = Members.FirstOrDefault(m => m.Id == removed.Id);
                    if (existing != null)
                    {
                        Members.Remove(existing);
                    }
                }
                foreach (var added in e.AddedItems ?? Enumerable.Empty<ParticipantMember>())
                {
                    // An Id already present keeps its existing object, and the added one is
                    // ignored.
                    if (!Members.Any(m => m.Id == added.Id))
                    {
                        Members.Add(added);
                    }
                }
            });
        }

        private void Invoke(Action action)
        {
            if (_platformManager?.MainDispatcher != null)
            {
                _platformManager.MainDispatcher.Invoke(action);
            }
            else
            {
                // Without a dispatcher the change runs on the calling thread, which may be the
                // thread that raised the manager's event.
                action();
            }
        }

        protected override void DoDispose()
        {
            if (_manager != null)
            {
                _manager.ParticipantMemberChanged -= OnParticipantMemberChanged;
            }
            base.DoDispose();
        }
    }
}
