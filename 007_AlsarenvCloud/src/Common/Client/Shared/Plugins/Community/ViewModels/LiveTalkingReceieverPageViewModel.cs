/*
 * Drives the incoming-call page for a live talk: it rings on creation, looks up the sender in
 * contacts for the shown name and avatar, and closes on the accept or reject buttons, on the
 * manager's cancel or accept events, or on relogin. Every close goes through the overridden
 * OnClosedRequest, which first runs ReleaseResource to stop the sound and remove the event
 * handlers, then closes the page on the main dispatcher. The two private flags decide whether that
 * release also sends a reject.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Xamarin.Forms;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
  internal class LiveTalkingReceieverPageViewModel : BasePageViewModel, ILiveTalkingReceieverPageViewModel
  {
    private readonly LiveTalkingInfo _liveTalkingInfo;
    /// <summary>
    /// Null when the contacts manager has no detail for the sender id; Name and SmallAvatar both
    /// allow for that.
    /// </summary>
    private readonly LocalUserAddress _sendertMember;
    private readonly ILiveTalkingManager _liveTalkingManager;
    private readonly IPlatformManager _platformManager;
    private readonly IvCloudClientManager _vCloudClientManager;

    private bool _hasCancelled;
    private bool _hasAccepted;

    /// <summary>
    /// Set only by the accept and reject buttons, so closes caused by manager events or relogin
    /// leave it false.
    /// </summary>
    public bool HasHandled { get; private set; }

    public string Name => _sendertMember?.DisplayName;

    public byte[] SmallAvatar
    {
      get
      {
        // A missing or zero-length avatar falls back to the default user avatar.
        if (_sendertMember?.SmallAvatar == null || _sendertMember.SmallAvatar.Length == 0) return LoadImageHelper.LoadDefaultUserAvatar(); 
        return _sendertMember.SmallAvatar;
      }
    }

    public ButtonCommand RejectCommand { get; }

    public ButtonCommand AcceptCommand { get; }

    public LiveTalkingReceieverPageViewModel(LiveTalkingInfo liveTalkingInfo)
    {
      _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
      _liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
      // Each handler added here is removed again in ReleaseResource.
      _liveTalkingManager.CancelLiveTalkingReceived += OnLiveTalkingCancelled;
      _liveTalkingManager.AcceptLiveTalkingReceived += OnLiveTalkingAccepted;
      _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
      _vCloudClientManager.AccountRelogining += OnConnectionOffLine;

      _liveTalkingInfo = liveTalkingInfo;
      var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
      var localCommunityAccount = contactsManager.GetUserDetail(liveTalkingInfo.SenderId);
      _sendertMember = localCommunityAccount?.LocalUserAddress;
      RejectCommand = new ButtonCommand(OnRejectLiveTalking, "Reject");
      AcceptCommand = new ButtonCommand(OnAcceptLiveTalking, "Accept");
      // Speech mode is described as a speech invitation; every other mode is described as a video
      // invitation.
      Description = liveTalkingInfo.LiveTalkingMode== LiveTalkingMode.Speech ? "InviteSpeech" : "InviteVideo";
      _platformManager.MediaHelper.PlaySound();
    }

    private void OnConnectionOffLine(object sender, EventArgs e)
    {
      OnClosedRequest();

    }

    private void OnLiveTalkingAccepted(object sender, LiveTalkingInfo e)
    {
      // Marks the invitation as settled so ReleaseResource sends no reject.
      _hasCancelled = true;
      OnClosedRequest();

    }

    private void OnLiveTalkingCancelled(object sender, string e)
    {
      _hasCancelled = true;
      OnClosedRequest();
    }

    private async void OnAcceptLiveTalking(object obj)
    {
      AcceptCommand.IsEnabled = false;
      // Set before closing so the release step skips the reject; the accept request is only sent
      // after the close has been started.
      _hasAccepted = true;
      HasHandled = true;

      OnClosedRequest();
      await _liveTalkingManager.AcceptLiveTalking(_liveTalkingInfo.ChatTableId);
    }

    private void OnRejectLiveTalking(object obj)
    {
      RejectCommand.IsEnabled = false;
      HasHandled = true;
      // No flag is set here, so the reject itself is sent by ReleaseResource during the close.
      OnClosedRequest();
    }

    public async Task ReleaseResource()
    {
      _platformManager.MediaHelper.StopSound();
      _vCloudClientManager.AccountRelogining -= OnConnectionOffLine;
      _liveTalkingManager.CancelLiveTalkingReceived -= OnLiveTalkingCancelled;
      _liveTalkingManager.AcceptLiveTalkingReceived -= OnLiveTalkingAccepted;
      // Only an invitation that was neither cancelled nor accepted is rejected, which covers the
      // reject button and a relogin.
      if (!_hasCancelled && !_hasAccepted)
      {
        await _liveTalkingManager.RejectLiveTalking(_liveTalkingInfo.ChatTableId);
      }
    }

    protected override async void OnClosedRequest()
    {
      await ReleaseResource();
      _platformManager.MainDispatcher.Invoke(() => base.OnClosedRequest());
    }
  }
}
