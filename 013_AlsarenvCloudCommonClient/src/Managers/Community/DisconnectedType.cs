namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public  enum DisconnectedType
    {
        /// <summary>
        /// 呼叫超时无人接听，被挂断,10秒
        /// </summary>
        Timeout,

        /// <summary>
        /// 主动挂断
        /// </summary>
        ByClient,

        /// <summary>
        /// 对方客户端退出，被对方挂断
        /// </summary>
        ByServer,

        /// <summary>
        /// 呼叫人主动撤消时
        /// </summary>
        CancelledByInitiator,

        /// <summary>
        /// The callee was not online when called.
        /// </summary>
        NotOnline,

        /// <summary>
        /// The call was hung up by another party.
        /// </summary>
        HangupByOther,

        /// <summary>
        /// The call was accepted on another device of the same account.
        /// </summary>
        AcceptedInOtherDeivce,

        ExceptionHappend,

        KickBySomeone,

        /// <summary>
        /// 被呼叫方主动拒绝接听
        /// </summary>
        RejecteByInitiator,

        /// <summary>
        /// The local client itself went offline.
        /// </summary>
        SelfClientOffline,
        ResponseTimeout,
    }

}
