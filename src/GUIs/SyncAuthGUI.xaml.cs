/*
 * Collects an authorization code for a SyncManager and passes it back by setting that shared
 * object, not through DialogResult. OK with text stores the code in AuthCode and closes; OK with
 * an empty box shows a localized error and leaves the window open; Cancel sets ContinueCheck to 0
 * and closes.
 */
using System.Windows;
using System.Windows.Controls;
using CapstoneProjectAEReader.Business.Others;
using CapstoneProjectAEReader.Common.Utility;

namespace CapstoneProjectAEReader.GUIs
{
    /// <summary>
    /// Interaction logic for SyncAuthGUI.xaml
    /// </summary>
    public partial class SyncAuthGUI : Window
    {
        //const resource string
        private const string Authen = "authen";
        private const string AuthenError = "authenError";

        private readonly SyncManager _syncManager;

        public SyncAuthGUI(SyncManager syncManager)
        {
            _syncManager = syncManager;
            InitializeComponent();
            ReloadFormLanguage();
        }

        private void ReloadFormLanguage()
        {
            lbAuthen.Content = ResourceReader.GetResourceContent(Authen);
        }

        private void Ok_Button_Click(object sender, RoutedEventArgs e)
        {
            var code = authCode.Text;

            // Only null or empty text is refused; a code of spaces alone is accepted and stored.
            if(string.IsNullOrEmpty(code))
            {
                errorMessage.Content = ResourceReader.GetResourceContent(AuthenError);
            }
            else
            {
                _syncManager.AuthCode = code;
                Close();
            }
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            // 0 is the value Cancel leaves for the sync manager to read.
            _syncManager.ContinueCheck = 0;
            Close();
        }
    }
}
