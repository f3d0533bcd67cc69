/*
 * Shows the .sqt sequence files of a workspace folder as a checklist. Arg1 and Workspace pass
 * through to a ModelViewStartSeqAcq, which is also the DataContext. The constructor builds the
 * model, then FillListbox calls UpdateSequenceList. That method asks for a folder when the
 * workspace is missing and lists the files. FillListbox then disables files with too-long names
 * and pre-checks one entry. Confirming requires at least one checked sequence.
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
    /// Logique d'interaction pour WindowStartSeqAcq.xaml
    /// </summary>
    public partial class WindowStartSeqAcq : Window
    {
        public List<string> Arg1 { get { return modelViewStartSeqAcq.Arg1; } }

        public string Workspace { get { return modelViewStartSeqAcq.Workspace; } set { modelViewStartSeqAcq.Workspace = value; } }

        /// <summary>
        /// Shared by Arg1, Workspace and every method here; its m_sequence_filename is the list the
        /// ListBox displays.
        /// </summary>
        public ModelViewStartSeqAcq modelViewStartSeqAcq;

        public WindowStartSeqAcq(string workspace = "", string path_sequence_filename = "")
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
                // OK or Yes takes the chosen folder. Cancel leaves with an empty list and the old
                // Workspace. Any other result falls through to the check below, which clears
                // Workspace.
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
                // A name of MaxLenghtSequenceFileName characters or more is disabled. For example,
                // with a limit of 32, a 31-character name stays usable and a 32-character one does
                // not.
                if (item.Filename.Count() > CLI.Script.MaxLenghtSequenceFileName - 1)
                {
                    item.Enabled = false;
                    item.Tooltip = Properties.Resources.FilenameIsTooLong + ". " + Properties.Resources.MaxLenghtIs + " " + (CLI.Script.MaxLenghtSequenceFileName - 1).ToString();
                    // Change notification is raised by hand for each property set here so that the
                    // bound list items redraw.
                    item.OnPropertyChanged("Enabled");
                    item.OnPropertyChanged("Tooltip");
                }

                // Only the file-name part of the given path is compared, so a file of the same
                // name from another folder still matches.
                if (item.Filename == IO.Path.GetFileName(path_file_selected))
                {
                    item.Checked = true;
                    item.OnPropertyChanged("Checked");

                    atLeastOneItemCheck = true;
                }
            }

            // With no match, the first listed file is checked by default; an empty folder leaves
            // nothing checked.
            if(atLeastOneItemCheck == false && modelViewStartSeqAcq.m_sequence_filename.Count > 0)
            {
                modelViewStartSeqAcq.m_sequence_filename.First().Checked = true;
                modelViewStartSeqAcq.m_sequence_filename.First().OnPropertyChanged("Checked");
            }

            ListBoxSequenceFilename.UpdateLayout();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Blocks confirmation when no sequence is checked; the dialog stays open.
            if(modelViewStartSeqAcq.GetNbSelectedSequence <= 0)
            {
                MessageBox.Show(Properties.Resources.MessageWarningNeedSelectSequence);
                return;
            }

            DialogResult = true;
            Close();
        }

        private void SelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            modelViewStartSeqAcq.CheckAll();
        }

        private void UnselectAllButton_Click(object sender, RoutedEventArgs e)
        {
            modelViewStartSeqAcq.UnCheckAll();
        }
    }
}
