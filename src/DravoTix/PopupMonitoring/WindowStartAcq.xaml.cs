using System.Windows;

namespace DravoTix.PopupMonitoring
{
    /// <summary>
    /// Asks for the name of the data file that the acquisition records into.
    /// </summary>
    public partial class WindowStartAcq : Window
    {
        public string Arg1 { get; set; }

        public WindowStartAcq(string arg1 = "")
        {
            InitializeComponent();

            // One less than the limit, like the sequence file names.
            text_filename.MaxLength = CLI.Script.MaxLenghtSequenceFileName - 1;
            text_filename.Text = arg1;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (text_filename.Text == "")
            {
                MessageBox.Show(Properties.Resources.MessagePopupStartAcq, Properties.Resources.StartAcq, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            Arg1 = text_filename.Text;
            DialogResult = true;
            Close();
        }
    }
}
