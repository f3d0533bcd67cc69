/*
 * Backs a page that edits a monitoring script as a list of Script rows shown in grid_commands,
 * with two file explorers beside the grid. Selecting or dropping a .scr file runs LoadFile, which
 * parses it through the shared ScriptMonitoringCLI instance and relabels each row. SaveFile and
 * NewFile write the list back through that same instance. Toolbar buttons open popup windows and
 * pass the result to insert_script, while delete, move and edit act on the grid selection. After
 * each change to m_scripts the rows are reindexed, the grid is refreshed and the enable methods
 * run, so the buttons match the list. The extern explorer is where scripts and their sequence
 * files are copied.
 */
using CLI;
using LoggerWpf;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace DravoTix
{
    /// <summary>
    /// Logique d'interaction pour PageMonitoring.xaml
    /// </summary>
    public partial class PageMonitoring : Page
    {
        /// <summary>
        /// Folder of the current script. TransfertScriptToUsb resolves sequence file names against
        /// it, and the sequence windows receive it and hand back a possibly changed value. Setting
        /// it also refreshes the grid's items so the rows are redrawn.
        /// </summary>
        public string Workspace
        {
            get
            {
                return m_workspace;
            }
            set
            {
                m_workspace = value;
                grid_commands.Items.Refresh();
            }
        }

        /// <summary>
        /// Single parser and writer shared by LoadFile, SaveFile and NewFile. load has to run
        /// before getScript or getListSequenceFilename return the parsed content. It stays null if
        /// the constructor's second try block fails.
        /// </summary>
        internal ScriptMonitoringCLI m_script_monitoring;
        /// <summary>
        /// Rows shown in the grid and the list that SaveFile and NewFile write. LoadFile replaces
        /// this field with the list returned by getScript, so any reference to the old list taken
        /// earlier goes stale.
        /// </summary>
        public List<Script> m_scripts = new List<Script>();
        /// <summary>
        /// Path of the script being edited. It is empty after NewFile(""), and it is cleared when a
        /// selected file is missing or fails to load.
        /// </summary>
        public string m_script_file_path = "";
        private string m_workspace = "";
        /// <summary>
        /// Re-entrancy guard. LoadFile selects the loaded file in the explorer, which raises
        /// SelectionChanged. While this flag is false, that handler does not call LoadFile a second
        /// time for the same file.
        /// </summary>
        private bool m_load_file = true;

        /// <summary>
        /// The page always starts with one StopMonitoring row, which is the invariant every
        /// insert, move and delete preserves. If InitializeComponent fails, the constructor returns
        /// before any handlers are attached.
        /// </summary>
        public PageMonitoring()
        {
            try
            {
                // DataContext is set before InitializeComponent so the XAML bindings resolve
                // against the page from the moment they are created.
                DataContext = this;
                InitializeComponent();
            }
            catch (Exception e)
            {
                // Returning here leaves m_script_monitoring null and the grid without an
                // ItemsSource.
                MessageBox.Show(e.Message);
                return;
            }
            try
            {
                // A failure from here on is only shown. The mouse and key handlers below are still
                // attached even when the selection handler was not.
                m_script_monitoring = new ScriptMonitoringCLI();
                Script script = new Script();
                script.TypeOfScript = ETypeOfScript.StopMonitoring;
                script.Cmd = Properties.Resources.StopMonitoring;
                m_scripts.Add(script);
                // The grid is bound to the List itself. A List raises no change notifications, so
                // every later edit is followed by an explicit Items.Refresh.
                grid_commands.ItemsSource = m_scripts;
                explorer.explorer_main.tree_view.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(SelectionChanged);
            }
            catch (Exception e) { MessageBox.Show(e.Message); }

            explorer.explorer_main.tree_view.MouseRightButtonDown += ExplorerMainMouseRightButtonDown;
            explorer.explorer_main.tree_view.KeyUp += ExplorerMain_KeyUp;

            explorer.explorer_extern.tree_view.MouseRightButtonDown += ExplorerExternMouseRightButtonDown;
            explorer.explorer_extern.tree_view.KeyUp += ExplorerExtern_KeyUp;
        }


        /// <summary>
        /// Evénement de changement de selection dans l'explorateur
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A hard cast: a new value of any other type throws here. A cleared selection gives
            // null and is handled just below.
            ShellClasses.FilterExtFileSystemObjectInfo filter_ext_file_system_object_info = (ShellClasses.FilterExtFileSystemObjectInfo)e.NewValue;

            if (filter_ext_file_system_object_info == null)
            {
                return;
            }
            bool isDirectory = filter_ext_file_system_object_info.FileSystemInfo.Attributes.HasFlag(FileAttributes.Directory);
            string extension = filter_ext_file_system_object_info.FileSystemInfo.Extension;

            // Only files whose extension is .scr load, compared without regard to case.
            // Directories and other files leave the grid as it is.
            if (!isDirectory && extension.ToLower() == ".scr")
            {
                try
                {
                    // The tree can still show an entry that was deleted on disk after the tree was
                    // filled.
                    if (!File.Exists(filter_ext_file_system_object_info.FileSystemInfo.FullName))
                    {
                        m_script_file_path = "";
                        MessageBox.Show(Properties.Resources.FileNotExist);
                        return;
                    }
                    // This is false only while LoadFile itself selects the item, which stops the
                    // selection it causes from loading the file again.
                    if (m_load_file)
                    {
                        LoadFile(filter_ext_file_system_object_info.FileSystemInfo.FullName);
                    }
                }
                catch (Exception ex)
                {
                    // A failure inside LoadFile clears the path. Rows LoadFile had already swapped
                    // in stay in the grid.
                    m_script_file_path = "";
                    MessageBox.Show(Properties.Resources.CannotOpenFile + " " + ex.Message);
                }
            }
        }

        public void LoadFile(string filename)
        {
            // A missing file is ignored without any message. SelectionChanged checks this case
            // itself so that it can report it.
            if (!File.Exists(filename))
            {
                return;
            }
            // Workspace becomes the script's folder before anything else, so the sequence file
            // names in the script resolve against it.
            Workspace = Path.GetDirectoryName(filename);
            // The flag is lowered around SelectItem so that the SelectionChanged it triggers does
            // not reload this same file.
            m_load_file = false;
            explorer.explorer_main.SelectItem(filename);
            m_load_file = true;
            m_script_file_path = filename;
            // load can throw on an unreadable file. SelectionChanged and grid_commands_Drop catch
            // that and show the message.
            m_script_monitoring.load(filename);
            // The grid is detached before m_scripts is replaced, so it never shows the old list
            // while the new one is being set up.
            grid_commands.ItemsSource = null;
            m_scripts = m_script_monitoring.getScript();
            grid_commands.ItemsSource = m_scripts;
            for (int i = 0; i < m_scripts.Count; i++)
            {
                // Arg1 is rebuilt from each parsed script's own data, so the grid text matches
                // what the editor would produce.
                m_scripts[i].Arg1 = m_scripts[i].generateArg1();
                // The Cmd label of each row is chosen from the resources by its type. A type with
                // no case here keeps whatever Cmd getScript gave it.
                switch (m_scripts[i].TypeOfScript)
                {
                    case ETypeOfScript.StartSequenceAcq:
                        {
                            m_scripts[i].Cmd = Properties.Resources.StartSequenceAcq;
                            break;
                        }
                    case ETypeOfScript.StartAcq:
                        {
                            m_scripts[i].Cmd = Properties.Resources.StartAcq;
                            break;
                        }
                    case ETypeOfScript.FullwaveRecord:
                        {
                            m_scripts[i].Cmd = Properties.Resources.FullwaveRecordOnly;
                            break;
                        }
                    case ETypeOfScript.FullwaveSequence:
                        {
                            m_scripts[i].Cmd = Properties.Resources.FullWaveSequence;
                            break;
                        }
                    case ETypeOfScript.WakeUpOnTime:
                        {
                            m_scripts[i].Cmd = Properties.Resources.WakeUpOnTime;
                            break;
                        }
                    case ETypeOfScript.WakeUpOnDay:
                        {
                            m_scripts[i].Cmd = Properties.Resources.WakeUpOnDay;
                            break;
                        }
                    case ETypeOfScript.SleepFor:
                        {
                            m_scripts[i].Cmd = Properties.Resources.SleepFor;
                            break;
                        }
                    case ETypeOfScript.GoBackToLine:
                        {
                            m_scripts[i].Cmd = Properties.Resources.GoBackToLine;
                            break;
                        }
                    case ETypeOfScript.SendAnEmail:
                        {
                            m_scripts[i].Cmd = Properties.Resources.SendAnEmail;
                            break;
                        }
                    case ETypeOfScript.ForceMemoryTransfer:
                        {
                            m_scripts[i].Cmd = Properties.Resources.ForceMemoryTransfer;
                            break;
                        }
                    case ETypeOfScript.LoadFromFtpServer:
                        {
                            m_scripts[i].Cmd = Properties.Resources.LoadFromFtpServer;
                            break;
                        }
                    case ETypeOfScript.ExploreFromPcByWifi:
                        {
                            m_scripts[i].Cmd = Properties.Resources.ExploreFromPcByWifi;
                            break;
                        }
                    case ETypeOfScript.StopMonitoring:
                        {
                            m_scripts[i].Cmd = Properties.Resources.StopMonitoring;
                            break;
                        }
                    default:
                        break;
                }
            }
            // Arg1 and Cmd were changed in place after ItemsSource was set, so the grid needs this
            // refresh to show them.
            grid_commands.Items.Refresh();
            // Button limits depend on the loaded rows, for example a file that already holds 99
            // rows disables every add button.
            update_cmd_enabled();
        }

        public void SaveFile(string filename)
        {
            // The path and the Workspace are updated before writing, so a later transfer resolves
            // sequence files against the folder just saved to.
            m_script_file_path = filename;
            Workspace = Path.GetDirectoryName(filename);
            m_script_monitoring.updateAndSave(m_scripts, filename);
            // The explorer is refreshed first so that a newly created file exists in the tree when
            // SelectItem looks for it. If that selection changes, SelectionChanged runs with
            // m_load_file true and reads the file back from disk.
            explorer.explorer_main.Refresh();
            explorer.explorer_main.SelectItem(filename);
        }

        /// <summary>
        /// Resets the grid to the single StopMonitoring row. An empty filename only clears the
        /// grid. Any other name also sets the Workspace, writes the file straight away and selects
        /// it in the explorer.
        /// </summary>
        public void NewFile(string filename)
        {
            // An empty name still overwrites m_script_file_path, so the page then has no current
            // file.
            m_script_file_path = filename;
            if (filename != "")
            {
                Workspace = Path.GetDirectoryName(filename);
            }
            // The grid is detached before Clear so it never enumerates the list while it is being
            // emptied.
            grid_commands.ItemsSource = null;
            // Clear keeps the same List object that ItemsSource is set back to just below.
            m_scripts.Clear();
            Script script = new Script();
            script.TypeOfScript = ETypeOfScript.StopMonitoring;
            script.Cmd = Properties.Resources.StopMonitoring;
            // This single StopMonitoring row is the state that insert_script and remove_script
            // rely on, with the stop row last.
            m_scripts.Add(script);
            grid_commands.ItemsSource = m_scripts;
            grid_commands.Items.Refresh();
            if (filename != "")
            {
                // The file is written straight away with only the stop row, so it appears in the
                // explorer and can be selected.
                m_script_monitoring.updateAndSave(m_scripts, filename);
                explorer.explorer_main.Refresh();
                explorer.explorer_main.SelectItem(filename);
            }
            // The list now has one row, so Repeat from is disabled and the other add buttons are
            // enabled.
            update_cmd_enabled();
        }

        /// <summary>
        /// Création du menu contextuel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void ExplorerMainMouseRightButtonDown(object sender, MouseEventArgs e)
        {

            // The menu is cleared first, so a right click on empty space shows no menu left over
            // from an earlier click.
            explorer.explorer_main.tree_view.ContextMenu = null;

            // The click usually lands on a text or image inside the item, so the search walks up
            // to the TreeViewItem that holds it.
            TreeViewItem tree_view_item = VisualUpwardSearch(e.OriginalSource as DependencyObject);

            if (tree_view_item != null)
            {
                // Selecting the item first makes SelectedItem the clicked entry, which the menu
                // handlers read. This selection also raises SelectionChanged, which loads a
                // clicked .scr file.
                tree_view_item.IsSelected = true;

                // Marking the event handled stops the tree from acting on the right click itself
                // once the item is selected here.
                e.Handled = true;

                ShellClasses.FilterExtFileSystemObjectInfo filter_ext_file_system_object_info = explorer.explorer_main.tree_view.SelectedItem as ShellClasses.FilterExtFileSystemObjectInfo;
                if (filter_ext_file_system_object_info != null)
                {
                    if (filter_ext_file_system_object_info.FileSystemInfo != null)
                    {
                        // The attributes are read from disk, not from the cached FileSystemInfo.
                        // This throws if the entry no longer exists.
                        FileAttributes fileAttributes = File.GetAttributes(filter_ext_file_system_object_info.FileSystemInfo.FullName);
                        explorer.explorer_main.tree_view.ContextMenu = new ContextMenu();
                        MenuItem itemCreate = new MenuItem();
                        itemCreate.Header = Properties.Resources.ItemMenuNewScript;
                        itemCreate.Click += new RoutedEventHandler(NewScript_Click);
                        explorer.explorer_main.tree_view.ContextMenu.Items.Add(itemCreate);
                        // New script is always offered, and for a folder it creates the file
                        // inside that folder. Delete and copy are added only for a file with the
                        // .scr extension.
                        if ((fileAttributes & FileAttributes.Directory) != FileAttributes.Directory && filter_ext_file_system_object_info.FileSystemInfo.Extension.ToLower() == ".scr")
                        {
                            MenuItem itemDelete = new MenuItem();
                            itemDelete.Header = Properties.Resources.ItemMenuDeleteScript;
                            itemDelete.Click += new RoutedEventHandler(DeleteScriptExplorerMain_Click);
                            explorer.explorer_main.tree_view.ContextMenu.Items.Add(itemDelete);
                            MenuItem itemTransfert = new MenuItem();
                            itemTransfert.Header = Properties.Resources.ItemMenuCopyScriptToUsb;
                            itemTransfert.Click += new RoutedEventHandler(TransfertScriptToUsb_Click);
                            explorer.explorer_main.tree_view.ContextMenu.Items.Add(itemTransfert);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the context menu of the extern explorer. Only a Delete entry is offered, and only
        /// for .scr and .sqt files. Directories and other files get no menu.
        /// </summary>
        private void ExplorerExternMouseRightButtonDown(object sender, MouseEventArgs e)
        {

            explorer.explorer_extern.tree_view.ContextMenu = null;

            TreeViewItem tree_view_item = VisualUpwardSearch(e.OriginalSource as DependencyObject);

            if (tree_view_item != null)
            {
                tree_view_item.IsSelected = true;

                e.Handled = true;

                ShellClasses.FilterExtFileSystemObjectInfo filter_ext_file_system_object_info = explorer.explorer_extern.tree_view.SelectedItem as ShellClasses.FilterExtFileSystemObjectInfo;
                if (filter_ext_file_system_object_info != null)
                {
                    if (filter_ext_file_system_object_info.FileSystemInfo != null)
                    {
                        // Unlike the main explorer, right clicking a directory here leaves
                        // ContextMenu null.
                        if ((File.GetAttributes(filter_ext_file_system_object_info.FileSystemInfo.FullName) & FileAttributes.Directory) != FileAttributes.Directory)
                        {
                            if (filter_ext_file_system_object_info.FileSystemInfo.Extension.ToLower() == ".scr" || filter_ext_file_system_object_info.FileSystemInfo.Extension.ToLower() == ".sqt")
                            {
                                explorer.explorer_extern.tree_view.ContextMenu = new ContextMenu();
                                MenuItem itemDelete = new MenuItem();
                                itemDelete.Header = Properties.Resources.ItemMenuDeleteScript;
                                itemDelete.Click += new RoutedEventHandler(DeleteFileExplorerExtern_Click);
                                // The header text depends on the extension: a script label for
                                // .scr and a sequence label for .sqt. The Click handler is the
                                // same for both.
                                if (filter_ext_file_system_object_info.FileSystemInfo.Extension.ToLower() == ".scr")
                                {
                                    itemDelete.Header = Properties.Resources.ItemMenuDeleteScript;
                                }
                                else if (filter_ext_file_system_object_info.FileSystemInfo.Extension.ToLower() == ".sqt")
                                {
                                    itemDelete.Header = Properties.Resources.ItemMenuDeleteSequence;
                                }
                                explorer.explorer_extern.tree_view.ContextMenu.Items.Add(itemDelete);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared Delete key handling for both explorers. Only a selected file with the .scr or
        /// .sqt extension is deleted, after the user confirms. Directories and other keys are
        /// ignored.
        /// </summary>
        private void Explorer_KeyUp(User_Controls.UserControlTreeViewWindowExplorer ex, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                ShellClasses.FilterExtFileSystemObjectInfo filter_ext_file_system_object_info = ex.tree_view.SelectedItem as ShellClasses.FilterExtFileSystemObjectInfo;
                if (filter_ext_file_system_object_info != null)
                {
                    if (filter_ext_file_system_object_info.FileSystemInfo != null)
                    {
                        if ((File.GetAttributes(filter_ext_file_system_object_info.FileSystemInfo.FullName) & FileAttributes.Directory) != FileAttributes.Directory)
                        {
                            if (filter_ext_file_system_object_info.FileSystemInfo.Extension.ToLower() == ".scr" || filter_ext_file_system_object_info.FileSystemInfo.Extension.ToLower() == ".sqt")
                            {
                                // confirm is true here, unlike the context menu path, so the key
                                // shows an OK or Cancel prompt before anything is removed.
                                DeleteScriptExplorer(ex, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes the main explorer's key events to the shared handler with that explorer as the
        /// target.
        /// </summary>
        private void ExplorerMain_KeyUp(object sender, KeyEventArgs e)
        {
            Explorer_KeyUp(explorer.explorer_main, e);
        }

        /// <summary>
        /// Routes the extern explorer's key events to the same handler with the extern explorer as
        /// the target.
        /// </summary>
        private void ExplorerExtern_KeyUp(object sender, KeyEventArgs e)
        {
            Explorer_KeyUp(explorer.explorer_extern, e);
        }

        /// <summary>
        /// Asks for a new script name in the folder that is selected in the main explorer, or in
        /// the folder of the selected file, and creates it through NewFile.
        /// </summary>
        private void NewScript_Click(object sender, RoutedEventArgs e)
        {
            ShellClasses.FilterExtFileSystemObjectInfo filter_ext_file_system_object_info = explorer.explorer_main.tree_view.SelectedItem as ShellClasses.FilterExtFileSystemObjectInfo;
            if (filter_ext_file_system_object_info == null)
            {
                return;
            }
            if (filter_ext_file_system_object_info.FileSystemInfo == null)
            {
                return;
            }
            string folder_name;
            // A directory is used as it is. For a file, its parent folder becomes the dialog's
            // starting folder.
            if ((File.GetAttributes(filter_ext_file_system_object_info.FileSystemInfo.FullName) & FileAttributes.Directory) == FileAttributes.Directory)
            {
                folder_name = filter_ext_file_system_object_info.FileSystemInfo.FullName;
            }
            else
            {
                folder_name = Path.GetDirectoryName(filter_ext_file_system_object_info.FileSystemInfo.FullName);
            }

            // Configure save file dialog box
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.InitialDirectory = folder_name;
            // The dialog starts with a default name and the .scr extension. The filter shows only
            // script files.
            saveFileDialog.FileName = "Script"; // Default file name
            saveFileDialog.DefaultExt = ".scr"; // Default file extension
            saveFileDialog.Filter = Properties.Resources.ScriptFile + "|*.scr"; // Filter files by extension

            // Show save file dialog box
            Nullable<bool> result = saveFileDialog.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                // NewFile writes the new file at once with only the stop row, and replaces the
                // current grid content.
                NewFile(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Deletes the selected main explorer entry with no prompt, then resets the grid to an
        /// unsaved single stop row. The reset happens whichever script was loaded before.
        /// </summary>
        private void DeleteScriptExplorerMain_Click(object sender, RoutedEventArgs e)
        {
            DeleteScriptExplorer(explorer.explorer_main);
            // The empty name makes NewFile clear the grid and path without writing any file.
            NewFile("");
        }

        /// <summary>
        /// Copies the selected script and the sequence files it references into the extern
        /// explorer's folder. Existing files with the same names are overwritten.
        /// </summary>
        private void TransfertScriptToUsb_Click(object sender, RoutedEventArgs e)
        {
            ShellClasses.FilterExtFileSystemObjectInfo filter_ext_file_system_object_info = explorer.explorer_main.tree_view.SelectedItem as ShellClasses.FilterExtFileSystemObjectInfo;
            if (filter_ext_file_system_object_info == null)
            {
                return;
            }
            if (filter_ext_file_system_object_info.FileSystemInfo == null)
            {
                return;
            }
            if (!File.Exists(filter_ext_file_system_object_info.FileSystemInfo.FullName))
            {
                return;
            }
            
            ScriptMonitoringCLI scriptMonitoring = new ScriptMonitoringCLI();
            try
            {
                // The script is parsed with its own ScriptMonitoringCLI so that the script being
                // edited in the grid stays untouched. A file that fails to parse copies nothing and
                // its error is shown.
                scriptMonitoring.load(filter_ext_file_system_object_info.FileSystemInfo.FullName);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(Properties.Resources.CannotOpenFile + " " + ex.Message);
                return;
            }

            // The names come from the copy parsed just above, not from the rows being edited in
            // the grid.
            List<string> listSeqFilename = scriptMonitoring.getListSequenceFilename();

            // The extern explorer's RemotePath is the default target. A selected folder, or the
            // folder of a selected file, takes its place.
            string folderDest = explorer.explorer_extern.RemotePath;
            if (explorer.explorer_extern.tree_view.SelectedItem != null)
            {
                ShellClasses.FilterExtFileSystemObjectInfo info = explorer.explorer_extern.tree_view.SelectedItem as ShellClasses.FilterExtFileSystemObjectInfo;
                if (info != null)
                {
                    if (info.FileSystemInfo != null)
                    {
                        if ((File.GetAttributes(info.FileSystemInfo.FullName) & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            folderDest = info.FileSystemInfo.FullName;
                        }
                        else
                        {
                            folderDest = Path.GetDirectoryName(info.FileSystemInfo.FullName);
                        }
                    }
                }
            }

            string filenameSrc = Path.GetFileName(filter_ext_file_system_object_info.FileSystemInfo.FullName);
            // The target keeps the source file name. For example, a selected script Run.scr with
            // target folder D:\mon gives D:\mon\Run.scr.
            string filenameDst = folderDest + "\\" + filenameSrc;
            // overwrite is true, so an older copy at the target is replaced without asking.
            File.Copy(filter_ext_file_system_object_info.FileSystemInfo.FullName, filenameDst, true);
            
            // Each sequence name is resolved against Workspace, not against the folder of the
            // copied script. A name with no file there is skipped without any message.
            foreach (string seqfilename in listSeqFilename)
            {
                string seqFilenameSrc = Workspace + @"\" + seqfilename;
                if(File.Exists(seqFilenameSrc))
                {
                    filenameSrc = Path.GetFileName(seqfilename);
                    // The destination keeps the name exactly as the script stores it, below the
                    // target folder.
                    File.Copy(seqFilenameSrc, folderDest + "\\" + seqfilename, true);
                }
            }

            // The explorer is refreshed so the copied files appear, then the copied script is
            // selected.
            explorer.explorer_extern.Refresh();

            explorer.explorer_extern.SelectItem(filenameDst);
        }

        private void DeleteFileExplorerExtern_Click(object sender, RoutedEventArgs e)
        {
            DeleteScriptExplorer(explorer.explorer_extern);
        }

        /// <summary>
        /// Deletes whatever the given explorer has selected. A directory is removed with all its
        /// contents, then the parent folder is selected. confirm defaults to false, so only callers
        /// that pass true show the prompt.
        /// </summary>
        private void DeleteScriptExplorer(User_Controls.UserControlTreeViewWindowExplorer explorer, bool confirm = false)
        {
            ShellClasses.FilterExtFileSystemObjectInfo filter_ext_file_system_object_info = explorer.tree_view.SelectedItem as ShellClasses.FilterExtFileSystemObjectInfo;
            if (filter_ext_file_system_object_info == null)
            {
                return;
            }
            if (filter_ext_file_system_object_info.FileSystemInfo == null)
            {
                return;
            }
            // The directory test uses the attributes on disk. A missing entry throws here before
            // anything is deleted.
            FileAttributes fileAttributes = File.GetAttributes(filter_ext_file_system_object_info.FileSystemInfo.FullName);
            bool isDirectory = (fileAttributes & FileAttributes.Directory) == FileAttributes.Directory;
            if (confirm)
            {
                // The prompt text depends on whether a file or a directory is removed, and the
                // full path is added on a new line.
                string msg = Properties.Resources.MessageConfirmDeleteFile;
                if (isDirectory)
                {
                    msg = Properties.Resources.MessageConfirmDeleteDirectory;
                }
                msg += "\n" + filter_ext_file_system_object_info.FileSystemInfo.FullName;
                if (MessageBox.Show(msg, Properties.Resources.CaptionConfirmDeleteFileOrDirectory, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) != MessageBoxResult.OK)
                {
                    return;
                }
            }
            // The parent is computed before deletion, because the deleted entry cannot be selected
            // afterwards.
            string fullnameParentFolder = Path.GetDirectoryName(filter_ext_file_system_object_info.FileSystemInfo.FullName);
            if (isDirectory)
            {
                // recursive is true, so a directory and everything below it are removed.
                Directory.Delete(filter_ext_file_system_object_info.FileSystemInfo.FullName, true);
            }
            else
            {
                File.Delete(filter_ext_file_system_object_info.FileSystemInfo.FullName);
            }
            explorer.Refresh();
            // After the refresh the parent folder is selected, so the selection does not point at
            // the deleted entry.
            explorer.SelectItem(fullnameParentFolder);
        }

        /// <summary>
        /// Walks up the visual tree from the clicked element until it meets a TreeViewItem. For
        /// example, a TextBlock inside an item's header leads to that item. It returns null when
        /// the root is passed without finding one, or when the source is null.
        /// </summary>
        private static TreeViewItem VisualUpwardSearch(DependencyObject source)
        {
            while ((source != null) && !(source is TreeViewItem))
                source = System.Windows.Media.VisualTreeHelper.GetParent(source);

            return source as TreeViewItem;
        }

        /// <summary>
        /// Returns the selected row's index, or Count when nothing is selected. For example, with 3
        /// rows and no selection the result is 3, which insert_script then clamps to 2.
        /// </summary>
        private int get_insert_index()
        {
            int insert_index = this.grid_commands.SelectedIndex;
            if (insert_index == -1)
                insert_index = m_scripts.Count;
            return insert_index;
        }

        /// <summary>
        /// Places a new command in the grid. The last row is always the StopMonitoring row and new
        /// commands go before it. When a row other than the last one is selected, that row is
        /// removed and the new script takes its place, which is how edit_script replaces the row it
        /// edits. With no selection, or the last row selected, nothing is removed and the script
        /// goes just before the final row. Example with [A, B, stop]: no selection gives index 3,
        /// clamped to 2, so the list becomes [A, B, new, stop]; selecting B (index 1) removes B and
        /// gives [A, new, stop].
        /// </summary>
        private void insert_script(Script script)
        {
            int insert_index = get_insert_index();
            // This value is provisional. update_index_script below rewrites every Index from the
            // row's position.
            script.Index = insert_index;
            if (insert_index < m_scripts.Count - 1)
            {
                // The selected row is removed only when it is not the final stop row. The new
                // script then takes its position.
                m_scripts.RemoveAt(insert_index);
            }
            // Clamping to Count - 1 keeps the StopMonitoring row last. An index of Count would
            // append after it.
            if (insert_index > m_scripts.Count - 1)
                insert_index = m_scripts.Count - 1;
            m_scripts.Insert(insert_index, script);

            // Any row besides the stop row gives Repeat from a target line.
            this.button_repeat_from.IsEnabled = (m_scripts.Count > 1);

            update_index_script();
            grid_commands.Items.Refresh();
            update_cmd_enabled();
        }

        /// <summary>
        /// Unlike insert_script, this never removes the selected row: the script goes in front of
        /// the selection. With no selection it is appended after the final row, so the new
        /// StopMonitoring row becomes the last one.
        /// </summary>
        private void insert_script_previous(Script script)
        {
            int insert_index = grid_commands.SelectedIndex;
            if (insert_index == -1)
                insert_index = m_scripts.Count;
            script.Index = insert_index;
            if (insert_index < m_scripts.Count)
            {
                m_scripts.Insert(insert_index, script);
                // Only an insert shifts the later rows, so only this branch reindexes. An appended
                // row's provisional Index already equals its position: it was set to the old
                // Count.
                update_index_script();
            }
            else
            {
                m_scripts.Add(script);
            }

            // After the insert there are at least two rows, so Repeat from becomes enabled.
            this.button_repeat_from.IsEnabled = (m_scripts.Count > 1);

            grid_commands.Items.Refresh();
            update_cmd_enabled();
        }

        /// <summary>
        /// Makes each row's Index equal to its position in m_scripts. This runs after each insert,
        /// removal or move that shifts rows.
        /// </summary>
        private void update_index_script()
        {
            for (int i = 0; i < m_scripts.Count; i++)
            {
                m_scripts[i].Index = i;
            }
        }

        /// <summary>
        /// Removes the row, then inserts it at new_index in the shortened list. For [A, B, C],
        /// move_script(0, 1) removes A to give [B, C], then inserts it at 1 to give [B, A, C]. The
        /// caller checks the bounds.
        /// </summary>
        private void move_script(int old_index, int new_index)
        {
            Script script = m_scripts[old_index];
            m_scripts.RemoveAt(old_index);
            m_scripts.Insert(new_index, script);
        }

        /// <summary>
        /// The last row (Count - 1) is the closing StopMonitoring row and is never removed. -1
        /// (item not found) and out-of-range indexes are ignored.
        /// </summary>
        private void remove_script(int index)
        {
            // Only the index is checked here. The caller reindexes and refreshes once after all
            // removals.
            if (index == -1 || index == m_scripts.Count - 1 || index >= m_scripts.Count)
                return;
            m_scripts.RemoveAt(index);

            // With only the stop row left, Repeat from has no line to return to.
            if (m_scripts.Count < 2)
            {
                this.button_repeat_from.IsEnabled = false;
            }

        }
        /// <summary>
        /// Removes every selected row except the final stop row. Each row is found by object in the
        /// grid's items. Indexes and button states are updated once at the end.
        /// </summary>
        private void remove_script()
        {
            int index = -1;
            foreach (var v in grid_commands.SelectedItems)
            {
                index = grid_commands.Items.IndexOf(v);
                remove_script(index);
            }
            // Rows after each removed row have moved up, so every Index is rewritten here.
            update_index_script();
            grid_commands.Items.Refresh();
            update_cmd_enabled();
        }

        /// <summary>
        /// Rows at Count - 2 and Count - 1 are left out. Moving the row at Count - 2 down would put
        /// it after the StopMonitoring row. Example with 5 rows: only indexes 0 to 2 can move
        /// down.
        /// </summary>
        private void move_down_script()
        {
            // Moves each selected movable row one place down. The button states are computed again
            // afterwards because the selected rows' positions changed.
            int index = -1;
            List<int> indexes = new List<int>();
            foreach (var v in grid_commands.SelectedItems)
            {
                index = grid_commands.Items.IndexOf(v);
                if (index != -1 && index < m_scripts.Count - 2)
                    indexes.Add(index);
            }
            // The rows are moved from highest index to lowest, so adjacent selected rows do not
            // cross. Example with [A, B, C, stop] and A, B selected: 1 to 2 gives [A, C, B, stop],
            // then 0 to 1 gives [C, A, B, stop].
            indexes.Sort();
            indexes.Reverse();
            foreach (int temp_index in indexes)
            {
                move_script(temp_index, temp_index + 1);
            }
            update_index_script();
            grid_commands.Items.Refresh();
            update_enabled_grid_commmands_selected();
        }

        private void move_up_script()
        {
            int index = -1;
            List<int> indexes = new List<int>();
            foreach (var v in grid_commands.SelectedItems)
            {
                index = grid_commands.Items.IndexOf(v);
                // Index 0 cannot move up, and the final StopMonitoring row stays in place.
                // Ascending order below lets adjacent selected rows move up together without
                // crossing each other.
                if (index > 0 && index != m_scripts.Count - 1 && index < m_scripts.Count)
                    indexes.Add(index);
            }
            indexes.Sort();
            foreach (int temp_index in indexes)
            {
                // Example with [A, B, C, stop] and B, C selected: 1 to 0 gives [B, A, C, stop],
                // then 2 to 1 gives [B, C, A, stop].
                move_script(temp_index, temp_index - 1);
            }
            update_index_script();
            grid_commands.Items.Refresh();
            update_enabled_grid_commmands_selected();
        }

        /// <summary>
        /// Opens the window that matches the row's type, filled with the row's current values. On
        /// OK a new Script is built and passed to insert_script. insert_script reads the grid's
        /// SelectedIndex, so the row is replaced only when the index passed here is the selected
        /// row, as edit_script() ensures. An index of -1 throws, and button_edit_script_Click
        /// catches that.
        /// </summary>
        private void edit_script(int index)
        {
            Script script = m_scripts[index];
            if (ETypeOfScript.StartSequenceAcq == script.TypeOfScript) // open window to edit scenario file
            {
                PopupMonitoring.WindowStartSeqAcqEdit win = new PopupMonitoring.WindowStartSeqAcqEdit(Workspace, script.Arg1);
                if (win.ShowDialog() == true)
                {
                    // The window can change the folder the sequence file was chosen from, and the
                    // page follows it.
                    Workspace = win.Workspace;
                    // Only the first chosen sequence replaces the row. If the list is empty, the
                    // row is left as it was.
                    if (win.Arg1.Count > 0)
                    {
                        insert_script(new Script() { TypeOfScript = ETypeOfScript.StartSequenceAcq, Arg1 = win.Arg1[0], Cmd = Properties.Resources.StartSequenceAcq });
                    }
                }
            }
            else if (ETypeOfScript.StartAcq == script.TypeOfScript)
            {
                PopupMonitoring.WindowStartAcq win = new PopupMonitoring.WindowStartAcq(script.Arg1);
                if (win.ShowDialog() == true)
                {
                    insert_script(new Script() { TypeOfScript = ETypeOfScript.StartAcq, Arg1 = win.Arg1, Cmd = Properties.Resources.StartAcq });
                }
            }
            else if (ETypeOfScript.WakeUpOnTime == script.TypeOfScript)
            {
                PopupMonitoring.WindowWakeUpOnTime win = new PopupMonitoring.WindowWakeUpOnTime(script.Arg1);
                if (win.ShowDialog() == true)
                {
                    insert_script(new Script() { TypeOfScript = ETypeOfScript.WakeUpOnTime, Arg1 = win.Arg1, Cmd = Properties.Resources.WakeUpOnTime, ScheduleDate = win.ScheduleDate });
                }
            }
            else if (ETypeOfScript.WakeUpOnDay == script.TypeOfScript)
            {
                PopupMonitoring.WindowWakeUpOnDay win = new PopupMonitoring.WindowWakeUpOnDay(script.Arg1);
                if (win.ShowDialog() == true)
                {
                    insert_script(new Script() { TypeOfScript = ETypeOfScript.WakeUpOnDay, Arg1 = win.Arg1, Cmd = Properties.Resources.WakeUpOnDay, ScheduleDate = win.ScheduleDate });
                }
            }
            else if (ETypeOfScript.SleepFor == script.TypeOfScript)
            {
                PopupMonitoring.WindowSleepFor win = new PopupMonitoring.WindowSleepFor(script.Arg1);
                if (win.ShowDialog() == true)
                {
                    insert_script(new Script() { TypeOfScript = ETypeOfScript.SleepFor, Arg1 = win.Arg1, Cmd = Properties.Resources.SleepFor, ScheduleDate = win.ScheduleDate });
                }
            }
            else if (ETypeOfScript.GoBackToLine == script.TypeOfScript)
            {
                // Count - 2 is the index of the last row before the stop row. For [A, B, C, stop]
                // it is 2.
                PopupMonitoring.WindowRepeatFrom win = new PopupMonitoring.WindowRepeatFrom(m_scripts.Count - 2, script.Arg1);
                if (win.ShowDialog() == true)
                {
                    insert_script(new Script() { TypeOfScript = ETypeOfScript.GoBackToLine, Arg1 = win.NumberLine.ToString(), Cmd = Properties.Resources.GoBackToLine });
                }
            }
            else if (ETypeOfScript.SendAnEmail == script.TypeOfScript)
            {
                PopupMonitoring.WindowSendAnEmail win = new PopupMonitoring.WindowSendAnEmail(script.Arg1);
                if (win.ShowDialog() == true)
                {
                    // The address is written into every email row before the edited row is
                    // replaced, so all email rows hold the same address.
                    UpdateEmail(win.Email);
                    insert_script(new Script() { TypeOfScript = ETypeOfScript.SendAnEmail, Arg1 = win.Email, Cmd = Properties.Resources.MailTo });
                }
            }
            else if (ETypeOfScript.LoadFromFtpServer == script.TypeOfScript)
            {
                return;
                // never edited
            }
            else if (ETypeOfScript.ExploreFromPcByWifi == script.TypeOfScript)
            {
                PopupMonitoring.WindowExploreFromPcByWifi win = new PopupMonitoring.WindowExploreFromPcByWifi(script.Arg1);
                if (win.ShowDialog() == true)
                {
                    insert_script(new Script() { TypeOfScript = ETypeOfScript.ExploreFromPcByWifi, Arg1 = win.Arg1, Cmd = Properties.Resources.ExploreFromPcByWifi, ScheduleDate = win.ScheduleDate });
                    grid_commands.Items.Refresh();
                }
            }
            else if (ETypeOfScript.FullwaveRecord == script.TypeOfScript)
            {
                // The configuration window is filled field by field from the row's FullwaveConfig.
                PopupMonitoring.WindowFullwaveConfig win = new PopupMonitoring.WindowFullwaveConfig();
                win.TypeOfFullwaveStart = script.FullwaveConfig.TypeOfFullwaveStart;
                win.TypeReg = script.FullwaveConfig.TypeReg;
                win.InputSignalLevel = script.FullwaveConfig.InputSignalLevel;
                win.VabV = script.FullwaveConfig.VabV;
                win.NoiseRejection = script.FullwaveConfig.NoiseRejection;
                win.Notch = script.FullwaveConfig.Notch;
                win.SamplingRate = script.FullwaveConfig.SamplingRate;
                win.InjectionTimeMs = script.FullwaveConfig.InjectionTimeMs;
                win.RecordingTimeS = script.FullwaveConfig.RecordingTimeS;
                win.FileNumber = script.FullwaveConfig.FileNumber;
                win.VabMax = script.FullwaveConfig.VabMax;
                win.Iab = script.FullwaveConfig.Iab;
                // NbrStackRecord is unsigned and the window's StackNbr is an int, so the value is
                // cast both here and on the way back.
                win.StackNbr = (int)(script.FullwaveConfig.NbrStackRecord);
                // Ouverture de la fenetre
                if (win.ShowDialog() == true)
                {
                    // A new Script replaces the row rather than the existing one being changed. It
                    // is filled from the window's values and labelled with the FullwaveRecordOnly
                    // resource.
                    Script script2 = new Script();
                    script2.TypeOfScript = ETypeOfScript.FullwaveRecord;
                    script2.Arg1 = win.Arg1;
                    script2.Cmd = Properties.Resources.FullwaveRecordOnly;
                    script2.FullwaveConfig.InjectionTimeMs = win.InjectionTimeMs;
                    script2.FullwaveConfig.RecordingTimeS = (int)win.RecordingTimeS;
                    script2.FullwaveConfig.FileNumber = win.FileNumber;
                    script2.FullwaveConfig.VabMax = win.VabMax;
                    script2.FullwaveConfig.TypeReg = win.TypeReg;
                    script2.FullwaveConfig.TypeOfFullwaveStart = win.TypeOfFullwaveStart;
                    script2.FullwaveConfig.InputSignalLevel = win.InputSignalLevel;
                    script2.FullwaveConfig.VabV = win.VabV;
                    script2.FullwaveConfig.NoiseRejection = win.NoiseRejection;
                    script2.FullwaveConfig.Notch = win.Notch;
                    script2.FullwaveConfig.SamplingRate = win.SamplingRate;
                    script2.FullwaveConfig.NbrStackRecord = (uint)win.StackNbr;
                    script2.FullwaveConfig.Iab = (float)win.Iab;
                    insert_script(script2);
                    grid_commands.Items.Refresh();
                }
            }
            else if (ETypeOfScript.FullwaveSequence == script.TypeOfScript)
            {
                // The sequence window is filled with SequenceFilename and not with Arg1, because
                // Arg1 also holds the configuration text after the separator.
                string SeqData = script.SequenceFilename;
                PopupMonitoring.WindowStartSeqAcqEdit win_acq = new PopupMonitoring.WindowStartSeqAcqEdit(Workspace, SeqData);
                if (win_acq.ShowDialog() == true)
                {
                    Workspace = win_acq.Workspace;
                     // The configuration window opens only after the sequence window is accepted.
                     // Cancelling either window leaves the row as it was.
                     PopupMonitoring.WindowFullwaveConfig win = new PopupMonitoring.WindowFullwaveConfig();
                    win.TypeOfFullwaveStart = script.FullwaveConfig.TypeOfFullwaveStart;
                    win.TypeReg = script.FullwaveConfig.TypeReg;
                    win.InputSignalLevel = script.FullwaveConfig.InputSignalLevel;
                    win.VabV = script.FullwaveConfig.VabV;
                    win.NoiseRejection = script.FullwaveConfig.NoiseRejection;
                    win.Notch = script.FullwaveConfig.Notch;
                    win.SamplingRate = script.FullwaveConfig.SamplingRate;
                    win.InjectionTimeMs = script.FullwaveConfig.InjectionTimeMs;
                    win.RecordingTimeS = script.FullwaveConfig.RecordingTimeS;
                    win.FileNumber = script.FullwaveConfig.FileNumber;
                    win.VabMax = script.FullwaveConfig.VabMax;
                    win.Iab = script.FullwaveConfig.Iab;
                    win.StackNbr = (int)(script.FullwaveConfig.NbrStackRecord);
                    // Ouverture de la fenetre
                    if (win.ShowDialog() == true)
                    {
                        Script script2 = new Script();
                        script2.TypeOfScript = ETypeOfScript.FullwaveSequence;
                        script2.Cmd = Properties.Resources.FullWaveSequence;
                        script2.FullwaveConfig.InjectionTimeMs = win.InjectionTimeMs;
                        script2.FullwaveConfig.RecordingTimeS = (int)win.RecordingTimeS;
                        script2.FullwaveConfig.FileNumber = win.FileNumber;
                        script2.FullwaveConfig.VabMax = win.VabMax;
                        script2.FullwaveConfig.TypeReg = win.TypeReg;
                        script2.FullwaveConfig.TypeOfFullwaveStart = win.TypeOfFullwaveStart;
                        script2.FullwaveConfig.InputSignalLevel = win.InputSignalLevel;
                        script2.FullwaveConfig.VabV = win.VabV;
                        script2.FullwaveConfig.NoiseRejection = win.NoiseRejection;
                        script2.FullwaveConfig.Notch = win.Notch;
                        script2.FullwaveConfig.SamplingRate = win.SamplingRate;
                        script2.FullwaveConfig.NbrStackRecord = (uint)win.StackNbr;
                        script2.FullwaveConfig.Iab = (float)win.Iab;
                        // Both windows may be accepted with no sequence chosen, and in that case
                        // nothing is replaced.
                        if (win_acq.Arg1.Count > 0)
                        {
                            // Arg1 is rebuilt as sequence path, separator and configuration text,
                            // the same form update_cmd_enabled splits and
                            // button_fullwave_seq_Click builds.
                            script2.Arg1 = win_acq.Arg1[0] + "  >>  " + win.Arg1;
                            insert_script(script2);
                            grid_commands.Items.Refresh();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Edits the selected row. With no selection, the index is -1 and edit_script(int) throws.
        /// </summary>
        private void edit_script()
        {
            edit_script(grid_commands.SelectedIndex);
        }

        /// <summary>
        /// Enables the add buttons according to the script's limits. The grid holds at most
        /// s_max_scripts rows, stop row included. Sequence-based acquisitions (StartSequenceAcq,
        /// FullwaveSequence) and single acquisitions (StartAcq, FullwaveRecord) are never
        /// offered together once one kind is present. Distinct sequence/data file names and
        /// distinct fullwave configurations are each capped.
        /// </summary>
        private void update_cmd_enabled()
        {
            // For example, with s_max_scripts at 99, a list of 99 rows disables every add button.
            // The loop below is skipped.
            if (m_scripts.Count >= s_max_scripts)
            {
                button_start_acq.IsEnabled = false;
                button_start_seq_acq.IsEnabled = false;
                button_fullwave_record.IsEnabled = false;
                button_fullwave_seq.IsEnabled = false;
                button_wake_up_at_time.IsEnabled = false;
                button_wake_up_on_day.IsEnabled = false;
                button_wake_up_in_time.IsEnabled = false;
                button_repeat_from.IsEnabled = false;
                button_send_an_email.IsEnabled = false;
                button_send_to_ftp_server.IsEnabled = false;
                button_load_from_ftp_server.IsEnabled = false;
                button_explore_from_pc_by_wifi.IsEnabled = false;
                button_add_script.IsEnabled = false;
                return;
            }
            else
            {
                button_start_acq.IsEnabled = true;
                button_start_seq_acq.IsEnabled = true;
                button_fullwave_record.IsEnabled = true;
                button_fullwave_seq.IsEnabled = true;
                button_wake_up_at_time.IsEnabled = true;
                button_wake_up_on_day.IsEnabled = true;
                button_wake_up_in_time.IsEnabled = true;
                // Repeat from needs a line to go back to, so the stop row alone leaves it disabled.
                button_repeat_from.IsEnabled = (m_scripts.Count > 1);
                button_send_an_email.IsEnabled = true;
                button_send_to_ftp_server.IsEnabled = true;
                button_load_from_ftp_server.IsEnabled = true;
                button_explore_from_pc_by_wifi.IsEnabled = true;
                button_add_script.IsEnabled = true;
            }

            // hashSet counts distinct sequence or data file names. hashSConfig counts distinct
            // fullwave configurations, as judged by TFullwaveConfig's own equality.
            HashSet<string> hashSet = new HashSet<string>();
            HashSet<TFullwaveConfig> hashSConfig = new HashSet<TFullwaveConfig>();
            foreach (Script script in m_scripts)
            {
                if (script.TypeOfScript == ETypeOfScript.StartSequenceAcq || script.TypeOfScript == ETypeOfScript.FullwaveSequence)
                {
                    if (script.TypeOfScript == ETypeOfScript.FullwaveSequence)
                    {
                        // A FullwaveSequence Arg1 has the form "sequence path  >>  config text",
                        // so the part before the "  >>" separator is taken as the sequence path.
                        string[] splitStr = script.Arg1.Split(new string[] { "  >>" }, StringSplitOptions.None);
                        // Split always returns at least one element, so the part before the
                        // separator is always present.
                        if (splitStr.Length > 0)
                        {
                            hashSet.Add(Path.GetFileName(splitStr[0]));
                        }
                        hashSConfig.Add(script.FullwaveConfig);
                    }
                    else if (script.TypeOfScript == ETypeOfScript.StartSequenceAcq)
                    {
                        hashSet.Add(Path.GetFileName(script.Arg1));
                    }
                    // A sequence-type row disables the two single-acquisition buttons.
                    button_start_acq.IsEnabled = false;
                    button_fullwave_record.IsEnabled = false;
                }
                if (script.TypeOfScript == ETypeOfScript.StartAcq || script.TypeOfScript == ETypeOfScript.FullwaveRecord)
                {
                    if (script.TypeOfScript == ETypeOfScript.FullwaveRecord)
                    {
                        hashSConfig.Add(script.FullwaveConfig);
                    }
                    else if (script.TypeOfScript == ETypeOfScript.StartAcq)
                    {
                        hashSet.Add(Path.GetFileName(script.Arg1));
                    }
                    // A single-acquisition row disables the two sequence buttons. A list that
                    // holds both kinds therefore ends with all four disabled.
                    button_start_seq_acq.IsEnabled = false;
                    button_fullwave_seq.IsEnabled = false;
                }

                // The counts are checked after each row. For example, with s_max_seq_data_file at
                // 20, the row that brings the 20th distinct file name turns all four acquisition
                // buttons off and ends the method.
                if (hashSConfig.Count >= s_max_script_fullwave_config || hashSet.Count >= s_max_seq_data_file)
                {
                    button_fullwave_seq.IsEnabled = false;
                    button_start_seq_acq.IsEnabled = false;
                    button_start_acq.IsEnabled = false;
                    button_fullwave_record.IsEnabled = false;
                    return;
                }
                // The scan stops early once the acquisition buttons are already off.
                if(!button_start_seq_acq.IsEnabled && !button_fullwave_record.IsEnabled && !button_start_seq_acq.IsEnabled && !button_fullwave_seq.IsEnabled)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the delete, edit, up and down buttons from the current grid selection. It runs
        /// after every selection change and after each move.
        /// </summary>
        private void update_enabled_grid_commmands_selected()
        {
            button_delete_script.IsEnabled = false;
            button_edit_script.IsEnabled = false;
            button_down.IsEnabled = true;
            button_up.IsEnabled = true;
            // No selection disables everything, including delete and edit, which were cleared
            // above.
            if (grid_commands.SelectedIndex == -1)
            {
                button_down.IsEnabled = false;
                button_up.IsEnabled = false;
                return;
            }
            // The first row cannot move up.
            if (grid_commands.SelectedItems.Count == 1 && grid_commands.SelectedIndex == 0)
            {
                button_up.IsEnabled = false;
            }
            // Items.Count - 2 is the last row before the stop row, so it cannot move down past
            // that row.
            if (grid_commands.SelectedItems.Count == 1 && grid_commands.SelectedIndex == grid_commands.Items.Count - 2)
            {
                button_down.IsEnabled = false;
            }
            // Several selected rows can be deleted together, but edit stays off because edit works
            // on a single row.
            if (grid_commands.SelectedItems.Count > 1)
            {
                button_delete_script.IsEnabled = true;
            }
            else if (grid_commands.SelectedItems.Count == 1)
            {
                // A single selected row other than the stop row can be deleted and, for most
                // types, edited.
                if (grid_commands.SelectedIndex < grid_commands.Items.Count - 1)
                {
                    button_delete_script.IsEnabled = true;
                    Script script = (Script)grid_commands.SelectedItem;
                    // These two types have no edit window.
                    if (ETypeOfScript.LoadFromFtpServer != script.TypeOfScript && ETypeOfScript.ForceMemoryTransfer != script.TypeOfScript)
                    {
                        button_edit_script.IsEnabled = true;
                    }
                }
                else
                {
                    // The stop row alone cannot be moved, deleted or edited.
                    button_down.IsEnabled = false;
                    button_up.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Returns the Arg1 of the first SendAnEmail row, or an empty string when there is none.
        /// button_send_an_email_Click uses it to fill its window and to detect a change of address.
        /// </summary>
        private string GetEmail()
        {
            foreach (Script script in m_scripts)
            {
                if (script.TypeOfScript == ETypeOfScript.SendAnEmail)
                {
                    return script.Arg1;
                }
            }
            return "";
        }

        /// <summary>
        /// Writes the given address into every SendAnEmail row, so the script keeps one address
        /// throughout.
        /// </summary>
        private void UpdateEmail(string email)
        {
            for (int i = 0; i < m_scripts.Count; i++)
            {
                if (m_scripts[i].TypeOfScript == ETypeOfScript.SendAnEmail)
                {
                    m_scripts[i].Arg1 = email;
                }
            }
            grid_commands.Items.Refresh();
        }

        /// <summary>
        /// Every entry goes to the Monitoring log channel. The severity defaults to Info.
        /// </summary>
        private void AddLog(string message, SeverityLogger level = SeverityLogger.Info)
        {
            LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.Monitoring), message, ExtensionSeverityLogger.ToString(level));
        }

        /// <summary>
        /// These limits are public and static, so every page instance shares them and they can be
        /// changed while the program runs.
        /// </summary>
        public static uint s_max_scripts = 99;
        public static uint s_max_seq_data_file = 20;
        public static uint s_max_script_fullwave_config = 20;

        private void button_start_seq_acq_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Start sequence acquisition click");
            // The window starts with the page's Workspace and no chosen file.
            PopupMonitoring.WindowStartSeqAcq win = new PopupMonitoring.WindowStartSeqAcq(Workspace, "");
            if (win.ShowDialog() == true)
            {
                // The chosen folder becomes the page's Workspace before the rows are inserted.
                Workspace = win.Workspace;
                // One StartSequenceAcq row is inserted per selected sequence file, in the order
                // the window returns them.
                foreach (string path in win.Arg1)
                {
                    insert_script(new Script() { TypeOfScript = ETypeOfScript.StartSequenceAcq, Arg1 = path, Cmd = Properties.Resources.StartSequenceAcq });
                }
            }
        }

        private void button_start_acq_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Start acquisition click");
            // A new acquisition starts from the window's defaults. The edit path passes the row's
            // Arg1 instead.
            PopupMonitoring.WindowStartAcq win = new PopupMonitoring.WindowStartAcq();
            if (win.ShowDialog() == true)
            {
                insert_script(new Script() { TypeOfScript = ETypeOfScript.StartAcq, Arg1 = win.Arg1, Cmd = Properties.Resources.StartAcq });
            }
        }

        private void button_wake_up_at_time_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Wake up at time click");
            PopupMonitoring.WindowWakeUpOnTime win = new PopupMonitoring.WindowWakeUpOnTime("");
            if (win.ShowDialog() == true)
            {
                insert_script(new Script() { TypeOfScript = ETypeOfScript.WakeUpOnTime, Arg1 = win.Arg1, Cmd = Properties.Resources.WakeUpOnTime, ScheduleDate = win.ScheduleDate });
            }
        }

        private void button_wake_up_on_day_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Wake up on day click");
            PopupMonitoring.WindowWakeUpOnDay win = new PopupMonitoring.WindowWakeUpOnDay("");
            if (win.ShowDialog() == true)
            {
                insert_script(new Script() { TypeOfScript = ETypeOfScript.WakeUpOnDay, Arg1 = win.Arg1, Cmd = Properties.Resources.WakeUpOnDay, ScheduleDate = win.ScheduleDate });
            }
        }

        private void button_wake_up_in_time_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Wake up in time click");
            PopupMonitoring.WindowSleepFor win = new PopupMonitoring.WindowSleepFor("");
            if (win.ShowDialog() == true)
            {
                insert_script(new Script() { TypeOfScript = ETypeOfScript.SleepFor, Arg1 = win.Arg1, Cmd = Properties.Resources.SleepFor, ScheduleDate = win.ScheduleDate });
            }
        }

        private void button_repeat_from_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Repeat from click");
            string numberLine = "";
            // The window is filled with the index just before the selected row. For example,
            // selecting row 3 fills in "2". With no selection, or the first row selected, it
            // starts empty.
            if (grid_commands.SelectedIndex > 0)
                numberLine = (grid_commands.SelectedIndex - 1).ToString();
            // Count - 2 is the index of the last row before the stop row, the same value the edit
            // path uses.
            PopupMonitoring.WindowRepeatFrom win = new PopupMonitoring.WindowRepeatFrom(m_scripts.Count - 2, numberLine);
            if (win.ShowDialog() == true)
            {
                insert_script(new Script() { TypeOfScript = ETypeOfScript.GoBackToLine, Arg1 = win.NumberLine.ToString(), Cmd = Properties.Resources.GoBackToLine });
            }
        }

        private void button_send_an_email_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Send an email click");
            // The window opens with the address already used in the script, if there is one.
            string curEmail = GetEmail();
            PopupMonitoring.WindowSendAnEmail win = new PopupMonitoring.WindowSendAnEmail(curEmail);
            if (win.ShowDialog() == true)
            {
                // Only a change to an existing address asks the user. Cancel inserts nothing. OK
                // rewrites every email row before the new row is inserted.
                if (curEmail != "" && curEmail != win.Email)
                {
                    if (System.Windows.MessageBox.Show(Properties.Resources.MessageWarningAllEmailWillBeReplace,
                        Properties.Resources.Warning, System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.Cancel)
                    {
                        return;
                    }
                    UpdateEmail(win.Email);
                }
                insert_script(new Script() { TypeOfScript = ETypeOfScript.SendAnEmail, Arg1 = win.Email, Cmd = Properties.Resources.MailTo });
            }
        }

        private void button_send_to_ftp_server_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Force memory transfer click");
            if (System.Windows.MessageBox.Show(Properties.Resources.MessagePopupForceMemoryTransfer,
                Properties.Resources.ForceMemoryTransfer, System.Windows.MessageBoxButton.OKCancel)
                == System.Windows.MessageBoxResult.Cancel)
            {
                return;
            }
            // This row has no argument. The user confirms in a message box before it is inserted.
            insert_script(new Script() { TypeOfScript = ETypeOfScript.ForceMemoryTransfer, Cmd = Properties.Resources.ForceMemoryTransfer });
        }

        private void button_load_from_ftp_server_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Load from FTP server click");
            if (System.Windows.MessageBox.Show(Properties.Resources.MessagePopupLoadFromFtpServer,
                Properties.Resources.LoadFromFtpServer, System.Windows.MessageBoxButton.OKCancel)
                == System.Windows.MessageBoxResult.Cancel)
            {
                return;
            }
            // After confirmation the row is inserted with the fixed argument "Program.scr".
            insert_script(new Script() { TypeOfScript = ETypeOfScript.LoadFromFtpServer, Arg1 = "Program.scr", Cmd = Properties.Resources.LoadFromFtpServer });
        }

        private void button_explore_from_pc_by_wifi_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Explore from PC by wifi click");
            PopupMonitoring.WindowExploreFromPcByWifi win = new PopupMonitoring.WindowExploreFromPcByWifi("");
            if (win.ShowDialog() == true)
            {
                insert_script(new Script() { TypeOfScript = ETypeOfScript.ExploreFromPcByWifi, Arg1 = win.Arg1, Cmd = Properties.Resources.ExploreFromPcByWifi, ScheduleDate = win.ScheduleDate });
                // insert_script has already refreshed the grid, and this refresh repeats it.
                grid_commands.Items.Refresh();
            }
        }

        private void button_fullwave_record_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Fullwave record click");
            // Opens the configuration window with its defaults. Nothing is inserted unless the
            // user accepts it.
            PopupMonitoring.WindowFullwaveConfig win = new PopupMonitoring.WindowFullwaveConfig();
            // Ouverture de la fenetre
            if (win.ShowDialog() == true)
            {
                Script script = new Script();
                script.TypeOfScript = ETypeOfScript.FullwaveRecord;
                script.Arg1 = win.Arg1;
                script.Cmd = Properties.Resources.FullwaveRecordOnly;
                script.FullwaveConfig.InjectionTimeMs = win.InjectionTimeMs;
                // RecordingTimeS and StackNbr are cast to the field types of FullwaveConfig.
                script.FullwaveConfig.RecordingTimeS = (int)win.RecordingTimeS;
                script.FullwaveConfig.FileNumber = win.FileNumber;
                script.FullwaveConfig.VabMax = win.VabMax;
                script.FullwaveConfig.TypeReg = win.TypeReg;
                script.FullwaveConfig.TypeOfFullwaveStart = win.TypeOfFullwaveStart;
                script.FullwaveConfig.InputSignalLevel = win.InputSignalLevel;
                script.FullwaveConfig.VabV = win.VabV;
                script.FullwaveConfig.NoiseRejection = win.NoiseRejection;
                script.FullwaveConfig.Notch = win.Notch;
                script.FullwaveConfig.SamplingRate = win.SamplingRate;
                script.FullwaveConfig.NbrStackRecord = (uint)win.StackNbr;
                script.FullwaveConfig.Iab = (float)win.Iab;
                insert_script(script);
                grid_commands.Items.Refresh();
            }
        }

        private void button_fullwave_seq_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Fullwave sequence click");
            // Two windows run in turn. The second opens only if the first was accepted, and
            // nothing is inserted if either is cancelled.
            PopupMonitoring.WindowStartSeqAcq win_acq = new PopupMonitoring.WindowStartSeqAcq(Workspace, "");
            if (win_acq.ShowDialog() == true)
            {
                // The folder chosen in the sequence window becomes the page's Workspace before the
                // rows are built.
                Workspace = win_acq.Workspace;
                PopupMonitoring.WindowFullwaveConfig win = new PopupMonitoring.WindowFullwaveConfig();
                if (win.ShowDialog() == true)
                {
                    // One FullwaveSequence row is added per chosen sequence file. All of them
                    // share the single configuration entered once. Each insert goes before the
                    // stop row, or replaces the selected row for the first file and then goes
                    // after it.
                    foreach (string path in win_acq.Arg1)
                    {
                        Script script = new Script();
                        script.TypeOfScript = ETypeOfScript.FullwaveSequence;
                        script.Cmd = Properties.Resources.FullWaveSequence;
                        script.FullwaveConfig.InjectionTimeMs = win.InjectionTimeMs;
                        script.FullwaveConfig.RecordingTimeS = (int)win.RecordingTimeS;
                        script.FullwaveConfig.FileNumber = win.FileNumber;
                        script.FullwaveConfig.VabMax = win.VabMax;
                        script.FullwaveConfig.TypeReg = win.TypeReg;
                        script.FullwaveConfig.TypeOfFullwaveStart = win.TypeOfFullwaveStart;
                        script.FullwaveConfig.InputSignalLevel = win.InputSignalLevel;
                        script.FullwaveConfig.VabV = win.VabV;
                        script.FullwaveConfig.NoiseRejection = win.NoiseRejection;
                        script.FullwaveConfig.Notch = win.Notch;
                        script.FullwaveConfig.SamplingRate = win.SamplingRate;
                        script.FullwaveConfig.NbrStackRecord = (uint)win.StackNbr;
                        script.FullwaveConfig.Iab = (float)win.Iab;
                        // The format is sequence path, two spaces, ">>", two spaces, then the
                        // configuration text. update_cmd_enabled relies on this form when it reads
                        // the path.
                        script.Arg1 = path + "  >>  " + win.Arg1;
                        insert_script(script);
                    }
                    grid_commands.Items.Refresh();
                }
            }
        }

        private void button_add_script_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Add script click");
            // Adds another StopMonitoring row in front of the selection. insert_script_previous is
            // used so that the selected row is kept, not replaced.
            insert_script_previous(new Script() { TypeOfScript = ETypeOfScript.StopMonitoring, Cmd = Properties.Resources.StopMonitoring });
        }

        private void button_delete_script_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Delete script click");
            // Removes every selected row except the final stop row.
            remove_script();
        }

        private void button_up_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Up click");
            move_up_script();
        }

        private void button_down_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Down click");
            move_down_script();
        }

        private void button_edit_script_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Edit script click");
            // Any exception from the edit windows, or from editing with no selection, is shown in
            // a message box and not passed on.
            try
            {
                edit_script();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void grid_commands_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every selection change is logged, then the delete, edit, up and down buttons are set
            // again.
            AddLog("Selection changed");
            update_enabled_grid_commmands_selected();
        }
        private void button_refresh_grid_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Refresh grid click");
            // Only redraws the rows. m_scripts is not changed.
            grid_commands.Items.Refresh();
        }

        /////////////////////////////////////////////////////////////
        /// Drop files from explorer Windows directly in DataGrid ///
        /////////////////////////////////////////////////////////////
        private void grid_commands_Drop(object sender, DragEventArgs e)
        {
            AddLog("Drop in grid");
            // Only file drops are handled. Any other data is ignored.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] arr = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Probleme : on peut avoir plusieurs paths
                if (arr.Length > 0)
                {
                    try
                    {
                        // Only the first dropped path is loaded. LoadFile ignores a path that does
                        // not exist.
                        LoadFile(arr[0]);
                    }
                    catch (Exception ex)
                    {
                        // A failed load clears the current path, as it does in SelectionChanged.
                        m_script_file_path = "";
                        MessageBox.Show(Properties.Resources.CannotOpenFile + " " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Allows a drop only when every dragged item is a file with the .scr extension, compared
        /// without regard to case. Marking the event handled with no effect shows the no-drop
        /// cursor.
        /// </summary>
        private void grid_commands_DragOver(object sender, DragEventArgs e)
        {
            bool dropEnabled = true;

            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
            {
                string[] filenames = e.Data.GetData(DataFormats.FileDrop, true) as string[];

                // A single file with another extension rejects the whole drop, for example [a.scr,
                // b.txt].
                foreach (string filename in filenames)
                {
                    // If ext script
                    if (System.IO.Path.GetExtension(filename).ToUpperInvariant() != ".SCR")
                    {
                        dropEnabled = false;
                        break;
                    }
                }
            }
            else
            {
                // Data that is not a file list, such as dragged text, is rejected.
                dropEnabled = false;
            }

            if (!dropEnabled)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }

        }
    }
}
