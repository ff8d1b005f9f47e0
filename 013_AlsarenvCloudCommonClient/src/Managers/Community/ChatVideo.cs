/*
 * Base for one member's video stream in a chat room, identified by room and subscriber ids.
 * Subclasses override Start and Stop, which do nothing here. They raise StatusChanged and
 * VideoFrameReceived through the protected On helpers, since C# events can only be invoked from
 * their declaring class. The manager lookups are resolved once from AppManager in the constructor,
 * and GetMemberNameById uses them to find and keep display names current.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Timers;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public abstract class ChatVideo
    {
        protected bool _stopped;
        protected readonly IPlatformManager PlatformManager;

        private readonly ILocalDataManager _localDataManger;
        private readonly IAccountManager _accountManager;
        private readonly IContactsManager _contactsManager;

        public event EventHandler<LiveStatusData> StatusChanged;

        public event EventHandler<VideoFrameData> VideoFrameReceived;

        public string RoomId { get; }

        public string Description { get; set; }

        public string ChatSubscriberId { get; }

        /// <summary>The member sends audio only (no frames are expected).</summary>
        public bool OnlyAudio { get; protected set; }

        public ChatVideo(string roomId,string subscriberId, string desc)
        {
            this.RoomId = roomId;
            this.Description = desc;
            this.ChatSubscriberId = subscriberId;

            this.PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _localDataManger = AppManager.Instance.GetManager<ILocalDataManager>();
            this._accountManager = AppManager.Instance.GetManager<IAccountManager>();
            this._contactsManager = AppManager.Instance.GetManager<IContactsManager>();
        }

        /// <summary>
        /// The base version ignores forceExecute; only overrides can give it meaning.
        /// </summary>
        public virtual void Start(bool forceExecute=false)
        {
        }
        protected void OnVideoFrameReceived(object sender, VideoFrameData e)
        {
            VideoFrameReceived?.Invoke(sender, e);
        }
        protected void OnStatusChanged(object sender, LiveStatusData e)
        {
            StatusChanged?.Invoke(sender, e);
        }
        public virtual void Stop()
        {
        }

        /// <summary>
        /// Resolves a display name: the current account's name if the id is its own, otherwise the
        /// first contact with that id. If the table whose id equals roomId holds a stored member
        /// with this id, a non-empty resolved name that differs is written back and the stored name
        /// is returned. Otherwise the resolved name is returned, or an empty string when nothing
        /// matched. Example: a contact named "Ann" whose stored member name is "Anne" updates the
        /// store to "Ann" and returns "Ann".
        /// </summary>
        protected string GetMemberNameById(string roomId,string id)
        {
            var memberName = string.Empty;
            var currentUser = _accountManager.CurrentAccountDetail;
            if(currentUser.Id == id)
            {
                memberName = currentUser.DisplayName;
            }
            else
            {
                var addr = this._contactsManager.ContactsAddresses.FirstOrDefault(m => m.Id == id);
                if (addr != null)
                {
                    memberName = addr.DisplayName;
                }
            }
            var member = this._localDataManger.GetMany<LocalTableMember>(m => m.TableId == roomId).FirstOrDefault(x => x.MemberId == id);
            if (member != null)
            {
                if(!string.IsNullOrEmpty(memberName) && member.MemberName!=memberName)
                {
                    member.MemberName = memberName;
                    this._localDataManger.Store<LocalTableMember>(member);
                }
                // With an empty resolved name, the stored name is returned unchanged.
                return member.MemberName;
            }
            return memberName;
        }
    }
}
