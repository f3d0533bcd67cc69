using System.Windows;
using System.Windows.Controls;

namespace DravoTix
{
    /// <summary>
    /// Logique d'interaction pour Page3D.xaml
    /// </summary>
    public partial class Page3D : Page
    {
        /// <summary>
        /// This only loads the XAML; the markup defines an empty grid.
        /// </summary>
        public Page3D()
        {
            InitializeComponent();
        }
    }
}
