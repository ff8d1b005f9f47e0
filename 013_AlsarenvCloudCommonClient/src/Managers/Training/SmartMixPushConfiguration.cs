/*
 * A push configuration for mixed capture. It holds camera, speaker and terminal device parameters,
 * plus the camera region, image rate and background path taken from a CourseConfig. GetAudioMode
 * chooses the audio source from whether a microphone index is set and whether a speaker value is
 * present. SetPCSpeakerParameter(false) overrides this and always gives Mic.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
#region using directives

using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;

#endregion

public class SmartMixPushConfiguration : SmartPushConfiguration
{
  #region Fields

  private readonly StringParameter _cameraParameter;

  private readonly EnumStringParameter _speakerParameter;

  private readonly StringParameter _terminalParameter;

  /// <summary>
  /// Starts as true, so the audio mode follows the device checks until SetPCSpeakerParameter turns
  /// mixing off.
  /// </summary>
  private bool _isMix = true;

  #endregion

  #region Methods

  /// <summary>
  /// config is read without a null check here. SetConfig is the path that accepts null.
  /// </summary>
  public SmartMixPushConfiguration(PushSourceModule pushSourceModule, EnumStringParameter micParameter, EnumStringParameter speakerParameter, BoolParameter collectPCSpeakerParameter, BoolParameter isAGCParameter, StringParameter cameraParameter, StringParameter terminalParameter, bool isMute, CourseConfig config)
      : base(pushSourceModule, micParameter, collectPCSpeakerParameter, isAGCParameter, isMute)
  {
    _speakerParameter = speakerParameter;
    _cameraParameter = cameraParameter;
    _terminalParameter = terminalParameter;
    Region = config.CurrentCameraRegion;
    ImageRate = config.CurrentRate;
    BackgroundPath = config.CurrentBackground;
  }

  /// <summary>
  /// A null config resets the values to the default region, a rate of 1 and no background.
  /// </summary>
  public void SetConfig(CourseConfig config)
  {
    if (config == null)
    {
      Region = CameraRegion.Default;
      ImageRate = 1;
      BackgroundPath = string.Empty;
      return;
    }

    Region = config.CurrentCameraRegion;
    ImageRate = config.CurrentRate;
    BackgroundPath = config.CurrentBackground;
  }

  public override void SetPCSpeakerParameter(bool isMix) => _isMix = isMix;

  /// <summary>
  /// With mixing on: index -1 and an empty speaker give None; index 0 and an empty speaker give
  /// Mic; index -1 with a speaker value gives Speaker; index 2 with a speaker value gives Mix.
  /// </summary>
  protected override AudioMode GetAudioMode()
  {
    if (_isMix)
    {
      if (AudioDeviceIndex == -1 && string.IsNullOrEmpty(_speakerParameter.Value))
      {
        Logger.WriteLineInfo("No Audio and No Speaker,Mode:None");

        return AudioMode.None;
      }

      if (AudioDeviceIndex >= 0 && string.IsNullOrEmpty(_speakerParameter.Value))
      {
        Logger.WriteLineInfo(string.Format("Audio index:{0} and No Speaker,Mode:Mic", AudioDeviceIndex));

        return AudioMode.Mic;
      }

      if (AudioDeviceIndex == -1 && !string.IsNullOrEmpty(_speakerParameter.Value))
      {
        Logger.WriteLineInfo("No Audio and Speaker:" + _speakerParameter.Value + ",Mode:Speaker");

        return AudioMode.Speaker;
      }

      if (AudioDeviceIndex >= 0 && !string.IsNullOrEmpty(_speakerParameter.Value))
      {
        Logger.WriteLineInfo(string.Format("Audio index:{0} and Speaker:{1},Mode:Mix", AudioDeviceIndex, _speakerParameter.Value));

        return AudioMode.Mix;
      }
    }
    else
    {
      return AudioMode.Mic;
    }

    // Reached only when mixing is on and AudioDeviceIndex is below -1, which matches none of the
    // four checks.
    return AudioMode.None;
  }

  #endregion

  #region Properties

  public CameraRegion Region { get; set; }

  public double ImageRate { get; set; }

  public string BackgroundPath { get; set; }

  /// <summary>
  /// Null when no camera parameter was supplied, and the same holds for TerminalDeviceId.
  /// </summary>
  public string CameraDeviceId => _cameraParameter?.Value;

  public string TerminalDeviceId => _terminalParameter?.Value;

  #endregion
}
}
