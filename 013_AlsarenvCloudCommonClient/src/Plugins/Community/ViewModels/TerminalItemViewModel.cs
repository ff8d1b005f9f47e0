/*
 * Wraps one terminal for display in a list, copying its id, model and display name and deriving an
 * online flag. The avatar is loaded by an async void call started in the constructor. For
 * terminals that are not recommended posters it may arrive after construction, and the property
 * raises a change notification when it does.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.IUS.Common;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class TerminalItemViewModel : ViewModel
    {
        private byte[] _terminalAvatar;
        private TerminalInfo _terminal;
        public string Id { get; }

        public bool IsTerminalOnline { get; }

        public byte[] TerminalAvatar
        {
            get => _terminalAvatar;
            set
            {
                // This compares references, so only a different array instance raises the
                // notification.
                if (_terminalAvatar != value)
                {
                    _terminalAvatar = value;
                    OnPropertyChanged(nameof(TerminalAvatar));
                }
            }
        }
        public string TerminalModel { get; }

        public string TerminalDisplayName { get; }

        public TerminalItemViewModel(TerminalInfo terminalInfo) {
            _terminal = terminalInfo;
            Id = _terminal.Id;
            // Online needs the terminal to be online and at least one live flag to be set. A
            // terminal that is online with both flags false counts as offline.
            IsTerminalOnline = terminalInfo.IsOnline && (terminalInfo.TerminalLiveEnabled || terminalInfo.CameraLiveEnabled);
            TerminalModel = _terminal.Model;
            SetTerminalAvatar(_terminal.FileToken);
            TerminalDisplayName = _terminal.TerminalDisplayName;
        }


        private async void SetTerminalAvatar(string fileToken)
        {
            // A null, empty or whitespace token uses the default avatar without any lookup.
            if (string.IsNullOrWhiteSpace(fileToken))
            {
                TerminalAvatar = LoadImageHelper.LoadDefaultTerminalAvatar();
            }
            else
            {
                if (_terminal.IsRecommendedPoster)
                {
                    TerminalAvatar = LoadImageHelper.LoadImageBytes(fileToken, false);
                }
                else
                {
                    TerminalAvatar = await AppManager.Instance.GetManager<ILiveUSManager>().GetCoverImage(fileToken, true);
                }
            }
        }
    }
}
