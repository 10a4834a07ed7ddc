using System.Windows;
using CapstoneProjectAEReader.Common.Utility;

namespace CapstoneProjectAEReader.GUIs.ReaderGUI
{
    /// <summary>
    /// Asks for a bookmark's header and, when a bookmark is added, its page.
    /// </summary>
    public partial class BookmarkHeader : Window
    {
        #region Constants

        private const string Header = "bookmarkHeader";
        private const string PageNumber = "pageNo";
        private const string Save = "saveButton";
        private const string Cancel = "cancelButton";
        private const string InvalidPageNo = "invalidPageNo";

        #endregion

        #region Fields

        private readonly int _totalPage;
        private string _strHeader;
        private string _strPageNumber;

        #endregion

        #region Constructor

        /// <summary>
        /// A new bookmark, or with edit mode the header of one, with empty boxes.
        /// </summary>
        public BookmarkHeader(string totalPageNumber, bool isEditMode)
        {
            InitializeComponent();
            int.TryParse(totalPageNumber, out _totalPage);
            lbHeader.Content = ResourceReader.GetResourceContent(Header);
            lbPageNumber.Content = ResourceReader.GetResourceContent(PageNumber);
            lbTotalPage.Content = "/ " + totalPageNumber;
            lbSave.Content = ResourceReader.GetResourceContent(Save);
            lbCancel.Content = ResourceReader.GetResourceContent(Cancel);
            // Editing changes the header only.
            pagePanel.Visibility = isEditMode ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// A bookmark whose header starts as the given text.
        /// </summary>
        public BookmarkHeader(string totalPageNumber, bool isEditMode, string header)
            : this(totalPageNumber, isEditMode)
        {
            txtHeader.Text = header.Trim();
        }

        /// <summary>
        /// A new bookmark of the selected text at the page shown.
        /// </summary>
        public BookmarkHeader(string totalPageNumber, bool isEditMode, string header, int pageNumber)
            : this(totalPageNumber, isEditMode, header)
        {
            txtPageNumber.Text = pageNumber.ToString();
        }

        #endregion

        #region Properties

        public string StrHeader
        {
            get { return _strHeader; }
        }

        public string StrPageNumber
        {
            get { return _strPageNumber; }
        }

        #endregion

        /// <summary>
        /// Keeps the header and page and closes; a page outside the book gives the warning.
        /// </summary>
        private void HandleBtSave(object sender, RoutedEventArgs e)
        {
            int page;
            if (pagePanel.Visibility == Visibility.Visible &&
                (!int.TryParse(txtPageNumber.Text, out page) || page < 1 || page > _totalPage))
            {
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(InvalidPageNo));
                return;
            }
            _strHeader = txtHeader.Text.Trim();
            _strPageNumber = txtPageNumber.Text.Trim();
            DialogResult = true;
        }
    }
}
