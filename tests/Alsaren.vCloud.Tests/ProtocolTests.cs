using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Initializers;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void MessageWithListMemberIsWrittenAndReadBack()
        {
            ClientTagsInitializer.Initialize();
            var sent = new GetObjectStorageTokenInfoListResult
            {
                ResultList = new List<ObjectStorageTokenInfoMessage>
                {
                    new ObjectStorageTokenInfoMessage { FileName = "a.dat", FilePath = "20260101", FileUrl = "http://127.0.0.1/a.dat", Authorization = "sig-a" },
                    new ObjectStorageTokenInfoMessage { FileName = "b.dat", FileUrl = "http://127.0.0.1/b.dat", Authorization = "sig-b" },
                }
            };
            var stream = new MemoryStream();
            new BufferWriter(stream).WriteBuffer(sent.GetBuffer());
            stream.Position = 0;

            var read = GetObjectStorageTokenInfoListResult.Convert(Message.FromBuffer(new BufferReader(stream).ReadBuffer()));

            Assert.Equal(new[] { "a.dat", "b.dat" }, read.ResultList.Select(x => x.FileName));
            Assert.Equal(new[] { "sig-a", "sig-b" }, read.ResultList.Select(x => x.Authorization));
            Assert.Equal("http://127.0.0.1/b.dat", read.ResultList[1].FileUrl);
            Assert.Equal("20260101", read.ResultList[0].FilePath);
        }

        [Fact]
        public void EveryRegisteredTagIdHasOneWireName()
        {
            // Tag ids are global: two enum members with the same number would make one message's field read as another's.
            var enums = typeof(ClientTagsInitializer).Assembly.GetTypes()
                .Where(t => t.IsEnum && t.Namespace == "Alsaren.vCloud.Protocol" && (t.Name.EndsWith("TagId") || t.Name.EndsWith("TagsId")));
            var clashes = enums.SelectMany(e => System.Enum.GetNames(e).Select(n => (id: System.Convert.ToInt32(System.Enum.Parse(e, n)), name: e.Name + "." + n)))
                .GroupBy(x => x.id).Where(g => g.Select(x => x.name.Split('.')[0]).Distinct().Count() > 1)
                .Select(g => string.Join(", ", g.Select(x => x.name)));
            Assert.Empty(clashes);
        }
    }
}
