/*
 * Manages live ultrasound video on mobile, where at most one terminal stream is tracked at a time
 * through CurrentUsLivePlayer. RequestLive asks the cloud live service to play a terminal and
 * rejects the request with a hint if the terminal is busy, already living, expired or failed.
 * Otherwise it builds a single- or dual-channel player, or a placeholder player for the id-only
 * overload, and stores it as the current player, which raises CurrentUsLivingChanged. QuitLive and
 * CloseLive reverse this: they cancel the audio queue, hand the current player to the base class's
 * close executer and ask the service to close the terminal's video.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS {
  public class MobileUltrasonicMachineLive : UltrasonicMachineLive {
    private IUsLivePlayer _currentUsLivePlayer;

    
    public event EventHandler<IUsLivePlayer> CurrentUsLivingChanged; 
    
    /// <summary>
    /// The setter raises CurrentUsLivingChanged only when the reference changes, so assigning the
    /// same player again, or null when it is already null, fires nothing; every player created by
    /// RequestLive and the clearing in CloseLive go through here.
    /// </summary>
    public IUsLivePlayer CurrentUsLivePlayer {
      get { return _currentUsLivePlayer; }
      private set {
        if(_currentUsLivePlayer != value) {
          _currentUsLivePlayer = value;
          CurrentUsLivingChanged?.Invoke(this, CurrentUsLivePlayer);
        }
      }
    }

    /// <summary>
    /// Resolved from AppManager.Instance the first time QuitLive runs and cached afterwards, like
    /// PlatformManager below.
    /// </summary>
    private IScreenStatusManager _screenStatusManager;

    private IPlatformManager PlatformManager;

    /// <summary>
    /// A null player is ignored; otherwise the quit is done by the player's terminal id and feature
    /// source.
    /// </summary>
    private void QuitLive(IUsLivePlayer currentUsLivePlayer) {
      if(currentUsLivePlayer is null) {
        return;
      }

      QuitLive(currentUsLivePlayer.Terminal.Id, currentUsLivePlayer.FeatureSource);
    }

    public MobileUltrasonicMachineLive(IvCloudClientManager cloudClientManager) : base(cloudClientManager) {
    }

    /// <summary>
    /// QuitLive must run before the property is cleared, because it queues CurrentUsLivePlayer for
    /// closing and would queue null otherwise; clearing afterwards raises CurrentUsLivingChanged
    /// with null.
    /// </summary>
    public void CloseLive() {
      if(CurrentUsLivePlayer != null) {
        QuitLive(CurrentUsLivePlayer);
        CurrentUsLivePlayer = null;
      }
    }

    public override void Dispose() {
      base.Dispose();
      CloseLive();
    }

    /// <summary>
    /// An empty or null id returns at once. Otherwise a mobile login is switched back to portrait,
    /// queued audio is cancelled, the current player (whichever terminal it shows) is queued on the
    /// close executer, and the service is told to close the terminal's video.
    /// </summary>
    public override void QuitLive(string terminalId, FeatureSource featureSource = FeatureSource.Live) {
      if(string.IsNullOrEmpty(terminalId)) {
        return;
      }
      if(PlatformManager == null) {
        PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
      }
      if(_screenStatusManager == null) {
        _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
      }

      if(PlatformManager.LoginSource == LoginSource.Mobile) {
        _screenStatusManager.ChangeScreenStatus(ScreenStatus.Portrait);
      }

      AutoPlayAudioQueue.Instance.Cancel();
      _closePlayerExecuter.Add(OnClosePlayExecute, CurrentUsLivePlayer);
      CloudClientManager.Live.CloseLiveVideo(terminalId);
    }

    /// <summary>
    /// Returns a ready player, or null on every refusal, on a null service result or on an
    /// exception. Audio queue playback starts only for Operating and Live.
    /// </summary>
    public override IUsLivePlayer RequestLive(TerminalInfo terminalInfo, FeatureSource featureSource = FeatureSource.Live,
      string messageId = "", string roomId = "", bool isTeacher=false,  bool isMannuallyRetry=false) {
      try {
        if(featureSource == FeatureSource.Operating || featureSource == FeatureSource.Live) {
          AutoPlayAudioQueue.Instance.Start();
        }

        var uiManager = AppManager.Instance.GetManager<IUIManager>();
        var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        var result = CloudClientManager.Live.PlayTerminal(terminalInfo.Id, featureSource, messageId, roomId, isTeacher, isMannuallyRetry);
        if(result != null) {
          var rtcChatTerminalInfo = result.RtcChatTerminalInfo;
          if(rtcChatTerminalInfo != null && rtcChatTerminalInfo.IsLiving) {
            // Members are joined with commas and the trailing comma is trimmed; for members A and
            // B the loop builds "A,B," and the hint receives "A,B".
            if(rtcChatTerminalInfo.Memebers.Count > 0) {
              var strMembers = string.Empty;
              foreach(var member in rtcChatTerminalInfo.Memebers) {
                strMembers = strMembers + member + ",";
              }

              strMembers = strMembers.TrimEnd(',');
              var showMsg = string.Format(TranslateHelper.Translate("TerminalIsLivingInRtcChatRoom"), strMembers);
              // Hints on this path are marshalled to the main dispatcher, but the TerminalLiving
              // hint below is shown directly on the calling thread.
              platformManager.MainDispatcher.Invoke(() => {
                uiManager.ShowHintMessage(showMsg);
              });
            } else {
              platformManager.MainDispatcher.Invoke(() => {
                uiManager.ShowHintMessage("TerminalIsLivingInOtherRoom");
              });
            }

            return null;
          }
          // A terminal already living returns null for every source; only sources other than
          // Operating and Remote also show a hint.
          if(result.State == LiveStates.TerminalLiving) {
            switch(featureSource) {
              case FeatureSource.Operating:
              case FeatureSource.Remote:
                break;
              default:
                uiManager.ShowHintMessage("IsLivingOnTrainning");
                break;
            }

            return null;
          } else if(featureSource == FeatureSource.Operating && result.State == LiveStates.ExpireShareLink) {
            platformManager.MainDispatcher.Invoke(() => {
              uiManager.ShowHintMessage("ShareTerminalVideoExpired");
            });
            return null;
          }
          if(result.State == LiveStates.PlayFailed) {
            platformManager.MainDispatcher.Invoke(() => {
              uiManager.ShowHintMessage("OpenTerminalFailed");
            });
            return null;
          }

          // The stream flags and sizes are written onto the caller's own TerminalInfo, which the
          // player constructors then receive.
          terminalInfo.IsMergeChannel = result.IsMergeChannel;
          terminalInfo.TerminalLiveEnabled = result.TerminalLiveEnabled;
          terminalInfo.TerminalWidth = result.TerminalWidth;
          terminalInfo.TerminalHeight = result.TerminalHeight;
          terminalInfo.CameraLiveEnabled = result.CameraLiveEnabled;
          terminalInfo.CameraWidth = result.CameraWidth;
          terminalInfo.CameraHeight = result.CameraHeight;

          var liveProtocol = result.LiveProtocol;
          // A merged channel carries both views in one stream, so one URL is used, the terminal
          // URL or, when that is empty, the camera URL.
          if(terminalInfo.IsMergeChannel == true) {
            var url = result.TerminalUrl;
            if(string.IsNullOrEmpty(url)) {
              url = result.CameraUrl;
            }
            CurrentUsLivePlayer =
              new UsSingleChannelPlayer(terminalInfo, url, featureSource, liveProtocol);
            CurrentUsLivePlayer.IsLive = true;
            return CurrentUsLivePlayer;
          }

          var terminalUrl = result.TerminalUrl;
          var cameraUrl = result.CameraUrl;

          // Without merging, the terminal and camera URLs go to a dual-channel player; the live
          // protocol is not passed on this path.
          CurrentUsLivePlayer =
            new UsDualChannelPlayer(terminalInfo, terminalUrl, cameraUrl, featureSource);
          CurrentUsLivePlayer.IsLive = true;
          return CurrentUsLivePlayer;
        }
      } catch(Exception err) {
        Logger.WriteLineError($"Error happen while request terminal live {err}");
      }

      return null;
    }

    /// <summary>
    /// Unlike the overload above, this one returns the service's result data even for
    /// TerminalLiving and PlayFailed, and null only for a busy chat room, a null result or an
    /// exception.
    /// </summary>
    public override OpenTerminalLiveResultData RequestLive(string terminalId, FeatureSource featureSource,
      string messageId = "", string roomId = "", bool isTeacher = false, bool isMannuallyRetry = false) {
      try {
        var uiManager = AppManager.Instance.GetManager<IUIManager>();
        var result = CloudClientManager.Live.PlayTerminal(terminalId, featureSource, messageId, roomId, isTeacher, isMannuallyRetry);
        if(result != null) {
          var platformManager = AppManager.Instance.GetManager<IPlatformManager>();

          var rtcChatTerminalInfo = result.RtcChatTerminalInfo;
          if(rtcChatTerminalInfo != null && rtcChatTerminalInfo.IsLiving) {
            if(rtcChatTerminalInfo.Memebers.Count > 0) {
              var strMembers = string.Empty;
              foreach(var member in rtcChatTerminalInfo.Memebers) {
                strMembers = strMembers + member + ",";
              }

              strMembers = strMembers.TrimEnd(',');
              var showMsg = string.Format(TranslateHelper.Translate("TerminalIsLivingInRtcChatRoom"), strMembers);
              platformManager.MainDispatcher.Invoke(() => {
                uiManager.ShowHintMessage(showMsg);
              });
            } else {
              platformManager.MainDispatcher.Invoke(() => {
                uiManager.ShowHintMessage("TerminalIsLivingInOtherRoom");
              });
            }

            return null;
          }

          if(result.State == LiveStates.TerminalLiving) {
            switch(featureSource) {
              case FeatureSource.Operating:
              case FeatureSource.Remote:
                break;
              default:
                uiManager.ShowHintMessage("IsLivingOnTrainning");
                break;
            }

            return result;
          }

          if(result.State == LiveStates.PlayFailed) {
            if(featureSource == FeatureSource.Live) {
              uiManager.ShowHintMessage("OpenTerminalFailed");
              return result;
            }

            return result;
          }

          // On success the current player becomes a placeholder that holds only the terminal id,
          // so a later QuitLive or CloseLive can still close this terminal.
          CurrentUsLivePlayer = new UsLiveFakePlayer(new TerminalInfo { Id = terminalId }, featureSource);
          return result;
        }
      } catch(Exception err) {
        Logger.WriteLineError($"Error happen while request terminal live {err}");
      }

      return null;
    }
  }
}
