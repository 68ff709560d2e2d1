/*
 * Declares the Netapi32 entry points that add, delete and list shares, and the call that frees the
 * list buffer. Strings are marshalled as UTF-16.
 */
using System;
using System.Runtime.InteropServices;

namespace ShareNative
{
    /// <summary>
    /// Netapi32.dll 的共享函数（字符串为 Unicode，返回 0 表示成功）
    /// </summary>
    public static class NativeMethods
    {
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern uint NetShareAdd(string servername, int level, ref ShareInterop.NetShareInfo buf, out uint parm_err);

        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern uint NetShareDel(string servername, string netname, int reserved);

        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern uint NetShareEnum(string servername, int level, out IntPtr bufptr, int prefmaxlen, out int entriesread, out int totalentries, out int resume_handle);

        [DllImport("Netapi32.dll")]
        public static extern uint NetApiBufferFree(IntPtr buffer);
    }
}
