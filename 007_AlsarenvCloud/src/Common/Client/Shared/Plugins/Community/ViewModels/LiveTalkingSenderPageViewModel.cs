/*
 * Drives the outgoing-call waiting page for a live talk in a chat table: it picks the other table
 * member for the shown name and avatar, rings while waiting, and closes on the user's cancel, on
 * the manager's accept, cancel or start events, on a start failure, or on relogin. Every close
 * runs ReleaseResource first, which stops the sound and removes every handler the constructor
 * added, then closes the page through the main dispatcher. When neither the cancelled nor the
 * accepted flag is set at that point, the release sends a cancel for the table.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;


namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    internal class LiveTalkingSenderPageViewModel : ModalPageViewModel, IChatInitiatorPageViewModel
  {
    private readonly LocalTableMember _targetMember;
    private readonly AccountDetail _accountDetail;
    private readonly LocalChatTable _localChatTable;
    private readonly ILiveTalkingManager _liveTalkingManager;
    private readonly IPlatformManager _platformManager;
    private readonly IvCloudClientManager _vCloudClientManager;

    /// <summary>
    /// Set by a cancel event or by the talk starting; together with _hasAccepted it suppresses the
    /// cancel request on release.
    /// </summary>
    private bool _hasCancelled;

    private bool _hasAccepted;

    /// <summary>
    /// True only after the user presses the cancel button.
    /// </summary>
    public bool HasHandled { get; private set; }

    public string Name => _targetMember?.MemberName ;

    public byte[] SmallAvatar => _targetMember.DisplaySmallAvatar;

    public ButtonCommand CancelCommand { get; }

    public LiveTalkingSenderPageViewModel(LocalChatTable localChatTable ,LiveTalkingMode liveTalkingMode)
    {
      _localChatTable = localChatTable;
      _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
      var accountManager = AppManager.Instance.GetManager<IAccountManager>();
      _liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
      _liveTalkingManager.CancelLiveTalkingReceived += OnLiveTalkingCancelled;
      _liveTalkingManager.AcceptLiveTalkingReceived += OnLiveTalkingAccepted;
      _liveTalkingManager.StartLiveTalkingReceived += OnLiveTalkingStarted;
      _liveTalkingManager.StartLiveTalkingFailed += OnLiveTalkingStartedFailed;
      _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
      _vCloudClientManager.AccountRelogining += OnConnectionOffLine;
      _accountDetail = accountManager.CurrentAccountDetail;
      // The first member whose id differs from the current account; null when every member is the
      // current account, for example a table holding only the own id.
      _targetMember = localChatTable.TableMembers.FirstOrDefault(f => f.MemberId != _accountDetail.Id);
      CancelCommand = new ButtonCommand(OnCancelLiveTalking, "Cancel");
      // Speech mode shows the speech waiting text; any other mode shows the video waiting text.
      Description = liveTalkingMode == LiveTalkingMode.Speech ? "WaitingForSpeechAccepting" : "WaitingForVideoAccepting";
      // Only starts the ringing sound, which ReleaseResource stops.
      SendLiveTalking();
    }

    private void OnLiveTalkingStartedFailed(object sender, string e)
    {
      // No flag is set, so a failed start still sends a cancel while closing.
      OnClosedRequest();
    }

    private void OnConnectionOffLine(object sender, EventArgs e)
    {
      // Relogin likewise closes with a cancel, since no flag is set.
      OnClosedRequest();
    }

    private void OnLiveTalkingStarted(object sender, LiveTalkingInfo e)
    {
      _hasCancelled = true;
      OnClosedRequest();
    }

    private void OnLiveTalkingCancelled(object sender, string e)
    {
      _hasCancelled = true;
      OnClosedRequest();
    }

    private void OnLiveTalkingAccepted(object sender, LiveTalkingInfo e)
    {
      _hasAccepted = true;
      OnClosedRequest();
    }

    private void SendLiveTalking()
    {
      _platformManager.MediaHelper.PlaySound();

    }

    private void OnCancelLiveTalking(object obj)
    {
      HasHandled = true;
      // The cancel request is left to ReleaseResource, which sends it with the table id and the
      // current account id.
      OnClosedRequest();
    }

    public async Task ReleaseResource()
    {
      _platformManager.MediaHelper.StopSound();
      _vCloudClientManager.AccountRelogining -= OnConnectionOffLine;
      _liveTalkingManager.CancelLiveTalkingReceived -= OnLiveTalkingCancelled;
      _liveTalkingManager.AcceptLiveTalkingReceived -= OnLiveTalkingAccepted;
      _liveTalkingManager.StartLiveTalkingReceived -= OnLiveTalkingStarted;
      _liveTalkingManager.StartLiveTalkingFailed -= OnLiveTalkingStartedFailed;
      if (!_hasCancelled && !_hasAccepted)
      {
        await _liveTalkingManager.CancelLiveTalking(_localChatTable.Id, _accountDetail.Id);
      }
    }

    protected override async void OnClosedRequest()
    {
      await ReleaseResource();
      // Runs after the release has finished, so the base close happens on the main dispatcher once
      // any cancel request has been awaited.
      _platformManager.MainDispatcher.Invoke(() => base.OnClosedRequest());
    }
  }
}
