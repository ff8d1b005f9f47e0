/*
 * Carries a script lookup by name and version, and the reply that returns the script's bytes with
 * its size. Both classes bind their members to AfterSalesTagId tags and convert through
 * ConvertToMessage.
 */
using System;

using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    /// <summary>
    /// 搜索脚本文件请求消息
    /// </summary>
    [MessageClass(AfterSalesTagId.FindScriptRequest)]
    public class FindScriptRequest : ClientRequestMessage
    {
        /// <summary>
        /// 获取脚本的名字
        /// </summary>
        [MessageMember(AfterSalesTagId.ScriptName)]
        public string ScriptName
        {
            get;
            set;
        }

        /// <summary>
        /// 获取脚本的版本号
        /// </summary>
        [MessageMember(AfterSalesTagId.ScriptVersion)]
        public string ScriptVersion
        {
            // ScriptVersion is held as text; this class does not parse or order versions.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FindScriptRequest Convert(Message message)
        {
            return ConvertToMessage<FindScriptRequest>(message);
        }
    }

    /// <summary>
    /// 搜索到的脚本文件
    /// </summary>
    [MessageClass(AfterSalesTagId.FindScriptResult)]
    public class FindScriptResult : DictionaryMessage
    {
        /// <summary>
        /// 脚本文件的内容
        /// </summary>
        [MessageMember(AfterSalesTagId.FileData)]
        public IBuffer FileData
        {
            // FileData and FileSize travel under separate tags, and nothing here checks that
            // FileSize equals the length of FileData.
            get;
            set;
        }

        /// <summary>
        /// 脚本的大小
        /// </summary>
        [MessageMember(AfterSalesTagId.FileSize)]
        public int FileSize
        {
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FindScriptResult Convert(Message message)
        {
            // Hides the base Convert; call it on FindScriptResult to get the typed reply with
            // FileData.
            return ConvertToMessage<FindScriptResult>(message);
        }
    }
}
