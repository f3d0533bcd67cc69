using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using DravoTix.ShellClasses;

namespace DravoTix.User_Controls
{
    /// <summary>
    /// An explorer tree rooted at RemotePath, or at the machine's drives while RemotePath is empty.
    /// </summary>
    public partial class UserControlTreeViewWindowExplorer : UserControl
    {
        private string m_remote_path = "";

        public UserControlTreeViewWindowExplorer()
        {
            InitializeComponent();
            Refresh();
        }

        public string RemotePath
        {
            get { return m_remote_path; }
            set
            {
                m_remote_path = value;
                Refresh();
            }
        }

        /// <summary>
        /// Rebuilds the tree from its roots, so that it shows the files as they are now.
        /// </summary>
        public void Refresh()
        {
            List<FilterExtFileSystemObjectInfo> roots = new List<FilterExtFileSystemObjectInfo>();
            if (string.IsNullOrEmpty(m_remote_path))
            {
                foreach (DriveInfo drive in DriveInfo.GetDrives().Where(d => d.IsReady))
                {
                    roots.Add(new FilterExtFileSystemObjectInfo(drive.RootDirectory));
                }
            }
            else if (Directory.Exists(m_remote_path))
            {
                FilterExtFileSystemObjectInfo root = new FilterExtFileSystemObjectInfo(new DirectoryInfo(m_remote_path));
                root.IsExpanded = true;
                roots.Add(root);
            }
            tree_view.ItemsSource = roots;
        }

        /// <summary>
        /// Expands the tree down to path and selects its item, so that the tree's
        /// SelectedItemChanged is raised before this returns. Nothing is selected when the tree
        /// does not show path.
        /// </summary>
        public void SelectItem(string path)
        {
            string target = normalize(path);
            IEnumerable<FilterExtFileSystemObjectInfo> items = (IEnumerable<FilterExtFileSystemObjectInfo>)tree_view.ItemsSource;
            while (items != null)
            {
                FilterExtFileSystemObjectInfo item = items.FirstOrDefault(i => i.FileSystemInfo != null && contains(normalize(i.FileSystemInfo.FullName), target));
                if (item == null)
                {
                    return;
                }
                if (string.Equals(normalize(item.FileSystemInfo.FullName), target, StringComparison.OrdinalIgnoreCase))
                {
                    item.IsSelected = true;
                    return;
                }
                item.IsExpanded = true;
                // Brings up the item containers of the children, so that the selection reaches
                // the TreeView.
                tree_view.UpdateLayout();
                items = item.Children;
            }
        }

        private static string normalize(string path)
        {
            return Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
        }

        private static bool contains(string folder, string path)
        {
            return string.Equals(folder, path, StringComparison.OrdinalIgnoreCase)
                || path.StartsWith(folder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
    }
}
