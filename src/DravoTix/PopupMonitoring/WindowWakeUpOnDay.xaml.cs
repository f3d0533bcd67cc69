/*
 * Lets the user pick a weekday and a time of day and exposes them as seconds from Monday 00:00
 * (ScheduleDate) and as the text "day hh:mm" (Arg1). The day combo box holds the localized day
 * names from the resources. Day therefore converts between those strings and DayOfWeek in both
 * directions, through stringToDayOfWeek and the setter's switch. init fills the three combo boxes,
 * sets Monday 08:00 and then overrides the values from the argument when it parses.
 */
using DravoTix.Properties;

using System;
using System.Collections.Generic;
using System.Windows;

namespace DravoTix.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowWakeUpOnDay.xaml
    /// </summary>
    public partial class WindowWakeUpOnDay : Window
    {
        #region Properties

        public DayOfWeek Day
        {
            get
            {
                // With nothing selected the getter returns Monday, the same default that init
                // applies.
                if (combobox_day_of_week.SelectedItem != null)
                {
                    string str = combobox_day_of_week.SelectedItem.ToString();
                    return stringToDayOfWeek(str);
                }
                else
                    return DayOfWeek.Monday;
            }
            set
            {
                // Selects by the resource string, which relies on init having filled ItemsSource
                // with those same strings.
                switch (value)
                {
                    case DayOfWeek.Monday:
                        combobox_day_of_week.SelectedItem = Properties.Resources.Monday;
                        break;

                    case DayOfWeek.Tuesday:
                        combobox_day_of_week.SelectedItem = Properties.Resources.Tuesday;
                        break;

                    case DayOfWeek.Wednesday:
                        combobox_day_of_week.SelectedItem = Properties.Resources.Wednesday;
                        break;

                    case DayOfWeek.Thursday:
                        combobox_day_of_week.SelectedItem = Properties.Resources.Thursday;
                        break;

                    case DayOfWeek.Friday:
                        combobox_day_of_week.SelectedItem = Properties.Resources.Friday;
                        break;

                    case DayOfWeek.Saturday:
                        combobox_day_of_week.SelectedItem = Properties.Resources.Saturday;
                        break;

                    case DayOfWeek.Sunday:
                        combobox_day_of_week.SelectedItem = Properties.Resources.Sunday;
                        break;
                }
            }
        }
        public uint Hour { 
            // The items are boxed uint values 0 to 23, so a uint assigned in the setter matches an
            // item and the getter parses its text back.
            get => combobox_hour.SelectedItem != null ? uint.Parse(combobox_hour.SelectedItem.ToString()) : 0; 
            set => combobox_hour.SelectedItem = value; }
        public uint Minute { 
            get => combobox_minute.SelectedItem != null ? uint.Parse(combobox_minute.SelectedItem.ToString()) : 0; 
            set => combobox_minute.SelectedItem = value; }

        public uint DaySecond { 
            get
            {
                // dayOfWeek de windows : Monday = 1 ... dimanche = 0
                // donc on commence un jour d'avance et on évite le bug de Sunday

                uint dayWindows = (uint)Day;
                // DayOfWeek counts Sunday as 0, so Sunday moves to 6 and the other days shift down
                // by one, giving a Monday-based index: Wednesday (3) becomes 2.
                if (Day == DayOfWeek.Sunday)
                    dayWindows = 6;
                else
                    dayWindows--;

                // Wednesday gives 2 * 86400 = 172800 seconds.
                return dayWindows * 3600*24;
            }
        }
        /// <summary>
        /// Example: Wednesday 07:05 gives 172800 + 25200 + 300 = 198300 seconds. Sunday 23:59 gives
        /// the largest value, 604740.
        /// </summary>
        public uint ScheduleDate { get => Hour * 3600 + Minute * 60 + DaySecond; }
        public string Arg1
        {
            get
            {
                // pour qu'on est les 0 devants
                System.DateTime d = new System.DateTime(1, 1, 1, (int)Hour, (int)Minute, 0);

                // With no day selected, the null-conditional yields null and the result starts
                // with a space, as in " 07:05".
                return combobox_day_of_week.SelectedItem?.ToString() + " " + d.ToString("HH:mm");
            }
        }

        #endregion

        /// <summary>
        /// l'argument doit respecter le format : "jour hh:mm"
        /// </summary>
        public WindowWakeUpOnDay(string arg = "")
        {
            InitializeComponent();
            init(arg);
        }

        /// <summary>
        /// Day names in Monday-to-Sunday order, used as the items of the day combo box.
        /// </summary>
        private List<string> dayOfWeek = new List<string>();

        private void init(string arg)
        {
            dayOfWeek.Clear();
            dayOfWeek.Add(Properties.Resources.Monday);
            dayOfWeek.Add(Properties.Resources.Tuesday);
            dayOfWeek.Add(Properties.Resources.Wednesday);
            dayOfWeek.Add(Properties.Resources.Thursday);
            dayOfWeek.Add(Properties.Resources.Friday);
            dayOfWeek.Add(Properties.Resources.Saturday);
            dayOfWeek.Add(Properties.Resources.Sunday);
            combobox_day_of_week.ItemsSource = dayOfWeek;

            combobox_hour.Items.Clear();
            for (int i = 0; i < 24; i++)
                combobox_hour.Items.Add((uint)i);

            combobox_minute.Items.Clear();
            for (int i = 0; i < 60; i++)
                combobox_minute.Items.Add((uint)i);

            // valeurs par defaut
            DayOfWeek dow = DayOfWeek.Monday;
            uint h = 8;
            uint m = 0;

            Day = dow;
            Hour = h;
            Minute = m;

            if (arg == "") { 
                return;
            }

            // Expects exactly two space-separated tokens. A day name containing a space splits
            // into more tokens, and the whole argument is then ignored.
            string[] args = arg.Split(' ');

            // devrait contenir : day hh:mm
            if (args.Length != 2)
                return;

            // on split le temps
            string heure = args[1];

            string[] horaire = heure.Split(':');

            // en cas de mauvais format
            if (horaire.Length != 2)
                return;

            // ici on set la valeur
            Day = stringToDayOfWeek(args[0]); // je ne teste pas la bonne valeur

            // Non-numeric or out-of-range parts keep the 08:00 defaults set above.
            if (uint.TryParse(horaire[0], out uint hh) && hh < 24)
                Hour = hh;

            if (uint.TryParse(horaire[1], out uint mm) && mm < 60)
                Minute = mm;
        }

        private DayOfWeek stringToDayOfWeek(string day)
        {
            // Compares exactly against the localized resource texts; any other text, including
            // Monday's, falls through to Monday.
            if (day == Properties.Resources.Tuesday)
                return DayOfWeek.Tuesday;
            else if (day == Properties.Resources.Wednesday)
                return DayOfWeek.Wednesday;
            else if (day == Properties.Resources.Thursday)
                return DayOfWeek.Thursday;
            else if (day == Properties.Resources.Friday)
                return DayOfWeek.Friday;
            else if (day == Properties.Resources.Saturday)
                return DayOfWeek.Saturday;
            else if (day == Properties.Resources.Sunday)
                return DayOfWeek.Sunday;
            else // Resources.Monday
                return DayOfWeek.Monday;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
