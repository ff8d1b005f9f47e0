/*
 * Training live with a single RecordLive screen. The constructor gives the screen's recordings a
 * "Recorder_Screen" prefix and sets a translated description. ChangeUrls copies the current
 * course's screen channel into the screen, and Record, StopRecord and AutoRecord pass through to
 * it.
 */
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

public class RecorderLive : TrainingLiveBase<RecordLive>
{
    #region Constructors

    public RecorderLive(ITraining training)
        : base(training)
    {
        Screen.FilenamePrefix = "Recorder_Screen";
        Screen.Discription = TranslateHelper.Translate("NotOpenScreen");
    }

    #endregion

    #region Methods

    public void Record() => Screen.Record();

    public void StopRecord() => Screen.StopRecord();

    /// <summary>
    /// Does nothing when there is no current course, leaving the screen's previous state in place.
    /// </summary>
    protected override void ChangeUrls()
    {
        if (CurrentCourse != null)
        {
            Screen.IsEnabled = CurrentCourse.ScreenChannel.IsActive;
            // LiveUrl is assigned before IsLive, so any work triggered by changing IsLive uses the
            // new pull URL.
            Screen.LiveUrl = CurrentCourse.ScreenChannel.PullUrl;

            Screen.IsLive = CurrentCourse.ScreenChannel.IsActive;
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Write-only. The screen reads it when it next sets its player parameters.
    /// </summary>
    public bool AutoRecord { set => Screen.AutoRecord = value; }

    #endregion
}
}
