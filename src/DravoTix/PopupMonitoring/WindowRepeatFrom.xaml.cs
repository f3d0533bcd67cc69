/*
 * Asks for a line number to repeat from, bounded by the MaxLine passed to the constructor, and
 * returns it through NumberLine once the button succeeds.
 */
using System;
using System.Windows;

namespace DravoTix.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowRepeatFrom.xaml
    /// </summary>
    public partial class WindowRepeatFrom : Window
    {
        public int NumberLine { get; set; }
        public int MaxLine { get; set; }

        #region Constructor

        public WindowRepeatFrom(int max_line, String arg = "")
        {
            InitializeComponent();

            DataContext = this;
            MaxLine = max_line;

            NumberLine = 0;
            int line;

            if (arg != "")
            {
                if (int.TryParse(arg, out line))
                {
                    // A parsed line above MaxLine is ignored and NumberLine stays 0; negative
                    // values are kept.
                    if (line <= MaxLine)
                        NumberLine = line;
                }
            }
        }

        #endregion

        #region Event
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The message shows MaxLine + 1 as the limit, for example 10 when MaxLine is 9.
            if (NumberLine > MaxLine)
            {
                MessageBox.Show(Properties.Resources.MessageNumberLineTooBig + " (" + (MaxLine + 1) + ")");
                return;
            }

            DialogResult = true;

            Close();
        }
        #endregion
    }
}
