/*
 * A push configuration that adds a camera device taken from a string parameter, passing the other
 * settings to the base. VideoDeviceId is empty in audio-only mode. Otherwise it is the camera
 * parameter's current value, or null when no parameter was supplied.
 */
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{

#region using directives

using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;

#endregion

public class SmartDevicePushConfiguration : SmartPushConfiguration
{
    #region Fields

    private readonly StringParameter _cameraParameter;

    #endregion

    #region Methods

    public SmartDevicePushConfiguration(PushSourceModule pushSourceModule, EnumStringParameter micParameter, BoolParameter collectPCSpeakerParameter, BoolParameter isAGCParameter, StringParameter cameraParameter, bool isMute)
        : base(pushSourceModule, micParameter, collectPCSpeakerParameter, isAGCParameter, isMute) => _cameraParameter = cameraParameter;

    #endregion

    #region Properties

    public string VideoDeviceId
    {
        get
        {
            if (PushMode == Common.Interfaces.PushMode.Audio)
            {
                return string.Empty;
            }

            return _cameraParameter?.Value;
        }
    }

    #endregion
}

}
