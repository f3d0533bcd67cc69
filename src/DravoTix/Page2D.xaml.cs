using System.Windows;
using System.Windows.Controls;

namespace DravoTix
{
    /// <summary>
    /// Logique d'interaction pour Page2D.xaml
    /// </summary>
    public partial class Page2D : Page
    {
        /// <summary>
        /// This only loads the XAML; the markup defines an empty grid.
        /// </summary>
        public Page2D()
        {
            InitializeComponent();           
        }
    }
}
