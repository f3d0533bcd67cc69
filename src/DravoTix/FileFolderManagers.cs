/*
 * Turns shell icons into WPF ImageSource objects. Files are looked up by extension only, and
 * folders by path and open or closed state, both through ShellManager.GetIcon. The icon is then
 * rendered at the requested size, or 16 by 16 when none is given.
 */
using System.Windows.Media;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace DravoTix
{
	public static class FileManager
    {
        public static ImageSource GetImageSource(string filename)
        {
            return GetImageSource(filename, new System.Drawing.Size(16, 16));
        }

        public static ImageSource GetImageSource(string filename, System.Drawing.Size size)
        {
            // Only the extension is passed, so all files sharing an extension get the same icon.
            // The shell's small icon is scaled to size, and the using block disposes the Icon
            // after the bitmap source is built.
            using (var extIcon = DravoTix.ShellManager.GetIcon(System.IO.Path.GetExtension(filename),
                DravoTix.Enums.ItemType.File, DravoTix.Enums.IconSize.Small, DravoTix.Enums.ItemState.Undefined))
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(extIcon.Handle,
                    System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(size.Width, size.Height));
        }
    }

    public static class FolderManager
    {
        public static ImageSource GetImageSource(string directory, DravoTix.Enums.ItemState folderType)
        {
            return GetImageSource(directory, new System.Drawing.Size(16, 16), folderType);
        }

        public static ImageSource GetImageSource(string directory, System.Drawing.Size size, DravoTix.Enums.ItemState folderType)
        {
            // Folders request the large shell icon, which the default 16 by 16 size then shrinks.
            using (var folderIcon = DravoTix.ShellManager.GetIcon(directory,
                DravoTix.Enums.ItemType.Folder, DravoTix.Enums.IconSize.Large, folderType))
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(folderIcon.Handle,
                    System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(size.Width, size.Height));
        }
    }
}
