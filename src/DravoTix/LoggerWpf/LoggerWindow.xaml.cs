using System.Windows;

namespace LoggerWpf
{
    /// <summary>
    /// The log window: a row of level check boxes, a row of system check boxes and the entries.
    /// </summary>
    public partial class LoggerWindow : Window
    {
        public LoggerWindow()
        {
            InitializeComponent();
        }
    }
}
