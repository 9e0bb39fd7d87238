using System.Windows;
using System.Windows.Controls;

namespace ProtypeTrynsformerWPF.View
{
    /// <summary>
    /// Interaction logic for StartPage.xaml
    /// </summary>
    public partial class StartPage : Page
    {
        /// <summary>
        /// Page with only designer-generated setup and no bindings.
        /// </summary>
        public StartPage()
        {
            InitializeComponent();
        }
    }
}
