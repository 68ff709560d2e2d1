/*
 * Exercises ShareManager against real temporary folders: sharing and change notification, refusal
 * of shared, missing and duplicate names, enumeration, and single and batch deletion. Share names
 * and folders are built from fresh GUIDs, so different tests do not reuse names, and xUnit gives
 * each test its own manager through the field initializer.
 */
using System;
using System.IO;
using Xunit;

namespace ShareManagement.Tests
{
    /// <summary>
    /// 替身的共享表在进程内共用，所以每个共享名都不同
    /// </summary>
    public class ShareManagerTests
    {
        readonly ShareManager manager = new ShareManager();

        static string NewName()
        {
            // The result is "s" followed by 32 hex digits with no hyphens, 33 characters in all.
            return "s" + Guid.NewGuid().ToString("N");
        }

        static string NewFolder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), NewName(), name)).FullName;
        }

        [Fact]
        public void ShareFolderSharesPathAndTellsListeners()
        {
            // The ".d" suffix checks that the returned share name is the folder's whole last
            // segment, including the dot.
            string name = NewName() + ".d";
            string path = NewFolder(name);
            int heard = 0;
            EventHandler listener = delegate { heard++; };
            manager.AddShareChanged(listener);
            Assert.Equal(name, manager.ShareFolder(path));
            // Upper-casing the path checks that IsShared matches paths without regard to case.
            Assert.True(manager.IsShared(path.ToUpperInvariant()));
            Assert.False(manager.IsShared(NewFolder(NewName())));
            Assert.Equal(1, heard);
            manager.RemoveShareChanged(listener);
            manager.DeleteShare(name);
            // The count stays at 1 because the listener was removed before the delete.
            Assert.Equal(1, heard);
        }

        [Fact]
        public void ShareFolderRefusesSharedMissingAndDuplicateNames()
        {
            string name = NewName();
            string path = NewFolder(name);
            manager.ShareFolder(path);
            Assert.Equal("路径已被共享", Assert.Throws<Exception>(() => manager.ShareFolder(path)).Message);
            // Appending "x" gives a sibling path that was never created.
            Assert.Equal("目录不存在", Assert.Throws<Exception>(() => manager.ShareFolder(path + "x")).Message);
            // A different folder with the same last name maps to the same share name, so the
            // native call fails with 2118.
            string message = Assert.Throws<Exception>(() => manager.ShareFolder(NewFolder(name))).Message;
            Assert.Contains("2118", message);
            Assert.Contains("NERR_DuplicateShare", message);
        }

        [Fact]
        public void EnumerateSharesListsCurrentShares()
        {
            string first = NewFolder(NewName()), second = NewFolder(NewName());
            string firstName = manager.ShareFolder(first), secondName = manager.ShareFolder(second);
            Assert.Contains(manager.EnumerateShares(), s => s.Name == firstName && s.Path == first);
            Assert.Contains(manager.EnumerateShares(), s => s.Name == secondName && s.Path == second);
            manager.DeleteShare(firstName);
            Assert.DoesNotContain(manager.EnumerateShares(), s => s.Name == firstName);
            Assert.Contains(manager.EnumerateShares(), s => s.Name == secondName);
        }

        [Fact]
        public void DeleteShareOfUnknownNameThrowsNetNameNotFound()
        {
            Exception e = Assert.Throws<Exception>(() => manager.DeleteShare(NewName()));
            // Here the message is the code name alone, while the duplicate case also carries the
            // number.
            Assert.Equal("NERR_NetNameNotFound", e.Message);
        }

        [Fact]
        public void DeleteSharesStopsAtFirstFailingName()
        {
            string first = NewFolder(NewName()), last = NewFolder(NewName());
            // The middle name was never shared, so deleting it fails after the first share is
            // already gone and before the last is reached.
            string[] names = { manager.ShareFolder(first), NewName(), manager.ShareFolder(last) };
            Assert.Throws<Exception>(() => manager.DeleteShares(names));
            Assert.False(manager.IsShared(first));
            Assert.True(manager.IsShared(last));
        }
    }
}
