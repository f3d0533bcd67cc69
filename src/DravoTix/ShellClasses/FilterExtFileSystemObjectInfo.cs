/*
 * Wraps a file system entry for a tree view and loads a folder's children lazily. A new folder
 * gets one placeholder child so that it shows as expandable. Setting IsExpanded to true while that
 * placeholder is the only child replaces it with the real listing, once. Expanding or collapsing a
 * folder also swaps its icon between open and closed.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Media;
using DravoTix.Enums;

namespace DravoTix.ShellClasses
{
    /// <summary>
    /// A drive, folder or file of an explorer tree. A folder lists its folders, then its .scr and
    /// .sqt files, read when it is first expanded.
    /// </summary>
    public class FilterExtFileSystemObjectInfo : BaseObject
    {
        /// <summary>
        /// Compared against lowercased extensions, so .SCR and .Sqt match as well.
        /// </summary>
        private static readonly string[] s_extensions = { ".scr", ".sqt" };

        public FilterExtFileSystemObjectInfo(FileSystemInfo info)
        {
            Children = new ObservableCollection<FilterExtFileSystemObjectInfo>();
            FileSystemInfo = info;
            if (info is DirectoryInfo)
            {
                ImageSource = FolderManager.GetImageSource(info.FullName, ItemState.Close);
                // A placeholder, so that the folder can be expanded before its content is read.
                Children.Add(new FilterExtFileSystemObjectInfo());
            }
            else
            {
                ImageSource = FileManager.GetImageSource(info.FullName);
            }
        }

        /// <summary>
        /// Builds the placeholder, recognised later by its null FileSystemInfo.
        /// </summary>
        private FilterExtFileSystemObjectInfo()
        {
            Children = new ObservableCollection<FilterExtFileSystemObjectInfo>();
        }

        public FileSystemInfo FileSystemInfo
        {
            get { return GetValue<FileSystemInfo>("FileSystemInfo"); }
            private set { SetValue("FileSystemInfo", value); }
        }

        public ObservableCollection<FilterExtFileSystemObjectInfo> Children
        {
            get { return GetValue<ObservableCollection<FilterExtFileSystemObjectInfo>>("Children"); }
            private set { SetValue("Children", value); }
        }

        public ImageSource ImageSource
        {
            get { return GetValue<ImageSource>("ImageSource"); }
            private set { SetValue("ImageSource", value); }
        }

        public bool IsSelected
        {
            get { return GetValue<bool>("IsSelected"); }
            set { SetValue("IsSelected", value); }
        }

        public bool IsExpanded
        {
            get { return GetValue<bool>("IsExpanded"); }
            set
            {
                SetValue("IsExpanded", value);
                // A file keeps its icon and has no children to read.
                if (!(FileSystemInfo is DirectoryInfo))
                {
                    return;
                }
                ImageSource = FolderManager.GetImageSource(FileSystemInfo.FullName, value ? ItemState.Open : ItemState.Close);
                // After the first read the placeholder is gone, so later expansions keep the old
                // listing; an empty folder then has no children and is not read again either.
                if (value && Children.Count == 1 && Children[0].FileSystemInfo == null)
                {
                    explore();
                }
            }
        }

        private void explore()
        {
            Children.Clear();
            DirectoryInfo directory = (DirectoryInfo)FileSystemInfo;
            try
            {
                foreach (DirectoryInfo folder in directory.GetDirectories().OrderBy(d => d.Name))
                {
                    Children.Add(new FilterExtFileSystemObjectInfo(folder));
                }
                // Extension is the text from the last dot, so notes.sqt qualifies but
                // notes.sqt.bak does not.
                foreach (FileInfo file in directory.GetFiles().Where(f => s_extensions.Contains(f.Extension.ToLower())).OrderBy(f => f.Name))
                {
                    Children.Add(new FilterExtFileSystemObjectInfo(file));
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (IOException)
            {
            }
        }
    }
}
