using System;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// Cell for an incoming friend or group request. SenderId is the group owner when GroupId
    /// refers to a group.
    /// </summary>
    public interface INewFriendCellViewModel
    {
        /// <summary>
        /// 发送方/群主编号
        /// </summary>
        string SenderId { get;  }

        /// <summary>
        /// 群组编号
        /// </summary>
        string GroupId { get; }

        /// <summary>
        /// 发送方头像
        /// </summary>
        byte[] Avatar { get;  }

        /// <summary>
        /// 发送方名字
        /// </summary>
        string DisplayName { get;  }

        /// <summary>
        /// 简介
        /// </summary>
        string Summary { get; }

        /// <summary>
        /// 是否操作过
        /// </summary>
        bool HasBeenAdded { get; set; }

        /// <summary>
        /// 添加命令
        /// </summary>
        ButtonCommand AddCommand { get;  }

        /// <summary>
        /// Raised when the request is handled; the bool carries the handling outcome.
        /// </summary>
        event EventHandler<bool> HandleApplyInfo;
    }
}
