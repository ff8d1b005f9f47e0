/*
 * A previewer that uses the platform's camera devices as sources. On refresh it lists them and
 * selects the one whose id matches the stored camera parameter, falling back to the first. Every
 * non-null selection writes its id back to that parameter and to the data source, and a
 * camera-type selection attaches the pusher as the live model. ChangeDevice without an argument
 * steps through the list and wraps to the start.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    /// <inheritdoc />
    /// <summary>
    /// Camera直播预览器
    /// </summary>
    public class CameraPreviewer : BasePreviewer
    {
        /// <summary>
        /// Holds the selected camera id. It is read on every refresh and overwritten on every
        /// non-null selection, so the last choice is selected again next time.
        /// </summary>
        readonly StringParameter _cameraParameter;

        readonly PushLive _pusher;

        /// <summary>
        /// 构造一个实例
        /// </summary>
        /// <param name="cameraParameter"></param>
        public CameraPreviewer(StringParameter cameraParameter)
        {
            _cameraParameter = cameraParameter;
            _pusher = new PushLive();
        }

        /// <summary>
        /// 构造一个实例
        /// </summary>
        /// <param name="pusher"></param>
        /// <param name="cameraParameter"></param>
        public CameraPreviewer(PushLive pusher, StringParameter cameraParameter)
        {
            _cameraParameter = cameraParameter;
            _pusher = pusher;
        }

        /// <inheritdoc />
        /// <summary>
        /// 设置推流参数
        /// </summary>
        /// <param name="smartDevicePushConfiguration"></param>
        public override void SetPushConfiguration(SmartDevicePushConfiguration smartDevicePushConfiguration)
        {
            _pusher.SetPushConfiguration(smartDevicePushConfiguration);
        }

        /// <inheritdoc />
        public override void ChangeDevice()
        {
            // In this class LiveModel is assigned only when a camera source becomes current. While
            // it is null the first source is taken; otherwise the source after the current device
            // is taken.
            if (DataSource.LiveModel is null)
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
            // A snapshot lets IndexOf and ElementAt work on a fixed order.
            var list = DataSourceInfos.ToList();
            var currentDeviceId = DataSource.DeviceId;
            var liveDataSourceInfo = list.FirstOrDefault(d => d.Id == currentDeviceId);
            if (liveDataSourceInfo is object)
            {
                var index = list.IndexOf(liveDataSourceInfo);
                // With three devices, a current index of 2 wraps to the first and index 0 moves to
                // index 1. If the current id is not in the list, the first is taken; an empty list
                // gives null.
                if (index == list.Count - 1)
                {
                    this.CurrentDataSourceInfo = list.FirstOrDefault();
                }
                else
                {
                    this.CurrentDataSourceInfo = list.ElementAt(index + 1);
                }
            }
            else
            {
                this.CurrentDataSourceInfo = list.FirstOrDefault();
            }
        }

        void TryFindFirstInputDevice()
        {
            // An empty list yields null, which the override below passes on without touching the
            // saved id.
            this.CurrentDataSourceInfo = DataSourceInfos.FirstOrDefault();
        }

        /// <inheritdoc />
        protected override void RefreshDataSource()
        {
            var devices = new List<LiveDataSourceInfo>();
            // A new list is built on each refresh, so DataSourceChanged fires every time, even
            // when the cameras are the same.
            foreach (var item in AppManager.Instance.GetManager<IPlatformManager>().DeviceManager.CameraDevices.ToList())
            {
                devices.Add(new LiveDataSourceInfo(LiveDataSourceType.Camera,item.Id,item.Name));
            }
            this.DataSourceInfos = devices;

            // If the saved id is no longer among the cameras, the lookup gives null and the next
            // line falls back to the first camera. With no cameras at all the selection stays
            // null.
            this.CurrentDataSourceInfo = DataSourceInfos.FirstOrDefault(x => x.Id == _cameraParameter.Value);
            if (this.CurrentDataSourceInfo is null)
            {
                this.CurrentDataSourceInfo = DataSourceInfos.FirstOrDefault();
            }
        }

        protected override void OnCurrentDataSourceInfoChanged(LiveDataSourceInfo e)
        {
            // A null selection, as with an empty camera list, keeps the saved camera id.
            if (e is null)
            {
                base.OnCurrentDataSourceInfoChanged(e);
                return;
            }
            var id = e.Id;
            // The id is stored in the parameter before the data source switches, so a later
            // RefreshDataSource picks this device again.
            _cameraParameter.Value = id;
            DataSource.DeviceId = id;
            // For other source types the previous LiveModel stays attached.
            if(e.LiveDataSourceType == LiveDataSourceType.Camera)
            {
                DataSource.LiveModel = _pusher;
            }
            base.OnCurrentDataSourceInfoChanged(e);
        }
    }
}
