/*
 * Runs the capture-card terminal stream through a LiveDataSource fed by either an internal
 * PushLive or a PlayLive. The choice is made from the TerminalLiveDataSourceType setting each time
 * the stream goes live. Going live binds the source to the CaptureCard device; stopping closes the
 * source first. Every live change and restart is reported to the server for the teacher's current
 * course.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Push.Configuration.Settings;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
	public class TerminalLive: CoursePushLive
	{
		#region Fields
		private readonly EnumStringParameter _terminalLiveDataSourceType;
		private readonly LiveDataSource _dataSource;
		private PushLive _pusher;
		private PlayLive _play;
		private readonly StringParameter _terminalParameter;

		#endregion Fields

		#region Constructors

		public TerminalLive()
		{
			_dataSource = new LiveDataSource(OnPreviewImageReceived, OnVideoStatusChanged);
			_pusher = new PushLive();
			_play = new PlayLive();
			var systemManager = AppManager.Instance.GetManager<ISystemManager>();
			_terminalLiveDataSourceType =
					systemManager.GetParameter<EnumStringParameter>("TerminalLiveDataSourceType");
			_terminalParameter = systemManager.GetParameter<StringParameter>("CaptureCard");
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// True when the source is in play mode; TeacherLive's mute policies then never hand the
		/// microphone to this stream.
		/// </summary>
		public bool IsTerminalLive => _dataSource.LiveModel is PlayLive;

		public string DeviceId => _dataSource.DeviceId;

		#endregion Properties

		#region Methods

		public override void SetPushConfiguration(SmartPushConfiguration pushConfiguration)
		{
			// The configuration is kept and also passed to the inner pusher used in push mode.
			_pushConfiguration = pushConfiguration;
			_pusher.SetPushConfiguration(pushConfiguration);
		}

		#region Private Methods

		protected override void OnIsLiveChanged()
		{
			try
			{
				// Binding happens only when going live; a stop reports the device id that was
				// already bound.
				if (IsLive)
				{
					BindingDataSource();
				}

				NotifyLiveActive(_dataSource.DeviceId);
				RaiseOnIsLiveChanged();
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"{nameof(TerminalLive)} OnIsLiveChanged error:{ex}");
			}
		}

		private void BindingDataSource()
		{
			// The device id is read fresh from the CaptureCard setting on each bind, so restarts
			// pick up a changed device.
			var deviceId = _terminalParameter.Value;
			_dataSource.DeviceId = deviceId;
			var dataSourceType = ParseLiveDataSourceType();
			if (dataSourceType == LiveDataSourceType.TerminalLive)
			{
				_pusher.IsMute = true;
				_dataSource.LiveModel = _play;
			}
			else
			{
				var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();

				var teacherLive = trainingManager.TeacherLive;
				if (!teacherLive.Screen.IsLive && !teacherLive.Camera.IsLive)
				{
					// In push mode the terminal takes the microphone only when neither the screen
					// nor the camera is live; otherwise the pusher keeps its current mute state.
					_pusher.IsMute = false;
				}
				_dataSource.LiveModel = _pusher;
			}
		}

		protected override void OnIsLiveChanging()
		{
			try
			{
				if (IsLive)
				{
					// Only a stream that is still live has an open source to close.
					_dataSource.Close();
				}

				RaiseIsLiveChanging();
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"{nameof(TerminalLive)} OnIsLiveChanging error:{ex}");
			}
		}

		/// <summary>
		/// Not awaited by callers; errors are logged and not rethrown, and nothing is sent without
		/// a current course.
		/// </summary>
		private async void NotifyLiveActive(string deviceId, bool isSwitchTerminal = false)
		{
			try
			{
				var client = AppManager.Instance.GetManager<IvCloudClientManager>();
				var traingningManager = AppManager.Instance.GetManager<ITrainingManager>();
				var course = traingningManager.TeacherLive.CurrentCourse;
				if (course != null)
				{
					client.Training.ChangeCourseTerminalLiveActive(course.Id, ParseLiveDataSourceType(), deviceId, IsLive,
							isSwitchTerminal);
				}
			}
			catch (Exception)
			{
				Logger.WriteLineError("NotifyLiveActive");
			}
		}

		private LiveDataSourceType ParseLiveDataSourceType()
		{
			// On a parse failure, dataSourceType keeps the enum's default zero value, so an
			// unreadable setting still yields a mode.
			if (!Enum.TryParse(_terminalLiveDataSourceType.Value, out LiveDataSourceType dataSourceType))
			{
				Logger.WriteLineError("TryParse LiveDataSourceType " + _terminalLiveDataSourceType.Value +
						" error");
			}
			return dataSourceType;
		}

		public override void ReStart()
		{
			_dataSource.Close();
			BindingDataSource();
			// Closes and rebinds so new device and mode settings take effect, then flags the
			// report as a terminal switch.
			NotifyLiveActive(_dataSource.DeviceId, true);
		}

		public override void AttachAudioDivice()
		{
			try
			{
				// In play mode only the IsMute flag changes; no pusher is unmuted.
				if (_dataSource.LiveModel is PushLive pushLive)
				{
					pushLive.IsMute = false;
				}
				IsMute = false;
			}
			catch (Exception e)
			{
				Logger.WriteLineError($"After attachAudioDivice live {LiveUrl} error {e}");
			}
		}

		#endregion Private Methods

		#endregion Methods
	}
}
