using DravoTix.Properties;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace DravoTix
{
    /// <summary>
    /// Logique d'interaction pour AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            // Version data is read from the entry executable's file, so it shows that program's
            // details when it differs from this assembly.
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().Location);

            ApplicationName.Text = Assembly.GetExecutingAssembly().GetName().Name;
            ApplicationVersion.Text = fileVersionInfo.ProductVersion;
            ApplicationCopyright.Text = fileVersionInfo.LegalCopyright;
            ApplicationCompagny.Text = fileVersionInfo.CompanyName;

            Email.Text = "support@vendor.example";
            Web.Text = "http://www.vendor.example";

            AddressLine1.Text = "1 Example Street";
            AddressLine2.Text = "00000 Example City, France";

            Phone.Text = Properties.Resources.Phone + " : +00 (0)0 00 00 00 00";
            Fax.Text = Properties.Resources.Fax + " : +00 (0)0 00 00 00 01";

            string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";
            // Registry.GetValue returns the given default when the value name is absent and null
            // when the key is missing. The null-conditional ToString keeps that null, which
            // concatenates as empty text.
            string productName = Microsoft.Win32.Registry.GetValue(key, "productName", "")?.ToString();
            string code = Microsoft.Win32.Registry.GetValue(key, "ReleaseId", "")?.ToString();
            string version = Environment.OSVersion.Version.ToString();
            string platform = Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit";
            string buildNumber = Microsoft.Win32.Registry.GetValue(key, "CurrentBuildNumber", "")?.ToString();

            OsName.Text = productName + " Release " + code + " - Build " + buildNumber + " (" + version + ") " + platform;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
