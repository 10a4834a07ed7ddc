/*
 * Code-behind for a WPF window whose content is defined in its paired XAML markup.
 */
namespace CapstoneProjectAEReader.GUIs.Others
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ProgressBar.xaml
    /// </summary>
    public partial class ProgressBar : Window
    {
        public ProgressBar()
        {
            // Builds the XAML-defined content; named elements are null until this runs.
            this.InitializeComponent();
        }
    }
}
