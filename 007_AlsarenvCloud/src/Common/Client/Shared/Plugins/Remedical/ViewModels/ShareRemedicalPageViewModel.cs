/*
 * Runs the share dialog for one item. ShowSharePopupAsync fetches ShareInfo from the share manager
 * in the current language, then branches by platform. On Android and iOS it sets which app buttons
 * are visible and raises SharePopup. On other platforms it builds a QR code from the share URL and
 * opens this view model as a page through the UI manager. DoShare then stamps a target onto that
 * same ShareInfo, translates its title and text, and hands it to the platform manager. It reads
 * _shareInfo without a null check, so it relies on a successful fetch first.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class ShareRemedicalPageViewModel:BasePageViewModel,IShareRemedicalPageViewModel
    {
        private ShareType _shareType;
        private string _shareKey;
        private string _shareUrl;
        private byte[] _qrCodeData;
        private bool _qrCodeVisible;
        private string _shareRemark;
        /// <summary>
        /// Set by ShowSharePopupAsync. DoShare later changes its Target, Title and Text in place.
        /// </summary>
        private ShareInfo _shareInfo;
        private bool _wechatVisible;
        private bool _wechatMomentsVisible;
        private bool _facebookVisible;
        private bool _whatsappVisible;
        private bool _invalidShareVisible;
        private IShareManager _shareManager;
        private readonly IPlatformManager _platformManager;

        //弹出分享窗体
        public EventHandler SharePopup;
        //分享完成后执行回调函数
        public EventHandler ShareEnd;
        public string ShareUrl
        {
            get => _shareUrl;
            set
            {
                if (_shareUrl != value)
                {
                    _shareUrl = value;
                    OnPropertyChanged(() => ShareUrl);
                }
            }
        }
        /// <summary>
        /// The comparison is by array reference, so a new array with identical bytes still raises
        /// the change.
        /// </summary>
        public byte[] QrCodeData
        {
            get => _qrCodeData;
            set
            {
                if (_qrCodeData != value)
                {
                    _qrCodeData = value;
                    OnPropertyChanged(() => QrCodeData);
                }
            }
        }
        public bool QrCodeVisible
        {
            get => _qrCodeVisible;
            set
            {
                if (_qrCodeVisible != value)
                {
                    _qrCodeVisible = value;
                    OnPropertyChanged(() => QrCodeVisible);
                }
            }
        }
        public  string ShareRemark
        {
            get => _shareRemark;
            set
            {
                if (_shareRemark != value)
                {
                    _shareRemark = value;
                    OnPropertyChanged(() => ShareRemark);
                }
            }
        }
        public bool WechatVisible
        {
            get => _wechatVisible;
            set
            {
                if (_wechatVisible != value)
                {
                    _wechatVisible = value;
                    OnPropertyChanged(() =>WechatVisible);
                }
            }
        }
        public bool WechatMomentsVisible
        {
            get => _wechatMomentsVisible;
            set
            {
                if (_wechatMomentsVisible != value)
                {
                    _wechatMomentsVisible = value;
                    OnPropertyChanged(() => WechatMomentsVisible);
                }
            }
        }
        public bool FacebookVisible
        {
            get => _facebookVisible;
            set
            {
                if (_facebookVisible != value)
                {
                    _facebookVisible = value;
                    OnPropertyChanged(() => FacebookVisible);
                }
            }
        }
        public bool WhatsappVisible
        {
            get => _whatsappVisible;
            set
            {
                if (_whatsappVisible != value)
                {
                    _whatsappVisible = value;
                    OnPropertyChanged(() => WhatsappVisible);
                }
            }
        }
        public bool InvalidShareVisible
        {
            get => _invalidShareVisible;
            set
            {
                if (_invalidShareVisible != value)
                {
                    _invalidShareVisible = value;
                    OnPropertyChanged(() => InvalidShareVisible);
                }
            }
        }
        public ICommand ShareCommand { get; }
        /// <summary>
        /// ShareCommand passes the bound command parameter straight to DoShare as the share target.
        /// </summary>
        public ShareRemedicalPageViewModel(ShareType shareType,string shareKey)
        {
            _shareType = shareType;
            _shareKey = shareKey;
            _shareManager = AppManager.Instance.GetManager<IShareManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            ShareCommand = new ButtonCommand(DoShare);
        }
        /// <summary>
        /// Exceptions from the fetch, the QR generation or the page display are logged and not
        /// rethrown, so callers awaiting this never see a failure.
        /// </summary>
        public async Task ShowSharePopupAsync()
        {
            try
            {

                _shareInfo =await _shareManager.GetShareInfoAsync(_shareType, _shareKey, TranslateHelper.CurrentLanguage);
                // Mobile platforms share through installed apps. Every other OSType takes the QR
                // code path.
                if (_platformManager.OSType==OSType.Android||_platformManager.OSType==OSType.IOS)
                {
                    if (_shareInfo!=null)
                    {
                        // WechatMoments follows the Wechat install check and Facebook is forced
                        // off. So InvalidShareVisible ends up true only when neither Wechat nor
                        // WhatsApp is installed.
                        WechatVisible = _platformManager.IsInstalledApp(AppEnum.Wechat);
                        WechatMomentsVisible = WechatVisible;
                        FacebookVisible = false;
                        WhatsappVisible = _platformManager.IsInstalledApp(AppEnum.WhatsApp);
                        InvalidShareVisible = !WechatVisible && !WechatMomentsVisible && !FacebookVisible &&
                                              !WhatsappVisible;
                        if (InvalidShareVisible)
                        {
                            ShareRemark = TranslateHelper.Translate("InvalidShare");
                        }
                    }
                    else
                    {
                        // A null ShareInfo is reported as a network disconnection, with every app
                        // button hidden.
                        WechatVisible = false;
                        WechatMomentsVisible = false;
                        FacebookVisible = false;
                        WhatsappVisible = false;
                        InvalidShareVisible = true;
                        ShareRemark = TranslateHelper.Translate("NetworkDisconnection");
                    }

                    // This is raised whether or not ShareInfo was fetched, so a listener can show
                    // the popup with the disconnection remark.
                    SharePopup?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    //显示二维码
                    if (_shareInfo!=null)
                    {
                        // Any share type other than ExamReport, including video, gets the image
                        // wording.
                        if (_shareType==ShareType.ExamReport)
                        {
                            ShareRemark = TranslateHelper.Translate("ShareReportRemark");
                        }
                        else
                        {
                            ShareRemark = TranslateHelper.Translate("ShareImageRemark");
                        }

                        // The QR code is built only for a non-empty URL. With an empty URL,
                        // ShareUrl, QrCodeVisible and QrCodeData keep whatever values they already
                        // had.
                        if (_shareInfo != null && !string.IsNullOrEmpty(_shareInfo.Url))
                        {
                            ShareUrl = _shareInfo.Url;
                            QrCodeVisible = true;
                            // This reads ShareUrl after the assignment above, so the code encodes
                            // the fetched URL.
                            this.QrCodeData = QrCodeGenerator.GenerateImage(this.ShareUrl);
                        }
                    }
                    else
                    {
                        // Clearing all three keeps an earlier QR code from showing alongside the
                        // disconnection remark.
                        ShareUrl = string.Empty;
                        QrCodeData = null;
                        QrCodeVisible = false;
                        ShareRemark = TranslateHelper.Translate("NetworkDisconnection");
                    }
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    // For example, ShareType.ExamImage gives the display page type as owner, while
                    // ExamReport gives null.
                    Type ownerType = (_shareType == ShareType.ExamImage || _shareType == ShareType.ExamVideo) ? typeof(IAlsarenDisplayPageViewModel) : null;//如果是分享影像则弹出影像的窗体的子窗体，反之弹出病人的子窗体
                    // The page is shown even when the fetch returned null, so the user sees the
                    // disconnection remark.
                    await uiManager.ShowPageAsync<IShareRemedicalPageViewModel>(this, false, false, ownerType);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ShowSharePopupAsync error {e}");
            }
        }
        /// <summary>
        /// The target is matched on the parameter's ToString, exactly and case-sensitively. A null
        /// or unrecognised value returns early, so nothing is shared and ShareEnd is not raised.
        /// </summary>
        public void DoShare(object shareTarget=null)
        {
            switch (shareTarget?.ToString())
            {
                case "Wechat":
                    _shareInfo.Target = AppEnum.Wechat;
                    break;
                case "WechatMoments":
                    _shareInfo.Target = AppEnum.WechatMoments;
                    break;
                case "Facebook":
                    _shareInfo.Target = AppEnum.Facebook;
                    break;
                case "WhatsApp":
                    _shareInfo.Target = AppEnum.WhatsApp;
                    break;
                default:
                        return;
            }
            // The translated strings overwrite the fields of the stored ShareInfo, so a later call
            // starts from the already translated values.
            _shareInfo.Title = TranslateHelper.Translate(_shareInfo.Title);
            _shareInfo.Text = TranslateHelper.Translate(_shareInfo.Text);
            _platformManager.Share(_shareInfo);
            // This is raised right after Share is called, without waiting for or checking the
            // result of the platform share.
            ShareEnd?.Invoke(this, EventArgs.Empty);
        }
    }
}
