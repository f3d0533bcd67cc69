/*
 * Main window that reads the saved language from the current user's registry, applies it as the UI
 * culture, parses the command line and sets up a logger window fed by a timer before showing the
 * monitoring page. A list-box menu loads page XAML into frame_page and records the shown page in
 * Page. The script file commands act only on the monitoring page: they delegate to PageMonitoring
 * and then copy its Workspace back. On load the window checks for an update and opens a .scr file
 * named on the command line, and closing it writes the language back to the registry. A
 * multi-value converter tints a file name whose file is missing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Win32;
using LoggerWpf;
using Utils;
using CLI;

namespace DravoTix
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Page shown in frame_page. Menu indices 1, 2 and 3 map to page2D, page3D and
        /// pageMonitoring; other indices map to pageEmpty.
        /// </summary>
        internal enum EPage
        {
            pageEmpty,
            page2D,
            page3D,
            pageMonitoring
        };

        /// <summary>
        /// Member names are passed to CultureInfo by setLanguage, so each name must be a valid
        /// culture name. The registry stores the integer value, so reordering members changes what
        /// saved values mean.
        /// </summary>
        internal enum ELang
        {
            en,
            fr
        };
        /// <summary>
        /// Default used on a first run; readRegistry overwrites it with the stored value in the
        /// constructor.
        /// </summary>
        internal ELang m_language = ELang.en;

        /// <summary>
        /// Set only by LoadFrame; the file commands compare it with pageMonitoring before touching
        /// the frame content.
        /// </summary>
        internal EPage Page { get; set; }
        /// <summary>
        /// Folder taken back from PageMonitoring after each file command, or chosen through the
        /// change-workspace menu and pushed to the page.
        /// </summary>
        internal string Workspace { get; set; }
        /// <summary>
        /// Polls the Logger queue every delay milliseconds once initLogger has started it.
        /// </summary>
        System.Windows.Forms.Timer timer;
        /// <summary>
        /// Starts at -1 so the first selection is not mistaken for a click on the hamburger button
        /// at index 0.
        /// </summary>
        int last_selected_index_menu = -1;
        /// <summary>
        /// Timer interval in milliseconds.
        /// </summary>
        int delay = 250;
        /// <summary>
        /// Filled by CommandLineArgs: "file" holds a leading non-option argument, and other keys
        /// are option names with their dashes removed, mapped to their value or to "".
        /// </summary>
        Dictionary<string, string> arguments = new Dictionary<string, string>();

        public MainWindow()
        {
            // The language is read and applied before InitializeComponent, so the controls created
            // there already see the chosen UI culture.
            readRegistry();
            setLanguage(m_language);

            InitializeComponent();

            // Both calls touch named controls and so must come after InitializeComponent.
            UpdateLanguageMenu();
            CommandLineArgs();

            // Must precede every LoggerUI.Instance.Add below, because Initialize creates the
            // instance.
            initLogger();

            // On sélectionne la page de monitoring en premier
            this.NavigationMenuListBox.SelectedIndex = 3;
            // SelectedIndex is set first because LoadFrame ends in UpdateMenuItemVisibility, which
            // reads the selected index to show the script file menu items.
            LoadFrame(EPage.pageMonitoring);

            // Ajout d'une log pour la version du programme dans le logger
            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.MainWindow), fileVersion.ProductVersion, ExtensionSeverityLogger.ToString(SeverityLogger.Info));

            // Ajout d'information de la plateforme
            string path = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";
            // A value missing under an existing key yields the "" default, which leaves a blank in
            // the platform log line.
            var productName = Microsoft.Win32.Registry.GetValue(path, "productName", "").ToString();
            var releaseId = Microsoft.Win32.Registry.GetValue(path, "ReleaseId", "").ToString();
            var version = Environment.OSVersion.Version.ToString();
            var CPU = Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit";
            var build = Microsoft.Win32.Registry.GetValue(path, "CurrentBuildNumber", "").ToString();

            // affichage du résultat
            LoggerWpf.LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.MainWindow), productName + " Release " + releaseId + " - Build " + build + " (" + version + ") " + CPU, ExtensionSeverityLogger.ToString(SeverityLogger.Info));

            // The arguments were parsed by CommandLineArgs earlier in this constructor, so they
            // can be listed here.
            if (arguments.Count > 0)
            {
                LoggerWpf.LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.MainWindow), "Arguments :", ExtensionSeverityLogger.ToString(SeverityLogger.Info));
                foreach (KeyValuePair<string, string> item in arguments)
                {
                    LoggerWpf.LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.MainWindow), item.Key + " " + item.Value, ExtensionSeverityLogger.ToString(SeverityLogger.Info));
                }
            }
        }

        /// <summary>
        /// Only the current thread's UI culture changes; CurrentCulture, and with it number and
        /// date formatting, is untouched. Example: ELang.fr gives "fr".
        /// </summary>
        internal void setLanguage(ELang lang)
        {
            string langStr = Enum.GetName(typeof(ELang), lang);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(langStr);
        }

        /// <summary>
        /// Walks HKCU\Software down to the Preferences subkey, creating each level when it is
        /// missing and then opening it for writing. The CreateSubKey results are disposed at once
        /// and serve only to create the keys. The language is stored as the enum's integer.
        /// </summary>
        internal void writeRegistry()
        {
            using (RegistryKey software = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true))
            using (software.CreateSubKey("EvveVo"))
            using (RegistryKey evveVo = software.OpenSubKey("EvveVo", true))
            using (evveVo.CreateSubKey("DravoTix"))
            using (RegistryKey dravoTix = evveVo.OpenSubKey("DravoTix", true))
            using (dravoTix.CreateSubKey("Preferences"))
            using (RegistryKey preferences = dravoTix.OpenSubKey("Preferences", true))
            {
                preferences.SetValue("lang", (int)m_language);
            }
        }

        /// <summary>
        /// Uses the same create-then-open chain, so the key path exists even on a first run. The
        /// current m_language is the default for a missing "lang" value, so a first run keeps en.
        /// </summary>
        internal void readRegistry()
        {
            using (RegistryKey software = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true))
            using (software.CreateSubKey("EvveVo"))
            using (RegistryKey evveVo = software.OpenSubKey("EvveVo", true))
            using (evveVo.CreateSubKey("DravoTix"))
            using (RegistryKey dravoTix = evveVo.OpenSubKey("DravoTix", true))
            using (dravoTix.CreateSubKey("Preferences"))
            using (RegistryKey preferences = dravoTix.OpenSubKey("Preferences", true))
            {
                m_language = (ELang)(int)preferences.GetValue("lang", (int)m_language);
            }
        }

        /// <summary>
        /// args[0] is the executable path, so parsing starts at 1. Example: "prog.scr -e -x 5"
        /// gives file=prog.scr, e="" and x=5. Every dash is removed from an option name, so
        /// "--log-level" becomes "loglevel". A repeated key makes Dictionary.Add throw from the
        /// constructor.
        /// </summary>
        private void CommandLineArgs()
        {
            string[] args = System.Environment.GetCommandLineArgs();

            int i = 1;
            while (i < args.Length)
            {
                string arg = args[i];

                // Only the first argument may be a bare file name; it is stored under the "file"
                // key.
                if (i == 1 && !arg.StartsWith("-"))
                {
                    arguments.Add("file", arg);
                    i++;
                }
                else if (arg.StartsWith("-"))
                {
                    arg = arg.Replace("-", "");
                    // The next argument is taken as the value unless it begins with a dash, so a
                    // value such as "-3" is read as another option.
                    if (i + 1 < args.Length && !args[i + 1].StartsWith("-"))
                    {
                        arguments.Add(arg, args[i + 1]);
                        i += 2;
                    }
                    else
                    {
                        arguments.Add(arg, "");
                        i += 1;
                    }
                }
                else
                {
                    // A bare word after the first position that does not follow an option is
                    // skipped.
                    i++;
                }
            }

            // The logger menu item is shown only when the -e option is present, with or without a
            // value.
            menu_item_logger.Visibility = arguments.ContainsKey("e") ? Visibility.Visible : Visibility.Collapsed;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Drains every queued entry on each tick. The tuple's first item goes to the
            // four-argument Add ahead of the system name, and the inner pair supplies severity
            // (Item1) and text (Item2).
            Logger l = new Logger();
            while (l.has_log())
            {
                var log = l.pop_log();
                LoggerWpf.LoggerUI.Instance.Add(log.Item1, ExtensionSystemLog.ToString(ESystemLog.CPlusPLus), log.Item2.Item2, ExtensionSeverityLogger.ToString(log.Item2.Item1));
            }
        }

        /// <summary>
        /// Does nothing unless the monitoring page is current. If the dialog is cancelled, NewFile
        /// is still called, with an empty name.
        /// </summary>
        private void new_script_file()
        {
            if (this.Page != MainWindow.EPage.pageMonitoring)
                return;

            // If the frame does not yet hold a PageMonitoring, this is null and the NewFile call
            // throws; the menu click handler catches that and shows the message.
            PageMonitoring page_monitoring = frame_page.Content as PageMonitoring;
            string filename = "";

            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.FileName = "Program";
            fileDialog.DefaultExt = ".scr";
            fileDialog.Filter = DravoTix.Properties.Resources.ScriptFile + "|*.scr";
            if (fileDialog.ShowDialog().GetValueOrDefault())
            {
                filename = fileDialog.FileName;
            }

            page_monitoring.NewFile(filename);
            // Copies the workspace the page may have changed while creating the file.
            Workspace = page_monitoring.Workspace;
        }

        /// <summary>
        /// Only a confirmed dialog opens a file; cancelling leaves the page unchanged.
        /// </summary>
        private void open_script_file()
        {
            if (this.Page != MainWindow.EPage.pageMonitoring)
                return;

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            dlg.DefaultExt = ".scr";
            dlg.Filter = DravoTix.Properties.Resources.ScriptFile + "|*.scr";
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                open_script_file(dlg.FileName);
            }
        }

        /// <summary>
        /// Used both by the open dialog and by Window_Loaded for a file named on the command line.
        /// It does not check Page itself and casts the frame content directly.
        /// </summary>
        private void open_script_file(string filename)
        {
            if (!File.Exists(filename))
            {
                LoggerWpf.LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.MainWindow), filename + " cannot open because not exist", ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                return;
            }

            if (frame_page.Content == null)
            {
                LoggerWpf.LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.MainWindow), "open_script_file : frame_page.content == null", ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                return;
            }

            PageMonitoring page_monitoring = (PageMonitoring)frame_page.Content;
            try
            {
                page_monitoring.LoadFile(filename);
            }
            catch (Exception ex)
            {
                // Clearing the path makes a later plain Save fall back to the Save As dialog
                // instead of writing to the file that failed to load.
                page_monitoring.m_script_file_path = "";
                System.Windows.MessageBox.Show(DravoTix.Properties.Resources.CannotOpenFile + " " + ex.Message);
            }
            // Runs whether or not the load succeeded.
            Workspace = page_monitoring.Workspace;
        }

        /// <summary>
        /// With save_as false the page's current path is reused. An empty path, either never saved
        /// or cleared by a failed open, falls back to the dialog. A cancelled dialog leaves the
        /// name empty and shows FileNotSave instead of saving.
        /// </summary>
        private void save_script_file(bool save_as)
        {
            if (this.Page != MainWindow.EPage.pageMonitoring)
                return;

            PageMonitoring page_monitoring = frame_page.Content as PageMonitoring;
            string filename = "";

            if (!save_as)
            {
                filename = page_monitoring.m_script_file_path;
            }

            if (save_as || filename.Length == 0)
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

                dlg.FileName = "Program";
                dlg.DefaultExt = ".scr";
                dlg.Filter = DravoTix.Properties.Resources.ScriptFile + "|*.scr";
                if (dlg.ShowDialog().GetValueOrDefault())
                {
                    filename = dlg.FileName;
                }
            }

            if (filename.Length > 0)
                page_monitoring.SaveFile(filename);
            else
                System.Windows.MessageBox.Show(DravoTix.Properties.Resources.FileNotSave);

            Workspace = page_monitoring.Workspace;
        }

        private void initLogger()
        {
            // Initialize must run before Instance is used in the rest of this method.
            LoggerUI.Initialize();

            // Closing the logger window goes through Window_Closing, which cancels it and hides
            // the window instead.
            LoggerUI.Instance.window.Closing += Window_Closing;

            // Registers the eight severity names with their colours in the order they are added.
            List<LoggerWpf.Level> myLevels = new List<LoggerWpf.Level>();
            myLevels.Add(new LoggerWpf.Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Success), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Success) });
            myLevels.Add(new LoggerWpf.Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Event), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Event) });
            myLevels.Add(new LoggerWpf.Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Timer), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Timer) });
            myLevels.Add(new LoggerWpf.Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Info), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Info) });
            myLevels.Add(new LoggerWpf.Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Warning), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Warning) });
            myLevels.Add(new LoggerWpf.Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Debug), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Debug) });
            myLevels.Add(new LoggerWpf.Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.File), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.File) });
            myLevels.Add(new LoggerWpf.Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Error), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Error) });
            LoggerUI.Instance.ConfigureLevels(myLevels);

            List<string> systems = new List<string>();
            // Registers one system name for every ESystemLog value, so any system passed to Add is
            // known to the logger.
            foreach (ESystemLog val in Enum.GetValues(typeof(ESystemLog)))
            {
                systems.Add(ExtensionSystemLog.ToString(val));
            }
            LoggerUI.Instance.ConfigureSytems(systems);

            // Started last, after levels and systems are configured, so Timer_Tick only adds
            // entries to a fully set-up logger.
            timer = new System.Windows.Forms.Timer();
            timer.Interval = delay;
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no logger instance the close is not cancelled.
            if (LoggerUI.Instance == null)
                return;

            // Unchecking keeps the menu item in step with the hidden logger window.
            menu_item_logger.IsChecked = false;
            e.Cancel = true;
            LoggerUI.Instance.Hide();
        }

        private void CheckUpdate(bool showUpToDate)
        {
            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            Utils.Version version = new Utils.Version();
            version.Major = fileVersion.FileMajorPart;
            version.Minor = fileVersion.FileMinorPart;
            version.Release = fileVersion.FileBuildPart;
            version.Build = fileVersion.FilePrivatePart;

            bool canUpdate = false;
            try
            {
                canUpdate = UpdateVersion.canUpdate(version, ESoftwareIris.MonitoringTerra);
            }
            catch (Exception exception)
            {
                // Failures are logged and shown even in the silent check at startup; showUpToDate
                // does not suppress them.
                LoggerWpf.LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.MainWindow), exception.Message, ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                System.Windows.MessageBox.Show(DravoTix.Properties.Resources.MessageErrorCheckUpdate + " (" + exception.Message + ")");
                return;
            }

            if (!canUpdate)
            {
                // The up-to-date message appears only for the manual check, so startup stays quiet
                // when nothing is new.
                if (showUpToDate)
                {
                    System.Windows.MessageBox.Show(DravoTix.Properties.Resources.MessageUpToDate);
                }
            }
            else
            {
                if (System.Windows.MessageBox.Show(DravoTix.Properties.Resources.MessageUpdateAvailable, DravoTix.Properties.Resources.MessageNewVersion, MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.No)
                    return;

                WindowDownloadFile window = new WindowDownloadFile();
                // A download dialog that returns true closes this window, and OnClosed then shuts
                // the application down.
                if (window.ShowDialog().GetValueOrDefault())
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Both items are cleared first so exactly one ends checked, as in a radio group.
        /// </summary>
        private void UpdateLanguageMenu()
        {
            this.menu_lang_fr.IsChecked = false;
            this.menu_lang_en.IsChecked = false;

            switch (m_language)
            {
                case MainWindow.ELang.en:
                    this.menu_lang_en.IsChecked = true;

                    break;

                case MainWindow.ELang.fr:
                    this.menu_lang_fr.IsChecked = true;

                    break;
            }
        }

        /// <summary>
        /// Saves the language chosen during the session before destroying the logger.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            writeRegistry();
            LoggerUI.Destroy();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Shutdown ends the application even though the logger window is only ever hidden and
            // stays open.
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Index 0 is the hamburger button: it toggles the labels, sets last_selected_index_menu to
        /// 0 and then reselects the current page. That reselection raises this handler again, and
        /// cases 1 to 3 skip LoadFrame then, so the page is not reloaded.
        /// </summary>
        private void NavigationMenuListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // With no selection the switch is skipped, but the index (-1) is still recorded below.
            if (NavigationMenuListBox.SelectedItem != null)
            {
                switch (NavigationMenuListBox.SelectedIndex)
                {
                    case 0:
                        // bouton menu
                        SwitchHamburgerMenu();
                        // The reselection below raises this handler again, which must see 0 as
                        // the previous index so that the current page is not reloaded.
                        last_selected_index_menu = 0;
                        // Reselects the list item that matches the current page. Example: on
                        // page3D a click at 0 sets 2, the nested call sees 0 as the previous index
                        // and skips reloading, then records 2.
                        if (Page == EPage.page2D)
                            NavigationMenuListBox.SelectedIndex = 1;
                        else if (Page == EPage.page3D)
                            NavigationMenuListBox.SelectedIndex = 2;
                        else if (Page == EPage.pageMonitoring)
                            NavigationMenuListBox.SelectedIndex = 3;
                        break;

                    case 1:
                        // Affiche la page 2D
                        if (last_selected_index_menu == 0)
                            break;
                        LoadFrame(EPage.page2D);
                        break;

                    case 2:
                        // Affiche la page 3D
                        if (last_selected_index_menu == 0)
                            break;
                        LoadFrame(EPage.page3D);
                        break;

                    case 3:
                        // Affiche la page de monitoring
                        if (last_selected_index_menu == 0)
                            break;
                        LoadFrame(EPage.pageMonitoring);
                        break;

                    // Any index beyond the three pages shows the empty page, unless the previous
                    // index was the hamburger button.
                    default:
                        if (last_selected_index_menu != 0)
                        {
                            LoadFrame(EPage.pageEmpty);
                            frame_page.Source = new System.Uri("");
                        }
                        break;
                }
            }
            // Records the index for the next call; after a hamburger click the nested call and
            // this line both leave the reselected page index here.
            last_selected_index_menu = NavigationMenuListBox.SelectedIndex;
        }

        /// <summary>
        /// Page is set before navigating so the file commands see the new page. Navigation is by a
        /// relative URI to the page's XAML.
        /// </summary>
        private void LoadFrame(EPage page)
        {
            this.Page = page;
            switch (page)
            {
                case EPage.page2D:
                    this.frame_page.Source = new System.Uri("Page2D.xaml", System.UriKind.Relative);
                    break;
                case EPage.page3D:
                    this.frame_page.Source = new System.Uri("Page3D.xaml", System.UriKind.Relative);
                    break;
                case EPage.pageMonitoring:
                    this.frame_page.Source = new System.Uri("PageMonitoring.xaml", System.UriKind.Relative);
                    break;
                case EPage.pageEmpty:
                    this.frame_page.Source = new System.Uri("");
                    break;
            }
            // Visibility follows the list's selected index, not the page argument, so the index
            // must already be set when this runs.
            UpdateMenuItemVisibility();
        }

        /// <summary>
        /// The four script file items and their separator are shown only for index 3, the
        /// monitoring page. With no selection they keep their current state.
        /// </summary>
        private void UpdateMenuItemVisibility()
        {
            if (NavigationMenuListBox.SelectedItem != null)
            {
                switch (NavigationMenuListBox.SelectedIndex)
                {
                    case 1:
                    case 2:
                        menu_item_new_script_file.Visibility = Visibility.Collapsed;
                        menu_item_open_script_file.Visibility = Visibility.Collapsed;
                        menu_item_save_script_file.Visibility = Visibility.Collapsed;
                        menu_item_save_as_script_file.Visibility = Visibility.Collapsed;
                        menu_separator_1.Visibility = Visibility.Collapsed;
                        break;

                    case 3:
                        menu_item_new_script_file.Visibility = Visibility.Visible;
                        menu_item_open_script_file.Visibility = Visibility.Visible;
                        menu_item_save_script_file.Visibility = Visibility.Visible;
                        menu_item_save_as_script_file.Visibility = Visibility.Visible;
                        menu_separator_1.Visibility = Visibility.Visible;
                        break;

                    default:
                        menu_item_new_script_file.Visibility = Visibility.Collapsed;
                        menu_item_open_script_file.Visibility = Visibility.Collapsed;
                        menu_item_save_script_file.Visibility = Visibility.Collapsed;
                        menu_item_save_as_script_file.Visibility = Visibility.Collapsed;
                        menu_separator_1.Visibility = Visibility.Collapsed;
                        break;
                }
            }
        }

        private void SwitchHamburgerMenu()
        {
            Visibility vis = Visibility.Collapsed;

            // label_menu alone decides the new state, and all four labels get the same value, so
            // they toggle together.
            if (label_menu.Visibility == Visibility.Collapsed)
                vis = Visibility.Visible;

            label_menu.Visibility = vis;
            label_2d.Visibility = vis;
            label_3d.Visibility = vis;
            label_monitoring.Visibility = vis;
        }

        /// <summary>
        /// Each file command handler turns any exception from its operation, including a wrong
        /// frame content, into a message box instead of letting it escape the event.
        /// </summary>
        private void menu_item_new_script_file_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                new_script_file();
            }
            catch (Exception exception)
            {
                MessageBox.Show(DravoTix.Properties.Resources.Error + " : " + exception.Message);
            }
        }

        private void menu_item_open_script_file_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                open_script_file();
            }
            catch (Exception exception)
            {
                MessageBox.Show(DravoTix.Properties.Resources.Error + " : " + exception.Message);
            }
        }

        private void menu_item_save_script_file_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // false reuses the current script path, asking for a name only when there is none.
                save_script_file(false);
            }
            catch (Exception exception)
            {
                MessageBox.Show(DravoTix.Properties.Resources.Error + " : " + exception.Message);
            }
        }

        private void menu_item_save_as_script_file_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // true always shows the dialog, even when the script already has a path.
                save_script_file(true);
            }
            catch (Exception exception)
            {
                MessageBox.Show(DravoTix.Properties.Resources.Error + " : " + exception.Message);
            }
        }

        private void menu_item_change_workspace_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Taking the page's workspace first means a dialog result other than OK, Yes or
                // Cancel pushes the unchanged value back.
                if (this.Page == MainWindow.EPage.pageMonitoring)
                    Workspace = ((PageMonitoring)frame_page.Content).Workspace;

                System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
                fbd.Description = DravoTix.Properties.Resources.SelectSqtDirectory;

                System.Windows.Forms.DialogResult result = fbd.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
                {
                    Workspace = fbd.SelectedPath;
                }
                else if (result == System.Windows.Forms.DialogResult.Cancel)
                    return;

                // A path that is empty or no longer exists is stored as "", so the page never
                // receives a missing folder; a null Workspace also ends up as "".
                if (Workspace == "" || !Directory.Exists(Workspace))
                    Workspace = "";

                if (this.Page == MainWindow.EPage.pageMonitoring)
                    ((PageMonitoring)frame_page.Content).Workspace = Workspace;
            }
            catch (Exception exception)
            {
                MessageBox.Show(DravoTix.Properties.Resources.Error + " : " + exception.Message);
            }
        }

        private void menu_item_logger_Click(object sender, RoutedEventArgs e)
        {
            // The checked state is read after the click: checked shows the logger window and
            // unchecked hides it.
            if (menu_item_logger.IsChecked)
            {
                LoggerUI.Instance.Show();
            }
            else
            {
                LoggerUI.Instance.Hide();
            }
        }

        private void menu_item_about_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow window = new AboutWindow();
            window.ShowDialog();
        }

        private void menu_item_check_update_Click(object sender, RoutedEventArgs e)
        {
            this.CheckUpdate(true);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Silent check: a message appears only when an update exists or the check fails.
            this.CheckUpdate(false);

            if (arguments.ContainsKey("file"))
            {
                // The extension test ignores case, so "Prog.SCR" is opened while any other
                // extension is ignored.
                if (Path.GetExtension(arguments["file"]).ToLower() == ".scr")
                {
                    open_script_file(arguments["file"]);
                }
            }
        }

        /// <summary>
        /// The choice is kept in m_language and written to the registry when the window closes. The
        /// restart message is shown before setLanguage, so it is still in the old language.
        /// </summary>
        private void menu_lang_en_Click(object sender, RoutedEventArgs e)
        {
            m_language = ELang.en;
            System.Windows.MessageBox.Show(DravoTix.Properties.Resources.MessageRestartForChangeLanguage);

            setLanguage(m_language);
            UpdateLanguageMenu();
        }

        private void menu_lang_fr_Click(object sender, RoutedEventArgs e)
        {
            // Same steps as the English item, with fr as the stored language and UI culture.
            m_language = ELang.fr;
            System.Windows.MessageBox.Show(DravoTix.Properties.Resources.MessageRestartForChangeLanguage);

            setLanguage(m_language);
            UpdateLanguageMenu();
        }
    }

    /// <summary>
    /// value[0] is a file name and value[1] an optional folder. A non-empty name whose file is
    /// missing in that folder gets a LightSalmon brush; otherwise UnsetValue leaves the default
    /// brush. With no folder the name is taken relative to the working folder.
    /// </summary>
    public class Arg1ToBrushMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            string filename = (string)value[0];
            string folder = "";
                
            // A missing second value or one that is not a string leaves folder at "", so the name
            // is checked relative to the working folder.
            try
            {
                if (value[1] != null)
                {
                    folder = (string)value[1];
                }
            }
            catch (Exception)
            {
            }
            

            // Example: "a.txt" with folder "C:\data" checks C:\data\a.txt. An empty name never
            // gets the tint, and Path.Combine ignores folder when the name is rooted.
            if (filename != "" && !File.Exists(Path.Combine(folder, filename)))
                return System.Windows.Media.Brushes.LightSalmon;

            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// The binding is one-way only; converting back always throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
