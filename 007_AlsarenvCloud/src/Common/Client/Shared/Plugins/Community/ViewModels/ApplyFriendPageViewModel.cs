/*
 * Sends a friend request or a request to join a group, with the isGroup flag choosing which one.
 * The constructor stores the target id and group name, fetches the managers, sets the title, and
 * prefills the verification message with the current account's display name. OnSendExcute first
 * checks the connection, then calls the group or contacts manager, maps the result to a translated
 * tip, and closes the page. When the result says the other side has already sent a request, the
 * user is asked yes or no instead, and on yes that request is accepted by its ApplyId.
 */
using System.ComponentModel;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    /// <summary>
    /// 加好友页
    /// </summary>
    public class ApplyFriendPageViewModel : BasePageViewModel, IApplyFriendPageViewModel
    {
        #region MEMBER

        private readonly IContactsManager _contactsManager;
        private readonly IGroupManager _groupManager;
        /// <summary>
        /// Selects both the title key and whether OnSendExcute calls the group manager or the
        /// contacts manager.
        /// </summary>
        private readonly bool _isGroup;
        private readonly string _id;
        /// <summary>
        /// Used only in group mode, where it is formatted into the prefix of the sent message.
        /// </summary>
        private readonly string _groupName;

        #endregion
        /// <summary>
        /// 确认按钮命令
        /// </summary>
        public ICommand SendCommand { get; }
        /// <summary>
        /// 清空按钮命令
        /// </summary>
        public ICommand DeleteCommand { get; }
        /// <summary>
        /// "X"按钮命令
        /// </summary>
        public ICommand ClearVerifyMessageCommand { get; }


        #region ATTRIBUTE
        private readonly IAccountManager _accountManager;
        private string _sendVerifyMessage;
        /// <summary>
        /// 验证消息内容
        /// </summary>
        public string SendVerifyMessage
        {
            get { return _sendVerifyMessage; }
            set
            {
                if (_sendVerifyMessage == value) return;
                _sendVerifyMessage = value;
                OnPropertyChanged(nameof(SendVerifyMessage));
            }
        }

        /// <summary>
        /// Set by the switch in OnSendExcute. For a result the switch does not list, it keeps its
        /// earlier value, which is null on the first send.
        /// </summary>
        private string _applyResultTip;

        private string _titleText;
        /// <summary>
        /// 加好友页标题
        /// </summary>
        public string TitleText
        {
            get { return _titleText; }
            set
            {
                if (_titleText == value) return;
                _titleText = value;
                OnPropertyChanged(nameof(TitleText));
            }
        }
        #endregion
        /// <summary>
        /// 可进入加好友页  或 加群页
        /// </summary>
        /// <param name="id">好友/群的id</param>
        /// <param name="isGroup">判断是否是加群，否则则为加好友</param>
        /// <param name="groupName">当前群名的字符串</param>
        public ApplyFriendPageViewModel(string id, bool isGroup = false, string groupName = "")
        {
            //设置数据
            _id = id;
            _isGroup = isGroup;
            _groupName = groupName;

            //设置验证消息
            _sendVerifyMessage = "";

            //获取通讯录Manager
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            _groupManager = AppManager.Instance.GetManager<IGroupManager>();

            //设置命令
            SendCommand = new ButtonCommand(OnSendExcute, "Send");
            DeleteCommand = new ButtonCommand(OnDeleteExcute);
            // Sets the message to null, whereas DeleteCommand sets it to an empty string.
            ClearVerifyMessageCommand = new RelayCommand(() => SendVerifyMessage = null);

            //设置标题
            TitleText = TranslateHelper.Translate(isGroup ? "ApplyGroup" : "ApplyFriend");

            //设置用户验证信息
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            string displayName = _accountManager.CurrentAccountDetail.DisplayName;
            // Assigned through the property so bindings receive PropertyChanged. The translated
            // format's placeholder is filled with the display name, and this overwrites the empty
            // initial value.
            SendVerifyMessage = string.Format(TranslateHelper.Translate("AddFriendsVerifyMessageFormat"), displayName);
        }

        /// <summary>
        /// 当点击确认时调用该方法
        /// </summary>
        /// <param name="obj">暂时没用</param>
        private async void OnSendExcute(object obj)
        {
            var mClient = AppManager.Instance.GetManager<IvCloudClientManager>();
            // When disconnected, the page shows NetWarn and returns without touching IsBusy and
            // without closing.
            if (!mClient.IsConnected)
            {
                IUIManager _uiManager = AppManager.Instance.GetManager<IUIManager>();
                _uiManager.ShowHintMessage("NetWarn");
                return;
            }
            IsBusy = true;
            ApplyResultInfo result;
            if (_isGroup == true)
            {
                string groupmessage= string.Format(TranslateHelper.Translate("ApplyGroupVerifyMessageFormat"), _groupName);
                // The translated group prefix and the user's text are joined with no separator.
                // For example, prefix "X " and text "hi" give "X hi".
                string sendAddgroupVerifyMessage = groupmessage + _sendVerifyMessage;
                result = await _groupManager.ApplyJoinIntoGroupAsync(_id, sendAddgroupVerifyMessage);
            }
            else
            {
                result = await _contactsManager.ApplyContactAsync(_id, _sendVerifyMessage);
            }
            IsBusy = false;

            switch (result.Result)
            {
                case ApplyResult.ApplyAlreadyExist:
                    _applyResultTip = TranslateHelper.Translate("ApplyAlreadyExist");
                    break;

                case ApplyResult.Fail:
                    _applyResultTip = TranslateHelper.Translate("ApplyFail");
                    break;

                case ApplyResult.Success:
                    _applyResultTip = TranslateHelper.Translate("SendSuccess");
                    break;

                case ApplyResult.NetWarn:
                    _applyResultTip = TranslateHelper.Translate("NetWarn");
                    break;
            }
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // This case is handled apart from the switch and shows no tip. Answering No just falls
            // through to closing the page.
            if (result.Result == ApplyResult.ApplyAlreadyRequestByOther)
            {
                var showResult = await uiManager.ShowMessageBoxAsync("Prompt",
                    "ApplyAlreadyRequestByOther", MessageBoxButtonEnum.YesNo);
                if(showResult == MessageBoxResult.Yes)
                {
                    // Only Id is filled in, taken from the apply result, to identify the existing
                    // request to accept.
                    var applyInfo = new LocalApplyFriendInfo
                    {
                        Id = result.ApplyId
                    };
                    IsBusy = true;
                    await _contactsManager.AcceptBeFriendAsync(applyInfo);
                    IsBusy = false;
                }

            }
            else
            {
                uiManager.ShowHintMessage(_applyResultTip);
            }
            // Reached on every path past the connection check, including after a declined prompt.
            OnClosedRequest();
        }


        private void OnDeleteExcute(object obj)
        {
            SendVerifyMessage = string.Empty;
        }
    }
}
