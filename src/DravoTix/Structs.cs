/*
 * Matches SHFILEINFO field for field so that the marshaller can copy what SHGetFileInfo writes
 * back into it.
 */
using System;
using System.Runtime.InteropServices;

namespace DravoTix.Structs
{
    /// <summary>
    /// The Win32 SHFILEINFO structure that SHGetFileInfo fills.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct ShellFileInfo
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        /// <summary>
        /// 260 and 80 are the fixed character array lengths of szDisplayName and szTypeName in
        /// SHFILEINFO.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
