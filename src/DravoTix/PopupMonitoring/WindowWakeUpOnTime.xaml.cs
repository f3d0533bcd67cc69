/*
 * Lets the user pick a time of day from hour and minute combo boxes and exposes it as seconds
 * since midnight (ScheduleDate) and as zero-padded "HH:mm" text (Arg1). initView fills the boxes
 * with 0–23 and 0–59 and sets them from an "hh:mm" argument, falling back to 08:00.
 */
using DravoTix.Properties;

using System;
using System.Windows;

namespace DravoTix.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowWakeUpOnTime.xaml
    /// </summary>
    public partial class WindowWakeUpOnTime : Window
    {

        #region Properties

        public uint Hour { 
            get => combobox_hour.SelectedItem != null ? uint.Parse(combobox_hour.SelectedItem.ToString()) : 0; 
            // The setter assigns a uint so that it equals one of the boxed uint items; the getter
            // parses the item's text back.
            set => combobox_hour.SelectedItem = value; }
        public uint Minute { 
            get => combobox_minute.SelectedItem != null ? uint.Parse(combobox_minute.SelectedItem.ToString()) : 0; 
            set => combobox_minute.SelectedItem = value; }
        /// <summary>
        /// Example: 07:05 gives 7 * 3600 + 5 * 60 = 25500 seconds.
        /// </summary>
        public uint ScheduleDate { get => Hour * 3600 + Minute * 60; }
        public string Arg1
        {
            get
            {
                // pour qu'on est les 0 devants : ex 07h07
                System.DateTime d = new System.DateTime(1, 1, 1, (int)Hour, (int)Minute, 0);
                return d.ToString("HH:mm");
            }
        }

        #endregion

        /// <summary>
        /// vérifier que la valeur est hh:mm
        /// </summary>
        /// <param name="arg"></param>
        public WindowWakeUpOnTime(string arg = "")
        {
            InitializeComponent();

            initView(arg);
        }

        private void initView(string arg)
        {
            combobox_hour.Items.Clear();
            for (int i = 0; i < 24; i++)
                combobox_hour.Items.Add((uint)i);

            combobox_minute.Items.Clear();
            for (int i = 0; i < 60; i++)
                combobox_minute.Items.Add((uint)i);

            // valeur par default
            const uint Hour_Default = 8;
            const uint Minute_Default = 0;

            if (arg == "") { // valeurs par defaut
                Hour = Hour_Default;
                Minute = Minute_Default;
                return;
            }

            // devrai avoir ce format : hh:mm
            string[] args = arg.Split(':');
            // Each part falls back to its own default, so "25:30" gives 08:30.
            if (args.Length == 2)
            {
                if (uint.TryParse(args[0], out uint h) && h < 24)
                    Hour = h;
                else
                    Hour = Hour_Default;

                if (uint.TryParse(args[1], out uint m) && m < 60)
                    Minute = m;
                else
                    Minute = Minute_Default;

                return;
            }

            // Reached when the argument has no colon or more than one, as in "8h30", which gives
            // 08:00.
            Hour = Hour_Default;
            Minute = Minute_Default;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
