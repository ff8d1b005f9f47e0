/*
 * Drives a pusher built from the push configuration and LiveUrl, and ties its lifetime to the
 * inherited live state. When IsLive is true, OnIsLiveChanging stops and disposes the pusher, and
 * OnIsLiveChanged starts a new one. Preview can also be switched on by itself, which creates a
 * pusher without starting it. SetPushConfiguration has to be called before going live or enabling
 * preview, because Start and the preview handlers read _pushConfiguration without checking it. The
 * mute flag is kept in the configuration and copied to the current pusher.
 */
using System;

using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Common.Client.Managers.Community;
using PushMode = Alsaren.vCloud.Common.Client.Common.Interfaces.PushMode;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{

#region using directives

#endregion

public class PushLive : LiveBase
{
  #region Fields

  /// <summary>
  /// The pusher currently in use, or null when none exists. Start, Stop and the preview handlers
  /// replace, dispose and clear it.
  /// </summary>
  protected ILivePusher _livePusher;

  protected SmartPushConfiguration _pushConfiguration;

  private bool _enablePreview;

  #endregion

  #region Constructors

  /// <summary>
  /// Defaults to true, so Start subscribes to status changes and Stop unsubscribes from them.
  /// </summary>
  public PushLive() => ShowVideoState = true;

  /// <summary>
  /// Detaches the handlers that Start attached, gated by the same PushMode and ShowVideoState
  /// checks, then disposes and clears the pusher. Errors are logged and not rethrown.
  /// </summary>
  protected virtual void Stop()
  {
    try
    {
      if (_livePusher != null)
      {
        if (_pushConfiguration.PushMode == PushMode.Video)
        {
          _livePusher.PreviewImageReceived -= OnPreviewImageReceived;
        }

        if (ShowVideoState)
        {
          _livePusher.StatusChanged -= OnStatusChanged;
        }

        _livePusher.Dispose();
        _livePusher = null;
      }
    }
    catch (Exception ex)
    {
      Logger.WriteLineError(string.Format("Stop push live error {0}", ex));
    }
  }

  protected virtual void Start()
  {
    // Any existing pusher, such as one created only for preview, is disposed before its
    // replacement is created.
    if (_livePusher != null)
    {
      _livePusher.PreviewImageReceived -= OnPreviewImageReceived;
      _livePusher.Dispose();
    }

    _livePusher = PlatformManager.PushHelper.CreatePusher(_pushConfiguration, LiveUrl);
    if (ShowVideoState)
    {
      _livePusher.StatusChanged += OnStatusChanged;
    }

    // A failure while setting up preview is only logged, and the pusher still starts below.
    try
    {
      if (_pushConfiguration.PushMode == PushMode.Video)
      {
        _livePusher.PreviewImageReceived += OnPreviewImageReceived;
        _livePusher.EnablePreview = true;
      }
    }
    catch (Exception ex)
    {
      Logger.WriteLineError(string.Format("Start push live enable preview error {0}", ex));
    }

    _livePusher.Start();
  }

  /// <summary>
  /// Runs before _enablePreview is updated, so EnablePreview still holds the old value. When it is
  /// true, preview is being switched off and the pusher is torn down; BeforeEnablePreview is then
  /// raised.
  /// </summary>
  private void OnEnablePrevieChanging()
  {
    if (EnablePreview && _livePusher != null)
    {
      _livePusher.PreviewImageReceived -= OnPreviewImageReceived;
      _livePusher.Dispose();
      _livePusher = null;
    }

    BeforeEnablePreview?.Invoke(this, EventArgs.Empty);
  }

  /// <summary>
  /// Runs after the new value is stored. When preview is switched on, it reuses an existing pusher
  /// or creates one without calling Start.
  /// </summary>
  private void OnEnablePreviewChanged()
  {
    try
    {
      if (EnablePreview)
      {
        if (_livePusher == null)
        {
          _livePusher = PlatformManager.PushHelper.CreatePusher(_pushConfiguration, LiveUrl);
        }

        // Removing the handler before adding it keeps it attached only once, even if Start already
        // attached it.
        _livePusher.PreviewImageReceived -= OnPreviewImageReceived;
        _livePusher.PreviewImageReceived += OnPreviewImageReceived;

        _livePusher.EnablePreview = true;
      }
    }
    catch (Exception ex)
    {
      Logger.WriteLineError(string.Format("Enable Preview Changed error:{0}", ex));
    }
  }

  #endregion

  #region Methods

  /// <summary>
  /// Rebuilds the pusher from the current configuration and URL, so it picks up a configuration set
  /// after going live.
  /// </summary>
  public virtual void ReStart()
  {
    Stop();
    Start();
  }

  /// <summary>
  /// An existing pusher does not see the new configuration until the next Start.
  /// </summary>
  public virtual void SetPushConfiguration(SmartPushConfiguration pushConfiguration) => _pushConfiguration = pushConfiguration;

  /// <summary>
  /// Also writes the pusher's flag directly, so the pusher is unmuted even when the configuration
  /// already held false. Failures are logged.
  /// </summary>
  public virtual void AttachAudioDivice()
  {
    try
    {
      IsMute = false;

      _livePusher.IsMute = false;
    }
    catch (Exception ex)
    {
      Logger.WriteLineError(string.Format("After attachAudioDivice live {0} error {1}", LiveUrl, ex));
    }
  }

  /// <summary>
  /// Starts a pusher when IsLive is true before calling the base. Exceptions from either are logged
  /// and not rethrown.
  /// </summary>
  protected override void OnIsLiveChanged()
  {
    try
    {
      if (IsLive)
      {
        Logger.WriteLineInfo("Start live " + LiveUrl);

        Start();
      }

      base.OnIsLiveChanged();
    }
    catch (Exception ex)
    {
      Logger.WriteLineError(string.Format("Start live {0} error:{1}", LiveUrl, ex));
    }
  }

  /// <summary>
  /// Stops the pusher while IsLive is still true, before calling the base.
  /// </summary>
  protected override void OnIsLiveChanging()
  {
    try
    {
      if (IsLive)
      {
        Stop();
      }

      base.OnIsLiveChanging();
    }
    catch (Exception ex)
    {
      Logger.WriteLineError(string.Format("Stop live {0} error:{1}", LiveUrl, ex));
    }
  }

  protected void OnStatusChanged(object sender, LiveStatusData e) => OnVideoStatusChanged(sender, e);

  /// <summary>
  /// Frames are dropped when no pusher exists.
  /// </summary>
  public void AddImageData(object imageData, int width, int height, int bytesPerRow) => _livePusher?.AddImageData(imageData, width, height, bytesPerRow);

  public ILivePusher GetPusher() => _livePusher;

  #endregion

  #region Properties

  /// <summary>
  /// Reads as muted when no configuration is set. Setting the value is ignored until a
  /// configuration exists, and only a changed value is written to the configuration and the pusher.
  /// </summary>
  public bool IsMute
  {
    get => _pushConfiguration == null
               ? true
               : _pushConfiguration.IsMute;
    set
    {
      if (_pushConfiguration != null && value != _pushConfiguration.IsMute)
      {
        _pushConfiguration.IsMute = value;

        if (_livePusher != null)
        {
          _livePusher.IsMute = value;
        }
      }
    }
  }

  /// <summary>
  /// Setting the current value does nothing. Otherwise the changing hook sees the old value and the
  /// changed hook sees the new one.
  /// </summary>
  public bool EnablePreview
  {
    get => _enablePreview;
    set
    {
      if (_enablePreview != value)
      {
        OnEnablePrevieChanging();
        _enablePreview = value;
        OnEnablePreviewChanged();
      }
    }
  }

  /// <summary>
  /// Raised after any preview pusher has been torn down and before the new EnablePreview value is
  /// stored.
  /// </summary>
  public event EventHandler BeforeEnablePreview;

  public bool ShowVideoState { get; set; }

  #endregion
}
}
