/*
 * Describes the share record passed at level 502 to the Windows network share API, with strings
 * marshalled as UTF-16 pointers; Name and Path only return NetName and SharePath.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;


namespace ShareInterop
{
    /// <summary>
    /// Field order is the unmanaged layout, so reordering or inserting fields shifts the offsets
    /// that marshalling reads and writes.
    /// </summary>
    public struct NetShareInfo
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string NetName;
        public uint Type;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Remark;
        public int Permissions;
        public int MaxUses;
        public int CurrentUses;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string SharePath;
        public IntPtr Password;
        public int Reserved;
        public IntPtr SecurityDescriptor;

        public string Name { get { return NetName; } }
        public string Path { get { return SharePath; } }
    }


}
