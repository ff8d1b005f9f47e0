/*
 * Holds one participant's video state and relays frames, property changes and offline notices to
 * subscribers. Setting AccountId, DisplayName or States raises PropertyChanged with empty args,
 * and UpdateFame forwards a frame to VideoFrameArrived. StartChatConnectionKeeper creates a
 * heartbeat keeper under a lock and wires its Offlined and ClientLeafClosed events back here, and
 * both surface as this object's Offlined event. DisposeFormerConnectionKeeper unhooks and stops
 * the current keeper and clears the field, while subclasses supply Dispose.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Protocol;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    /// <summary>
    /// 视讯的数据提供者的抽象类。
    /// </summary>
    public abstract class VideoProvider : IDisposable
    {
        /// <summary>
        /// For subclasses to track disposal; no code in this class reads or writes it.
        /// </summary>
        protected bool _disposed;

        private string _accountId;

        private string _displayName;

        /// <summary>
        /// 记录一些端口的状态:<see cref="EnumConsumerDataType"/>。
        /// </summary>
        private string states;

        /// <summary>
        /// Current heartbeat keeper, null until StartChatConnectionKeeper runs and again after
        /// DisposeFormerConnectionKeeper.
        /// </summary>
        private ChatConnectionKeeper _connectionKeeper;

        /// <summary>
        /// Guards creating the keeper and tearing it down on leaf close, so those two paths do not
        /// interleave.
        /// </summary>
        private object _connectionKeeperLock = new object();

        /// <summary>
        /// 会议角色。
        /// </summary>
        public MeetingRoleType MeetingRoleType;

        /// <summary>
        /// 当流传进来时该事件被触发。
        /// </summary>
        public event EventHandler<VideoFrameData> VideoFrameArrived;

        public event EventHandler PropertyChanged;

        /// <summary>
        /// 由于视讯的通道心跳超时而关闭时事件被触发。
        /// </summary>
        public event EventHandler Offlined;

        /// <summary>
        /// 获取或设置一个账号的标示。
        /// </summary>
        public string AccountId
        {
            get { return _accountId; }
            set
            {
                _accountId = value;
                // Raised after the field is stored, so handlers reading the property see the new
                // value, and raised even when the value is unchanged.
                UpdatePropertyChanged();
            }
        }

        /// <summary>
        /// 显示该用户的名称，比如账号名称。
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                UpdatePropertyChanged();
            }
        }

        /// <summary>
        /// 记录一些端口的状态:<see cref="EnumConsumerDataType"/>。
        /// </summary>
        public string States
        {
            get { return states; }
            set
            {
                states = value;
                UpdatePropertyChanged();
            }
        }

        /// <summary>
        /// 更新 <see cref="VideoFrameData"/>。
        /// </summary>
        /// <param name="data">数据对象。</param>
        public void UpdateFame(VideoFrameData data)
        {
            // With no subscribers the null-conditional call does nothing and the frame is dropped.
            VideoFrameArrived?.Invoke(this, data);
        }

        public void UpdatePropertyChanged()
        {
            PropertyChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 切换前后摄像头。
        /// </summary>
        public virtual void SwitchCamera()
        {
        }

        /// <summary>
        /// 静音了某个参会人。
        /// </summary>
        /// <param name="userId">谁。</param>
        /// <param name="isMute">是否静音。</param>
        public virtual void Mute(string userId, bool isMute)
        {
        }

        /// <summary>
        /// 开启聊天的会话保持者。
        /// </summary>
        /// <param name="roomId">会议室的 Id。</param>
        /// <param name="userId">登录账号的账户。</param>
        ///  <param name="isDelayStart">判断是否开启延迟启动，传入true 则延迟启动。</param>
        public void StartChatConnectionKeeper(string roomId, string userId, bool isDelayStart = true)
        {
            lock (_connectionKeeperLock)
            {
                //开启心跳保持连接。
                _connectionKeeper = new ChatConnectionKeeper(roomId, userId);
                // Handlers are attached before Start, so events raised once the keeper starts
                // reach this object.
                _connectionKeeper.Offlined += OnOfflined;
                _connectionKeeper.ClientLeafClosed += OnConnectionKeeperLeafClose;
                _connectionKeeper.Start(isDelayStart);
            }
        }

        /// <summary>
        ///会话保持类的客户端叶子被关闭时被触发，视讯关闭。
        /// </summary>
        private void OnConnectionKeeperLeafClose(object sender, EventArgs e)
        {
            lock (_connectionKeeperLock)
            {
                // Handlers are detached before Stop, so anything the keeper raises while stopping
                // is not forwarded through them; the field itself stays set.
                _connectionKeeper.Offlined -= OnOfflined;
                _connectionKeeper.ClientLeafClosed -= OnConnectionKeeperLeafClose;
                _connectionKeeper.Stop();
                // Raised inside the lock, so subscribers run while the lock is held.
                Offlined?.Invoke(this, e);
            }
        }
        /// <summary>
        /// 聊天离线了。
        /// </summary>
        private void OnOfflined(object sender, EventArgs e)
        {
            Offlined?.Invoke(this, e);
            // Unlike the leaf-close path, this leaves the keeper subscribed and running.
            Logger.WriteLineInfo($"Connection keeper offline ");
        }

        /// <summary>
        /// 释放之前的会话保持者。
        /// </summary>
        internal void DisposeFormerConnectionKeeper()
        {
            // Repeated calls do nothing after the first, because the field is set to null below.
            if (_connectionKeeper != null)
            {
                _connectionKeeper.Offlined -= OnOfflined;
                _connectionKeeper.ClientLeafClosed -= OnConnectionKeeperLeafClose;
                _connectionKeeper?.Stop();
                _connectionKeeper = null;
            }
        }

        /// <summary>
        /// Each subclass decides what to release; RtcVideoProvider releases nothing.
        /// </summary>
        public abstract void Dispose();
    }
}
