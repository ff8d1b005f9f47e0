using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Setting.ConfigHelper;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Stubs.Server;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    public class NetworkTests
    {
        /// <summary>
        /// Ping is the dictionary tag of every request, reply and push here, and Text is its only
        /// string element.
        /// </summary>
        private static readonly MessageTag Ping = new MessageTag(0x7FFF0001, "TestPing", TransferType.Dictionary);
        private static readonly MessageTag Text = new MessageTag(0x7FFF0002, "TestText", TransferType.String);

        /// <summary>
        /// The static constructor runs before any static member is used, so both tags are
        /// registered before Make or TextOf first runs.
        /// </summary>
        static NetworkTests()
        {
            MessageTag.RegisterTag(Ping);
            MessageTag.RegisterTag(Text);
        }

        /// <summary>
        /// Wraps text as the Text element of a new Ping dictionary, e.g. Make("hi") is the request
        /// that the handler answers with Make("pong:hi").
        /// </summary>
        private static Message Make(string text)
        {
            var message = new DictionaryMessage(Ping);
            message.AddMessage(Text, new StringElement(text));
            return message;
        }

        /// <summary>
        /// Rewraps any received message as a dictionary and reads its Text element.
        /// </summary>
        private static string TextOf(Message message) => new DictionaryMessage(message).GetElement<StringElement>(Text).Value;

        [Fact]
        public async Task DualLeafGetsHandlerReplyAndServerPush()
        {
            using var server = new StandInServer();
            server.Handlers.Register(Ping, (request, leaf) => Make("pong:" + TextOf(request)));
            server.Start(0);
            // The host and port are passed as two arguments here, whereas
            // SingleLeafGetsHandlerReply passes them as one "host:port" string.
            var client = new ClientLeaf(new LeafIdContext(), LeafMode.Dual, new TcpCreator("127.0.0.1", server.Port));
            Assert.True(client.Online);
            var pushed = new TaskCompletionSource<string>();
            client.MessageArrived += (sender, message) => pushed.TrySetResult(TextOf(message));

            Assert.Equal("pong:hi", TextOf(client.Send(Make("hi"))));
            // Concurrent sends each take a pooled output channel (new connections join the server's leaf).
            var replies = await Task.WhenAll(Enumerable.Range(0, 6).Select(i => client.SendAsync(Make("p" + i))));
            Assert.Equal(Enumerable.Range(0, 6).Select(i => "pong:p" + i), replies.Select(TextOf));

            // The push is addressed to the server-side leaf found by this client's id; the
            // client's reply must convert to a ResultMessage.
            var clientReply = server.Push(server.GetLeaf(client.Id), Make("news"));
            Assert.Equal("news", await pushed.Task.WaitAsync(TimeSpan.FromSeconds(5)));
            Assert.NotNull(ResultMessage.Convert(clientReply));
            Assert.True(client.Echo());
            client.Close();
        }

        /// <summary>The phone's connection check (an echo, whose result the server pushes) runs while a push is handled,
        /// and the push's handler asks the server on the channel the echo freed, as the app's handlers do: both are
        /// answered, so the phone does not go offline.</summary>
        [Fact]
        public async Task EchoDuringAPushWhoseHandlerAsksTheServerPassesAndTheAskIsAnswered()
        {
            using var server = new StandInServer();
            server.Handlers.Register(Ping, (request, leaf) => Make("pong:" + TextOf(request)));
            server.Start(0);
            // SelfKeeping mode, unlike the Dual leaf above, so the push arrives while this client
            // is the one keeping its connection checked.
            var client = new ClientLeaf(new LeafIdContext(), LeafMode.SelfKeeping, new TcpCreator("127.0.0.1", server.Port));
            Task<bool> echo = null;
            var asked = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            client.MessageArrived += (sender, message) =>
            {
                // The echo runs on another task while this handler is still busy; the 300 ms sleep
                // lets it start before the handler sends its own ask.
                echo = Task.Run(client.Echo);
                System.Threading.Thread.Sleep(300);
                try { asked.TrySetResult(TextOf(client.Send(Make("ask")))); }
                catch (Exception ex) { asked.TrySetException(ex); }
            };
            // Pushed from a worker task so the test can await the ask with a 20 s limit instead of
            // blocking on the push.
            _ = Task.Run(() => server.Push(server.GetLeaf(client.Id), Make("news")));
            Assert.Equal("pong:ask", await asked.Task.WaitAsync(TimeSpan.FromSeconds(20)));
            Assert.True(await echo);
            client.Close();
        }

        [Fact]
        public void SingleLeafGetsHandlerReply()
        {
            using var server = new StandInServer();
            // The reply puts the server-side leaf mode before the text, so a Normal client is
            // answered with "Single:hi".
            server.Handlers.Register(Ping, (request, leaf) => Make(leaf.Mode + ":" + TextOf(request)));
            server.Start(0);
            var client = new ClientLeaf(new LeafIdContext(), LeafMode.Normal, new TcpCreator($"127.0.0.1:{server.Port}"));
            Assert.Equal("Single:hi", TextOf(client.Send(Make("hi"))));
            client.Close();
        }

        [Fact]
        public void LeafToClosedPortIsOfflineAndCannotSend()
        {
            // Nothing is expected to listen on loopback port 1, so the leaf starts offline and
            // Send throws NotConnectedException.
            var client = new ClientLeaf(new LeafIdContext(), LeafMode.Dual, new TcpCreator("127.0.0.1:1"));
            Assert.False(client.Online);
            Assert.Throws<Alsaren.IUS.Common.Network.NotConnectedException>(() => client.Send(client.ApplyToken(), Make("hi")));
        }

        /// <summary>The user common settings (the server list among them) as the phone writes its file and reads it
        /// back: a string holding double quotes and a backslash, as a value and in a server list, comes back as it was.</summary>
        [Fact]
        public void UserCommonSettingsWithQuotesAndABackslashReadBackAsWritten()
        {
            const string text = "Desk \"B\" C:\\mics";
            var section = new SerializableParameterSection { Name = "UserCommonSetting" };
            section.Parameters.Add(new SerializableParameter { Name = "IgnoreMics", Value = text });
            // The server list is stored as a SourceValue whose one source and default are both the
            // quoted text.
            section.Parameters.Add(new SerializableParameter { Name = "Server", Value = new SourceValue { Source = new List<object> { text }, DefaultValue = text } });
            var written = new FormatSerializableParameter().WriteSectionsFormat(new List<ISerializableParameterSection> { section });
            // Parses the written text back; Single requires exactly one section, and Parameters
            // keeps the order in which they were added.
            var read = SerializableParameterStruct.AnalysisUserCommonSettingInfo(written).Single().Parameters;
            Assert.Equal(text, read[0].Value);
            var server = (SourceValue)read[1].Value;
            Assert.Equal(text, server.DefaultValue);
            Assert.Equal(text, server.Source.Single().ToString());
        }
    }
}
