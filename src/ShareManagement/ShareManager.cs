/*
 * Creates, deletes and lists local Windows network shares through native calls, raising
 * shareChanged after each successful create or delete. ShareFolder checks that the folder exists
 * and, via IsShared and EnumerateShares, that it is not already shared before adding it under its
 * own folder name. DeleteShares calls DeleteShare once per name. The constructor attaches an empty
 * handler so the event can be raised without a null check, then calls the partial
 * ShareCenterInitialize hook.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

/// <summary>
/// 网络共享
/// </summary>
namespace ShareManagement
{
    #region 网络共享

    public partial class ShareManager
    {
        /// <summary>
        /// 当共享创建或删除成功的时候shareChanged事件被触发
        /// </summary>
        event EventHandler shareChanged;

        public void AddShareChanged(EventHandler value)
        {
            shareChanged += value;
        }

        public void RemoveShareChanged(EventHandler value)
        {
            shareChanged -= value;
        }

        /// <summary>
        /// 共享一个路径（如果共享创建成功，返加共享名）
        /// <param name="path">共享路径</param>
        /// </summary>
        public string ShareFolder(string path)
        {
            if (!Directory.Exists(path))
            {
                throw new Exception("目录不存在");
            }
            // Exact case-insensitive match of the whole path, e.g. C:\Data matches a share at
            // c:\data.
            if (IsShared(path))
            {
                throw new Exception("路径已被共享");
            }

            string err = "";
            // Share name is the last path segment, e.g. C:\Work\Docs becomes Docs.
            ShareInterop.NetShareInfo share = new ShareInterop.NetShareInfo
            {
                NetName = new DirectoryInfo(path).Name,
                Type = 0,
                Remark = "",
                Permissions = 0x7F,
                MaxUses = -1,
                CurrentUses = 0,
                SharePath = path,
                Password = IntPtr.Zero,
                Reserved = 0,
                SecurityDescriptor = IntPtr.Zero
            };

            uint param_err;
            // A null server means the local machine; param_err reports which field the API
            // rejected when it returns an invalid-parameter error.
            uint retval = ShareNative.NativeMethods.NetShareAdd(null, 502, ref share, out param_err);
            if (retval != 0)
            {
                // Only codes defined in NetShareError get a name appended; other codes show just
                // the numbers.
                if (Enum.IsDefined(typeof(ShareErrors.NetShareError), retval))
                {
                    err = "。描述：" + ((ShareErrors.NetShareError)retval).ToString();
                }
                throw new Exception("共享失败，错误码：" + retval.ToString() + "," + param_err.ToString() + err);
            }
            shareChanged(this, EventArgs.Empty);
            return share.NetName;
        }

        /// <summary>
        /// 删除一个共享
        /// <param name="name">共享名</param>
        /// </summary>
        public void DeleteShare(string name)
        {
            // Final argument is reserved and must be 0.
            uint retval = ShareNative.NativeMethods.NetShareDel(null, name, 0);
            if (retval != 0)
            {
                throw new Exception(((ShareErrors.NetShareError)retval).ToString());
            }
            else
            {
                shareChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 删除一组共享
        /// <param name="names">共享名数组</param>
        /// </summary>
        public void DeleteShares(IEnumerable<string> names)
        {
            // Stops at the first failing name; earlier deletions stay done and each has already
            // raised the event.
            foreach (string name in names)
            {
                DeleteShare(name);
            }
        }

        /// <summary>
        /// 检查一个路径是否已被共享
        /// <param name="path">共享路径</param>
        /// </summary>
        public bool IsShared(string path)
        {
            // Re-queries all shares on every call, so each IsShared costs one full enumeration.
            foreach (ShareInterop.NetShareInfo share in EnumerateShares())
            {
                if (string.Equals(share.Path, path, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取共享列表
        /// </summary>
        public IEnumerable<ShareInterop.NetShareInfo> EnumerateShares()
        {
            IntPtr lpBuffer = IntPtr.Zero;
            int entriesread;
            int totalentries;
            int resume_handle;
            // A preferred length of -1 lets the API allocate one buffer holding all entries, so
            // resume_handle is not reused.
            ShareNative.NativeMethods.NetShareEnum(null, 502, out lpBuffer, -1, out entriesread, out totalentries, out resume_handle);
            List<ShareInterop.NetShareInfo> shares = new List<ShareInterop.NetShareInfo>();
            int size = Marshal.SizeOf(typeof(ShareInterop.NetShareInfo));
            // Entries lie back to back, e.g. entry 2 starts at lpBuffer + 2 * size.
            for (int i = 0; i < entriesread; i++)
            {
                shares.Add((ShareInterop.NetShareInfo)Marshal.PtrToStructure(lpBuffer + i * size, typeof(ShareInterop.NetShareInfo)));
            }
            // The API owns the buffer, so it is freed once every entry has been copied into
            // managed structs.
            ShareNative.NativeMethods.NetApiBufferFree(lpBuffer);
            return shares;
        }


        public ShareManager()
        {
            shareChanged += new EventHandler(delegate { });
            ShareCenterInitialize(this);
        }

        /// <summary>
        /// Without an implementing declaration, the call in the constructor does nothing.
        /// </summary>
        partial void ShareCenterInitialize(ShareManager manager);
    }

    #endregion

}
