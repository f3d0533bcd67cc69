/*
 * Shows a window that, once loaded, removes its title-bar system menu and runs an update install
 * on a background thread, feeding percent progress into a 0–100 progress bar. The worker reads the
 * running executable's file version and passes it, with the worker itself, to
 * UpdateVersion.installLastVersion. The result or exception message goes into two fields that the
 * completion handler reads. That handler logs and shows any error, sets DialogResult to the
 * install outcome, and closes the window.
 */
using DravoTix;
using LoggerWpf;
using System;
using System.Windows;
using System.Windows.Controls;
using Utils;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using CLI;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;

namespace DravoTix
{
    /// <summary>
    /// Logique d'interaction pour WindowDownloadFile.xaml
    /// </summary>
    public partial class WindowDownloadFile : Window
    {
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;
        private bool m_canInstallUpdate = false;
        private string m_messageError = "";

        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
       
        public WindowDownloadFile()
        {            
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            
            var hwnd = new WindowInteropHelper(this).Handle;
            // Clearing the WS_SYSMENU bit removes the close button and system menu from the title
            // bar while the download runs.
            SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);

            ProgressBarDownload.Minimum = 0;
            ProgressBarDownload.Maximum = 100;

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += worker_DoWork;
            worker.ProgressChanged += worker_ProgressChanged;
            worker.WorkerReportsProgress = true;
            worker.RunWorkerCompleted += worker_Complete;
            // RunWorkerCompleted is raised on the UI thread after DoWork returns, so
            // worker_Complete can safely set DialogResult and show a MessageBox.
            worker.RunWorkerAsync();
        }

        void worker_Complete(object sender, RunWorkerCompletedEventArgs e)
        {
            if (m_messageError != "")
            {
                LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.MainWindow), m_messageError, ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                MessageBox.Show(m_messageError, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                m_messageError = "";
            }
            // When an exception was caught, m_canInstallUpdate keeps its initial false value, so
            // the caller receives false.
            DialogResult = m_canInstallUpdate;
            Close();
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            FileVersionInfo mainFileInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            Utils.Version myVersion = new Utils.Version();
            myVersion.Major = mainFileInfo.FileMajorPart;
            myVersion.Minor = mainFileInfo.FileMinorPart;
            myVersion.Release = mainFileInfo.FileBuildPart;
            myVersion.Build = mainFileInfo.FilePrivatePart;

            try
            {
                m_canInstallUpdate = UpdateVersion.installLastVersion(myVersion, ESoftwareIris.MonitoringTerra, sender as BackgroundWorker);
            }
            catch (Exception ex)
            {
                // Only the message is kept, and worker_Complete reports it later on the UI thread.
                m_messageError = ex.Message;
            }
            
        }

        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The reported percentage is written directly into the 0–100 range set in
            // Window_Loaded.
            ProgressBarDownload.Value = e.ProgressPercentage;
        }
    }
}
