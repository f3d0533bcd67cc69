/*
 * Shows the same sequence checklist as WindowStartSeqAcq, backed by a ModelViewStartSeqAcq set as
 * DataContext. The constructor builds the model, and FillListbox lists the workspace's .sqt files
 * through UpdateSequenceList. It then disables names that are too long and pre-checks the entry
 * matching the given path, or else the first one. Unlike that window, confirming does not require
 * any checked sequence, and there are no select-all or unselect-all handlers.
 */
using DravoTix.Properties;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Utils;
using System.ComponentModel;

using IO = System.IO;
using Forms = System.Windows.Forms;

namespace DravoTix.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowStartSeqAcqEdit.xaml
    /// </summary>
    public partial class WindowStartSeqAcqEdit : Window
    {
        public List<string> Arg1 { get { return modelViewStartSeqAcq.Arg1; } }

        public string Workspace { get { return modelViewStartSeqAcq.Workspace; } set { modelViewStartSeqAcq.Workspace = value; } }

        public ModelViewStartSeqAcq modelViewStartSeqAcq;

        public WindowStartSeqAcqEdit(string workspace = "", string path_sequence_filename = "")
        {
            InitializeComponent();

            modelViewStartSeqAcq = new ModelViewStartSeqAcq(workspace);
            DataContext = modelViewStartSeqAcq;

            FillListbox(path_sequence_filename);
        }

        private void UpdateSequenceList()
        {
            // on efface la liste de sequence
            modelViewStartSeqAcq.m_sequence_filename.Clear();

            // on verifie que le répertoire existe
            if (Workspace == "" || IO.Directory.Exists(Workspace) == false)
            {

                var sqtDirWindow = new Forms.FolderBrowserDialog();
                sqtDirWindow.Description = Properties.Resources.SelectSqtDirectory;
                // Show test dialog
                Forms.DialogResult result = sqtDirWindow.ShowDialog();
                // Cancel returns before the check below, keeping the old Workspace. Other results
                // that are not OK or Yes reach that check, which clears Workspace.
                if (result == Forms.DialogResult.OK || result == Forms.DialogResult.Yes)
                    Workspace = sqtDirWindow.SelectedPath;
                else if (result == Forms.DialogResult.Cancel)
                    return;
            }

            // verif sécurité
            if (Workspace == "" || IO.Directory.Exists(Workspace) == false)
            {
                Workspace = "";
                return;
            }

            // on recupere tous les fichiers sqt
            foreach (var f in IO.Directory.GetFiles(Workspace))
                if (IO.Path.GetExtension(f).ToLower() == ".sqt")
                    modelViewStartSeqAcq.m_sequence_filename.Add(new ModelViewStartSeqAcq.CheckedSequenceItem()
                    {
                        Filename = IO.Path.GetFileName(f),
                        Checked = false
                    });

            // maj de la liste
            ListBoxSequenceFilename.ItemsSource = modelViewStartSeqAcq.m_sequence_filename;
        }

        private void FillListbox(string path_file_selected)
        {
            UpdateSequenceList();

            bool atLeastOneItemCheck = false;

            foreach (var item in modelViewStartSeqAcq.m_sequence_filename)
            {
                // Names longer than MaxLenghtSequenceFileName - 1 characters stay visible but
                // disabled, with a tooltip giving that limit.
                if (item.Filename.Count() > CLI.Script.MaxLenghtSequenceFileName - 1)
                {
                    item.Enabled = false;
                    item.Tooltip = Properties.Resources.FilenameIsTooLong + ". " + Properties.Resources.MaxLenghtIs + " " + (CLI.Script.MaxLenghtSequenceFileName - 1).ToString();
                    item.OnPropertyChanged("Enabled");
                    item.OnPropertyChanged("Tooltip");
                }

                // Compares only the file name of the given path. An empty path yields an empty
                // name, which matches no listed file.
                if (item.Filename == IO.Path.GetFileName(path_file_selected))
                {
                    item.Checked = true;
                    item.OnPropertyChanged("Checked");

                    atLeastOneItemCheck = true;
                }
            }

            // Falls back to checking the first file when the path matched nothing.
            if (atLeastOneItemCheck == false && modelViewStartSeqAcq.m_sequence_filename.Count > 0)
            {
                modelViewStartSeqAcq.m_sequence_filename.First().Checked = true;
                modelViewStartSeqAcq.m_sequence_filename.First().OnPropertyChanged("Checked");
            }

            ListBoxSequenceFilename.UpdateLayout();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closes with DialogResult true whatever is checked.
            DialogResult = true;
            Close();
        }
    }
}
