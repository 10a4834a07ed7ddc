using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using CapstoneProjectAEReader.Business.E_book_Reader;
using CapstoneProjectAEReader.Entities.Models;
using TreeView = System.Windows.Controls.TreeView;
using TreeViewItem = System.Windows.Controls.TreeViewItem;

namespace CapstoneProjectAEReader.Readers
{
    /// <summary>
    /// A reader plug-in that shows a book a page at a time as text the user can select. Each kind
    /// of book file reads its own pages in ReadBook.
    /// </summary>
    public abstract class PagedTextReader : UserControl, IBook
    {
        #region Constants

        private const float ZoomStep = 1.25f;
        private const float MinZoom = 0.25f;
        private const float MaxZoom = 4f;

        #endregion

        #region Fields

        private readonly RichTextBox _view;
        private List<string> _pages;
        private int _currentPage;
        private float _zoom = 1f;
        private BookmarkFile _bookmarkFile;

        #endregion

        #region Constructor

        /// <summary>
        /// The file is read by GenerateEbookObj, on ReaderGui's worker thread.
        /// </summary>
        protected PagedTextReader(string filePath)
        {
            _view = new RichTextBox
            {
                ReadOnly = true,
                HideSelection = false,
                BorderStyle = BorderStyle.None,
                Dock = DockStyle.Fill
            };
            Controls.Add(_view);
        }

        #endregion

        /// <summary>
        /// Reads the book's details, pages, table of contents and cover. It touches no control.
        /// </summary>
        protected abstract BookContent ReadBook(string filePath);

        #region Book

        public Ebook GenerateEbookObj(string filePath)
        {
            var content = ReadBook(filePath);
            var title = string.IsNullOrWhiteSpace(content.Title) ? Path.GetFileNameWithoutExtension(filePath) : content.Title.Trim();
            var tempFolder = Path.Combine("AeReaderData", "Temp");
            Directory.CreateDirectory(tempFolder);
            var fileName = Path.GetInvalidFileNameChars().Aggregate(title, (current, c) => current.Replace(c, '_'));
            var bookmarkPath = Path.GetFullPath(Path.Combine(tempFolder, fileName + ".xml"));
            BookmarkFile.Write(bookmarkPath, title, content.Outline);
            // BookInformation looks for the cover under the title as it is.
            if (content.Cover != null && fileName == title)
            {
                File.WriteAllBytes(Path.Combine(tempFolder, title + ".png"), content.Cover);
            }
            _pages = content.Pages.Select(page => page.Replace("\r\n", "\n").Replace('\r', '\n')).ToList();
            return new Ebook
            {
                Title = title,
                Author = content.Author ?? string.Empty,
                Publisher = content.Publisher ?? string.Empty,
                Description = content.Description ?? string.Empty,
                Type = Path.GetExtension(filePath).ToLowerInvariant(),
                Path = Path.GetFullPath(filePath),
                BookmarkPath = bookmarkPath,
                PageCount = _pages.Count,
                ImportDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")
            };
        }

        /// <summary>
        /// "Done" once the pages are read, when the first one is shown; "Loading" before.
        /// </summary>
        public string CheckLoading()
        {
            if (_pages == null)
            {
                return "Loading";
            }
            if (_currentPage == 0)
            {
                GoToPage(1);
            }
            return "Done";
        }

        public string CheckCurrentPage()
        {
            return _currentPage.ToString();
        }

        #endregion

        #region Paging

        public void DisplayFirstPage()
        {
            GoToPage(1);
        }

        public void DisplayPreviousPage()
        {
            GoToPage(_currentPage - 1);
        }

        public void DisplayNextPage()
        {
            GoToPage(_currentPage + 1);
        }

        public void DisplayLastPage()
        {
            GoToPage(_pages.Count);
        }

        /// <summary>
        /// Shows the page, kept between the first and the last.
        /// </summary>
        public void GoToPage(int pageNumber)
        {
            _currentPage = Math.Max(1, Math.Min(pageNumber, _pages.Count));
            _view.Text = _pages.Count == 0 ? string.Empty : _pages[_currentPage - 1];
            _view.Select(0, 0);
        }

        #endregion

        #region Look

        public void ZoomIn()
        {
            _zoom = Math.Min(MaxZoom, _zoom * ZoomStep);
            ApplyLook();
        }

        public void ZoomOut()
        {
            _zoom = Math.Max(MinZoom, _zoom / ZoomStep);
            ApplyLook();
        }

        /// <summary>
        /// The text takes the control's font, zoomed, and its colours, which ReaderGui sets from
        /// the settings.
        /// </summary>
        private void ApplyLook()
        {
            _view.Font = new Font(Font.FontFamily, Font.Size * _zoom);
            _view.BackColor = BackColor;
            _view.ForeColor = ForeColor;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            ApplyLook();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            ApplyLook();
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            ApplyLook();
        }

        #endregion

        #region Selection

        /// <summary>
        /// Finds the text after the selection, on this page and then on the next ones, and shows
        /// it selected, ignoring case. Nothing changes when it is not found.
        /// </summary>
        public void SearchContent(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var start = _view.SelectionStart + _view.SelectionLength;
            for (var page = _currentPage; page <= _pages.Count; page++, start = 0)
            {
                var index = _pages[page - 1].IndexOf(text, start, StringComparison.CurrentCultureIgnoreCase);
                if (index >= 0)
                {
                    if (page != _currentPage)
                    {
                        GoToPage(page);
                    }
                    _view.Select(index, text.Length);
                    return;
                }
            }
        }

        public string GetSelectedText()
        {
            return _view.SelectedText;
        }

        /// <summary>
        /// The text keeps its selection while another control has the focus, so no key needs
        /// pressing to copy it.
        /// </summary>
        public void PressKeys()
        {
        }

        #endregion

        #region Bookmarks

        public void LoadBookmark(object treeView, string bookmarkPath)
        {
            _bookmarkFile = new BookmarkFile(bookmarkPath);
            ((TreeView)treeView).Items.Add(CreateTreeViewItem(_bookmarkFile.Root));
        }

        private static TreeViewItem CreateTreeViewItem(XElement bookmark)
        {
            var item = new TreeViewItem {Header = BookmarkFile.GetHeader(bookmark), IsExpanded = true};
            foreach (var child in bookmark.Elements())
            {
                item.Items.Add(CreateTreeViewItem(child));
            }
            return item;
        }

        public string GetBookmarkPageNumber(object e, string header)
        {
            return _bookmarkFile.GetPageNumber(header);
        }

        public void AddBookmark(object e, string selectedHeader, string header, string pageNumber)
        {
            _bookmarkFile.Add(selectedHeader, header, pageNumber);
        }

        public void UpdateBookmark(object e, string selectedHeader, string header)
        {
            _bookmarkFile.Update(selectedHeader, header);
        }

        public void DeleteBookmark(object e, string selectedHeader)
        {
            _bookmarkFile.Delete(selectedHeader);
        }

        #endregion
    }
}
