/*
 * Asks the Windows shell, through SHGetFileInfo, for the icon of a file type or folder. It returns
 * a managed Icon that the caller owns and must dispose.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using DravoTix.Structs;
using DravoTix.Enums;

namespace DravoTix
{
	public class ShellManager
    {
        public static Icon GetIcon(string path, ItemType type, IconSize iconSize, ItemState state)
        {
            var attributes = (uint)(type == ItemType.Folder ? FileAttributes.FileAttributeDirectory : FileAttributes.FileAttributeNormal);

            // USEFILEATTRIBUTES makes the shell pick the icon from the name and the attributes
            // above instead of reading the disk, so the path need not exist.
            uint flags = (uint)Interop.FileInfoFlags.SHGFI_USEFILEATTRIBUTES | (uint)Interop.FileInfoFlags.SHGFI_ICON;

            if (type == ItemType.Folder && state == ItemState.Open)
                flags |= (uint)Interop.FileInfoFlags.SHGFI_OPENICON;

            // Small selects the small icon; any other value selects large.
            flags |= iconSize == IconSize.Small ? (uint)Interop.FileInfoFlags.SHGFI_SMALLICON : (uint)Interop.FileInfoFlags.SHGFI_LARGEICON;

            ShellFileInfo shfi = new ShellFileInfo();
            uint cbFileInfo = (uint)Marshal.SizeOf(shfi);

            var result = Interop.SHGetFileInfo(path, attributes, out shfi, cbFileInfo, flags);

            if (result == IntPtr.Zero)
                throw Marshal.GetExceptionForHR(Marshal.GetHRForLastWin32Error());

            try
            {
                // The clone owns its own handle, which is why the shell's handle can be destroyed
                // in finally whether or not cloning succeeds.
                return (Icon)Icon.FromHandle(shfi.hIcon).Clone();
            }
            catch
            {
                throw;
            }
            finally
            {
                Interop.DestroyIcon(shfi.hIcon);
            }
        }
    }
}
