/*
 * The flags are combined into the uint flags argument of SHGetFileInfo, which fills a
 * ShellFileInfo whose hIcon is later passed to DestroyIcon.
 */
using System;
using System.Runtime.InteropServices;
using DravoTix.Structs;

namespace DravoTix
{
    /// <summary>
    /// The shell32 and user32 functions that ShellManager calls to read the shell's icons.
    /// </summary>
    public static class Interop
    {
        [Flags]
        public enum FileInfoFlags : uint
        {
            /// <summary>
            /// Zero, so large is the default whenever SHGFI_SMALLICON is absent.
            /// </summary>
            SHGFI_LARGEICON = 0x000000000,
            SHGFI_SMALLICON = 0x000000001,
            SHGFI_OPENICON = 0x000000002,
            SHGFI_USEFILEATTRIBUTES = 0x000000010,
            SHGFI_ICON = 0x000000100
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string path, uint attributes, out ShellFileInfo fileInfo, uint size, uint flags);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool DestroyIcon(IntPtr hIcon);
    }
}
