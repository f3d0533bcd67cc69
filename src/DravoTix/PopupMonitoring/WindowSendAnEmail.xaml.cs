/*
 * Collects an e-mail address in a modal dialog and closes with DialogResult true only once the
 * typed text passes IsValidEmailAddress and is shorter than CLI.Script.MaxLenghtEmail. The
 * constructor pre-fills Email only from an argument that meets the same two tests.
 */
using DravoTix.Properties;

using System.Windows;

namespace DravoTix.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowSendAnEmail.xaml
    /// </summary>
    public partial class WindowSendAnEmail : Window
    {
        public string Email { get; set; }

        public WindowSendAnEmail(string email = "")
        {
            InitializeComponent();
            DataContext = this;

            // The box accepts at most MaxLenghtEmail - 1 characters, the same bound that the
            // constructor and Button_Click enforce with a strict less-than.
            text_email.MaxLength = CLI.Script.MaxLenghtEmail - 1;

            if (email != "" && email.Length < CLI.Script.MaxLenghtEmail && email.IsValidEmailAddress())
                    Email = email;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (text_email.Text.IsValidEmailAddress() == false)
            {
                MessageBox.Show(Properties.Resources.NotValidEmail,
                    Properties.Resources.NotValidEmail, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Checked after validity, so an invalid address over the limit reports invalidity
            // rather than length.
            if (text_email.Text.Length >= CLI.Script.MaxLenghtEmail)
            {
                MessageBox.Show(Properties.Resources.MessageEmailToLongSizeMaxIs + " " + CLI.Script.MaxLenghtEmail.ToString(),
                    Properties.Resources.CaptionEmailToLong, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            DialogResult = true;
            Close();
        }


        private void text_email_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            e.Handled = text_email.Text.IsValidEmailAddress() == false;
        }
    }
}
