using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    public class ContactsTests
    {
        [Fact]
        public void ContactNamesSortByTheirPinyinInitials()
        {
            // 张 zhang, 三 san, 李 li, 阿 a; Latin letters and digits stay.
            Assert.Equal("ZS Li2", PinYinConverter.Get("张三 Li2"));
            Assert.Equal("LA", PinYinConverter.Get("李阿"));
            Assert.Null(PinYinConverter.Get(null));
        }
    }
}
