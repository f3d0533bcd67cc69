/*
 * WPF control that holds a base folder path, keeping a text box and explorer_extern's RemotePath
 * in step through one property; a browse button opens a folder dialog seeded with that path and
 * writes the chosen folder back.
 */
using System.Windows;
using System.Windows.Controls;

namespace DravoTix.User_Controls
{
    public partial class UserControlExplorer : UserControl
    {
        public UserControlExplorer()
        {
            InitializeComponent();
        }

        public string PathExplorer
        {
            get { return this.text_box_explorer_base.Text; }
            // The getter reads only the text box, so RemotePath changes only through this setter.
            set 
            { 
                this.text_box_explorer_base.Text = value;
                this.explorer_extern.RemotePath = value;
            }
        }

        private void button_search_explorer_base_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folder_base = new System.Windows.Forms.FolderBrowserDialog();

            if (this.PathExplorer != "")
            {
                folder_base.SelectedPath = this.PathExplorer;
            }

            // Cancelling leaves both values unchanged.
            if (folder_base.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.PathExplorer = folder_base.SelectedPath;
            }
        }
    }
}
