using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Stubs.Server;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    public class NetworkTests
    {
        private static readonly MessageTag Ping = new MessageTag(0x7FFF0001, "TestPing", TransferType.Dictionary);
        private static readonly MessageTag Text = new MessageTag(0x7FFF0002, "TestText", TransferType.String);

        static NetworkTests()
        {
            MessageTag.RegisterTag(Ping);
            MessageTag.RegisterTag(Text);
        }

        private static Message Make(string text)
        {
            var message = new DictionaryMessage(Ping);
            message.AddMessage(Text, new StringElement(text));
            return message;
        }

        private static string TextOf(Message message) => new DictionaryMessage(message).GetElement<StringElement>(Text).Value;

        [Fact]
        public void DualLeafGetsHandlerReplyAndServerPush()
        {
            using var server = new StandInServer();
            server.Handlers.Register(Ping, (request, leaf) => Make("pong:" + TextOf(request)));
            server.Start(0);
            var client = new ClientLeaf(new LeafIdContext(), LeafMode.Dual, new TcpCreator("127.0.0.1", server.Port));
            Assert.True(client.Online);
            var pushed = new TaskCompletionSource<string>();
            client.MessageArrived += (sender, message) => pushed.TrySetResult(TextOf(message));

            Assert.Equal("pong:hi", TextOf(client.Send(Make("hi"))));

            var clientReply = server.Push(server.GetLeaf(client.Id), Make("news"));
            Assert.True(pushed.Task.Wait(5000));
            Assert.Equal("news", pushed.Task.Result);
            Assert.NotNull(ResultMessage.Convert(clientReply));
            client.Close();
        }

        [Fact]
        public void LeafToClosedPortIsOfflineAndCannotSend()
        {
            var client = new ClientLeaf(new LeafIdContext(), LeafMode.Dual, new TcpCreator("127.0.0.1:1"));
            Assert.False(client.Online);
            Assert.Throws<Alsaren.IUS.Common.Network.NotConnectedException>(() => client.Send(client.ApplyToken(), Make("hi")));
        }
    }
}
