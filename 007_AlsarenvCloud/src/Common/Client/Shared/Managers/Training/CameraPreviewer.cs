/*
 * Previews local cameras. It lists the platform's camera devices as sources, restores the camera
 * whose id is saved in a string parameter, and steps through the cameras on ChangeDevice. Every
 * non-null selection is written back to that parameter and to the data source's device id, and a
 * video input source gets the pusher as the data source's live model.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    /// <summary>
    /// 摄像预览模型
    /// </summary>
    public class CameraPreviewer : BasePreviewer
    {
        #region Fields

        private readonly StringParameter _cameraParameter;
        private readonly PushLive _pusher;

        #endregion

        #region Constructors

        public CameraPreviewer(StringParameter cameraParameter)
        {
            _cameraParameter = cameraParameter;
            _pusher = new PushLive();
        }

        /// <summary>
        /// Uses the given pusher instead of creating one, so SetPushConfiguration configures that
        /// instance.
        /// </summary>
        public CameraPreviewer(PushLive pusher, StringParameter cameraParameter)
        {
            _cameraParameter = cameraParameter;
            _pusher = pusher;
        }

        public override void SetPushConfiguration(SmartDevicePushConfiguration smartDevicePushConfiguration)
        {
            _pusher.SetPushConfiguration(smartDevicePushConfiguration);
        }

        #endregion

        #region Methods

        /// <summary>
        /// With no live model yet, no camera has been attached, so the first one is taken.
        /// Otherwise the camera after the current device id is chosen.
        /// </summary>
        public override void ChangeDevice()
        {
            if (DataSource.LiveModel == null)
            {
                TryFindFirstInputDevice();
            }
            else
            {
                TryFindNextInputDevice();
            }
        }

        private void TryFindNextInputDevice()
        {
            // Copied to a list so that IndexOf and ElementAt work on one snapshot. With cameras A,
            // B and C: current B (index 1) gives C, and current C (index 2, the last) wraps to A.
            // An id not in the list gives A, and an empty list gives null.
            List<LiveDataSourceInfo> dataSourceInfos = DataSourceInfos.ToList<LiveDataSourceInfo>();
            string deviceId = DataSource.DeviceId;
            LiveDataSourceInfo currentDataSourceInfo = dataSourceInfos.FirstOrDefault(d => d.Id == deviceId);
            if (currentDataSourceInfo != null)
            {
                int index = dataSourceInfos.IndexOf(currentDataSourceInfo);
                if (index == dataSourceInfos.Count - 1)
                {
                    CurrentDataSourceInfo = dataSourceInfos.FirstOrDefault();
                }
                else
                {
                    CurrentDataSourceInfo = dataSourceInfos.ElementAt(index + 1);
                }
            }
            else
            {
                CurrentDataSourceInfo = dataSourceInfos.FirstOrDefault();
            }
        }

        private void TryFindFirstInputDevice()
        {
            CurrentDataSourceInfo = DataSourceInfos.FirstOrDefault();
        }

        protected override void RefreshDataSource()
        {
            var devices = new List<LiveDataSourceInfo>();

            IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            IDeviceManager deviceManager=   platformManager.DeviceManager;


            var cameraDeviceInfos = deviceManager.CameraDevices.ToList();
            foreach (ICameraDeviceInfo cameraDeviceInfo in cameraDeviceInfos)
            {
                devices.Add(new LiveDataSourceInfo(LiveDataSourceType.VideoInputDevice, cameraDeviceInfo.Id, cameraDeviceInfo.Name));
            }
            // This is a new list instance, so DataSourceChanged is raised on every refresh.
            DataSourceInfos = devices;
            // The saved id wins. If it matches no camera, the first camera is chosen, and with no
            // cameras the selection ends as null.
            CurrentDataSourceInfo = DataSourceInfos.FirstOrDefault(x => x.Id == _cameraParameter.Value);
            if (CurrentDataSourceInfo == null)
            {
                CurrentDataSourceInfo = DataSourceInfos.FirstOrDefault();
            }
        }

        protected override void OnCurrentDataSourceInfoChanged(LiveDataSourceInfo e)
        {
            // A null selection, as with an empty camera list, keeps the saved camera id.
            if (e == null)
            {
                base.OnCurrentDataSourceInfoChanged(e);
                return;
            }
            string id = e.Id;
            _cameraParameter.Value = id;
            DataSource.DeviceId = id;
            // Only a video input source sets the live model; a source of another type keeps
            // whatever model the data source had.
            if (e.LiveDataSourceType == LiveDataSourceType.VideoInputDevice)
            {
                DataSource.LiveModel = _pusher;
            }
            // The base event is raised last, so listeners already see the updated parameter and
            // device id.
            base.OnCurrentDataSourceInfoChanged(e);
        }
        #endregion
    }
}
