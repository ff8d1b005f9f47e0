// stubs/Server — stand-in for the vCloud server: the server end of one client's link. A ServerLeaf that hands
// each request to the server's handlers before the leaf's own handling (echo, default Success reply).
using System;
using System.Threading;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Stubs.Server
{
    internal class StandInLeaf : ServerLeaf
    {
        // Set up before ServerLeaf's constructor, which already receives on the channel.
        private readonly ManualResetEventSlim _constructed = new ManualResetEventSlim();
        private readonly Action<MessageArrivedEventArgs, ServerLeaf> _dispatch;

        public StandInLeaf(ChannelContext context, Action<MessageArrivedEventArgs, ServerLeaf> dispatch)
            : base(context.LeafId, context.Mode, context)
        {
            _dispatch = dispatch;
            _constructed.Set();
        }

        protected override void OnMessageArrived(MessageArrivedEventArgs e)
        {
            _constructed.Wait();
            // Echo requests are the leaf's own (ServerLeaf answers them).
            if (e.Message.Tag.Id != (int)SystemTagId.Echo)
                _dispatch(e, this);
            base.OnMessageArrived(e);
        }
    }
}
