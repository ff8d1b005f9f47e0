/*
 * Acts as the base for a video previewer that owns one live data source and re-raises that
 * source's frames and status as its own events. Subclasses fill the source list in
 * RefreshDataSource and choose one through CurrentDataSourceInfo. A change to either raises an
 * event only when a different object is assigned. Setting IsActive to true calls
 * RefreshDataSource, and setting it to false closes the data source.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Framework.InputDevice;
using Alsaren.IUS.PersonalClient.Exams.Shared.Scheme.Services;
using Alsaren.IUS.Usg.Common.Client.Shared.Managers.ImageController;
using Alsaren.IUS.Usg.Common.Client.Shared.Managers.Interfaces.Exams;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Push.Infrastructure;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    public abstract class BasePreviewer : IVideoPreviewer
    {
        #region Fields

        /// <summary>
        /// Built once in the constructor and shared with subclasses, which set its device and live
        /// model. Its frame and status callbacks are this class's On methods.
        /// </summary>
        protected readonly LivePreviewDataSource DataSource;

        #endregion

        #region Fields

        private bool _isActive;
        private LiveDataSourceInfo _currentDataSourceInfo;
        private IList<LiveDataSourceInfo> _dataSourceInfos = new List<LiveDataSourceInfo>();

        #endregion

        #region Properties

        public abstract void SetPushConfiguration(SmartDevicePushConfiguration smartDevicePushConfiguration);

        protected IList<LiveDataSourceInfo> DataSourceInfos
        {
            get => _dataSourceInfos;
            set
            {
                // List<T> does not override Equals, so this is a reference check. Assigning a new
                // list raises DataSourceChanged even when it holds the same sources, while
                // assigning the same instance again does nothing.
                if (!Equals(_dataSourceInfos, value))
                {
                    _dataSourceInfos = value;
                    OnDataSourceChanged(_dataSourceInfos);
                }
            }
        }

        protected LiveDataSourceInfo CurrentDataSourceInfo
        {
            get => _currentDataSourceInfo;
            set
            {
                // This is a reference check, so selecting the same object again does nothing. Null
                // is a valid selection and is passed to OnCurrentDataSourceInfoChanged like any
                // other value.
                if (!ReferenceEquals(_currentDataSourceInfo, value))
                {
                    _currentDataSourceInfo = value;
                    OnCurrentDataSourceInfoChanged(CurrentDataSourceInfo);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// 构造
        /// </summary>
        protected BasePreviewer()
        {
            DataSource = new LivePreviewDataSource(OnPreviewImageReceived, OnVideoStatusChanged);
        }

        #endregion

        #region Events

        public event EventHandler<VideoFrameData> PreviewImageReceived;
        public event EventHandler<LiveStatus> VideoStatusChanged;
        public event EventHandler<IList<LiveDataSourceInfo>> DataSourceChanged;
        public event EventHandler<LiveDataSourceInfo> CurrentDataSourceInfoChanged;

        #endregion

        #region Methods

        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (_isActive != value)
                {
                    // The old value decides the close. Going from true to false closes the data
                    // source before the flag drops. Going from false to true sets the flag first,
                    // so IsActive already reads true while RefreshDataSource runs.
                    if (IsActive)
                    {
                        DataSource.Close();
                    }
                    _isActive = value;
                    if (IsActive)
                    {
                        RefreshDataSource();
                    }
                }
            }
        }

        /// <summary>
        /// 改变设备
        /// </summary>
        public abstract void ChangeDevice();

        /// <summary>
        /// 改变设备
        /// </summary>
        public void ChangeDevice(LiveDataSourceInfo dataSourceInfo)
        {
            // Goes through the property setter, so passing the current instance raises nothing and
            // the subclass selection logic runs only on a real change.
            CurrentDataSourceInfo = dataSourceInfo;
        }

        protected abstract void RefreshDataSource();

        protected virtual void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            PreviewImageReceived?.Invoke(this, e);
        }

        protected virtual void OnDataSourceChanged(IList<LiveDataSourceInfo> e)
        {
            DataSourceChanged?.Invoke(this, e);
        }

        protected virtual void OnCurrentDataSourceInfoChanged(LiveDataSourceInfo e)
        {
            CurrentDataSourceInfoChanged?.Invoke(this, e);
        }

        protected virtual void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            // Only the Status of the received data is passed to listeners.
            VideoStatusChanged?.Invoke(this, e.Status);
        }
        #endregion
    }
}
