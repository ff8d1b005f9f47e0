/*
 * Internal remote-control message that pairs a file token with a patch name; both strings are
 * serialized after the base sender fields.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    [Serializable]
    internal class PushPatchMessage : RmControlMessage
    {
        public string FileToken { get; }
        public string PatchName { get; }

        public PushPatchMessage(string fileToken, string patchName)
        {
            FileToken = fileToken;
            PatchName = patchName;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The keys are literal strings, so renaming the properties leaves the serialized form
            // unchanged; these literals and the ones in the constructor below must stay identical.
            info.AddValue("FileToken", FileToken);
            info.AddValue("PatchName", PatchName);
        }

        protected PushPatchMessage(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            FileToken = info.GetString("FileToken");
            PatchName = info.GetString("PatchName");
        }
    }
}
