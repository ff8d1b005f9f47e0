using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Report.Shared.Interfaces;
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// 平台管理
    /// </summary>
    public interface IPlatformManager : IClientManager, IDisposable
    {
        /// <summary>
        /// Tells shared code which platform it is running on, using the OSType values.
        /// </summary>
        OSType OSType { get; }

        #region PC专用属性及方法
        /// <summary>
        /// Members from here to the end of the region are marked for PC use in the region title;
        /// other platforms may not use them.
        /// </summary>
        LoginSource LoginSource { get; }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="shareInfo">分享数据</param>
        void Share(ShareInfo shareInfo);

        /// <summary>
        /// 判断第三方应用是否已安装
        /// </summary>
        /// <param name="app">应用列表</param>
        /// <returns></returns>
        bool IsInstalledApp(AppEnum app);

        /// <summary>
        /// 加载通用配置
        /// </summary>
        void InitializeCommon();

        /// <summary>
        /// 图片文件夹
        /// </summary>
        string ImageResourceFolder { get; }

        /// <summary>
        /// 图片文件夹绝对路径
        /// </summary>
        string ImageResourceFullFolder { get; }

        /// <summary>
        /// vCloudCenter 文件夹
        /// </summary>
        string VCloudFolder { get; }

        /// <summary>
        /// 程序根目录
        /// </summary>
        string RootFolderPath { get; }

        /// <summary>
        /// 诊断术语文件夹
        /// </summary>
        string TermsFolder { get; }

        /// <summary>
        /// 字体文件夹
        /// </summary>
        string FontFolder { get; }

        /// <summary>
        /// 诊断术语扩展目录
        /// </summary>
        string UserDefinedXmlTermsFolder { get; }

        /// <summary>
        /// 下载文件缓存目录
        /// </summary>
        string DownloadFileCacheFolder { get; }

        /// <summary>
        /// 账户对象存储目录
        /// </summary>
        string AccountIdFolder { get; set; }

        /// <summary>
        /// 当前账户文件夹
        /// </summary>
        string UserDataFolder { get; set; }

        /// <summary>
        /// 默认报告模板文件夹
        /// </summary>
        string DefaultReportTemplateFolder { get; set; }

        /// <summary>
        /// 是否可见
        /// </summary>
        bool StatusBarVisible { get; set; }

        /// <summary>
        /// 是否保持屏幕亮度
        /// </summary>
        bool LockScreenBright { set; }

        /// <summary>
        /// 缩放比例
        /// </summary>
        float Scale { get; }

        /// <summary>
        /// 启动画面
        /// </summary>
        void ShowSplashWindow();

        /// <summary>
        /// 加载主题资源
        /// </summary>
        void LoadThemesResources();

        /// <summary>
        /// 注册插件
        /// </summary>
        void RegisterPluginCreators();

        /// <summary>
        /// 注册页面加载器
        /// </summary>
        void RegisterPageCreators();

        /// <summary>
        /// 获取系统图标
        /// </summary>
        byte[] GetSystemIcon(SystemIcon systemIcon);

        /// <summary>
        /// 获取存储磁盘
        /// </summary>
        IEnumerable<string> GetStorageDisk();

        /// <summary>
        /// 应用关闭
        /// </summary>
        void ApplicationShutdown();

        /// <summary>
        /// 应用移动到后台
        /// </summary>
        void ApplicationMoveToBackground();

        /// <summary>
        /// 应用重启
        /// </summary>
        void ApplicationRestart();

        /// <summary>
        /// 从登录界面获取直播访问参数
        /// </summary>
        LiveDataSourceInfo ConvertLiveDataSourceParameter(object obj);

        /// <summary>
        /// Registers the named application to start with the system; UnRegisterAutoStartup takes
        /// the same name to undo it.
        /// </summary>
        void RegisterAutoStartup(string appName);

        /// <summary>
        /// Reverses RegisterAutoStartup for the same application name.
        /// </summary>
        void UnRegisterAutoStartup(string appName);

        /// <summary>
        /// 释放图像
        /// </summary>
        /// <param name="bitmap"></param>
        void DisposeBitmap(object bitmap);

        /// <summary>
        /// 创建视频录制助手，因为视频录制平台实现不同，需要通过该方式创建
        /// </summary>
        /// <returns></returns>
        IVideoRecordHelper CreateVideoRecorder();

        /// <summary>
        /// 是否接入了VBox
        /// </summary>
        /// <returns></returns>
        bool HasVBox();

        /// <summary>
        /// Settable, unlike RootFolderPath, so the application root can be assigned at runtime.
        /// </summary>
        string AppRootFolderPath { get; set; }

        /// <summary>
        /// Builds a live tester from the supplied test description.
        /// </summary>
        ILiveTester CreateLiveTester(ILiveTestInfo testInfo);
        #endregion

        /// <summary>
        /// 判断iOS是否升级至16.0及以上的系统
        /// </summary>
        bool IsIos16 { get; }

        /// <summary>
        /// Dispatcher that shared code uses to move work onto the main thread.
        /// </summary>
        IMainDispatcher MainDispatcher { get; }

        /// <summary>
        /// The helpers below are each supplied by the platform, so shared code reaches storage,
        /// dialogs, media and devices only through these properties.
        /// </summary>
        IDbHelper DbHelper { get; }

        IImageHelper ImageHelper { get; }

        ISettingHelper SettingHelper { get; }

        IUserSettingHelper UserCommonSettingHelper { get; }

        IContactsHelper ContactsHelper { get; }

        IDialogHelper DialogHelper { get; }

        IKeyboardHelper KeyboardHelper { get; }

        IQrCodeImageCreator QrCodeImageCreator { get; }

        IPushHelper PushHelper { get; }

        IMediaHelper MediaHelper { get; }

        IAudioPlayHelper AudioPlayHelper { get; }

        ICameraHelper CameraHelper { get; }

        ILivePlayManager LivePlayManager { get; }

        IDeviceManager DeviceManager { get; }

        IAudioPlayer AudioPlayer { get; }

        IReportPreviewImagesGenerater ReportPreviewImagesGenerater { get; }

        IPermissionsHelper PermissionsHelper { get; }

        /// <summary>
        /// 授权码芯超声
        /// </summary>
        bool IsCarotidOem { get; }

        /// <summary>
        /// Monitors CPU and memory until the supplied token source is cancelled.
        /// </summary>
        ISystemTestHelper SystemTestHelper { get; }
        /// <summary>
        /// Runs upload and download speed tests against a given address and port.
        /// </summary>
        ISpeedTestHelper SpeedTestHelper { get; }
        /// <summary>
        /// Platform-supplied manager for intelligent audio.
        /// </summary>
        IInteligentAudioManager InteligentAudioManager { get; }
    }
}
