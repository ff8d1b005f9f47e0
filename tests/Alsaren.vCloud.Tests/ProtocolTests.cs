/*
 * Checks that protocol messages keep their data when written and read back. Each round trip
 * serialises a message with GetBuffer, writes it through BufferWriter into a MemoryStream, reads
 * it back with BufferReader and Message.FromBuffer, and rebuilds the typed message with its static
 * Convert. Tags must be registered before FromBuffer runs, so every round-trip test first calls
 * RegisterTagsByMessageType with the enums that RegisteredEnums reads from ClientTagsInitializer.
 * Two tests scan the tag enums and the message properties by reflection for ids that clash. The
 * last test fills each message type with sample values from Fill and Sample and reports members
 * that come back null.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Initializers;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void MessageWithListMemberIsWrittenAndReadBack()
        {
            // ClientTagsInitializer.Initialize swallows a failing registration; this call lets it surface.
            TransferMessageHelper.RegisterTagsByMessageType(RegisteredEnums(), typeof(ClientTagsInitializer).Assembly.GetTypes().Where(t => typeof(Message).IsAssignableFrom(t)));
            // The second item leaves FilePath unset, so the asserts also check that a missing
            // field in one item does not disturb the fields around it.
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
            // Rewinds the stream so ReadBuffer starts at the written data instead of at the end.
            stream.Position = 0;

            var read = GetObjectStorageTokenInfoListResult.Convert(Message.FromBuffer(new BufferReader(stream).ReadBuffer()));

            Assert.Equal(new[] { "a.dat", "b.dat" }, read.ResultList.Select(x => x.FileName));
            Assert.Equal(new[] { "sig-a", "sig-b" }, read.ResultList.Select(x => x.Authorization));
            Assert.Equal("http://127.0.0.1/b.dat", read.ResultList[1].FileUrl);
            Assert.Equal("20260101", read.ResultList[0].FilePath);
        }

        [Fact]
        public void ExpertsFirstNameIsWrittenAndReadBack()
        {
            // Each round-trip test registers the tags itself so that it can run alone or in any
            // order.
            TransferMessageHelper.RegisterTagsByMessageType(RegisteredEnums(), typeof(ClientTagsInitializer).Assembly.GetTypes().Where(t => typeof(Message).IsAssignableFrom(t)));
            var sent = new ExpertInfoMessage { Id = "e1", FirstName = "Ion", FullName = "Rusu" };
            var stream = new MemoryStream();
            new BufferWriter(stream).WriteBuffer(sent.GetBuffer());
            stream.Position = 0;

            var read = ExpertInfoMessage.Convert(Message.FromBuffer(new BufferReader(stream).ReadBuffer()));

            Assert.Equal("Ion", read.FirstName);
            Assert.Equal("Rusu", read.FullName);
        }

        [Fact]
        public void EveryRegisteredTagIdHasOneWireName()
        {
            // Tag ids are global: two enum members with the same number would make one message's field read as another's.
            var enums = typeof(ClientTagsInitializer).Assembly.GetTypes()
                .Where(t => t.IsEnum && t.Namespace == "Alsaren.vCloud.Protocol" && (t.Name.EndsWith("TagId") || t.Name.EndsWith("TagsId")));
            // Pairs each member's numeric id with "Enum.Member" and groups by id. A group counts
            // only if its names come from more than one enum, e.g. A.X=5 and B.Y=5 gives "A.X,
            // B.Y", while two names of one enum sharing a value pass.
            var clashes = enums.SelectMany(e => System.Enum.GetNames(e).Select(n => (id: System.Convert.ToInt32(System.Enum.Parse(e, n)), name: e.Name + "." + n)))
                .GroupBy(x => x.id).Where(g => g.Select(x => x.name.Split('.')[0]).Distinct().Count() > 1)
                .Select(g => string.Join(", ", g.Select(x => x.name)));
            Assert.Empty(clashes);
        }

        [Fact]
        public void EachTagIdCarriesOneWireType()
        {
            // A reader accepts a field only with the type its tag was registered with first, so a tag shared by
            // members of different wire types silently drops the later ones.
            var registered = RegisteredEnums();
            // Maps each tag id to the wire kind and the place it was first seen.
            var seen = new Dictionary<int, (string Kind, string Where)>();
            var clashes = new List<string>();
            foreach (var type in typeof(ClientTagsInitializer).Assembly.GetTypes().Where(t => typeof(Message).IsAssignableFrom(t)))
            {
                // Only message classes whose attribute names a registered tag enum are checked;
                // the rest are skipped.
                var cls = type.GetCustomAttributes(typeof(CustomMessageAttribute), true).Cast<CustomMessageAttribute>().FirstOrDefault();
                if (cls == null || !registered.Contains(cls.TagEnum.GetType())) continue;
                foreach (var p in type.GetProperties())
                    foreach (CustomMessageAttribute a in p.GetCustomAttributes(typeof(CustomMessageAttribute), true))
                    {
                        // Each tagged property is checked by its own kind. For list members, the
                        // SubTagId is also checked against the item kind unless the items are
                        // Dictionary messages.
                        Check(a.TagId, Kind(p.PropertyType), type.Name + "." + p.Name);
                        // Message items may share a member's tag (WorkOrderMessage says so); scalar items may not.
                        if (a is MessageListMemberAttribute l && p.PropertyType.IsGenericType && Kind(p.PropertyType.GetGenericArguments()[0]) != "Dictionary")
                            Check(l.SubTagId, Kind(p.PropertyType.GetGenericArguments()[0]), type.Name + "." + p.Name + "[]");
                    }
            }
            Assert.Empty(clashes);

            // The first sighting of an id fixes its kind, and a later sighting of the same kind is
            // ignored. Id 12 seen first as String on A.Name and then as Integer on B.Count adds
            // "12: A.Name (String) vs B.Count (Integer)".
            void Check(int id, string kind, string where)
            {
                if (kind == null) return;
                if (seen.TryGetValue(id, out var first) && first.Kind != kind) clashes.Add($"{id}: {first.Where} ({first.Kind}) vs {where} ({kind})");
                else if (!seen.ContainsKey(id)) seen[id] = (kind, where);
            }
        }

        [Fact]
        public void EveryMessageKeepsItsMembersOnTheWire()
        {
            // Runs the first test to register the tags, which also repeats its asserts.
            MessageWithListMemberIsWrittenAndReadBack();
            // Pre-existing quirks that stay as they are: WorkOrderMessage shares MedicalRecord with its list items,
            // address lists hold subclasses of their item type, and two classes have no usable Convert of their own.
            var known = new[] { "WorkOrderMessage", "GetAddressesResult", "AddressBaseMessagee", "OKResult", "DuplicatedNameResult" };
            var lost = new List<string>();
            // Takes concrete DictionaryMessage types that carry MessageClassAttribute, are not
            // listed in known and have a parameterless constructor, which Fill needs for
            // Activator.CreateInstance.
            foreach (var type in typeof(ClientTagsInitializer).Assembly.GetTypes().Where(t => typeof(DictionaryMessage).IsAssignableFrom(t)
                && !t.IsAbstract && t.GetCustomAttributes(typeof(MessageClassAttribute), false).Any() && !known.Contains(t.Name) && t.GetConstructor(System.Type.EmptyTypes) != null))
            {
                // DeclaredOnly looks only for a public static Convert(Message) on the type itself,
                // so an inherited one does not count and types without their own are skipped.
                var convert = type.GetMethod("Convert", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly, null, new[] { typeof(Message) }, null);
                if (convert == null) continue;
                var sent = (Message)Fill(type, 0);
                var stream = new MemoryStream();
                new BufferWriter(stream).WriteBuffer(sent.GetBuffer());
                stream.Position = 0;
                var read = convert.Invoke(null, new object[] { Message.FromBuffer(new BufferReader(stream).ReadBuffer()) });
                // Only presence is checked, not equality. A member that was set must read back
                // non-null, and a null read result marks every set member as lost.
                foreach (var p in Members(type).Where(p => p.GetValue(sent) != null))
                    if (read == null || p.GetValue(read) == null) lost.Add(type.Name + "." + p.Name);
            }
            Assert.Empty(lost);
        }

        /// <summary>
        /// Writable properties with a CustomMessageAttribute, inherited attributes included.
        /// </summary>
        private static IEnumerable<System.Reflection.PropertyInfo> Members(System.Type t) =>
            t.GetProperties().Where(p => p.CanWrite && p.GetCustomAttributes(typeof(CustomMessageAttribute), true).Any());

        /// <summary>
        /// Builds an instance and sets each member that has a sample value. IsInstanceOfType drops
        /// samples that do not fit, e.g. the List&lt;T&gt; that Sample returns when the property is
        /// an array.
        /// </summary>
        private static object Fill(System.Type t, int depth)
        {
            var o = System.Activator.CreateInstance(t);
            foreach (var p in Members(t))
            {
                var v = Sample(p.PropertyType, depth);
                if (v != null && p.PropertyType.IsInstanceOfType(v)) p.SetValue(o, v);
            }
            return o;
        }

        /// <summary>
        /// Returns a fixed value per type: 3 converted to the numeric type, enum value 1 whether or
        /// not it is defined, one-byte arrays and one-item lists. Nested messages are filled only
        /// for direct DictionaryMessage subclasses and only while depth &lt; 2. A nullable such as
        /// int? is generic but not enumerable, so it gets null and stays unset.
        /// </summary>
        private static object Sample(System.Type t, int depth)
        {
            if (t == typeof(string)) return "s";
            if (t == typeof(int) || t == typeof(long) || t == typeof(double) || t == typeof(float) || t == typeof(short)) return System.Convert.ChangeType(3, t);
            if (t == typeof(bool)) return true;
            if (t == typeof(System.DateTime)) return new System.DateTime(2020, 1, 2, 3, 4, 5, System.DateTimeKind.Utc);
            if (t.IsEnum) return System.Enum.ToObject(t, 1);
            if (t == typeof(byte[])) return new byte[] { 1 };
            if (t.BaseType == typeof(DictionaryMessage) && !t.IsAbstract && depth < 2) return Fill(t, depth + 1);
            if (t.IsGenericType && typeof(System.Collections.IEnumerable).IsAssignableFrom(t))
            {
                // Item samples keep the same depth, and an item type with no sample yields no list
                // at all.
                var item = Sample(t.GetGenericArguments()[0], depth);
                if (item == null) return null;
                var list = (System.Collections.IList)System.Activator.CreateInstance(typeof(List<>).MakeGenericType(t.GetGenericArguments()[0]));
                list.Add(item);
                return list;
            }
            return null;
        }

        /// <summary>
        /// Reads the private static _registerTypes array by reflection; if the field were renamed,
        /// GetField would return null and the call would throw.
        /// </summary>
        private static System.Type[] RegisteredEnums() =>
            (System.Type[])typeof(ClientTagsInitializer).GetField("_registerTypes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);

        /// <summary>
        /// Maps a CLR type to the wire kind name used by the clash check after unwrapping Nullable.
        /// Int, short and enums share Integer. String and byte[] are tested before the IEnumerable
        /// fallback because both are enumerable and would otherwise count as List.
        /// </summary>
        private static string Kind(System.Type t)
        {
            t = System.Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(string)) return "String";
            if (t == typeof(int) || t == typeof(short) || t.IsEnum) return "Integer";
            if (t == typeof(long)) return "Long";
            if (t == typeof(double)) return "Double";
            if (t == typeof(float)) return "Float";
            if (t == typeof(bool)) return "Bool";
            if (t == typeof(System.DateTime)) return "DateTime";
            if (t == typeof(byte[]) || t == typeof(IBuffer)) return "Binary";
            if (t.BaseType == typeof(DictionaryMessage)) return "Dictionary";
            if (typeof(System.Collections.IEnumerable).IsAssignableFrom(t)) return "List";
            return null;
        }
    }
}
