/*
 * Base for one participant's audio or video feed in a room. It holds the room id, the subscriber
 * id, a description and an audio-only flag. The constructor takes the platform, local data,
 * account and contacts managers from AppManager.Instance. Subclasses override Start and Stop to
 * attach to a frame source and re-raise its frames through OnVideoFrameReceived and statuses
 * through OnStatusChanged. GetMemberNameById turns a member id into a display name and keeps the
 * stored room member record in step.
 */
using System;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Community
{
    public abstract class ChatVideo
    {
        /// <summary>
        /// Subclasses set this in Stop, so unsubscribing happens once even if Stop is called again,
        /// for example by a finalizer.
        /// </summary>
        protected bool _stopped;
        protected readonly IPlatformManager PlatformManager;

        private readonly ILocalDataManager _localDataManger;
        private readonly IAccountManager _accountManager;
        private readonly IContactsManager _contactsManager;

        public string RoomId { get; }
        public string Description { get; set; }
        public string ChatSubscriberId { get; }

        public bool OnlyAudio { get; protected set; }
        /// <summary>
        /// Every manager lookup goes through AppManager.Instance, so those managers must be
        /// registered before any video object is created.
        /// </summary>
        public ChatVideo(string roomId, string subscriberId, string desc)
        {
            RoomId = roomId;
            Description = desc;
            ChatSubscriberId = subscriberId;
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _localDataManger = AppManager.Instance.GetManager<ILocalDataManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
        }

        /// <summary>
        /// The default does nothing; subclasses attach to their frame source here.
        /// </summary>
        public virtual void Start(bool forceExecute=false)
        {
        }

        public event EventHandler<LiveStatusData> StatusChanged;
        public event EventHandler<VideoFrameData> VideoFrameReceived;

        protected void OnVideoFrameReceived(object sender, VideoFrameData e ) {
            VideoFrameReceived?.Invoke(sender, e);
        }

        protected void OnStatusChanged(object sender, LiveStatusData e)
        {
            StatusChanged?.Invoke(sender, e);
        }


        /// <summary>
        /// The default does nothing; subclasses detach here and set _stopped.
        /// </summary>
        public virtual void Stop()
        {
            
        }

        /// <summary>
        /// Looks for a fresh name first: the signed-in account when the id is its own, otherwise
        /// the matching contact address. It then checks the stored member row for this room.
        /// </summary>
        protected string GetMemberNameById(string roomId,string id)
        {
            var displayName = string.Empty;
            var mineInfo = _accountManager.CurrentAccountDetail;
            if (mineInfo.Id == id)
            {
                displayName=mineInfo.DisplayName;
            }
            else
            {
                var memberAddress = _contactsManager.ContactsAddresses.FirstOrDefault(m => m.Id == id);
                if (memberAddress != null)
                {
                    displayName=memberAddress.DisplayName;
                }
            }
            // If a stored row exists, its name is what gets returned. A non-empty fresh name that
            // differs is saved into the row first.
            var members = _localDataManger.GetMany<LocalTableMember>(m => m.TableId == roomId);
            var member = members.FirstOrDefault(x => x.MemberId == id);
            if (member != null)
            {
                // Example: contact name Ann and stored name A saves Ann and returns Ann. With no
                // account or contact match, the stored A is returned. With no row either, the
                // result is an empty string.
                if (!string.IsNullOrEmpty(displayName) && member.MemberName != displayName)
                {
                    member.MemberName=displayName;
                    _localDataManger.Store(member);
                }
                return member.MemberName;
            }
            return displayName;
        }
    }
}
