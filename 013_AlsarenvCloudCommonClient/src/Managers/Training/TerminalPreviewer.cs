/*
 * Picks which capture-card terminal feeds the live preview and steps through the available
 * terminals each time ChangeDevice is called. RefreshDataSource rebuilds the list from
 * ILiveUSManager and reselects the terminal whose name was set. When the selection changes, the
 * chosen id is written to the setting parameter and to DataSource, and the PlayLive player is
 * attached for capture sources.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class TerminalPreviewer : BasePreviewer
    {
        private readonly PlayLive _player;
        private StringParameter _terminalParameter;
        private string _termianlName;

        public TerminalPreviewer(StringParameter terminalParameter, PlayLive player)
        {
            _player = player;
            _terminalParameter = terminalParameter;
        }

        public void SetTerminal(string terminalName)
        {
            _termianlName = terminalName;
        }

        /// <summary>
        /// Push configuration is ignored by this previewer.
        /// </summary>
        public override void SetPushConfiguration(SmartDevicePushConfiguration smartDevicePushConfiguration)
        {
            //do nothing
        }

        public override void ChangeDevice()
        {
            // With no live model yet, the first terminal is taken. Otherwise the selection moves
            // on to the next one.
            if (DataSource.LiveModel == null)
            {
                TryFindFirstInputDevice();
            }
            else
            {
                TryFindNextInputDevice();
            }
        }

        protected override void RefreshDataSource()
        {
            var dataSourceInfos = new List<LiveDataSourceInfo>();
            var terminals = AppManager.Instance.GetManager<ILiveUSManager>().Terminals.ToList();
            // Every terminal becomes a Capture-type entry with its id and name.
            foreach (var cardInfo in terminals)
            {
                dataSourceInfos.Add(new LiveDataSourceInfo(LiveDataSourceType.Capture, cardInfo.Id, cardInfo.Name));
            }

            DataSourceInfos = dataSourceInfos;

            // Names are matched ignoring case. If no name matches, CurrentDataSourceInfo becomes
            // null.
            if (!string.IsNullOrEmpty(_termianlName))
            {
                CurrentDataSourceInfo = DataSourceInfos.FirstOrDefault(x =>
                    x.Name.ToLower() == _termianlName.ToLower());
            }
        }

        private void TryFindNextInputDevice()
        {
            var list = DataSourceInfos.ToList();
            
            // Wraps around. For example, with terminals A, B and C, a current C gives A and a
            // current A gives B. An unknown id also gives A, and an empty list gives null.
            var id = DataSource.DeviceId;

            //先尝试找到当前的 设备
            var current = list.FirstOrDefault(d => d.Id == id);

            if (current != null)
            {
                //如果找到
                var index = list.IndexOf(current);

                //看看是否是最后一个
                if (index == list.Count - 1)
                {
                    //如果是最后一个，那么找第一个
                    CurrentDataSourceInfo = list.FirstOrDefault();
                }
                else
                {
                    //如果不是最后一个，那么找下一个
                    CurrentDataSourceInfo = list.ElementAt(index + 1);
                }
            }
            else
            {
                //如果没有找到，那么找第一个
                CurrentDataSourceInfo = list.FirstOrDefault();
            }
        }

        private void TryFindFirstInputDevice()
        {
            CurrentDataSourceInfo = DataSourceInfos.FirstOrDefault();
        }
        
        protected override void OnCurrentDataSourceInfoChanged(LiveDataSourceInfo e)
        {
            // The terminal id, not its display name, is written to both the setting and
            // DataSource.
            var name = e.Id;
            _terminalParameter.Value = name;
            DataSource.DeviceId = name;

            // The player is attached only for capture sources. The base handler runs after that.
            if (e.LiveDataSourceType== LiveDataSourceType.Capture)
            {
                DataSource.LiveModel = _player;
            }
            base.OnCurrentDataSourceInfoChanged(e);
        }

    }
}
