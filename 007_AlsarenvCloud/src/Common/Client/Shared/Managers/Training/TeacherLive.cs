/*
 * Coordinates a teacher's three outgoing course streams (screen, camera and capture-card terminal)
 * and the server calls that start, finish and toggle them. The constructor reads microphone and
 * device settings from the system manager, gives each stream and both previewers a push
 * configuration, and builds one mute policy per stream. While a course is current, each stream's
 * start and stop events are hooked so the microphone moves between streams. Starting a stream when
 * all are muted gives it the audio. Stopping the stream that holds the audio hands it to a live,
 * muted stream chosen by that stream's policy. Hooks are removed in OnCurrentCourseChanging and
 * re-added in OnCurrentCourseChanged, so the two must stay paired.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Push.Configuration.Settings;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
	public class TeacherLive: TrainingLiveBase<CoursePushLive>
	{
		#region Fields

		private readonly TrainingManager _manager;
		readonly StringParameter _cameraParameter;
		readonly StringParameter _terminalParameter;

		/// <summary>
		/// One hand-over policy per LiveMode, filled in the constructor; OnAfterLiveStopped indexes
		/// it directly for the stopped stream, so all three keys must be present.
		/// </summary>
		private Dictionary<LiveMode, IMutePolicy> _mutePolicies = new Dictionary<LiveMode, IMutePolicy>();
		private bool _enableNewMessageNote;
		private readonly BoolParameter _enableNewMessageNoteParam;

		#endregion Fields

		#region Constructors

		public TeacherLive(ITraining training, TrainingManager manager): base(training)
		{
			Terminal = new TerminalLive();
			var systemManager = AppManager.Instance.GetManager<ISystemManager>();
			var micParameter = systemManager.GetParameter<EnumStringParameter>("MIC");
			var autoSensitiveParameter = systemManager.GetParameter<BoolParameter>("MICAutSetAensitivity");
			var pushCollectPCSpeakerEnableMarker =
					systemManager.GetParameter<BoolParameter>("CollectPCSpeaker");
			_terminalParameter = systemManager.GetParameter<StringParameter>("CaptureCard");
			_cameraParameter = systemManager.GetParameter<StringParameter>("Camera");
			_enableNewMessageNoteParam = systemManager.GetParameter<BoolParameter>("EnableNewMessageNote");
			_manager = manager;
			// Audio priorities run Screen 3, Camera 2, Terminal 1; the mute policies below prefer
			// streams in this same order.
			Screen.AudioPriority = 3;
			Camera.AudioPriority = 2;
			Terminal.AudioPriority = 1;

			//直播预览
			this.TerminalLivePreviewer = new TerminalLivePreviewer();
			this.CameraPreviewer = new CameraPreviewer(_cameraParameter);
			//设置屏幕、摄像机、终端推流参数
			if (micParameter != null && autoSensitiveParameter != null && pushCollectPCSpeakerEnableMarker != null &&
					_cameraParameter != null && _terminalParameter != null)
			{
				// Push configurations are set only when all five settings exist; if any one is
				// missing, no stream or previewer receives a configuration.
				Screen.SetPushConfiguration(new SmartScreenPushConfiguration(PushSourceModule.Training, micParameter,
						pushCollectPCSpeakerEnableMarker, autoSensitiveParameter, false));
				Camera.SetPushConfiguration(new SmartDevicePushConfiguration(PushSourceModule.Training,
						micParameter, pushCollectPCSpeakerEnableMarker, autoSensitiveParameter, _cameraParameter, true));
				Terminal.SetPushConfiguration(new SmartDevicePushConfiguration(PushSourceModule.Training,
						micParameter, pushCollectPCSpeakerEnableMarker, autoSensitiveParameter, _terminalParameter, true));
				TerminalLivePreviewer.SetPushConfiguration(
						new SmartDevicePushConfiguration(PushSourceModule.Training, micParameter,
						pushCollectPCSpeakerEnableMarker, autoSensitiveParameter, _terminalParameter, true));
				CameraPreviewer.SetPushConfiguration(new SmartDevicePushConfiguration(PushSourceModule.Training,
						micParameter, pushCollectPCSpeakerEnableMarker, autoSensitiveParameter,_cameraParameter, true));
			}

			_mutePolicies.Add(LiveMode.Screen, new ScreenMutePolicy(this));
			_mutePolicies.Add(LiveMode.Camera, new CameraMutePolicy(this));
			_mutePolicies.Add(LiveMode.Terminal, new TerminalMutePolicy(this));
		}

		#endregion Constructors

		#region Properties

		public CameraPreviewer CameraPreviewer { get; }

		public TerminalLivePreviewer TerminalLivePreviewer { get; }

		#endregion Properties

		#region Events

		public event EventHandler DeviceConfigFinished;

		#endregion Events

		#region Methods

		public async Task<CourseStartedInfo> StartCourseAsync(
				ChannelDescription courseLiveMode)
		{
			// CurrentCourse must be set before calling. Mute state is then reset, so the screen
			// holds the microphone and the camera and terminal start muted.
			Logger.WriteLineInfo("Start Course " + CurrentCourse.Name);
			//清除静音状态
			ResetMuteState();
			var info = await Training.StartCourseAsync(CurrentCourse.Id, courseLiveMode);
			// Course state changes locally and in the manager only on Success; any other result is
			// returned for the caller to handle.
			if (info.Result == CourseResult.Success)
			{
				CurrentCourse.State = CourseState.Started;
				_manager.UpdateCourseState(CurrentCourse.Id, CourseState.Started);
			}
			return info;
		}

		public async Task<CourseResult> FinishCourseAsync(string courseId)
		{
			var result = await Training.FinishCourseAsync(courseId);
			if (result == CourseResult.Success)
			{
				// Only the manager's record becomes HasEnded here; CurrentCourse.State is not
				// changed by this method.
				_manager.UpdateCourseState(courseId, CourseState.HasEnded);
			}

			Logger.WriteLineInfo("Finish Course:" + result.ToString());
			return result;
		}

		public async Task<bool> ChangeCourseLiveActiveAsync(PushLive pushLive)
		{
			if (CurrentCourse == null) { throw new Exception("Current course is null"); }
			LiveMode liveMode;
			// Streams are matched by reference; any PushLive that is neither Terminal nor Camera
			// is reported as Screen.
			if (pushLive == Terminal)
			{
				liveMode = LiveMode.Terminal;
			}
			else if (pushLive == Camera)
			{
				liveMode = LiveMode.Camera;
			}
			else
			{
				liveMode = LiveMode.Screen;
			}
			// The stream's IsLive at call time is sent as the active flag.
			return await Training.ChangeCourseLiveActiveAsync(CurrentCourse.Id, liveMode, pushLive.IsLive);
		}

		private void OnTerminalChanged(object sender, EventArgs e)
		{
			// The stream is enabled only while its device setting holds a non-empty name; a
			// missing parameter disables it.
			Terminal.IsEnabled = !string.IsNullOrEmpty(_terminalParameter?.Value);
		}

		private void OnCameraChanged(object sender, EventArgs e)
		{
			Camera.IsEnabled = !string.IsNullOrEmpty(_cameraParameter?.Value);
		}

		/// <summary>
		/// 音频和视频采集设备变化
		/// </summary>
		/// <param name="deviceChangedType"></param>
		public void ReStartLive(DeviceChangedType deviceChangedType)
		{
			// Runs on the thread pool and is not awaited, so the caller returns before any restart
			// finishes.
			Task.Run(() =>
			{
				switch (deviceChangedType)
				{
					// The first unmuted stream in Screen, Camera, Terminal order is the one
					// carrying the microphone, so only it restarts; if all are muted, nothing
					// restarts.
					case DeviceChangedType.Audio:
						if (!this.Screen.IsMute)
						{
							this.Screen.ReStart();
						}
						else if (!this.Camera.IsMute)
						{
							this.Camera.ReStart();
						}
						else if (!this.Terminal.IsMute)
						{
							this.Terminal.ReStart();
						}
						break;
					case DeviceChangedType.Camera:
						// A video device change restarts its stream only while that stream is
						// live.
						if (this.Camera.IsLive)
						{
							this.Camera.ReStart();
						}
						break;
					case DeviceChangedType.Terminal:
						if (this.Terminal.IsLive)
						{
							this.Terminal.ReStart();
						}
						break;
				}
			});
		}

		#endregion Methods

		#region Nested Types

		private void OnAfterLiveStopped(object sender, EventArgs e)
		{
			var live = sender as PushLive;
			if (live != null && !live.IsLive)
			{
				// Example: the screen stops while unmuted and the camera is live and muted;
				// ScreenMutePolicy returns Camera, the camera attaches audio, then the screen is
				// muted.
				var mutePolicy = live == Screen
					? _mutePolicies[LiveMode.Screen]
					: live == Camera ? _mutePolicies[LiveMode.Camera] : _mutePolicies[LiveMode.Terminal];
				// Hand-over runs only when the stopped stream was the one carrying the microphone.
				var liveDevice = mutePolicy.NeedAtachAudio(!live.IsMute);
				switch (liveDevice)
				{
					case LiveDeivce.Screen:
						Screen?.AttachAudioDivice();
						break;
					case LiveDeivce.Camera:
						Camera?.AttachAudioDivice();
						break;
					case LiveDeivce.Terminal:
						Terminal?.AttachAudioDivice();
						break;
				}

				// The stopped stream is marked muted whatever the policy returned, so it is no
				// longer seen as the audio holder.
				live.IsMute = true;
			}
		}

		private void ResetMuteState()
		{
			// The screen holds the microphone by default at the start of each course.
			Screen.IsMute = false;
			Camera.IsMute = true;
			Terminal.IsMute = true;
		}

		protected override void OnCurrentCourseChanging()
		{
			if (CurrentCourse != null)
			{
				// Handlers are removed only when a course was set, matching
				// OnCurrentCourseChanged, which adds them only for a non-null course; this keeps
				// each handler attached once.
				Screen.AfterLiveStopped -= OnAfterLiveStopped;
				Camera.AfterLiveStopped -= OnAfterLiveStopped;
				Terminal.AfterLiveStopped -= OnAfterLiveStopped;
				Screen.BeforeLiveStarted -= OnBeforeLiveStarted;
				Camera.BeforeLiveStarted -= OnBeforeLiveStarted;
				Terminal.BeforeLiveStarted -= OnBeforeLiveStarted;
				if (_cameraParameter != null)
				{
					_cameraParameter.ValueChanged -= OnCameraChanged;
				}

				if (_terminalParameter != null)
				{
					_terminalParameter.ValueChanged -= OnTerminalChanged;
				}
			}

			base.OnCurrentCourseChanging();
		}

		private void OnBeforeLiveStarted(object sender, EventArgs e)
		{
			var live = sender as PushLive;
			if (live != null)
			{
				// When no stream holds the microphone, the stream about to start takes it;
				// otherwise its mute state is left as is.
				if (Screen.IsMute && Camera.IsMute && Terminal.IsMute)
				{
					live.IsMute = false;
				}
			}
		}

		protected override void OnCurrentCourseChanged()
		{
			if (CurrentCourse != null)
			{
				Screen.AfterLiveStopped += OnAfterLiveStopped;
				Camera.AfterLiveStopped += OnAfterLiveStopped;
				Terminal.AfterLiveStopped += OnAfterLiveStopped;
				Screen.BeforeLiveStarted += OnBeforeLiveStarted;
				Camera.BeforeLiveStarted += OnBeforeLiveStarted;
				Terminal.BeforeLiveStarted += OnBeforeLiveStarted;
				if (_cameraParameter != null)
				{
					_cameraParameter.ValueChanged += OnCameraChanged;
					// Called once right away so IsEnabled reflects the current setting, not only
					// later changes.
					OnCameraChanged(_cameraParameter, EventArgs.Empty);
				}

				if (_terminalParameter != null)
				{
					_terminalParameter.ValueChanged += OnTerminalChanged;
					OnTerminalChanged(_terminalParameter, EventArgs.Empty);
				}
			}
			else
			{
				// Without a course, both previewers are switched off.
				CameraPreviewer.IsActive = false;
				TerminalLivePreviewer.IsActive = false;
			}

			base.OnCurrentCourseChanged();
		}

		protected override void ChangeUrls()
		{
			if (CurrentCourse != null)
			{
				// Only Screen and Camera URLs come from the course; a missing channel leaves the
				// URL null. The terminal's URL is not set here.
				Screen.LiveUrl = CurrentCourse.ScreenChannel?.PushUrl;
				Camera.LiveUrl = CurrentCourse.CameraChannel?.PushUrl;
			}
		}

		public void ConfigFinished()
		{
			// Previewers are switched off before DeviceConfigFinished is raised, so handlers
			// already see them inactive.
			CameraPreviewer.IsActive = false;
			TerminalLivePreviewer.IsActive = false;
			OnDeviceConfigFinished();
		}

		protected virtual void OnDeviceConfigFinished()
		{
			DeviceConfigFinished?.Invoke(this, EventArgs.Empty);
		}

		public bool EnableNewMessageNote
		{
			get => _enableNewMessageNoteParam.Value;
			set
			{
				// Writes and saves user settings only on an actual change, so repeated assignments
				// cause no save.
				if (_enableNewMessageNoteParam.Value != value)
				{
					_enableNewMessageNoteParam.Value = value;
					var systemManager = AppManager.Instance.GetManager<ISystemManager>();
					systemManager.SaveUserSetting();
				}
			}
		}
		private enum LiveDeivce
		{
			Screen,
			Camera,
			Terminal,
			/// <summary>
			/// None means no other stream takes over the microphone.
			/// </summary>
			None
		}

		private interface IMutePolicy
		{
			/// <summary>
			/// The argument is true when the stopped stream was unmuted, that is, held the
			/// microphone; every policy returns None when it is false.
			/// </summary>
			LiveDeivce NeedAtachAudio(bool stopped);
		}

		private abstract class BaseMutePolicy: IMutePolicy
		{
			protected readonly TeacherLive TeacherLive;

			protected BaseMutePolicy(TeacherLive teacherLive)
			{
				TeacherLive = teacherLive;
			}

			public abstract LiveDeivce NeedAtachAudio(bool stopped);

			/// <summary>
			/// True only for a stream that exists, is live and is muted, which is a stream able to
			/// take over the microphone.
			/// </summary>
			protected bool IsScreenMute()
			{
				if (TeacherLive.Screen != null && TeacherLive.Screen.IsLive && TeacherLive.Screen.IsMute)
				{
					return true;
				}

				return false;
			}

			protected bool IsCameraMute()
			{
				if (TeacherLive.Camera != null && TeacherLive.Camera.IsLive && TeacherLive.Camera.IsMute)
				{
					return true;
				}

				return false;
			}

			protected bool IsTerminalMute()
			{
				var terminalLive = TeacherLive.Terminal as TerminalLive;
				// The terminal also qualifies only outside play mode (IsTerminalLive false),
				// because AttachAudioDivice unmutes a pusher only in push mode.
				if (terminalLive != null && !terminalLive.IsTerminalLive && terminalLive.IsLive && terminalLive.IsMute)
				{
					return true;
				}

				return false;
			}
		}

		private class ScreenMutePolicy: BaseMutePolicy
		{
			public ScreenMutePolicy(TeacherLive teacherLive): base(teacherLive) { }

			public override LiveDeivce NeedAtachAudio(bool stopped)
			{
				if (stopped)
				{
					if (IsCameraMute())
					{
						return LiveDeivce.Camera;
					}
					else if (!TeacherLive.Camera.IsLive && IsTerminalMute())
					{
						return LiveDeivce.Terminal;
					}
				}

				return LiveDeivce.None;
			}
		}

		private class CameraMutePolicy: BaseMutePolicy
		{
			public CameraMutePolicy(TeacherLive teacherLive): base(teacherLive) { }

			public override LiveDeivce NeedAtachAudio(bool stopped)
			{
				if (stopped)
				{
					if (IsScreenMute())
					{
						return LiveDeivce.Screen;
					}
					else if (!TeacherLive.Screen.IsLive && IsTerminalMute())
					{
						return LiveDeivce.Terminal;
					}
				}

				return LiveDeivce.None;
			}
		}

		private class TerminalMutePolicy: BaseMutePolicy
		{
			public TerminalMutePolicy(TeacherLive teacherLive): base(teacherLive) { }

			public override LiveDeivce NeedAtachAudio(bool stopped)
			{
				if (stopped)
				{
					if (IsScreenMute())
					{
						return LiveDeivce.Screen;
					}
					else if (!TeacherLive.Screen.IsLive && IsCameraMute())
					{
						return LiveDeivce.Camera;
					}
				}

				return LiveDeivce.None;
			}
		}

		#endregion Nested Types
	}
}
