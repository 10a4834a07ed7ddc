/*
 * Shows one ebook's details for editing, or imports a new ebook from a file. The edit constructor
 * binds a given Ebook at once and hides the browse button. The import constructor leaves _ebook
 * null until HandleBtBrowser loads the reader assembly mapped to the file's extension, builds an
 * Ebook through IBook and binds it. The star image previews the rating under the mouse in
 * _currentRate, a click commits it to _databaseRate, and checkStarRating puts the committed value
 * back. Save writes the form back into _ebook, inserts or updates it through DAO, then asks the
 * parent LocalLibrary to rebind its lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using CapstoneProjectAEReader.Business.E_book_Reader;
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using Microsoft.Win32;

namespace CapstoneProjectAEReader.GUIs.LibraryGUI
{
    /// <summary>
    /// Interaction logic for BookInformation.xaml
    /// </summary>
    public partial class BookInformation : UserControl
    {
        #region Property
        /// <summary>
        /// Resource key for the warning shown when the chosen file's book is already in the
        /// library.
        /// </summary>
        private const string EbookExist = "ebookExisted";
        /// <summary>
        /// Resource key for the warning shown when no reader plug-in maps the chosen file's
        /// extension.
        /// </summary>
        private const string EbookNotSupported = "ebookNotSupported";
        /// <summary>
        /// Maps a lower-cased extension with its dot to an assembly path relative to the
        /// application folder. Both constructors replace this empty dictionary with the contents of
        /// Controllers/Mapping.xml.
        /// </summary>
        private readonly Dictionary<string, string> DllDic = new Dictionary<string, string>();
        private readonly DAO _dao;
        private Ebook _ebook;
        private Point _mousePosition;
        /// <summary>
        /// Pixel width of one of the five stars, worked out again on every mouse move.
        /// </summary>
        private double _widthPerStar;

        /// <summary>
        /// Joined with a star count, as in "Image/Rating/3_Star.png", this names the same images as
        /// _ratingImgs without the leading slash.
        /// </summary>
        private const string ImagePath = "Image/Rating/";
        private const string ImageExtension = "_Star.png";
        /// <summary>
        /// Keys run from 0 to 5, so a rating outside that range has no image here.
        /// </summary>
        private Dictionary<int, string> _ratingImgs = new Dictionary<int, string>()
          {
              {0, "/Image/Rating/0_Star.png"},
              {1, "/Image/Rating/1_Star.png"},
              {2, "/Image/Rating/2_Star.png"},
              {3, "/Image/Rating/3_Star.png"},
              {4, "/Image/Rating/4_Star.png"},
              {5, "/Image/Rating/5_Star.png"}
          };
        #region ResourceName
        /// <summary>
        /// Keys passed to ResourceReader.GetResourceContent for the label texts.
        /// </summary>
        private const string EbookTitle = "ebook";
        private const string Author = "author";
        private const string Type = "type";
        private const string ImportDate = "date";
        private const string Group = "group";
        private const string Rating = "rating";
        private const string Description = "description";
        private const string Save = "saveButton";
        private const string Cancel = "cancelButton";
        private const string Publisher = "publisher";
        private const string EbookInfo = "ebookInfo";
        private const string Browser = "browser";
        private const string InvalidDate = "invalidDateTime";
        private const string AddGroup = "addGroup";
        #endregion
        /// <summary>
        /// Star count shown at the moment, which may be only a hover preview.
        /// </summary>
        private int _currentRate = 0;
        /// <summary>
        /// Star count last clicked or loaded. This is what save writes to the book.
        /// </summary>
        private int _databaseRate = 0;
        private LocalLibrary _parent;
        /// <summary>
        /// Reader object built for the most recently browsed file.
        /// </summary>
        private IBook _iBook;

        /// <summary>
        /// Reused for each image built, so it holds only the last one.
        /// </summary>
        private BitmapImage _bitmapImage;
        #endregion

        #region Constructor
        /// <summary>
        /// Edit form: the book is known, so it is bound straight away.
        /// </summary>
        public BookInformation(DTO dto, Ebook ebook, LocalLibrary parent)
        {
            InitializeComponent();
            DllDic = Utilities.LoadXml(Utilities.GetCurrentLocation() + Path.DirectorySeparatorChar + "Controllers" +
                    Path.DirectorySeparatorChar + "Mapping.xml");
            _parent = parent;
            _dao = new DAO(dto);
            _ebook = ebook;
            ReloadFormLanguage();
            RebindData();
            // The book is already chosen, so there is nothing to browse for.
            btBrowser.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Import form. _ebook stays null, so RebindData must not run until a file is browsed.
        /// </summary>
        public BookInformation(DTO dto, LocalLibrary parent)
        {
            InitializeComponent();
            DllDic = Utilities.LoadXml(Utilities.GetCurrentLocation() + Path.DirectorySeparatorChar + "Controllers" +
                    Path.DirectorySeparatorChar + "Mapping.xml");
            _dao = new DAO(dto);
            ReloadFormLanguage();
            _parent = parent;
        }

        #endregion
        #region DataBind
        /// <summary>
        /// Field labels get a trailing colon. The button labels, publisher label and group box
        /// header do not.
        /// </summary>
        public void ReloadFormLanguage()
        {
            lbEbookTitle.Content = ResourceReader.GetResourceContent(EbookTitle)+@":";
            lbAuthor.Content = ResourceReader.GetResourceContent(Author) + @":";
            lbType.Content = ResourceReader.GetResourceContent(Type) + @":";
            lbImportDate.Content = ResourceReader.GetResourceContent(ImportDate) + @":";
            lbGroup.Content = ResourceReader.GetResourceContent(Group) + @":";
            lbRating.Content = ResourceReader.GetResourceContent(Rating) + @":";
            lbDescription.Content = ResourceReader.GetResourceContent(Description) + @":";
            lbSave.Content = ResourceReader.GetResourceContent(Save);
            lbCancel.Content = ResourceReader.GetResourceContent(Cancel);
            lbBrowser.Content = ResourceReader.GetResourceContent(Browser);
            lbImportPublisher.Content = ResourceReader.GetResourceContent(Publisher);
            gbEbookDetail.Header = ResourceReader.GetResourceContent(EbookInfo);
        }

        /// <summary>
        /// Needs a non-null _ebook and fills every field from it, overwriting anything typed.
        /// </summary>
        public void RebindData()
        {
            txtEbookTitle.Text = _ebook.Title;
            txtAuthor.Text = _ebook.Author;
            var flowDoc = new FlowDocument();
            // The description becomes a single paragraph. Save reads the whole document back as
            // text.
            flowDoc.Blocks.Add(new Paragraph(new Run(_ebook.Description)));
            txtDescription.Document = flowDoc;
            lbGroupDt.Text = _ebook.GroupInText;
            lbImportDateDt.Content = _ebook.ImportDate;
            txtPublisher.Content = _ebook.Publisher;
            lbTypeDt.Text = _ebook.Type;
            _bitmapImage = new BitmapImage();
            _bitmapImage.BeginInit();


            // The rating is cast to int and used as the key, so it must be 0 to 5.
            var path = _ratingImgs[(int)_ebook.Rating];
            // The stars start at the book's rating, and leaving them returns there.
            _currentRate = _databaseRate = (int)_ebook.Rating;
            // Drops the leading slash so the URI is relative, as in "Image/Rating/2_Star.png".
            var imgPath = path.Substring(1);
            _bitmapImage.UriSource = new Uri(imgPath, UriKind.RelativeOrAbsolute);
            _bitmapImage.EndInit();
            imgRating.Height = 24;
            imgRating.HorizontalAlignment = HorizontalAlignment.Center;
            imgRating.Source = _bitmapImage;


            // The relative path is resolved against the working directory. The cover is looked up
            // as AeReaderData\Temp\<Title>.png, and the stock no-cover image is used when that
            // file is absent.
            var tempFolder = @"AeReaderData\Temp";
            var pathToCover = tempFolder + "\\" + _ebook.Title + ".png";
            string noCover = @"Image/NoBookCover.png";
            if (File.Exists(pathToCover))
            {
                _bitmapImage = new BitmapImage();
                _bitmapImage.BeginInit();
                _bitmapImage.UriSource = new Uri(Path.GetFullPath(pathToCover), UriKind.RelativeOrAbsolute);
                _bitmapImage.EndInit();
                imgCover.Source = _bitmapImage;
            }
            else
            {
                _bitmapImage = new BitmapImage();
                _bitmapImage.BeginInit();
                _bitmapImage.UriSource = new Uri(noCover, UriKind.RelativeOrAbsolute);
                _bitmapImage.EndInit();
                imgCover.Source = _bitmapImage;
            }
        }
        #endregion
        #region Button Event
        /// <summary>
        /// Saving needs the import date to parse. If it does not, nothing is written and a warning
        /// is shown. The import form has nothing to save until a file is chosen.
        /// </summary>
        private void HandleBtSave(object sender, RoutedEventArgs e)
        {
            if (_ebook == null)
            {
                return;
            }
            TextRange textRange = new TextRange(txtDescription.Document.ContentStart,
                txtDescription.Document.ContentEnd);
            _ebook.Description = textRange.Text;
            _ebook.Publisher = txtPublisher.Content.ToString();
            // Stores the committed rating, not a hover preview.
            _ebook.Rating = _databaseRate;

            // A book with no group is filed under "UnGroup", so it is never stored groupless.
            if (_ebook.Group.Count == 0)
            {
                _ebook.Group.Add("UnGroup");
                _ebook.GroupInText = string.Join(",", _ebook.Group);
            }
            
            DateTime importDate;
            if (DateTime.TryParse(lbImportDateDt.Content.ToString(), out importDate))
            {
                // In this custom format "/" is the culture's date separator, so the stored text
                // follows the current culture.
                _ebook.ImportDate = importDate.ToString("yyyy/MM/dd HH:mm:ss");

                // A new book has its paths pointed at the library Books folder before the insert,
                // so the stored record refers to the copies. The source paths are saved first
                // because these lines overwrite them. The bookmark file is named after the book's
                // file, so it stays in the Books folder and belongs to this book alone.
                if (!_dao.CheckEbookExist(_ebook))
                {
                    var sourceBookPath = _ebook.Path;
                    var sourceBookmarkPath = _ebook.BookmarkPath;
                    // Example: a source file "D:\x\Book.epub" becomes "<app
                    // folder>\AeReaderData\Books\Book.epub".
                    _ebook.Path = Utilities.GetCurrentLocation() + Path.DirectorySeparatorChar + "AeReaderData" + Path.DirectorySeparatorChar +"Books" + Path.DirectorySeparatorChar + Path.GetFileName(_ebook.Path);
                    // Reads the already rewritten Path, which has the same file name, giving
                    // "...\Books\Book.epub.xml".
                    _ebook.BookmarkPath = Utilities.GetCurrentLocation() + Path.DirectorySeparatorChar + "AeReaderData" + Path.DirectorySeparatorChar + "Books" + Path.DirectorySeparatorChar + Path.GetFileName(_ebook.Path) + ".xml";
                    // The record is written before the two files are copied.
                    _dao.InsertEbook(_ebook);
                    Utilities.CopyFile(sourceBookPath, _ebook.Path);
                    Utilities.CopyFile(sourceBookmarkPath, _ebook.BookmarkPath);
                }
                else
                {
                    _dao.UpdateEbook(_ebook);
                }
                // Groups are rebound before the book list, which is filtered by the parent's
                // checked item.
                _parent.RebindGroupData();
                _parent.RebindBookListData(_parent.GetCheckedItem());
                // Runs the cancel button's command, if one is bound, so a finished save ends the
                // form the same way cancel does.
                if (btCancel.Command != null)
                    btCancel.Command.Execute(null);
            }
            else
            {
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(InvalidDate));
            }
        }

        private void HandleBtAddGroup(object sender, RoutedEventArgs e)
        {
            // The book's current groups are passed in so their boxes start checked. _ebook.Group
            // is replaced only when the dialog returns true. The import form has no book to group
            // until a file is chosen.
            if (_ebook == null)
            {
                return;
            }
            // Offers every library group and passes the book's current group names in for
            // pre-checking.
            var groupList = new GroupList(_dao.Dto.EbookGroup, _dao.Dto, _ebook.Group);
            groupList.ShowDialog();
            if (groupList.DialogResult == true)
            {
                var groups = groupList.SelectedItems;
                _ebook.Group = groups.Select(i => i.Groupname).ToList();
                _ebook.GroupInText = Utilities.ReturnGroupInText(_ebook.Group);

                // Only the groups are shown again, so edits not yet saved stay in the form.
                lbGroupDt.Text = _ebook.GroupInText;
            }
            // Closes the dialog after it has returned, whether or not it was accepted.
            groupList.Close();
        }

        private void selectStarRating(object sender, MouseEventArgs e)
        {
            // One star is a fifth of the image width, floored. Example: at width 120 a star is 24
            // pixels, and mouse X 61 gives 61/24 = 2.54, rounded to 3 stars. Math.Round rounds
            // halves to even, so X 60 gives 2.5 and rounds to 2.
            _widthPerStar = Math.Floor(imgRating.ActualWidth * 0.2);
            _mousePosition = Mouse.GetPosition(imgRating);
            double doubleMouseMove = Math.Round(_mousePosition.X);

            int intMouseMove = Convert.ToInt32(Math.Round(doubleMouseMove / _widthPerStar));

            // The image is rebuilt only when the star count changes, not on every pixel of
            // movement.
            if (intMouseMove != _currentRate)
            {
                _bitmapImage = new BitmapImage();
                _bitmapImage.BeginInit();
                _bitmapImage.UriSource = new Uri(ImagePath + (intMouseMove) + ImageExtension, UriKind.Relative);
                _bitmapImage.EndInit();
                imgRating.Height = 24;
                imgRating.HorizontalAlignment = HorizontalAlignment.Center;
                imgRating.Source = _bitmapImage;
                _currentRate = intMouseMove;
            }
        }

        private void choseStarRating(object sender, MouseButtonEventArgs e)
        {
            // Commits the previewed count so that save and checkStarRating use it.
            _databaseRate = _currentRate;
        }

        private void checkStarRating(object sender, MouseEventArgs e)
        {
            // Discards an uncommitted preview and shows the committed stars again.
            if (_currentRate != _databaseRate)
            {
                _bitmapImage = new BitmapImage();
                _bitmapImage.BeginInit();
                _bitmapImage.UriSource = new Uri(ImagePath + (_databaseRate) + ImageExtension, UriKind.Relative);
                _bitmapImage.EndInit();
                imgRating.Height = 24;
                imgRating.HorizontalAlignment = HorizontalAlignment.Center;
                imgRating.Source = _bitmapImage;

                _currentRate = _databaseRate;
            }
        }

        private void HandleBtBrowser(object sender, RoutedEventArgs e)
        {
            var open = new OpenFileDialog()
            {
                Filter =
                "pdf files (*.pdf) |*.pdf| epub files (*.epub)|*.epub| All Files|*.*"
            };
            if (open.ShowDialog() == true)
            {
                // ".EPUB" becomes ".epub".
                var extension = Path.GetExtension(open.FileName).ToLowerInvariant();
                object createClass = null;
                // The extension keeps its dot and is lower-cased, as in ".epub", to match the
                // mapping keys. An extension with no mapping gives the warning.
                if (!DllDic.ContainsKey(extension))
                {
                    Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(EbookNotSupported));
                    return;
                }
                // The mapped path is appended to the application folder with a backslash.
                string dllPath = Utilities.GetCurrentLocation() + "\\" + DllDic[extension];
                var dllTypeLists = Assembly.LoadFrom(dllPath).GetTypes();
                // Drops the dot, as ".epub" → "epub", to match type names in the loaded assembly.
                string ebookType = extension.Split('.')[1];
                foreach (Type dllType in dllTypeLists)
                {
                    // Each type whose name contains the extension builds a controller, and the
                    // last match is kept.
                    if (dllType.Name.Contains(ebookType))
                    {
                        createClass = Utilities.GetReadingController(dllType, open.FileName);
                    }
                }
                _iBook = (IBook)createClass;
                // The plug-in reads the file and returns a new Ebook for it.
                var ebook = _iBook.GenerateEbookObj(open.FileName);

                // A duplicate leaves _ebook and the form as they were.
                if (_dao.CheckEbookExist(ebook))
                {
                    Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(EbookExist));
                }
                else
                {
                    _ebook = ebook;
                    RebindData();
                }
            }
        }
        #endregion

    }
}
