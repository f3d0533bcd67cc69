/*
 * View model for choosing which sequence files an acquisition starts with. Bindings read
 * m_sequence_filename, whose items each carry a file name, check state, tooltip and enabled flag.
 * The selected count and the argument list are both derived from the checked items. Item
 * properties are plain auto-properties, so CheckAll and UnCheckAll raise the Checked notification
 * themselves after each change, and other code that sets Checked must do the same for bindings to
 * refresh.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;
using DravoTix;
using DravoTix.Properties;

namespace DravoTix
{
    public class ModelViewStartSeqAcq: System.ComponentModel.INotifyPropertyChanged
    {
        #region CheckSequenceItem Class
        public class CheckedSequenceItem : System.ComponentModel.INotifyPropertyChanged
        {
            public CheckedSequenceItem()
            {
                Checked = false;
                Enabled = true;
            }
            
            public string Filename { get; set; }
            public bool Checked { get; set; }
            public string Tooltip { get; set; }
            public bool Enabled { get; set; }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            internal void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propName = "")
            {
                if (PropertyChanged != null)
                    PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
            }
        }
        #endregion

        public System.Collections.ObjectModel.ObservableCollection<CheckedSequenceItem> m_sequence_filename = new System.Collections.ObjectModel.ObservableCollection<CheckedSequenceItem>();
        #region Constructor
        public ModelViewStartSeqAcq()
        {
            Workspace = "";
        }
		
        public ModelViewStartSeqAcq(string workspace)
        {
            Workspace = workspace;
        }
        #endregion
		
		#region Properties
        /// <summary>
        /// Rebuilt on each read, in collection order, with each checked file name prefixed by
        /// "SEQ/". For items a (checked), b and c (checked) it returns ["SEQ/a", "SEQ/c"], and an
        /// empty collection gives an empty list.
        /// </summary>
        public System.Collections.Generic.List<string> Arg1
        {
            get
            {
                var sequences = new System.Collections.Generic.List<string>();
                foreach(var seq in m_sequence_filename)
                {
                    if (seq.Checked)
                        sequences.Add("SEQ/" + seq.Filename);
                }
                return sequences;
            }
        }

        /// <summary>
        /// Stored as given; the parameterless constructor sets it to empty text.
        /// </summary>
        public string Workspace { get; set; }

        public int GetNbSelectedSequence
        {
            get
            {
                var nb = 0;
                foreach (var seq in m_sequence_filename)
                    if (seq.Checked) nb++;
                return nb;
            }
        }
		#endregion
		
        public void CheckAll()
        {
            foreach (var item in m_sequence_filename)
            {
                // Copying Enabled rather than setting true leaves disabled items unchecked. For
                // enabled flags true, false, true the checks become true, false, true, and
                // GetNbSelectedSequence reads 2.
                item.Checked = item.Enabled;
                item.OnPropertyChanged("Checked");
            }
        }
        public void UnCheckAll()
        {

            foreach (var item in m_sequence_filename)
            {
                item.Checked = false;
                item.OnPropertyChanged("Checked");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        internal void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
        }
    }
}
