/*
 * Holds a single log window whose list is bound to an observable collection of entries and
 * filtered through that collection's default view. Levels and systems are configured as check
 * boxes, and each level also gets a colour. Add appends entries, and each check box toggle reruns
 * the filter over every entry. Initialize must run before Instance is used, and Destroy closes the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace LoggerWpf
{
    /// <summary>
    /// A level of the log window; Color is "#rrggbb".
    /// </summary>
    public class Level
    {
        public string Name { get; set; }
        public string Color { get; set; }
    }

    /// <summary>
    /// One entry of the log window.
    /// </summary>
    public class LogEntry
    {
        public DateTime Time { get; set; }
        public string System { get; set; }
        public string Level { get; set; }
        public string Message { get; set; }
        public Brush Color { get; set; }
    }

    /// <summary>
    /// The program's single log window. An entry shows while both its level and its system are
    /// checked.
    /// </summary>
    public class LoggerUI
    {
        /// <summary>
        /// Null until Initialize and again after Destroy.
        /// </summary>
        public static LoggerUI Instance { get; private set; }

        public LoggerWindow window;

        /// <summary>
        /// Changed only on the thread that owns the window, as WPF requires for a bound collection.
        /// </summary>
        private readonly ObservableCollection<LogEntry> m_entries = new ObservableCollection<LogEntry>();
        private readonly Dictionary<string, CheckBox> m_levels = new Dictionary<string, CheckBox>();
        private readonly Dictionary<string, CheckBox> m_systems = new Dictionary<string, CheckBox>();
        private readonly Dictionary<string, Brush> m_colors = new Dictionary<string, Brush>();
        /// <summary>
        /// The view that the bound list shows, since an ItemsControl uses a collection's default
        /// view; filtering it hides entries without removing them.
        /// </summary>
        private readonly ICollectionView m_view;

        private LoggerUI()
        {
            window = new LoggerWindow();
            window.list_logs.ItemsSource = m_entries;
            m_view = CollectionViewSource.GetDefaultView(m_entries);
            m_view.Filter = item => is_shown((LogEntry)item);
        }

        /// <summary>
        /// Creates the instance and its window, hidden.
        /// </summary>
        public static void Initialize()
        {
            Instance = new LoggerUI();
        }

        /// <summary>
        /// Instance is cleared before the window closes, so that its Closing is no longer turned
        /// into a hide.
        /// </summary>
        public static void Destroy()
        {
            LoggerUI instance = Instance;
            Instance = null;
            if (instance != null)
            {
                instance.window.Close();
            }
        }

        public void ConfigureLevels(List<Level> levels)
        {
            foreach (Level level in levels)
            {
                // Parses the colour text with WPF's converter, which throws on a malformed string;
                // a repeated name replaces the earlier colour.
                m_colors[level.Name] = (Brush)new BrushConverter().ConvertFromString(level.Color);
                add_check_box(window.panel_levels, m_levels, level.Name);
            }
        }

        public void ConfigureSytems(List<string> systems)
        {
            foreach (string system in systems)
            {
                add_check_box(window.panel_systems, m_systems, system);
            }
        }

        public void Add(string system, string message, string level)
        {
            Add(DateTime.Now, system, message, level);
        }

        public void Add(DateTime time, string system, string message, string level)
        {
            Brush color;
            m_colors.TryGetValue(level, out color);
            // A level with no configured colour shows in black; the entry still passes through the
            // filter, which hides it if its level or system has no check box.
            m_entries.Add(new LogEntry() { Time = time, System = system, Level = level, Message = message, Color = color ?? Brushes.Black });
        }

        public void Show()
        {
            window.Show();
        }

        public void Hide()
        {
            window.Hide();
        }

        private void add_check_box(Panel panel, Dictionary<string, CheckBox> check_boxes, string name)
        {
            CheckBox check_box = new CheckBox() { Content = name, IsChecked = true, Margin = new System.Windows.Thickness(4, 2, 4, 2) };
            // Refresh reevaluates is_shown for every entry already in the list.
            check_box.Checked += (sender, e) => m_view.Refresh();
            check_box.Unchecked += (sender, e) => m_view.Refresh();
            check_boxes[name] = check_box;
            panel.Children.Add(check_box);
        }

        private bool is_shown(LogEntry entry)
        {
            CheckBox level;
            CheckBox system;
            // IsChecked is a nullable bool, so an indeterminate box counts as unchecked; for
            // example, an entry at a checked level from an unchecked system is hidden.
            return m_levels.TryGetValue(entry.Level, out level) && level.IsChecked == true
                && m_systems.TryGetValue(entry.System, out system) && system.IsChecked == true;
        }
    }
}
