using System.Windows.Controls;

namespace CapstoneProjectAEReader.GUIs.LibraryGUI
{
    /// <summary>
    /// Interaction logic for Info.xaml
    /// </summary>
    public partial class Info : UserControl
    {
        /// <summary>
        /// Hosts only an empty grid, with no logic or bindings.
        /// </summary>
        public Info()
        {
            InitializeComponent();
        }
    }
}
