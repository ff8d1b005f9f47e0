using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using Alsaren.vCloud.Common.Client.Shared.Managers.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    /// <summary>
    /// Android is 0. The other members count up from it.
    /// </summary>
    public enum OSType
    {
        Android = 0,
        PC,
        IOS,
        Mac,
    }

    public enum PlayType
    {
        Video,
        Audio
    }

    public enum PushMode
    {
        Audio,
        Video,
    }

    public enum SoftInputMode
    {
        Pan,
        Resize,
        Nothing
    }


    /// <summary>
    /// 平台管理接口
    /// </summary>
    public interface IPlatformManager : IClientManager
    {
        /// <summary>
        /// 操作系统
        /// </summary>
        OSType OSType { get; }

        /// <summary>
        /// 登录方式，请用来打log
        /// </summary>
        LoginSource LoginSource { get; }
        
        /// <summary>
        /// 是否为Carotid OEM项目
        /// </summary>
        bool IsCarotidOem { get; }

        /// <summary>
        /// 图片存放文件夹
        /// </summary>
        string ImageResourceFolder { get; }

        /// <summary>
        /// 图片存放文件夹完全路径
        /// </summary>
        string ImageResourceFullFolder { get; }

        /// <summary>
        /// 根文件夹路径(如：D:\vCloud)
        /// </summary>
        string VCloudFolder { get; }

        /// <summary>
        /// 根文件夹路(如：D:\vCloud)
        /// </summary>
        string RootFolderPath { get; }

        /// <summary>
        /// 术语文件位置
        /// </summary>
        string TermsFolder { get; }

        /// <summary>
        /// 字体Folder
        /// </summary>
        string FontFolder { get; }

        /// <summary>
        /// 用户自定义Xml Terms目录
        /// </summary>
        string UserDefinedXmlTermsFolder { get; }

        /// <summary>
        /// 用户文文件缓存目录
        /// </summary>
        string DownloadFileCacheFolder { get; }

        /// <summary>
        /// 获得或设置LoginAccoundId
        /// </summary>
        string AccountIdFolder { get; set; }

        /// <summary>
        /// 获得或设置默认的报告模板位置
        /// </summary>
        string DefaultReportTemplateFolder { get; set; }

        /// <summary>
        /// 状态栏显示状态
        /// </summary>
        bool StatusBarVisible { get; set; }

        /// <summary>
        /// 设置亮屏状态
        /// </summary>
        bool LockScreenBright { set; }

        /// <summary>
        /// Display scale factor used to convert between layout units and pixels.
        /// </summary>
        float Scale { get; }

        /// <summary>
        /// UI界面回调
        /// </summary>
        IMainDispatcher MainDispatcher { get; }
        
        /// <summary>
        /// 本地数据库自动
        /// </summary>
        IDbHelper DbHelper { get; }

        /// <summary>
        /// 图片相关的处理类
        /// </summary>
        IImageHelper ImageHelper { get; }

        /// <summary>
        /// 用于读取系统参数的辅助类
        /// </summary>
        ISettingHelper SettingHelper { get; }

        /// <summary>
        /// Per-user settings, unlike SettingHelper, which only reads system settings.
        /// </summary>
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
        /// 分享内容
        /// </summary>
        /// <param name="shareInfo"></param>
        void Share(ShareInfo shareInfo);

        /// <summary>
        /// 是否已安装App
        /// </summary>
        /// <param name="app"></param>
        /// <returns></returns>
        bool IsInstalledApp(AppEnum app);

        /// <summary>
        /// 初始化公共配置
        /// </summary>
        void InitializeCommon();

        /// <summary>
        /// 初始化开始页面
        /// </summary>
        void ShowSplashWindow();

        /// <summary>
        /// 载入样式
        /// </summary>
        void LoadThemesResources();

        /// <summary>
        /// 载入插件
        /// </summary>
        void RegisterPluginCreators();

        /// <summary>
        /// Registers the page factories, next to RegisterPluginCreators.
        /// </summary>
        void RegisterPageCreators();

        /// <summary>
        /// Returns the raw bytes of the icon selected by its Description.
        /// </summary>
        byte[] GetSystemIcon(SystemIcon systemIcon);

        /// <summary>
        /// Lists the storage disks available on the device.
        /// </summary>
        IEnumerable<string> GetStorageDisk();

        /// <summary>
        /// Ends the application, unlike ApplicationMoveToBackground.
        /// </summary>
        void ApplicationShutdown();

        /// <summary>
        /// windows程序关闭最小化运行
        /// </summary>
        void ApplicationMoveToBackground();

        /// <summary>
        /// 重启程序
        /// </summary>
        void ApplicationRestart();

        /// <summary>
        /// Converts a platform-specific live source object into LiveDataSourceInfo.
        /// </summary>
        LiveDataSourceInfo ConvertLiveDataSourceParameter(object obj);

        /// <summary>
        /// 设置开机自启
        /// </summary>
        /// <param name="appName"></param>
        void RegisterAutoStartup(string appName);

        /// <summary>
        /// 取消开机自启
        /// </summary>
        /// <param name="appName"></param>
        void UnRegisterAutoStartup(string appName);

        /// <summary>
        /// Frees a platform bitmap passed in as object.
        /// </summary>
        void DisposeBitmap(object bitmap);

        /// <summary>
        /// Creates a new recorder on each call. The caller owns it.
        /// </summary>
        IVideoRecordHelper CreateVideoRecorder();
    }
}
