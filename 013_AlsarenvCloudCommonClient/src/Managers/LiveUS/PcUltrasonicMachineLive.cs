/*
 * Manages live ultrasound video on the PC client, where several terminals can be open at once.
 * Live-view players are kept in a notifying list whose changes raise LiveUsCollectionChanged, and
 * players opened for Operating, Training or Insight (plus placeholder players from the id-only
 * RequestLive) are kept in a second, plain list. The number of live-view players is capped by the
 * "MaxLiveUsLimit" parameter, which is read at construction and updated when it changes. QuitLive
 * removes a player from the matching list and queues it for closing, and it tells the service to
 * close a terminal's video only when no player in either list still shows that terminal. Requests
 * and quits are ignored while the live US manager is refreshing terminals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS {
  public class PcUltrasonicMachineLive : UltrasonicMachineLive {
    private readonly ILiveUSManager _liveUSManager;
    private IVBoxControlManager    _vBoxControlManager;
    /// <summary>
    /// Players opened for the Live source; built with a callback so every add and remove is
    /// forwarded to LiveUsCollectionChanged.
    /// </summary>
    private readonly NotificationList<IUsLivePlayer> _liveUses;
    /// <summary>
    /// Stays 0 if the parameter was absent at construction; with 0, the limit check in RequestLive
    /// rejects every terminal request.
    /// </summary>
    private          int                             _maxLiveNumber;
    
    public event EventHandler<CollectionChangedArgs<IUsLivePlayer>> LiveUsCollectionChanged;
    
    /// <summary>
    /// True when only one live view is allowed, the mode in which RequestLive replaces the open
    /// view instead of refusing.
    /// </summary>
    public bool IsLiveMinLimit => (_maxLiveNumber == 1);
    
    /// <summary>
    /// Returns a new list copy on each read, so callers can iterate it while players are added or
    /// removed.
    /// </summary>
    public IReadOnlyList<IUsLivePlayer> LiveUses => _liveUses.ToList();
    
    /// <summary>
    /// Players of other features, keyed by both terminal id and feature source; removals here do
    /// not raise any event.
    /// </summary>
    private readonly IList<IUsLivePlayer> _liveUsesOnOtherModuel = new List<IUsLivePlayer>();

    public PcUltrasonicMachineLive(IvCloudClientManager cloudClientManager, ILiveUSManager liveUSManager) :
      base(cloudClientManager) {
      _liveUSManager = liveUSManager;
      var rangeIntParameter =
        AppManager.Instance.GetManager<ISystemManager>().GetParameter<RangeIntParameter>("MaxLiveUsLimit");
      
      if (rangeIntParameter != null) {
        _maxLiveNumber = rangeIntParameter.Value;
        rangeIntParameter.ValueChanged += OnParamValueChanged;
      }

      _liveUses = new NotificationList<IUsLivePlayer>(OnCollectionChangedCallback);
    }

    /// <summary>
    /// Re-reads the parameter through the system manager instead of using the sender.
    /// </summary>
    private void OnParamValueChanged(object sender, EventArgs e) {
      RangeIntParameter parameter =
        AppManager.Instance.GetManager<ISystemManager>().GetParameter<RangeIntParameter>("MaxLiveUsLimit");
      _maxLiveNumber = parameter.Value;
    }

    private void OnCollectionChangedCallback(object sender, CollectionChangedArgs<IUsLivePlayer> e) {
      OnLiveUsCollectionChanged(e);
    }

    /// <summary>
    /// After the base handling, drops the first other-module player for the closed room's terminal
    /// id. It is not queued for closing here, and only one entry is removed even if several sources
    /// share the id.
    /// </summary>
    protected override void OnTerminalRoomClosed(object sender, string e) {
      base.OnTerminalRoomClosed(sender, e);

      // 移除
      var removed = _liveUsesOnOtherModuel.FirstOrDefault(x => x.Terminal.Id == e);
      if (removed != null) {
        Logger.WriteLineInfo("PlayerTrace _liveUsesOnOtherModuel removed, terminal id and name " +
                             removed.Terminal?.Name + ", featureSource: " + removed.FeatureSource);
        _liveUsesOnOtherModuel.Remove(removed);
      }
    }
    
    /// <summary>
    /// Live removes the first live-view player for the id; Operating, Training, RtcChat, Insight
    /// and Community remove the player matching both id and source. Each removed player goes to the
    /// close executer. Remote and any other source remove nothing.
    /// </summary>
    public override void QuitLive(string terminalId, FeatureSource featureSource = FeatureSource.Live) {
     if (string.IsNullOrEmpty(terminalId)) {
       return;
     }
      // 刷新终端时-不移除手术播放
      if (_liveUSManager.IsRefreshingTerminals) {
        return;
      }

      AutoPlayAudioQueue.Instance.Cancel();
      if (featureSource == FeatureSource.Live) {
        // In live view
        var removedLive = _liveUses.FirstOrDefault(x => x.Terminal.Id == terminalId);
        if (removedLive != null) {
          Logger.WriteLineInfo("PlayerTrace  _liveUses removed, terminal name , " +
                               removedLive.Terminal?.Name + ", feature is " + featureSource);
          _liveUses.Remove(removedLive);
          _closePlayerExecuter.Add(OnClosePlayExecute, removedLive);
        }
      } else if (featureSource == FeatureSource.Operating || featureSource == FeatureSource.Training 
                                                          || featureSource == FeatureSource.RtcChat || featureSource == FeatureSource.Insight
                                                          || featureSource == FeatureSource.Community) {
        // In Operation
        // 不一定是播放中的手术socket key, 但可以通过当前播放器的内容识别
        var removedOperating = _liveUsesOnOtherModuel.FirstOrDefault(x => x.FeatureSource == featureSource && x.Terminal.Id == terminalId);
        if (removedOperating != null) {
          Logger.WriteLineInfo("PlayerTrace _liveUsesOnOtherModuel removed, terminal id and name " +
                               removedOperating.Terminal?.Name + ", featureSource: " + featureSource);
          _liveUsesOnOtherModuel.Remove(removedOperating); 
          _closePlayerExecuter.Add(OnClosePlayExecute, removedOperating);
        }
      }

      // 关闭终端
      if (!_liveUses.Any(x => x.Terminal.Id == terminalId)
          && !_liveUsesOnOtherModuel.Any(x => x.Terminal.Id == terminalId)) {
        // The remote video acts as shared by all players of a terminal: with terminal T open in
        // both Live and Operating, quitting Live leaves the Operating entry, so T stays open and
        // only the counts are logged.
        CloudClientManager.Live.CloseLiveVideo(terminalId);
      } else {
        Logger.WriteLineInfo($"LiveUses count: {_liveUses?.Count};_liveUsesOnOtherModuel count: {_liveUsesOnOtherModuel?.Count}");
      }
    }
    
    /// <summary>
    /// Returns the new player, or null when refreshing, over the limit, refused by the service, on
    /// a null result or on an exception. Hints are shown directly, not through a dispatcher.
    /// </summary>
    public override IUsLivePlayer RequestLive(TerminalInfo terminalInfo, FeatureSource featureSource = FeatureSource.Live, 
      string messageId = "", string roomId = "", bool isTeacher=false,  bool isMannuallyRetry=false) {
      try {
        if (_liveUSManager.IsRefreshingTerminals) {
          return null;
        }
        
        // In single-view mode an open live view is replaced: quitting it empties the list, so the
        // limit check below passes.
        if (_maxLiveNumber == 1 && _liveUses.Count >= 1) {
            // The ids are copied first because QuitLive removes from _liveUses while the loop
            // runs.
            foreach (var closeTerminalId in _liveUses.Select(v => v.Terminal.Id).ToList()) {
              QuitLive(closeTerminalId, FeatureSource.Live);
            }
        }

        var uiManager = AppManager.Instance.GetManager<IUIManager>();
        // With a limit of 4, a request is allowed while 3 live views are open and refused once 4
        // are; the check counts live views only, not other-module players.
        if (_liveUses.Count >= _maxLiveNumber) {
          uiManager.ShowHintMessage("ExceedMaxLiveTerminalCount");
          return null;
        }
        
        if (featureSource == FeatureSource.Operating || featureSource == FeatureSource.Live) {
          AutoPlayAudioQueue.Instance.Start();
        }

        var result =
          CloudClientManager.Live.PlayTerminal(terminalInfo.Id, featureSource, messageId, roomId, isTeacher, isMannuallyRetry);
        if (result != null) {
          var rtcChatTerminalInfo = result.RtcChatTerminalInfo;
          if (rtcChatTerminalInfo != null && rtcChatTerminalInfo.IsLiving) {
            if (rtcChatTerminalInfo.Memebers.Count > 0) {
              var strMembers = string.Empty;
              foreach (var member in rtcChatTerminalInfo.Memebers) {
                strMembers = strMembers + member + ",";
              }

              strMembers = strMembers.TrimEnd(',');
              var showMsg = string.Format(
                TranslateHelper.Translate("TerminalIsLivingInRtcChatRoom"), 
                strMembers);
              uiManager.ShowHintMessage(showMsg);
            }
            else {
              uiManager.ShowHintMessage("TerminalIsLivingInOtherRoom");
            }

            return null;
          }

          if (result.State == LiveStates.TerminalLiving) {
            switch (featureSource) {
              case FeatureSource.Operating:
              case FeatureSource.Remote:
                break;
              default:
                uiManager.ShowHintMessage("IsLivingOnTrainning");
                break;
            }
            return null;
          } else if(featureSource == FeatureSource.Operating && result.State == LiveStates.ExpireShareLink) {
            uiManager.ShowHintMessage("ShareTerminalVideoExpired");
            return null;
          }

          // A result with both the camera and terminal streams disabled is treated like a failed
          // play.
          if (result.State == LiveStates.PlayFailed || (!result.CameraLiveEnabled && !result.TerminalLiveEnabled)) {
            uiManager.ShowHintMessage("OpenTerminalFailed");
            return null;
          }

          terminalInfo.IsMergeChannel = result.IsMergeChannel;
          terminalInfo.TerminalLiveEnabled = result.TerminalLiveEnabled;
          terminalInfo.TerminalWidth = result.TerminalWidth;
          terminalInfo.TerminalHeight = result.TerminalHeight;
          terminalInfo.CameraLiveEnabled = result.CameraLiveEnabled;
          terminalInfo.CameraWidth = result.CameraWidth;
          terminalInfo.CameraHeight = result.CameraHeight;

          var liveProtocol = result.LiveProtocol;
          Logger.WriteLineInfo($"IsMergeChannel:{result.IsMergeChannel} RequestLive :{terminalInfo.Name}," +
                               $"TerminalWidth:{result.TerminalWidth},TerminalHeight:{result.TerminalHeight} " +
                               $"CameraWidth:{result.CameraWidth},CameraHeight:{result.CameraHeight},");
          // One merged stream: the terminal URL is used, or the camera URL when the terminal URL
          // is empty, and the live protocol goes to the player.
          if (terminalInfo.IsMergeChannel == true) {
            var url = result.TerminalUrl;
            if (string.IsNullOrEmpty(url)) {
              url = result.CameraUrl;
            }
            var usSingleChannelPlayer =
              new UsSingleChannelPlayer(terminalInfo, url, featureSource, liveProtocol);
              // Live players count toward the limit; Operating, Training and Insight players go to
              // the other list. Players for Remote, RtcChat, Community and other sources are
              // returned but tracked in neither list.
              if (featureSource == FeatureSource.Live) {
                Logger.WriteLineInfo("PlayerTrace  _liveUses added, terminal name , " +
                                     usSingleChannelPlayer.Terminal?.Name + ", feature is " + featureSource);
                _liveUses.Add(usSingleChannelPlayer);
              } else if (featureSource == FeatureSource.Operating || featureSource == FeatureSource.Training || featureSource == FeatureSource.Insight) {
                Logger.WriteLineInfo("PlayerTrace _liveUsesOnOtherModuel added,  terminal name " +
                                     usSingleChannelPlayer.Terminal?.Name + ", feature source " + featureSource);
                _liveUsesOnOtherModuel.Add(usSingleChannelPlayer);
              }
            
            usSingleChannelPlayer.IsLive = true;
            return usSingleChannelPlayer;
          }

          var terminalUrl = result.TerminalUrl;
          var cameraUrl = result.CameraUrl;

          var usDualChannelPlayer =
            new UsDualChannelPlayer(terminalInfo, terminalUrl, cameraUrl, featureSource);
        
          // Same routing as the merged case, so QuitLive and the close-video check see
          // dual-channel players the same way.
          if (featureSource == FeatureSource.Live) {
            Logger.WriteLineInfo("PlayerTrace  _liveUses added, terminal name , " +
                                     usDualChannelPlayer.Terminal?.Name + ", feature is " + featureSource);
            _liveUses.Add(usDualChannelPlayer);
          } else if (featureSource == FeatureSource.Operating || featureSource == FeatureSource.Training || featureSource == FeatureSource.Insight) {
            Logger.WriteLineInfo("PlayerTrace _liveUsesOnOtherModuel added,  terminal name " +
                                     usDualChannelPlayer.Terminal?.Name + ", feature source " + featureSource);
            _liveUsesOnOtherModuel.Add(usDualChannelPlayer);
          }

          usDualChannelPlayer.IsLive = true;
          return usDualChannelPlayer;
        }
      } catch (Exception err) {
        Logger.WriteLineError($"Error happen while request terminal live {err}");
      }

      return null;
    }

    /// <summary>
    /// Returns the service result even for TerminalLiving and PlayFailed, and null for refreshing,
    /// a busy chat room, a null result or an exception; no live-view limit or audio start applies
    /// here.
    /// </summary>
    public override OpenTerminalLiveResultData RequestLive(string terminalId, FeatureSource featureSource,
      string messageId = "", string roomId = "", bool isTeacher = false, bool isMannuallyRetry = false) {
      try {
        if (_liveUSManager.IsRefreshingTerminals) {
          return null;
        }
        
        var uiManager = AppManager.Instance.GetManager<IUIManager>();
        var result =
          CloudClientManager.Live.PlayTerminal(terminalId, featureSource, messageId, roomId, isTeacher,
            isMannuallyRetry);
        if (result != null) {
          var rtcChatTerminalInfo = result.RtcChatTerminalInfo;
          if (rtcChatTerminalInfo != null && rtcChatTerminalInfo.IsLiving) {
            if (rtcChatTerminalInfo.Memebers.Count > 0) {
              var strMembers = string.Empty;
              foreach (var member in rtcChatTerminalInfo.Memebers) {
                strMembers = strMembers + member + ",";
              }

              strMembers = strMembers.TrimEnd(',');
              var showMsg = string.Format(TranslateHelper.Translate("TerminalIsLivingInRtcChatRoom"), strMembers);
              uiManager.ShowHintMessage(showMsg);
            }
            else {
              uiManager.ShowHintMessage("TerminalIsLivingInOtherRoom");
            }

            return null;
          }

          if (result.State == LiveStates.TerminalLiving) {
            switch (featureSource) {
              case FeatureSource.Operating:
              case FeatureSource.Remote:
                break;
              default:
                uiManager.ShowHintMessage("IsLivingOnTrainning");
                break;
            }

            return result;
          }

          if (result.State == LiveStates.PlayFailed) {
            if (featureSource == FeatureSource.Live) {
              uiManager.ShowHintMessage("OpenTerminalFailed");
              return result;
            }

            return result;
          }

          // The placeholder holds only the terminal id and is added to the other list for any
          // source, so the terminal's video stays open until QuitLive is called with the same id
          // and source.
          var usLiveFakePlayer = new UsLiveFakePlayer(new TerminalInfo {Id = terminalId}, featureSource);
          Logger.WriteLineInfo("PlayerTrace _liveUsesOnOtherModuel added,  terminal name " +
                               usLiveFakePlayer.Terminal?.Name + ", feature source " + featureSource);
          _liveUsesOnOtherModuel.Add(usLiveFakePlayer);
          return result;
        }
      } catch (Exception err) {
        Logger.WriteLineError($"Error happen while request terminal live {err}");
      }

      return null;
    }

    protected virtual void OnLiveUsCollectionChanged(CollectionChangedArgs<IUsLivePlayer> e) {
      LiveUsCollectionChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Iterates a copy because each QuitLive removes from _liveUses; players of other features are
    /// left open.
    /// </summary>
    public void CloseLive() {
      foreach (var item in _liveUses.ToArray()) {
        QuitLive(item.Terminal.Id, FeatureSource.Live);
      }
    }

    /// <summary>
    /// Unsubscribes from the parameter, then quits each live view and each other-module player with
    /// its own source. While terminals are refreshing, each of these QuitLive calls returns without
    /// closing anything.
    /// </summary>
    public override void Dispose() {
      base.Dispose();
      var rangeIntParameter =
        AppManager.Instance.GetManager<ISystemManager>().GetParameter<RangeIntParameter>("MaxLiveUsLimit");
      if (rangeIntParameter != null) {
        rangeIntParameter.ValueChanged -= OnParamValueChanged;
      }
      foreach (var item in _liveUses.ToArray()) {
        QuitLive(item.Terminal.Id, FeatureSource.Live);
      }

      foreach (var usLivePlayer in _liveUsesOnOtherModuel.ToArray()) {
        QuitLive(usLivePlayer.Terminal.Id, usLivePlayer.FeatureSource);
      }
    }
  }
}
