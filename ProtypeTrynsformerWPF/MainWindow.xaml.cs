/*
 * Hosts the main window; the constructor only loads the layout defined in XAML through
 * InitializeComponent.
 */
using ProtypeTrynsformerWPF.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace ProtypeTrynsformerWPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
