using System;
using System.IO;
using Xunit;

namespace ShareManagement.Tests
{
    /// <summary>
    /// 通过 stubs/ 中的 Netapi32 替身测试 ShareManager（替身的共享表在进程内共用，所以共享名各不相同）
    /// </summary>
    public class ShareManagerTests
    {
        readonly ShareManager manager = new ShareManager();

        static string NewFolder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), name)).FullName;
        }

        static string NewName()
        {
            return "s" + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void DeleteShareOfUnknownNameThrowsNetNameNotFound()
        {
            Exception e = Assert.Throws<Exception>(() => manager.DeleteShare(NewName()));
            Assert.Equal("NERR_NetNameNotFound", e.Message);
        }
    }
}
