/*
 * Lets the user pick a delay as days, hours and minutes and exposes it as a total in seconds
 * (ScheduleDate) and as localized text (Arg1). Hour and Minute read the combo box selections and
 * Day parses the text box. init fills the combo boxes, sets defaults of 0 days 08:00 and then
 * overrides them from a six-token argument.
 */
using DravoTix.Properties;

using System;
using System.Windows;

namespace DravoTix.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowSleepFor.xaml
    /// </summary>
    public partial class WindowSleepFor : Window
    {
        #region Properties

        public uint Hour { 
            get => combobox_hour.SelectedItem != null ? uint.Parse(combobox_hour.SelectedItem.ToString()) : 0; 
            set => combobox_hour.SelectedItem = value; }
        public uint Minute { 
            get => combobox_minute.SelectedItem != null ? uint.Parse(combobox_minute.SelectedItem.ToString()) : 0; 
            set => combobox_minute.SelectedItem = value; }
        public uint Day { 
            get
            {
                uint day = 0;
                // Text that is empty, negative or not a number leaves day at 0, since TryParse
                // writes 0 on failure.
                uint.TryParse(text_num_day.Text, out day);
                return day;
            }
            set => text_num_day.Text = value.ToString(); }
        /// <summary>
        /// Example: 1 day, 8 h and 30 min give 86400 + 28800 + 1800 = 117000 seconds. A day count
        /// of 49711 or more pushes the day term past uint.MaxValue.
        /// </summary>
        public uint ScheduleDate { get => Hour * 3600 + Minute * 60 + Day * 24 * 3600; }
        public string Arg1 
        { 
            // The singular resource word is used for values 0 and 1, so 0 minutes reads as the
            // number followed by the singular minute word.
            get => 
                Day.ToString() + " " + (Day > 1 ? Properties.Resources.Days : Properties.Resources.Day) + " " +
                    Hour.ToString() + " " + (Hour > 1 ? Properties.Resources.Hours : Properties.Resources.Hour) + " " +
                    Minute.ToString() + " " + (Minute > 1 ? Properties.Resources.Minutes : Properties.Resources.Minute);
        }

        #endregion

        /// <summary>
        /// l'argument doit respecter le format : "nb_day Days hour Hours minute Minutes"
        /// </summary>
        public WindowSleepFor(string arg = "")
        {
            InitializeComponent();
            init(arg);
        }

        private void init(string arg)
        {
            combobox_hour.Items.Clear();
            for (int i = 0; i < 24; i++)
                combobox_hour.Items.Add((uint)i);
            Hour = 8;

            combobox_minute.Items.Clear();
            for (int i = 0; i < 60; i++)
                combobox_minute.Items.Add((uint)i);
            Minute = 0;

            Day = 0;

            if (arg == "")
                return;

            // Only tokens 0, 2 and 4 are read, and the unit words between them are not checked. An
            // unparsable or out-of-range token keeps that field's default.
            string[] args = arg.Split(' ');

            // devrait contenir : nb_day Days hour Hours minute Minutes
            if (args.Length != 6)
                return;

            // set du n de day
            if (uint.TryParse(args[0], out uint d))
                Day = d;

            if (uint.TryParse(args[2], out uint h) && h < 24)
                Hour = h;

            if (uint.TryParse(args[4], out uint m) && m < 60)
                Minute = m;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
