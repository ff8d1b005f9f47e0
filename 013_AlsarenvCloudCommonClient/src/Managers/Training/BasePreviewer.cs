/*
 * An abstract base for live video previews. It builds a LivePreviewDataSource whose callbacks
 * re-raise preview frames, auxiliary frames and status changes from this object. It also tracks
 * the list of available sources and the selected one, and raises an event when either changes.
 * Turning IsActive on runs the subclass's RefreshDataSource, and turning it off closes the data
 * source. Subclasses decide how sources are listed and how a device switch without an argument
 * picks the next source.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    /// <summary>
    /// 基础的直播预览器
    /// </summary>
    public abstract class BasePreviewer : IVideoPreviewer
    {
        /// <summary>
        /// Live预览渲染引擎
        /// </summary>
        protected readonly LivePreviewDataSource DataSource;

        /// <inheritdoc />
        public event EventHandler<VideoFrameData> PreviewImageReceived;

        /// <inheritdoc />
        /// <summary>
        /// 直播视频状态发生变化
        /// </summary>
        public event EventHandler<LiveStatus> VideoStatusChanged;

        /// <summary>
        /// Starts as an empty list, so the getter returns a list rather than null before the first
        /// refresh.
        /// </summary>
        IList<LiveDataSourceInfo> _dataSourceInfos = new List<LiveDataSourceInfo>();

        protected IList<LiveDataSourceInfo> DataSourceInfos
        {
            get => _dataSourceInfos;
            set
            {
                // This is object.Equals, which for a plain List compares references. Assigning a
                // freshly built list with the same items still raises DataSourceChanged, while
                // assigning the same instance again raises nothing.
                if (!Equals(_dataSourceInfos, value))
                {
                    _dataSourceInfos = value;
                    this.OnDataSourceChanged(_dataSourceInfos);
                }
            }
        }

        LiveDataSourceInfo _currentDataSourceInfo;

        protected LiveDataSourceInfo CurrentDataSourceInfo
        {
            get => _currentDataSourceInfo;
            set
            {
                // Compares references only. Setting the same instance, or null while already null,
                // raises nothing, but an equal yet distinct instance raises
                // CurrentDataSourceInfoChanged.
                if (!ReferenceEquals(_currentDataSourceInfo, value))
                {
                    _currentDataSourceInfo = value;
                    this.OnCurrentDataSourceInfoChanged(CurrentDataSourceInfo);
                }
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 数据源信息已改变
        /// </summary>
        public event EventHandler<IList<LiveDataSourceInfo>> DataSourceChanged;

        /// <inheritdoc />
        /// <summary>
        /// 当前数据源已改变
        /// </summary>
        public event EventHandler<LiveDataSourceInfo> CurrentDataSourceInfoChanged;

        /// <summary>
        /// 数据源改变时回调
        /// </summary>
        protected virtual void OnDataSourceChanged(IList<LiveDataSourceInfo> e) => DataSourceChanged?.Invoke(this, e);

        /// <summary>
        /// 当前数据源已改变时回调
        /// </summary>
        protected virtual void OnCurrentDataSourceInfoChanged(LiveDataSourceInfo e) => CurrentDataSourceInfoChanged?.Invoke(this, e);

        /// <inheritdoc />
        /// <summary>
        /// 辅助读取图片
        /// </summary>
        public event EventHandler<VideoFrameData> AuxiliaryImageReceived;

        /// <summary>
        /// Defaults to false, so the data source is neither refreshed nor closed until IsActive is
        /// first set to true.
        /// </summary>
        bool _isActive;

        /// <summary>
        /// 构造实例
        /// </summary>
        protected BasePreviewer()
        {
            // The delegates bind to the virtual handlers, so a subclass override of
            // OnPreviewImageReceived or OnVideoStatusChanged receives the data source's callbacks.
            // DataSource already exists when any subclass constructor body runs.
            DataSource = new LivePreviewDataSource(OnPreviewImageReceived, OnVideoStatusChanged,null, OnAuxiliaryImageReceived);
        }

        /// <inheritdoc />
        /// <summary>
        /// 是否处于激活状态
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive != value)
                {
                    // The check happens before the field changes. On true to false the data source
                    // is closed; on false to true the field is set first and then
                    // RefreshDataSource runs, so a subclass sees IsActive as true during the
                    // refresh.
                    if (this.IsActive)
                    {
                        DataSource.Close();
                    }
                    _isActive = value;
                    if (this.IsActive)
                    {
                        RefreshDataSource();
                    }
                }
            }
        }

        /// <summary>
        /// 根据设备Id获取流媒体直播源
        /// </summary>
        protected abstract void RefreshDataSource();

        /// <inheritdoc />
        /// <summary>
        /// 设置推流参数
        /// </summary>
        /// <param name="smartDevicePushConfiguration"></param>
        public abstract void SetPushConfiguration(SmartDevicePushConfiguration smartDevicePushConfiguration);

        /// <inheritdoc />
        public void  ChangeDevice(LiveDataSourceInfo dataSourceInfo)
        {
            // Goes through the property, so the change event fires only when a different instance
            // is passed.
            this.CurrentDataSourceInfo = dataSourceInfo;
        }

        /// <inheritdoc />
        public abstract void ChangeDevice();

        /// <summary>
        /// 预览图像收到的回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            // Replaces the data source as sender with this previewer.
            PreviewImageReceived?.Invoke(this, e);
        }

        private void OnAuxiliaryImageReceived(object sender, VideoFrameData e)
        {
            AuxiliaryImageReceived?.Invoke(this, e);
        }

        /// <summary>
        /// 视频状态改变时回调
        /// </summary>
        protected virtual void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            // Only the Status of the LiveStatusData is passed on to subscribers.
            VideoStatusChanged?.Invoke(this, e.Status);
        }
    }
}
