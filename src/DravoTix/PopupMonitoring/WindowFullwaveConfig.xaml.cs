/*
 * Collects the settings for a fullwave acquisition in a modal WPF window and returns them through
 * typed properties once the button sets DialogResult. init fills the combo boxes from string
 * lists, then assigns defaults through the properties, so the setters that run on user edits also
 * lay out the panels and compute the recording time. Enum properties read and write combo box
 * indices directly, so each list must be filled in enum order. Changes to the start mode, stack
 * count or injection time all lead to the RecordingTime setter, which derives the total duration
 * and may lower the stack count.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CLI;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using LoggerWpf;

namespace DravoTix.PopupMonitoring
{
    public partial class WindowFullwaveConfig : Window, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so calls made inside Iab and
        /// RecordingTime raise a change for those properties.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region value min / max
        /// <summary>
        /// Bounds for VabMax in volts, set to 3..1000 in init; the Vab max box also uses the
        /// maximum as its typing limit.
        /// </summary>
        public float MinVabMax { get; set; }
        public float MaxVabMax { get; set; }

        /// <summary>
        /// Unlike the other pairs, these bounds are rewritten on every Iab get or set and by the
        /// Iab typing handler, so a value written here from outside is replaced on the next access.
        /// </summary>
        public double MinIab { get; set; }
        public double MaxIab { get; set; }

        /// <summary>
        /// Injection time bounds in milliseconds, 50..64000 after init; the setter clamps to them,
        /// and the injection time box uses the maximum as its typing limit.
        /// </summary>
        public int MinInjectionTime { get; set; }
        public int MaxInjectionTime { get; set; }
        #endregion

        #region Private

        /// <summary>
        /// Display strings for the combo boxes. A list's order is the index that the matching enum
        /// property reads and writes, so reordering entries changes the value reported.
        /// </summary>
        private List<string> m_type_of_fullwave_start = new List<string>();
        private List<string> m_type_reg = new List<string>();
        private List<string> m_input_signal_level = new List<string>();
        private List<string> m_vab_v = new List<string>();
        private List<string> m_noise_rejection = new List<string>();
        /// <summary>
        /// Sampling rates offered in the combo box, in ms as Arg1 prints them. The box holds these
        /// ints themselves, so SamplingRate unboxes the selected item.
        /// </summary>
        private List<int> m_sampling_rate = new List<int>
            {
            1,
            2,
            5,
            10,
            20,
            50,
            100,
            200,
            500,
            1000,
            2000,
            5000,
            10000,
            20000,
            50000
            };

        #region Variable
        /// <summary>
        /// Backing fields for the clamped properties; m_recording_time_str is rebuilt by the
        /// RecordingTime setter and starts empty.
        /// </summary>
        private double m_iab;
        private int m_inj_time_ms;
        private int m_nb_stack;
        private float m_vab_max;
        private string m_recording_time_str = "";

        #endregion

        #endregion

        #region Functions
        public WindowFullwaveConfig()
        {
            // InitializeComponent must run before init, because init touches the named controls
            // that it creates.
            InitializeComponent();

            // Bindings in the XAML resolve against this window's own properties.
            DataContext = this;

            init();
        }

        /// <summary>
        /// Fills each combo box, then sets defaults through the properties. The order matters:
        /// StackNbr is set last, and its setter recomputes the recording time from the final
        /// values. In Rx100 mode that is (1 + 2) stacks * 2 s = 6 s, which also replaces the 3600
        /// written to RecordingTimeS just before.
        /// </summary>
        private void init()
        {
            // ValueMinMax
            MinVabMax = 3; // V
            MaxVabMax = 1000; // V

            MinInjectionTime = 50; // ms
            MaxInjectionTime = 64000; // ms

            // Input signal level
            m_input_signal_level.Clear();
            // Order matches EInputSignalLevel, as read back by InputSignalLevel.
            m_input_signal_level.Add(Properties.Resources.RhoLevel);
            m_input_signal_level.Add(Properties.Resources.IpLevel);
            combobox_input_signal_lvl.ItemsSource = m_input_signal_level;
            InputSignalLevel = EInputSignalLevel.RhoLevel;

            // Vab
            m_vab_v.Clear();
            m_vab_v.Add("12 V"); // send to C++ : 0 enum
            m_vab_v.Add("25 V"); // send to C++ : 1 enum
            m_vab_v.Add("50 V"); // send to C++ : 2 enum
            m_vab_v.Add("100 V"); // send to C++ : 3 enum
            m_vab_v.Add("200 V"); // send to C++ : 4 enum
            m_vab_v.Add("400 V"); // send to C++ : 5 enum
            m_vab_v.Add("800 V"); // send to C++ : 6 enum
            m_vab_v.Add(Properties.Resources.VabMaximum); // send to C++ : 7 enum
            combobox_vab_v.ItemsSource = m_vab_v;
            VabV = EVabV.Volt12;

            // Noise rejection 
            m_noise_rejection.Clear();
            m_noise_rejection.Add(Properties.Resources.StandardLowpass10Hz); // send to C++ : 0 enum
            m_noise_rejection.Add(Properties.Resources.Lowpass40Hz); // send to C++ : 1 enum
            m_noise_rejection.Add(Properties.Resources.Lowpass256Hz); // send to C++ : 2 enum
            m_noise_rejection.Add(Properties.Resources.OffLowpass512Hz); // send to C++ : 3 enum
            combobox_noise_rejection.ItemsSource = m_noise_rejection;
            NoiseRejection = ENoiseRejection.Standard;

            // The notch is set directly on the radio buttons; its group is visible because
            // Standard was just selected.
            Notch = ENotch.Reject50Hz;

            // Type of regulated
            m_type_reg.Clear();
            m_type_reg.Add(Properties.Resources.VabRegulated);
            m_type_reg.Add(Properties.Resources.IabRegulated);
            m_type_reg.Add(Properties.Resources.SetFixedVab);
            m_type_reg.Add(Properties.Resources.SetFixedIab);
            m_type_reg.Add(Properties.Resources.ExternalDc);
            // No regulation is selected here, so TypeReg reads as VabRegulated until the user or
            // the start-mode handler picks one.
            combobox_type_regulated.ItemsSource = m_type_reg;

            // Type of fullwave
            m_type_of_fullwave_start.Clear();
            m_type_of_fullwave_start.Add(Properties.Resources.Receiver100Only);
            m_type_of_fullwave_start.Add(Properties.Resources.Receiver50Only);
            m_type_of_fullwave_start.Add(Properties.Resources.TxRx100DutyCycle);
            m_type_of_fullwave_start.Add(Properties.Resources.TxRx50DutyCycle);


            combobox_type_of_fullwave_start.ItemsSource = m_type_of_fullwave_start;
            // Its setter already re-clamps Iab and computes a first recording time while StackNbr
            // and InjectionTimeMs are still zero, giving 0 s.
            TypeOfFullwaveStart = ETypeOfFullwaveStart.Rx100;

            // Sampling rate
            combobox_sampling_rate.ItemsSource = m_sampling_rate;
            // Selects the int 1 from m_sampling_rate by value.
            SamplingRate = 1; // ms
            InjectionTimeMs = 2000; // ms
            RecordingTimeS = 3600; // s
            FileNumber = 0;
            VabMax = 800; // v
            Iab = 1000;
            StackNbr = 1;
        }

        /// <summary>
        /// Setting DialogResult to true is what ShowDialog returns to its caller.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;

            Close();
        }

        #endregion

        #region Properties

        #region IAB
        /// <summary>
        /// The allowed range depends on mode. It is 50..2500 when regulation is SetFixedIab in a transmit
        /// mode, and 0..100000 otherwise. Both accessors recompute MinIab/MaxIab on every access
        /// before clamping.
        /// </summary>
        public double Iab
        {
            // The getter also enforces the range. It recomputes the bounds from the current modes,
            // clamps the stored value through the setter, and raises a change for Iab if either
            // the bounds or the value moved, so reading Iab after a mode switch is enough to
            // correct it. A second read finds nothing to change and raises nothing.
            get
            {
                // The previous bounds are kept to detect whether this access narrowed or widened
                // the range.
                double min = MinIab;
                double max = MaxIab;
                bool changed = false;

                MinIab = 0;
                MaxIab = 100000;

                if (TypeReg == ETypeReg.SetFixedIab)
                    if (TypeOfFullwaveStart == ETypeOfFullwaveStart.TxRx100 || TypeOfFullwaveStart == ETypeOfFullwaveStart.TxRx50)
                    {
                        MinIab = 50;
                        MaxIab = 2500;
                    }

                // The comparison comes after the recompute, so a mode switch that moved the bounds
                // raises a change even when the value was already in range.
                if (min != MinIab || max != MaxIab)
                    changed = true;

                if (m_iab < MinIab)
                {
                    // Clamping goes through the setter, which stores the bound. By then the bounds
                    // are already recomputed, so that nested call finds the value in range.
                    Iab = MinIab;
                    changed = true;
                }

                if (m_iab > MaxIab)
                {
                    Iab = MaxIab;
                    changed = true;
                }

                if (changed)
                    OnPropertyChanged();


                return m_iab;
            }
            // Example: in TxRx100 with SetFixedIab, setting 3000 stores 3000, finds it above 2500,
            // assigns 2500 through a nested set and raises one change, so the box shows 2500.
            // Setting 20 ends at 50.
            set
            {
                double min = MinIab;
                double max = MaxIab;
                bool changed = false;

                MinIab = 0;
                MaxIab = 100000;

                if (TypeReg == ETypeReg.SetFixedIab)
                    if (TypeOfFullwaveStart == ETypeOfFullwaveStart.TxRx100 || TypeOfFullwaveStart == ETypeOfFullwaveStart.TxRx50)
                    {
                        MinIab = 50;
                        MaxIab = 2500;
                    }

                // The raw value is stored first so the checks below compare it against the fresh
                // bounds.
                m_iab = value;

                if (m_iab < MinIab)
                {
                    Iab = MinIab;
                    changed = true;
                }

                if (m_iab > MaxIab)
                {
                    Iab = MaxIab;
                    changed = true;
                }

                if (min != MinIab || max != MaxIab)
                    changed = true;

                if(changed)
                    OnPropertyChanged();
            }
        }
        #endregion

        #region Injection time
        /// <summary>
        /// Out-of-range values are clamped, so 10 becomes 50 and 70000 becomes 64000; the recording
        /// time is then recomputed from the clamped value.
        /// </summary>
        public int InjectionTimeMs
        {
            get
            {
                return m_inj_time_ms;
            }

            set
            {
                if (value < MinInjectionTime)
                    m_inj_time_ms = MinInjectionTime;
                else if (value > MaxInjectionTime)
                    m_inj_time_ms = MaxInjectionTime;
                else
                    m_inj_time_ms = value;

                // Any assignment to RecordingTime recomputes it; the empty string itself is
                // ignored.
                RecordingTime = "";
            }
        }
        #endregion

        #region Recording time
        /// <summary>
        /// Total recording time in whole seconds, written by the RecordingTime setter each time it
        /// formats a duration.
        /// </summary>
        public double RecordingTimeS { get; set; }

        /// <summary>
        /// The setter discards its value and rebuilds the text from StackNbr, InjectionTimeMs and
        /// the start mode, so other setters assign it only to refresh it.
        /// </summary>
        public string RecordingTime
        {
            get { return m_recording_time_str; }
            set
            {
                try
                {
                    m_recording_time_str = "";
                    // The duration in seconds is (stacks + 2) injections. For example, 10 stacks
                    // at 2000 ms give 12 * 2 = 24 s, and 48 s in Rx50 or TxRx50, where each
                    // injection counts twice.
                    double d = (StackNbr + 2);

                    d *= InjectionTimeMs / 1000.0;

                    if (TypeOfFullwaveStart == ETypeOfFullwaveStart.TxRx50 || TypeOfFullwaveStart == ETypeOfFullwaveStart.Rx50)
                        d *= 2;

                    // Above 64000 s the stack count is lowered to the largest value that fits. For
                    // example, at 64000 ms in a 50% mode: 64000 / 2 / 64 - 2 = 498 stacks, giving
                    // (498 + 2) * 64 * 2 = 64000 s. Assigning StackNbr re-enters this setter,
                    // which formats the capped duration. The early return leaves the string and
                    // RecordingTimeS for that nested call; the new count is raised for its box.
                    if (d > 64000)
                    {
                        double d2 = 64000;
                        if (TypeOfFullwaveStart == ETypeOfFullwaveStart.Rx50 || TypeOfFullwaveStart == ETypeOfFullwaveStart.TxRx50)
                            d2 /= 2;

                        d2 /= InjectionTimeMs / 1000.0;
                        d2 -= 2;

                        StackNbr = (int)d2;
                        OnPropertyChanged(nameof(StackNbr));

                        return;
                    }

                    // Stored truncated to whole seconds; the text below is split from the
                    // untruncated d.
                    RecordingTimeS = (int)d;

                    // Splits into hours, minutes and seconds with truncation, so 3725 s gives 1 h,
                    // 2 min, 5 s. The plural resource is chosen only above 1, so both 0 and 1 take
                    // the singular word.
                    int h = (int)(d / 3600);
                    int m = (int)(d % 3600 / 60);
                    double s = (int)(d % 60);
                    m_recording_time_str = h + " " + (h > 1 ? Properties.Resources.Hours : Properties.Resources.Hour) +
                        " " + m + " " + (m > 1 ? Properties.Resources.Minutes : Properties.Resources.Minute) +
                        " " + s.ToString("0.##") + " " + (s > 1 ? Properties.Resources.Seconds : Properties.Resources.Second);

                    // Raised for RecordingTime only on this formatted path; on the capped path the
                    // nested call raises it.
                    OnPropertyChanged();
                }
                catch (Exception exp)
                {
                    // Failures are logged and not rethrown, so the calling setter still completes;
                    // the text stays as the empty string set at the start.
                    LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.FullwaveConfig), "Error when update recording time : " + exp, ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                }
            }
        }
        #endregion

        #region Stack number
        /// <summary>
        /// Stack count of at least 1. When the recording-time cap cannot fit the count, it is
        /// lowered there and reassigned here.
        /// </summary>
        public int StackNbr
        {
            get
            {
                return m_nb_stack;
            }

            set
            {
                // Values below 1, including 0 or negatives, become 1.
                if (value < 1)
                    value = 1;
                m_nb_stack = value;

                RecordingTime = "";
            }
        }
        #endregion

        #region File number
        public int FileNumber { get; set; }
        #endregion

        #region Vab max
        /// <summary>
        /// Clamped to MinVabMax..MaxVabMax, so 2 becomes 3 and 1500 becomes 1000; no change is
        /// raised.
        /// </summary>
        public float VabMax
        {
            get
            {
                return m_vab_max;
            }

            set
            {
                if (value < MinVabMax)
                    m_vab_max = MinVabMax;
                else if (value > MaxVabMax)
                    m_vab_max = MaxVabMax;
                else
                    m_vab_max = value;
            }
        }
        #endregion

        #region Type of fullwave start
        /// <summary>
        /// The combo box index is the source of truth. Items must be added in the same order as the
        /// ETypeOfFullwaveStart values. With no selection, Rx100 is returned.
        /// </summary>
        public ETypeOfFullwaveStart TypeOfFullwaveStart
        {
            get
            {
                // An index beyond the four known modes also falls through to Rx100.
                if (combobox_type_of_fullwave_start.SelectedIndex != -1)
                {
                    if (combobox_type_of_fullwave_start.SelectedIndex == (int)ETypeOfFullwaveStart.Rx100)
                        return ETypeOfFullwaveStart.Rx100;
                    else if (combobox_type_of_fullwave_start.SelectedIndex == (int)ETypeOfFullwaveStart.Rx50)
                        return ETypeOfFullwaveStart.Rx50;
                    else if (combobox_type_of_fullwave_start.SelectedIndex == (int)ETypeOfFullwaveStart.TxRx100)
                        return ETypeOfFullwaveStart.TxRx100;
                    else if (combobox_type_of_fullwave_start.SelectedIndex == (int)ETypeOfFullwaveStart.TxRx50)
                        return ETypeOfFullwaveStart.TxRx50;
                }

                return ETypeOfFullwaveStart.Rx100;
            }

            set
            {
                // Writing the index that is already selected does not raise SelectionChanged, so
                // the selection handler can call this setter without looping.
                combobox_type_of_fullwave_start.SelectedIndex = (int)value;
                // Reading and then writing Iab re-clamps it, because the transmit modes can narrow
                // its range.
                Iab = Iab;
                // Receiver-only modes show only the Iab panel. Transmit modes show the regulation
                // combo and hide the rest until TypeReg lays them out. An index of -1 cast to the
                // enum matches no case and leaves the layout as it was.
                switch (value)
                {
                    case ETypeOfFullwaveStart.Rx100:
                    case ETypeOfFullwaveStart.Rx50:
                        panel_input_signal_lvl.Visibility = Visibility.Hidden;
                        panel_vab_max_v.Visibility = Visibility.Hidden;
                        panel_tx_para_iab.Visibility = Visibility.Visible;
                        combobox_type_regulated.Visibility = Visibility.Hidden;
                        combobox_vab_v.Visibility = Visibility.Hidden;
                        break;
                    case ETypeOfFullwaveStart.TxRx100:
                    case ETypeOfFullwaveStart.TxRx50:
                        panel_input_signal_lvl.Visibility = Visibility.Hidden;
                        panel_vab_max_v.Visibility = Visibility.Hidden;
                        panel_tx_para_iab.Visibility = Visibility.Hidden;
                        combobox_type_regulated.Visibility = Visibility.Visible;
                        combobox_vab_v.Visibility = Visibility.Hidden;
                        break;
                }

                // The 50% modes double the recording time, so it is recomputed on every mode
                // change.
                RecordingTime = "";
            }
        }
        #endregion

        #region Type regulated
        /// <summary>
        /// Items in m_type_reg must follow the ETypeReg order, because the index is cast directly.
        /// With no selection, VabRegulated is returned.
        /// </summary>
        public ETypeReg TypeReg
        {
            get
            {
                if (combobox_type_regulated.SelectedIndex != -1)
                {
                    if (combobox_type_regulated.SelectedIndex == (int)ETypeReg.VabRegulated)
                        return ETypeReg.VabRegulated;
                    else if (combobox_type_regulated.SelectedIndex == (int)ETypeReg.IabRegulated)
                        return ETypeReg.IabRegulated;
                    else if (combobox_type_regulated.SelectedIndex == (int)ETypeReg.SetFixedVab)
                        return ETypeReg.SetFixedVab;
                    else if (combobox_type_regulated.SelectedIndex == (int)ETypeReg.SetFixedIab)
                        return ETypeReg.SetFixedIab;
                    else if (combobox_type_regulated.SelectedIndex == (int)ETypeReg.ExternalDc)
                        return ETypeReg.ExternalDc;
                }

                return ETypeReg.VabRegulated;
            }

            set
            {
                combobox_type_regulated.SelectedIndex = (int)value;

                // In receiver-only modes the regulation choice is stored, but the layout ignores
                // it.
                if (TypeOfFullwaveStart == ETypeOfFullwaveStart.Rx100 || ETypeOfFullwaveStart.Rx50 == TypeOfFullwaveStart)
                {
                    panel_input_signal_lvl.Visibility = Visibility.Hidden;
                    panel_vab_max_v.Visibility = Visibility.Hidden;
                    panel_tx_para_iab.Visibility = Visibility.Visible;
                    combobox_type_regulated.Visibility = Visibility.Hidden;
                    combobox_vab_v.Visibility = Visibility.Hidden;
                }
                else
                {
                    // Transmit layout by regulation: the regulated modes show input level and Vab
                    // max, fixed Vab shows the voltage list, fixed Iab shows Vab max and Iab, and
                    // external DC hides all four.
                    switch (value)
                    {
                        case ETypeReg.VabRegulated:
                        case ETypeReg.IabRegulated:
                            panel_input_signal_lvl.Visibility = Visibility.Visible;
                            panel_vab_max_v.Visibility = Visibility.Visible;
                            panel_tx_para_iab.Visibility = Visibility.Hidden;
                            combobox_vab_v.Visibility = Visibility.Hidden;
                            break;
                        case ETypeReg.SetFixedVab:
                            panel_input_signal_lvl.Visibility = Visibility.Hidden;
                            panel_vab_max_v.Visibility = Visibility.Hidden;
                            panel_tx_para_iab.Visibility = Visibility.Hidden;
                            combobox_vab_v.Visibility = Visibility.Visible;
                            break;
                        case ETypeReg.SetFixedIab:
                            panel_input_signal_lvl.Visibility = Visibility.Hidden;
                            panel_vab_max_v.Visibility = Visibility.Visible;
                            panel_tx_para_iab.Visibility = Visibility.Visible;
                            combobox_vab_v.Visibility = Visibility.Hidden;
                            // This re-clamps Iab now that SetFixedIab regulation narrows the range to
                            // 50..2500.
                            Iab = Iab;
                            break;
                        case ETypeReg.ExternalDc:

                            panel_input_signal_lvl.Visibility = Visibility.Hidden;
                            panel_vab_max_v.Visibility = Visibility.Hidden;
                            panel_tx_para_iab.Visibility = Visibility.Hidden;
                            combobox_vab_v.Visibility = Visibility.Hidden;
                            break;
                    }
                }
            }
        #endregion
        }

        #region Input signal level
        public EInputSignalLevel InputSignalLevel
        {
            get
            {
                if (combobox_input_signal_lvl.SelectedIndex != -1)
                {
                    // Only two levels are mapped; any other index reads as RhoLevel.
                    if (combobox_input_signal_lvl.SelectedIndex == (int)EInputSignalLevel.RhoLevel)
                        return EInputSignalLevel.RhoLevel;
                    else if (combobox_input_signal_lvl.SelectedIndex == (int)EInputSignalLevel.IpLevel)
                        return EInputSignalLevel.IpLevel;
                }

                return EInputSignalLevel.RhoLevel;
            }

            set
            {
                combobox_input_signal_lvl.SelectedIndex = (int)value;
            }
        }
        #endregion

        #region Vab v
        public EVabV VabV
        {
            get
            {
                if (combobox_vab_v.SelectedIndex != -1)
                {
                    // The index is cast directly; the eight entries of m_vab_v line up with EVabV
                    // values 0..7.
                    return (EVabV)combobox_vab_v.SelectedIndex;
                }

                return EVabV.Volt12;
            }

            set
            {
                combobox_vab_v.SelectedIndex = (int)value;
            }
        }
        #endregion

        #region Noise rejection signal level
        public ENoiseRejection NoiseRejection
        {
            get
            {
                if (combobox_noise_rejection.SelectedIndex != -1)
                {
                    return (ENoiseRejection)combobox_noise_rejection.SelectedIndex;
                }

                return ENoiseRejection.Standard;
            }

            set
            {
                combobox_noise_rejection.SelectedIndex = (int)value;
                // The notch group is shown only for Standard and Lowpass40. For Lowpass256 and Off
                // it is hidden, but the notch choice stays set.
                switch (value)
                {
                    case ENoiseRejection.Standard:
                    case ENoiseRejection.Lowpass40:
                        group_notch.Visibility = Visibility.Visible;
                        break;
                    case ENoiseRejection.Lowpass256:
                    case ENoiseRejection.Off:
                        group_notch.Visibility = Visibility.Hidden;
                        break;
                }
            }

        }
        #endregion

        #region Notch
        public ENotch Notch
        {
            get
            {
                // An unchecked or indeterminate (null) 60 Hz button reads as 50 Hz, so the 50 Hz
                // button's own state is never consulted.
                if (radio_reject_60_hz.IsChecked.HasValue)
                    if (radio_reject_60_hz.IsChecked.Value)
                        return ENotch.Reject60Hz;

                return ENotch.Reject50Hz;
            }

            set
            {
                // The other button is cleared first, so the pair does not end up with both
                // checked.
                switch (value)
                {
                    case ENotch.Reject50Hz:
                        radio_reject_60_hz.IsChecked = false;
                        radio_reject_50_hz.IsChecked = true;
                        break;
                    case ENotch.Reject60Hz:
                        radio_reject_50_hz.IsChecked = false;
                        radio_reject_60_hz.IsChecked = true;
                        break;
                }
            }
        }
        #endregion

        #region Sample rate
        public int SamplingRate
        {
            get
            {
                // SelectedItem is one of the boxed ints from m_sampling_rate; the cast unboxes it.
                return (int)combobox_sampling_rate.SelectedItem;
            }

            set
            {
                combobox_sampling_rate.SelectedItem = value;
            }
        }
        #endregion

        #region Arg1
        public string Arg1
        {
            get
            {
                return "VP(usn)-" + FileNumber.ToString() + "@x_x.hrw , Sampling rate " + SamplingRate.ToString() + "ms";
            }
        }
        #endregion

        #endregion

        #region Event

        private void combobox_type_of_fullwave_start_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo's own index goes through the setter, which lays out the panels, re-clamps
            // Iab and recomputes the recording time.
            TypeOfFullwaveStart = (ETypeOfFullwaveStart)combobox_type_of_fullwave_start.SelectedIndex;

            // Switching to a transmit mode always resets regulation to VabRegulated.
            if (TypeOfFullwaveStart != ETypeOfFullwaveStart.Rx50 && TypeOfFullwaveStart != ETypeOfFullwaveStart.Rx100)
                    TypeReg = ETypeReg.VabRegulated;
        }

        private void combobox_type_regulated_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Re-applies the layout for the new regulation; for SetFixedIab this also re-clamps
            // Iab.
            TypeReg = (ETypeReg)combobox_type_regulated.SelectedIndex;
        }

        private void radio_reject_50_hz_Checked(object sender, RoutedEventArgs e)
        {
            // Keeps the radio pair and the Notch state consistent when a button is checked.
            Notch = ENotch.Reject50Hz;
        }

        private void radio_reject_60_hz_Checked(object sender, RoutedEventArgs e)
        {
            Notch = ENotch.Reject60Hz;
        }

        private void combobox_noise_rejection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Re-applies the notch group visibility for the chosen filter.
            NoiseRejection = (ENoiseRejection)combobox_noise_rejection.SelectedIndex;
        }

        /// <summary>
        /// Returns true when the keystroke must be blocked. The typed text alone must match the
        /// signed number pattern, so only digit keystrokes pass and a lone '.' or '-' is blocked.
        /// When both typed and current text are non-blank, the text the box would hold is built by
        /// replacing the selection and inserting at the caret. It is rejected if it doesn't parse
        /// or exceeds maxValue. With max 2500 and "250", typing "0" passes; a further "0" gives
        /// 25000 and is blocked. In an empty box, only the pattern applies.
        /// </summary>
        private bool previewTextInput(TextBox textBox, double maxValue, string text)
        {
            bool invalid = false;
            if (!string.IsNullOrWhiteSpace(text) && !string.IsNullOrWhiteSpace(textBox.Text))
            {
                double value;
                if (double.TryParse(textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.CaretIndex, text), out value))
                {
                    if (value <= maxValue)
                    {
                        invalid = false;
                    }
                    else
                    {
                        invalid = true;
                    }
                }
                else
                {
                    invalid = true;
                }
            }
            return !isFloat(text, true) | invalid;
        }

        private void textbox_iab_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Recomputes the same upper bound that the Iab accessors use, so the typing limit is
            // right even if Iab hasn't been read since the last mode change.
            MaxIab = 100000;
            if (TypeReg == ETypeReg.SetFixedIab)
                if (TypeOfFullwaveStart == ETypeOfFullwaveStart.TxRx100 || TypeOfFullwaveStart == ETypeOfFullwaveStart.TxRx50)
                    MaxIab = 2500;

            TextBox textBox = sender as TextBox;
            e.Handled = previewTextInput(textBox, MaxIab, e.Text);
        }

        private void textbox_vab_max_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            e.Handled = previewTextInput(textBox, MaxVabMax, e.Text);
        }

        /// <summary>
        /// The whole text must be a number. A trailing point is accepted, so a decimal can be typed.
        /// </summary>
        private bool isFloat(string text, bool acceptNeg)
        {
            // "12" and "12." pass, ".5" and "1.2.3" fail, and "-5" passes only when acceptNeg is
            // true.
            if (acceptNeg)
                return Regex.IsMatch(text, @"^-?\d+(?:\.\d*)?$");
            else
                return Regex.IsMatch(text, @"^\d+(?:\.\d*)?$");
        }

        /// <summary>
        /// Checks the whole text the box would hold after the keystroke. Typing "." after "3" gives
        /// "3." and passes, while a second point is blocked.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            TextBox tb = (sender as TextBox);
            string txt = tb.Text;

            //if no/unhandled text - selected text is replaced with original text
            txt = txt.Remove(tb.SelectionStart, tb.SelectionLength);
            txt = txt.Insert(tb.CaretIndex, e.Text);

            bool result = isFloat(txt, false);

            e.Handled = !result;
        }

        private void TextBox_PreviewTextInputInt(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            TextBox tb = (sender as TextBox);
            string txt = tb.Text;

            //if no/unhandled text - selected text is replaced with original text
            txt = txt.Remove(tb.SelectionStart, tb.SelectionLength);
            txt = txt.Insert(tb.CaretIndex, e.Text);

            bool result = isFloat(txt, false);

            // int.TryParse adds two limits to the pattern: a point is refused, so "3." fails, and
            // values past int.MaxValue, such as 2147483648, are blocked.
            bool result_int = int.TryParse(txt, out int val);

            e.Handled = !(result && result_int);
        }

        private void textbox_injection_time_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // The typing limit is 64000 ms; values under the 50 ms minimum are not blocked here.
            e.Handled = previewTextInput(textBox, MaxInjectionTime, e.Text);
        }

        /// <summary>
        /// Handling PreviewDrop cancels the drop, so a drop goes through only when the resulting
        /// text is a non-negative integer. Data with no text form counts as an empty insert.
        /// </summary>
        private void TextBox_PreviewDrop(object sender, System.Windows.DragEventArgs e)
        {
            TextBox tb = (TextBox)sender;

            var dropPosition = e.GetPosition(tb);

            // With snapToText true, the nearest character index is returned even when the point
            // misses the text.
            int index = tb.GetCharacterIndexFromPoint(dropPosition, true);

            // The dropped text is inserted at the drop point of the text left once the selection
            // is removed.
            string result = tb.Text.Remove(tb.SelectionStart, tb.SelectionLength);
            // The index was measured on the text before the selection was removed, hence the clamp
            // to the shorter length.
            result = result.Insert(Math.Max(0, Math.Min(index, result.Length)), e.Data.GetData(DataFormats.Text) as string ?? "");

            bool result_float = isFloat(result, false);

            bool result_int = int.TryParse(result, out int val);

            e.Handled = !(result_float && result_int);
        }
        #endregion
    }
}
