/*
 * Tells a terminal to fetch and apply a patch, identified by a file token and a patch file name.
 * The class is internal, so only this assembly builds it. The binder still accepts it on Parse
 * because it lives in the same assembly as RmControlMessage.
 */
using Alsaren.IUS.Common.Log;
using Newtonsoft.Json;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using System;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    /// <summary>
    /// 推送补丁消息
    /// </summary>
    [Serializable]
    class PushPatchMessage : RmControlMessage
    {
        /// <summary>
        /// 文件token
        /// </summary>
        public string FileToken { get; }

        /// <summary>
        /// 补丁文件的名称
        /// </summary>
        public string PatchName { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="fileToken">文件token</param>
        /// <param name="patchName">补丁文件的名称</param>
        public PushPatchMessage(string fileToken, string patchName)
        {
            FileToken = fileToken;
            PatchName = patchName;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("FileToken", FileToken);
            info.AddValue("PatchName", PatchName);
        }

        protected PushPatchMessage(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // A null token or name written in GetObjectData comes back as null here, because
            // GetString returns the stored null.
            FileToken = info.GetString("FileToken");
            PatchName = info.GetString("PatchName");
        }
    }
}
