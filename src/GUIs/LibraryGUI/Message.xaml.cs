/*
 * Shows a window whose label displays the text passed to the constructor.
 */
using System.Windows;

namespace CapstoneProjectAEReader.GUIs.LibraryGUI
{
    /// <summary>
    /// Interaction logic for Message.xaml
    /// </summary>
    public partial class Message
    {
        public Message(string message)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates txtMessage.
            txtMessage.Content = message;
        }
    }
}
