/*
 * Audio file formats: AMR or WAV.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 音频格式
    /// </summary>
    public enum AudioType
    {
        amr,
        wav
    }
}
