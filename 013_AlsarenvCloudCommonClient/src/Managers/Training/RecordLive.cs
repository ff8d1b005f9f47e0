/*
 * Adds recording to a played live stream. Recordings go under a "Recorder" folder inside the
 * account folder, which the constructor creates if it is missing. The player's recording
 * parameters are set only while IsLive is true. Record and StopRecord forward to the player and do
 * nothing when there is no player.
 */
using System.IO;

using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
#region using directives

#endregion

public class RecordLive : CoursePlayLive
{
    #region Fields

    private readonly string _recordFolderPath;

    /// <summary>
    /// 1024 * 800 = 819,200, passed as the size limit to the player's SetRecordParameter.
    /// </summary>
    private readonly int _maxSize;

    #endregion

    #region Constructors

    public RecordLive()
    {
        _maxSize = 1024 * 800;

        _recordFolderPath = Path.Combine(PlatformManager.AccountIdFolder, "Recorder");

        if (!Directory.Exists(_recordFolderPath))
        {
            Directory.CreateDirectory(_recordFolderPath);
        }
    }

    #endregion

    #region Methods

    public void Record() => Player?.Record();

    public void StopRecord() => Player?.StopRecord();

    /// <summary>
    /// FilenamePrefix and AutoRecord are read at the time of this call, so later changes only apply
    /// on the next call.
    /// </summary>
    protected override void SetPlayerParameters()
    {
        if (IsLive)
        {
            Player?.SetRecordParameter(_recordFolderPath, _maxSize, FilenamePrefix, true, AutoRecord);
        }
    }

    #endregion

    #region Properties

    public string FilenamePrefix { get; set; }

    public bool AutoRecord { get; set; }

    #endregion
}
}
