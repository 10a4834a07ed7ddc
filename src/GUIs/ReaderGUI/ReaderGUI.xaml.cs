/*
 * Opens one e-book file in a window through a reader plug-in chosen by the file's extension, shows
 * a turning loading image until the plug-in reports it is ready, then hosts the plug-in's Windows
 * Forms control and routes toolbar, bookmark and note actions to it. The constructor maps the
 * extension to an assembly through Mapping.xml, loads it and builds the controller. A
 * BackgroundWorker then builds the Ebook metadata, using the stored record when the book is
 * already in the library, and its completion handler localizes the form, binds notes, records the
 * recent read and attaches the control. One DispatcherTimer first drives the loading animation
 * and, for non-PDF books, then polls the current page each second. Bookmark actions depend on
 * flags and event arguments saved by the tree's selection handler, and selected text is captured
 * in strSelectedTextGlobal when the mouse enters toolbar areas, before a click uses it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using CapstoneProjectAEReader.Business.E_book_Reader;
using CapstoneProjectAEReader.Entities.Models;
using System.IO;
using System.Xml;
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using System.Windows.Forms.Integration;
using Taloware.Starlight.Controls;
using Microsoft.Win32;
using CapstoneProjectAEReader.GUIs.TranslationGUI;
using CapstoneProjectAEReader.GUIs.Others;
using System.Windows.Threading;
using CapstoneProjectAEReader.Common.Exceptions;
using System.Reflection;
using System.Threading;
namespace CapstoneProjectAEReader.GUIs.ReaderGUI
{
    /// <summary>
    /// Interaction logic for ReaderGUI.xaml
    /// </summary>
    public partial class ReaderGui : Window
    {
        
        /// <summary>
        /// Path given to the constructor; used to build the plug-in's Ebook, and it is the copy
        /// source when the book is added to the library.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Set to the same object as readerPlugin by InitReaderControl and null before that, which
        /// is why the timer and the mouse-enter handlers test it before use.
        /// </summary>
        private IBook _readerControl;
        #region RESOURCEKEY
        /// <summary>
        /// Keys passed to ResourceReader.GetResourceContent to fetch the localized text for labels,
        /// tooltips, menu headers and messages.
        /// </summary>
        private const string EbookNotExist = "ebookNotExist";
        private const string EbookExisted = "ebookExisted";
        private const string FirstPage = "firstPage";
        private const string LastPage = "lastPage";
        private const string PreviousPage = "previousPage";
        private const string NextPage = "nextPage";
        private const string ZoomIn = "zoomIn";
        private const string ZoomOut = "zoomOut";
        private const string Search = "search";
        private const string Note = "note";
        private const string Translate = "translate";
        private const string AddToLib = "addToLib";
        private const string InvalidPageNo = "invalidPageNo";
        private const string DeleteBookmarkConfirmation = "deleteBookmarkConfirmation";
        private const string DeleteNoteDetailConfirmation = "deleteNoteDetailConfirmation";
        private const string EbookNotSupported = "ebookNotSupported";
        private const string Addbookmark = "addBookmark";
        private const string EditBookmark = "updateBookmark";
        private const string DeleteBookmark = "deleteBookmark";
        private const string SelectNoteWarn = "selectNoteWarn";
        private const string DeleteNote = "deleteNote";
        private const string UpdateNote = "editNote";
        private const string GoToNote = "gotoNote";
        private const string GoToPage = "gotoPage";
        #endregion
        public XmlDocument xDoc;
        /// <summary>
        /// Set by BookmarkItemsList_SelectedItemChanged: false when the selected node sits directly
        /// under the TreeView, so add and delete work on the root collection; false with
        /// TreeViewItemParent set when it sits under another node.
        /// </summary>
        public bool BlParentIsTreeView = true;
        /// <summary>
        /// True when the first root node is selected or the last selected node could not be
        /// resolved; add, edit and delete then change nothing.
        /// </summary>
        public bool BlIsTreeView = true;
        public TreeViewItem TreeViewItemParent, TreeViewItemSelected;
        /// <summary>
        /// Page counter kept by the navigation buttons and kept between 1 and the book's PageCount
        /// by next and previous; passed to new notes and to the translation window.
        /// </summary>
        public int intCurrentPageNumber = 1;
        /// <summary>
        /// Text last read from the plug-in's selection, refreshed on mouse-enter so a button click
        /// can still use it after focus leaves the reader control.
        /// </summary>
        public string strSelectedTextGlobal;
        /// <summary>
        /// Arguments of the last bookmark selection that resolved to a page; handed back to the
        /// plug-in's add, update and delete bookmark calls.
        /// </summary>
        RoutedPropertyChangedEventArgs<object> _selectionChangedArgs;
        /// <summary>
        /// The Ebook's Type, compared with ".pdf" and ".epub"; null until LoadMetaData runs, in
        /// which case neither file-type branch applies.
        /// </summary>
        private string _checkFileType = null;
        private DAO _dao;
        private Ebook _ebook;
        Type _baseType;
        /// <summary>
        /// Maps a lower-cased extension with its leading dot to an assembly file name, both read
        /// from Mapping.xml next to the application.
        /// </summary>
        private Dictionary<string, string> _dllDic = new Dictionary<string, string>();
        private string fileExtension = "";

        #region Loading_Algorithm_Init
        /// <summary>
        /// Controller created by Utilities.GetReadingController; stays null when no type in the
        /// assembly matches the extension.
        /// </summary>
        private object readerObj = null;
        private IBook readerPlugin;
        /// <summary>
        /// Dots appended to the loading label; cycled by LoadPage.
        /// </summary>
        private string LoadingPoint = "";
        /// <summary>
        /// Text shown on the loading label; LoadMetaData changes it on the worker thread and
        /// LoadPage reads it on each tick.
        /// </summary>
        private string progress = "Loading";
        /// <summary>
        /// Serves two jobs in turn: the loading animation while the book loads, then the page poll
        /// for non-PDF books.
        /// </summary>
        DispatcherTimer ReaderDispatcher = new DispatcherTimer();
        /// <summary>
        /// Tick counter for the loading dots; reset by LoadPage after three steps.
        /// </summary>
        int TimeCount = 0;
        /// <summary>
        /// Rotation held in group and set as LoadingImage.RenderTransform, so raising its Angle
        /// turns the image.
        /// </summary>
        RotateTransform rotate = new RotateTransform();
        TransformGroup group = new TransformGroup();
        BitmapImage _loadingBitmap;
        #endregion

        #region constructors
        public ReaderGui(string fileName, DTO dto)
        {
            InitializeComponent();
            
            try
            {
                _fileName = fileName;
                _dao = new DAO(dto);
                // Example: "D:\Books\Story.EPUB" gives ".epub".
                this.fileExtension = System.IO.Path.GetExtension(fileName).ToLowerInvariant();
                _dllDic = Utilities.LoadXml(Utilities.GetCurrentLocation() + "\\Controllers\\Mapping.xml");

                // The lookup key includes the leading dot, because that is how Path.GetExtension
                // returns it, and is lower-cased like the mapping keys.
                if (_dllDic.ContainsKey(fileExtension))
                {
                    // The assembly is looked up in the application folder; a mapping of ".pdf" to
                    // "Readers\Pdf.dll" gives "<app folder>\Readers\Pdf.dll".
                    string dllName = Utilities.GetCurrentLocation() + "\\" + _dllDic[fileExtension];
                    Type[] dlltypes = System.Reflection.Assembly.LoadFrom(dllName).GetTypes();
                    // ".epub".Split('.') gives "" and "epub", so index 1 is the bare extension
                    // used to pick the reading type by name.
                    string shortClassName = fileExtension.Split('.')[1];
                    foreach (Type type in dlltypes)
                    {
                        // Contains is case-sensitive, so the type name must hold the lower-case
                        // extension; every matching type creates a controller, and the last match
                        // is the one kept.
                        if (type.Name.Contains(shortClassName))
                        {
                            readerObj = Utilities.GetReadingController(type, fileName);

                            _baseType = type;
                        }
                    }
                }
                else
                {
                    // An extension without a mapping stops construction with error code 2 and the
                    // localized not-supported text.
                    throw new AeException(2, ResourceReader.GetResourceContent(EbookNotSupported));
                }

                // If no type matched, readerObj is still null, and the cast leaves
                // readerPlugin null as well.
                readerPlugin = (IBook)readerObj;


                //Load Image by FileSystem Extension
                if (".pdf".Equals(this.fileExtension))
                {
                    // The loading picture depends on the type; for any other extension
                    // LoadingImage.Source is left unchanged.
                    _loadingBitmap = new BitmapImage();
                    _loadingBitmap.BeginInit();
                    _loadingBitmap.UriSource = new Uri("Images/LoadingPDF.png", UriKind.RelativeOrAbsolute);
                    _loadingBitmap.EndInit();
                    LoadingImage.Source = _loadingBitmap;
                }
                else if (".epub".Equals(this.fileExtension))
                {
                    _loadingBitmap = new BitmapImage();
                    _loadingBitmap.BeginInit();
                    _loadingBitmap.UriSource = new Uri("Images/LoadingEpub.png", UriKind.RelativeOrAbsolute);
                    _loadingBitmap.EndInit();
                    LoadingImage.Source = _loadingBitmap;
                }

                //Loading Image by Angle
                rotate.Angle = 0;
                // group must hold rotate before it becomes the render transform, or the Angle
                // changes in LoadPage would not turn the image.
                group.Children.Add(rotate);
                LoadingImage.RenderTransform = group;
                // The timer starts before the metadata load so the animation runs while the worker
                // builds the Ebook.
                startDispatcher();

                //Loading MetaData of File
                startLoadingMetaData();
            }
            catch (AeException e)
            {
                // Both handlers pass the exception to the caller, so a failure here leaves no
                // window built.
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// A stored book is opened from its file, which sets the file name and the plug-in.
        /// </summary>
        public ReaderGui(Ebook ebook, DTO dto) : this(ebook.Path, dto)
        {
            // The chained constructor has already started the background load; this body uses the
            // passed book at once, and the worker's completion handler later repeats the same
            // setup with the Ebook it resolved.
            InitializeComponent();
            _ebook = ebook;
            _dao = new DAO(dto);
            // _ebook must be set first because InitReaderControl reads its PageCount.
            InitReaderControl(this._fileName);
            ebookControl.Child = (System.Windows.Forms.Control)_readerControl;
            ReloadFormLanguage();
            RebindData();
            AddToRecentRead(_ebook);
        }
        #endregion
        /// <summary>
        /// LoadMetaData runs on a pool thread, and because the worker is created on the UI thread,
        /// CompleteLoadingMetaData is raised back on it and may touch controls.
        /// </summary>
        private void startLoadingMetaData()
        {

            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.RunWorkerCompleted += CompleteLoadingMetaData;
            backgroundWorker.DoWork += LoadMetaData;

            backgroundWorker.RunWorkerAsync();

        }
        void CompleteLoadingMetaData(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // Handlers are detached once the work is done; each load creates a new worker.
            worker.RunWorkerCompleted -= CompleteLoadingMetaData;
            worker.DoWork -= LoadMetaData;

            // A book that could not be read, as when no plug-in type matched, is reported and not
            // shown, and the loading animation stops.
            if (e.Error != null)
            {
                ReaderDispatcher.Stop();
                Utilities.ShowErrorMesBox(ResourceReader.GetResourceContent(EbookNotSupported));
                return;
            }

            // These calls need _ebook, which is set only after LoadMetaData finishes.
            ReloadFormLanguage();
            RebindData();
            AddToRecentRead(_ebook);

            // Setting _readerControl here is what lets the timer's LoadPage start asking the
            // plug-in whether loading is done.
            InitReaderControl(this._fileName);
            ebookControl.Child = (System.Windows.Forms.Control)_readerControl;

            // The book is shown in the font and reading mode saved in Setting.
            var view = (System.Windows.Forms.Control)_readerControl;
            var setting = _dao.Dto.SettingDetail;
            // Night mode draws white text on black; any other mode draws black text on white.
            var night = setting.ReadingMode == Constants.SettingSupporter.NightReadingMode;
            view.Font = new System.Drawing.Font(setting.SelectedFontType, setting.FontSize);
            view.BackColor = night ? System.Drawing.Color.Black : System.Drawing.Color.White;
            view.ForeColor = night ? System.Drawing.Color.White : System.Drawing.Color.Black;
        }
        /// <summary>
        /// Runs on the worker thread, so it touches no controls; an exception thrown here reaches
        /// CompleteLoadingMetaData as e.Error.
        /// </summary>
        void LoadMetaData(Object sender, DoWorkEventArgs e)
        {
            progress = "Loading Book";
            if (readerPlugin != null && _fileName != null)
            {
                // With no plug-in, _ebook keeps its earlier value, which is null unless the Ebook
                // constructor already set it, and the next line then throws.
                _ebook = readerPlugin.GenerateEbookObj(_fileName);
            }

            _checkFileType = _ebook.Type;

            // A book already in the library is replaced by the record selected by title and
            // author, so notes, bookmarks and the library icon use the stored data.
            if (_dao.CheckEbookExist(_ebook))
            {
                _ebook = _dao.SelectEbook(_ebook.Title, _ebook.Author);
            }

        }
        //init ReaderControl
        private void InitReaderControl(string fileName)
        {
            _readerControl = readerPlugin;
            lbTotalPageNo.Text = _ebook.PageCount.ToString();
        }

        public void startDispatcher()
        {
            ReaderDispatcher.Tick += new EventHandler(LoadPage);
            // A 1 ms interval makes the timer tick as often as the dispatcher allows, which sets
            // the speed of the turning image.
            ReaderDispatcher.Interval = new TimeSpan(0, 0, 0, 0, 1);
            ReaderDispatcher.Start();
        }

        private void LoadPage(Object sender, EventArgs e)
        {
            // CheckLoading is compared with the exact string "Done"; until then each tick animates
            // the loading view.
            if (_readerControl != null && _readerControl.CheckLoading() == "Done")
            {
                ebookControl.Visibility = System.Windows.Visibility.Visible;
                LoadingField.Visibility = System.Windows.Visibility.Hidden;

                // LoadPage is detached so this switch happens once; later ticks come once a
                // second.
                ReaderDispatcher.Tick -= LoadPage;
                ReaderDispatcher.Interval = new TimeSpan(0, 0, 1);

                // A page asked for while the book was loading (a note detail's page) is gone to now.
                if (txtPageNo.Text.Length > 0)
                {
                    // Called with null arguments; btGotoPage_Click does not read them.
                    btGotoPage_Click(btGotoPage, null);
                }

                if (".pdf".Equals(_checkFileType))
                {
                    // For PDF the timer is stopped and released, so the page label is not polled;
                    // Window_Closed checks for null because of this.
                    ReaderDispatcher.Stop();
                    ReaderDispatcher = null;
                }
                else
                {
                    // Other formats get their current page label refreshed each second from the
                    // plug-in.
                    ReaderDispatcher.Tick += new EventHandler(CheckPage);
                }

            }
            else
            {


                // Example: ticks 75 to 149 show " .", 150 to 224 show " . .", and at 225 " . . ."
                // is shown and the count resets; ticks 1 to 74 after a reset keep the last dots.
                TimeCount++;

                if (TimeCount / 75 == 1)
                {
                    LoadingPoint = " .";
                }
                else if (TimeCount / 75 == 2)
                {
                    LoadingPoint = " . .";
                }
                else if (TimeCount / 75 == 3)
                {
                    LoadingPoint = " . . .";
                    TimeCount = 0;
                }

                LoadingLabel.Content = progress + LoadingPoint;

                // One degree per tick, so the image turns at the rate the timer ticks.
                rotate.Angle += 1;
                LoadingImage.RenderTransform = group;
            }
        }

        private void CheckPage(Object sender, EventArgs e)
        {
            // The plug-in's own page value is shown, which can differ from intCurrentPageNumber
            // kept by the buttons.
            this.CurrentPage.Content = _readerControl.CheckCurrentPage();
            // Makes WPF query the commands' CanExecute again after the page changes.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Returns the reading grid for a caller to place elsewhere.
        /// </summary>
        public Grid GetReaderTab()
        {
            return BookReadingGrid;
        }

        /// <summary>
        /// Can be called again after a language change; it needs _ebook for the library check that
        /// picks the lit or dimmed add-to-library icon.
        /// </summary>
        public void ReloadFormLanguage()
        {
            lbFirstPage.Content = ResourceReader.GetResourceContent(FirstPage);
            lbAddToLib.Content = ResourceReader.GetResourceContent(AddToLib);
            if (_dao.CheckEbookExist(_ebook))
            {
                AddToLibImage.Source = new BitmapImage(new Uri("pack://application:,,,/GUIs/ReaderGUI/Images/addDB.png"));
            }
            else
            {
                AddToLibImage.Source = new BitmapImage(new Uri("pack://application:,,,/GUIs/ReaderGUI/Images/addDBOff.png"));
            }
            lbLastPage.Content = ResourceReader.GetResourceContent(LastPage);
            lbNextPage.Content = ResourceReader.GetResourceContent(NextPage);
            lbNote.Content = ResourceReader.GetResourceContent(Note);
            lbPrevPage.Content = ResourceReader.GetResourceContent(PreviousPage);
            lbSearch.Content = ResourceReader.GetResourceContent(Search);
            lbTranslate.Content = ResourceReader.GetResourceContent(Translate);
            lbZoomIn.Content = ResourceReader.GetResourceContent(ZoomIn);
            lbZoomOut.Content = ResourceReader.GetResourceContent(ZoomOut);
            // Menu items are addressed by position, so the resource's order must stay add, edit,
            // delete for bookmarks and go to, edit, delete for notes.
            ContextMenu cm = (ContextMenu)this.Resources["bookmarkTabContextMenu"];
            MenuItem mi = (MenuItem)cm.Items[0];
            mi.Header = ResourceReader.GetResourceContent(Addbookmark);
            mi = (MenuItem)cm.Items[1];
            mi.Header = ResourceReader.GetResourceContent(EditBookmark);
            mi = (MenuItem)cm.Items[2];
            mi.Header = ResourceReader.GetResourceContent(DeleteBookmark);

            ContextMenu cmnote = (ContextMenu)this.Resources["noteTabContextMenu"];
            mi = (MenuItem)cmnote.Items[0];
            mi.Header = ResourceReader.GetResourceContent(GoToNote);
            mi = (MenuItem)cmnote.Items[1];
            mi.Header = ResourceReader.GetResourceContent(UpdateNote);
            mi = (MenuItem)cmnote.Items[2];
            mi.Header = ResourceReader.GetResourceContent(DeleteNote);
            btAddBookmark.ToolTip = ResourceReader.GetResourceContent(Addbookmark);
            btEditBookmark.ToolTip = ResourceReader.GetResourceContent(EditBookmark);
            btDelBookmark.ToolTip = ResourceReader.GetResourceContent(DeleteBookmark);
            btEditNote.ToolTip = ResourceReader.GetResourceContent(UpdateNote);
            btDelNote.ToolTip = ResourceReader.GetResourceContent(DeleteNote);

            btGotoPage.ToolTip = ResourceReader.GetResourceContent(GoToPage);
        }

        public void RebindData()
        {
            // Clearing the source first makes the list rebuild even when the same collection
            // instance comes back.
            this.NoteWordListView.ItemsSource = null;
            this.NoteWordListView.ItemsSource = _dao.GetNoteOfEbook(_ebook.Id);
        }

        /// <summary>
        /// EPUB reads the selection now; PDF relies on the text captured by the mouse-enter
        /// handlers. An empty selection becomes "".
        /// </summary>
        private void HandleBtNote(object sender, RoutedEventArgs e)
        {

            string selectedText = strSelectedTextGlobal;
            if (".epub".Equals(_checkFileType))
            { selectedText = _readerControl.GetSelectedText(); }

            if (String.IsNullOrEmpty(selectedText))
            { selectedText = ""; }

            // Notes are only kept for books in the library; otherwise a warning is shown and no
            // dialog opens.
            if (_dao.CheckEbookExist(_ebook))
            {
                if (_dao.CheckNoteExist(selectedText))
                {
                    Note note = _dao.GetNote(selectedText);
                    // A note already attached to this book opens Exist with a new detail for the
                    // current page; any other case opens Blank to create the note or its detail.
                    if (_dao.CheckNoteDetailExist(note.NoteId, _ebook.Id))
                    {
                        NoteDetail noteDetail = new NoteDetail();
                        noteDetail.Bookid = _ebook.Id;
                        noteDetail.PageNumber = intCurrentPageNumber;
                        // Year/month/day with 24-hour time, so the stamp sorts as text.
                        noteDetail.Createdate = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

                        Exist win = new Exist(note, _dao.Dto, noteDetail, this);
                        win.ShowDialog();
                    }
                    else
                    {
                        CapstoneProjectAEReader.GUIs.Others.Blank win = new CapstoneProjectAEReader.GUIs.Others.Blank(selectedText, _ebook.Id, _dao.Dto, intCurrentPageNumber, this);
                        win.ShowDialog();
                    }
                }
                else
                {
                    CapstoneProjectAEReader.GUIs.Others.Blank win = new CapstoneProjectAEReader.GUIs.Others.Blank(selectedText, _ebook.Id, _dao.Dto, intCurrentPageNumber, this);
                    win.ShowDialog();
                }
            }
            else
            {
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(EbookNotExist));
            }
            // The text used is stored back for later actions.
            strSelectedTextGlobal = selectedText;
        }

        private void labelExpand_Collapsed(object sender, RoutedEventArgs e)
        {
            this.noteTab.Visibility = Visibility.Collapsed;
            this.bookMarkTab.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the tab named by the header text that BookMark_Click or Note_Click set; these are
        /// fixed English strings, not localized ones, and any other text keeps the expander closed.
        /// </summary>
        private void labelExpand_Expanded(object sender, RoutedEventArgs e)
        {
            this.noteTab.Visibility = Visibility.Collapsed;
            this.bookMarkTab.Visibility = Visibility.Collapsed;
            if (labelExpand.Content.Equals("Bookmark"))
            {
                this.bookMarkTab.Visibility = Visibility.Visible;
                labelExpand.IsExpanded = true;
            }
            else if (labelExpand.Content.Equals("Note"))
            {
                this.noteTab.Visibility = Visibility.Visible;
                labelExpand.IsExpanded = true;
            }
            else
            {
                labelExpand.IsExpanded = false;
            }

        }

        /// <summary>
        /// Books are matched by title and author, so a book already listed is neither added again
        /// nor saved.
        /// </summary>
        private void AddToRecentRead(Ebook ebook)
        {

                    if (!(_dao.Dto.SettingDetail.RecentRead.Any(e => e.Title == ebook.Title && e.Author == ebook.Author)))
                    {
                        // The list keeps seven books: at seven, the oldest at index 0 is removed
                        // before the new one is added, so the count stays seven.
                        if (_dao.Dto.SettingDetail.RecentRead.Count == 7)
                        {
                            _dao.Dto.SettingDetail.RecentRead.RemoveAt(0);
                        }
                        _dao.Dto.SettingDetail.RecentRead.Add(ebook);
                        // Settings are saved only when the list changed.
                        DAO.CommitData(_dao.Dto);
                    }
        }
        private void BookMark_Click(object sender, RoutedEventArgs e)
        {
            this.noteTab.Visibility = Visibility.Collapsed;
            this.bookMarkTab.Visibility = Visibility.Visible;
            this.labelExpand.Content = "Bookmark";
            this.labelExpand.IsExpanded = true;


            // Cleared first so reopening the tab does not duplicate nodes loaded from the bookmark
            // file.
            BookmarkItemsList.Items.Clear();
            if (_readerControl != null)
            {
                _readerControl.LoadBookmark(BookmarkItemsList, _ebook.BookmarkPath);

                // The plug-in fills the tree from the book's bookmark file; the first root node is
                // then selected.
                TreeViewItem firstNode = (TreeViewItem)BookmarkItemsList.Items[0];

                if (firstNode != null)
                {
                    // Selecting the first node raises SelectedItemChanged, which sets
                    // _selectionChangedArgs and the parent and selection flags that the bookmark
                    // buttons rely on.
                    firstNode.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Only switches tabs; the note list was already bound by RebindData.
        /// </summary>
        private void Note_Click(object sender, RoutedEventArgs e)
        {
            this.noteTab.Visibility = Visibility.Visible;
            this.bookMarkTab.Visibility = Visibility.Collapsed;
            this.labelExpand.Content = "Note";
            this.labelExpand.IsExpanded = true;


        }

        private void btNextPage_Click(object sender, RoutedEventArgs e)
        {
            // The plug-in always moves; the counter stops at PageCount, so at the last page it
            // stays put.
            _readerControl.DisplayNextPage();
            if (intCurrentPageNumber < _ebook.PageCount)
            { intCurrentPageNumber = intCurrentPageNumber + 1; CurrentPage.Content = intCurrentPageNumber.ToString(); }
        }

        private void btPreviousPage_Click(object sender, RoutedEventArgs e)
        {
            // The counter stops at 1.
            _readerControl.DisplayPreviousPage();
            if (intCurrentPageNumber > 1)
            { intCurrentPageNumber = intCurrentPageNumber - 1; CurrentPage.Content = intCurrentPageNumber.ToString(); }

        }

        private void btLastPage_Click(object sender, RoutedEventArgs e)
        {
            _readerControl.DisplayLastPage();
            // Sets the counter to PageCount directly rather than reading it from the plug-in.
            intCurrentPageNumber = _ebook.PageCount; CurrentPage.Content = intCurrentPageNumber.ToString();

        }

        private void btFirstPage_Click(object sender, RoutedEventArgs e)
        {
            _readerControl.DisplayFirstPage();
            intCurrentPageNumber = 1; CurrentPage.Content = intCurrentPageNumber.ToString();

        }

        private void btZoomIn_Click(object sender, RoutedEventArgs e)
        {
            _readerControl.ZoomIn();
        }

        private void btZoomOut_Click(object sender, RoutedEventArgs e)
        {
            _readerControl.ZoomOut();
        }

        /// <summary>
        /// Captures the selection on hover so a click on the note button still has it; for PDF,
        /// PressKeys is called on the plug-in before the selection is read.
        /// </summary>
        private void btNote_MouseEnter(object sender, MouseEventArgs e)
        {
            if (_readerControl != null)
            {
                if (".pdf".Equals(_checkFileType))
                {
                    _readerControl.PressKeys();
                    strSelectedTextGlobal = _readerControl.GetSelectedText();
                }
                else
                {
                    strSelectedTextGlobal = _readerControl.GetSelectedText();
                }
            }
        }

        private void btSearch_Click(object sender, RoutedEventArgs e)
        {
            // Searches for the plug-in's current selection.
            _readerControl.SearchContent(_readerControl.GetSelectedText());
        }

        /// <summary>
        /// For PDF and EPUB the selection is read again before translating; an empty result becomes
        /// "".
        /// </summary>
        private void btTranslate_Click(object sender, RoutedEventArgs e)
        {
            if (".pdf".Equals(_checkFileType))
            {
                _readerControl.PressKeys();
                strSelectedTextGlobal = _readerControl.GetSelectedText();
            }
            if (".epub".Equals(_checkFileType))
            { strSelectedTextGlobal = _readerControl.GetSelectedText(); }
            if (String.IsNullOrEmpty(strSelectedTextGlobal))
            { strSelectedTextGlobal = ""; }
            // A local copy is captured by the thread's delegate so later changes to the field do
            // not reach the translation window.
            string strSelectedText = strSelectedTextGlobal;
            // The Translation window runs on its own thread with its own dispatcher, so it stays
            // responsive apart from this window.
            Thread newWindowThread = new Thread(new ThreadStart(
                        delegate ()
                        {
                                Translation win = new Translation(strSelectedText, _dao.Dto, _ebook, intCurrentPageNumber);
                                win.Show();
                                // Closing the window shuts its dispatcher down, which ends
                                // Dispatcher.Run and so the thread.
                                win.Closed += (sender1, e1) =>
                                                win.Dispatcher.InvokeShutdown();
                                System.Windows.Threading.Dispatcher.Run();
                        }));
            // WPF windows need a single-threaded apartment, and a background thread does not keep
            // the process alive.
            newWindowThread.SetApartmentState(ApartmentState.STA);
            newWindowThread.IsBackground = true;
            newWindowThread.Start();
            strSelectedTextGlobal = strSelectedText;

        }

        /// <summary>
        /// A book already in the library only shows a warning; the tabs are collapsed in both
        /// cases.
        /// </summary>
        private void btAddToLib_Click(object sender, RoutedEventArgs e)
        {
            if (_dao.CheckEbookExist(_ebook))
            {
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(EbookExisted));
            }
            else
            {
                // Kept before BookmarkPath is overwritten, since it is the source of the bookmark
                // copy.
                string originalBookmarkPath = _ebook.BookmarkPath;
                // Example: a book opened from "D:\x\Story.epub" is stored as "<app
                // folder>\AeReaderData\Books\Story.epub", with bookmarks in "Story.epub.xml"
                // beside it.
                _ebook.Path = Utilities.GetCurrentLocation() + "\\AeReaderData\\Books\\" + System.IO.Path.GetFileName(_ebook.Path);
                // The bookmark file is named after the book's file, so two books with one title
                // keep their own bookmarks.
                _ebook.BookmarkPath = Utilities.GetCurrentLocation() + "\\AeReaderData\\Books\\" + System.IO.Path.GetFileName(_ebook.Path) + ".xml";
                // New library books start in the "UnGroup" group, also stored in text form.
                _ebook.Group.Add("UnGroup");
                _ebook.GroupInText = Utilities.ReturnGroupInText(_ebook.Group);
                // The Id returned by the insert replaces the old one, so later note calls use the
                // stored record.
                _ebook.Id = _dao.InsertEbook(_ebook);
                // _fileName is the copy source because _ebook.Path already points at the library
                // copy.
                Utilities.CopyFile(_fileName, _ebook.Path);
                Utilities.CopyFile(originalBookmarkPath, _ebook.BookmarkPath);
                AddToLibImage.Source = new BitmapImage(new Uri("pack://application:,,,/GUIs/ReaderGUI/Images/addDB.png"));
            }
            this.noteTab.Visibility = Visibility.Collapsed;
            this.bookMarkTab.Visibility = Visibility.Collapsed;
        }

        private void btAddBookmark_Click(object sender, RoutedEventArgs e)
        {
            // The selection is only used to fill the dialog; the bookmark goes next to the
            // selected node.
            string selectedText = strSelectedTextGlobal;
            if (".epub".Equals(_checkFileType))
            { selectedText = _readerControl.GetSelectedText(); }

            if (String.IsNullOrEmpty(selectedText))
            { selectedText = ""; }

            // With no node selected there is nothing to add the bookmark beside.
            if (BookmarkItemsList.SelectedValue == null)
            {
                return;
            }
            string strTIVSelected = BookmarkItemsList.SelectedValue.ToString();
            // TreeViewItem.ToString gives text such as "System.Windows.Controls.TreeViewItem
            // Header:Chapter 1 Items.Count:0"; skipping the 7 characters of "Header:" and stopping
            // at "Items" yields "Chapter 1 " with its trailing space.
            strTIVSelected = strTIVSelected.Substring(strTIVSelected.IndexOf("Header") + 7, strTIVSelected.IndexOf("Items") - strTIVSelected.IndexOf("Header") - 7);

            string strTotalPageNumber = lbTotalPageNo.Text;
            bool blIsEditMode = false;

            BookmarkHeader w = new BookmarkHeader(strTotalPageNumber, blIsEditMode);

            if (selectedText.Length > 0)
            {
                int p = 0;
                // The page shown on the status label is used; a label that does not parse leaves
                // 0.
                try { p = Int16.Parse(CurrentPage.Content.ToString()); } catch (Exception) { }
                w = new BookmarkHeader(strTotalPageNumber, blIsEditMode, selectedText, p);
            }
            else { w = new BookmarkHeader(strTotalPageNumber, blIsEditMode); }

            // Only a confirmed dialog changes the tree; Cancel leaves it and the plug-in
            // untouched.
            if (w.ShowDialog() == true)
            {
                string strHeader = w.StrHeader;
                string strPageNumber = w.StrPageNumber;

                TreeViewItem newNode = new TreeViewItem { Header = strHeader };

                // With the first root node selected or no node resolved, nothing is added.
                if (BlIsTreeView == true)
                {

                }
                else
                {
                    if (BlParentIsTreeView == true)
                    {
                        BookmarkItemsList.Items.Add(newNode);
                        // _selectionChangedArgs holds the arguments of the last selection change,
                        // which the plug-in uses to locate the node in its bookmark file.
                        _readerControl.AddBookmark(_selectionChangedArgs, strTIVSelected, strHeader, strPageNumber);
                    }
                    else
                    {
                        // The node is added beside the selection, under the parent found when it
                        // was selected.
                        TreeViewItemParent.Items.Add(newNode);
                        _readerControl.AddBookmark(_selectionChangedArgs, strTIVSelected, strHeader, strPageNumber);
                    }
                }
            }
            strSelectedTextGlobal = selectedText;

        }

        /// <summary>
        /// Deletion removes the node from the tree and asks the plug-in to remove it from the
        /// bookmark file, only after the user confirms.
        /// </summary>
        private void btDelBookmark_Click(object sender, RoutedEventArgs e)
        {
            if (BookmarkItemsList.SelectedValue == null)
            {
                return;
            }
            MessageBoxResult msgResult = Utilities.ShowConfirmationMesBox(ResourceReader.GetResourceContent(DeleteBookmarkConfirmation));
            if (MessageBoxResult.OK == msgResult)
            {
                string strTIVSelected = BookmarkItemsList.SelectedValue.ToString();
                strTIVSelected = strTIVSelected.Substring(strTIVSelected.IndexOf("Header") + 7, strTIVSelected.IndexOf("Items") - strTIVSelected.IndexOf("Header") - 7);

                if (BlIsTreeView == true)
                {

                }
                else
                {
                    if (BlParentIsTreeView == true)
                    {
                        BookmarkItemsList.Items.Remove(TreeViewItemSelected);
                        _readerControl.DeleteBookmark(_selectionChangedArgs, strTIVSelected);
                    }
                    else
                    {
                        TreeViewItemParent.Items.Remove(TreeViewItemSelected);
                        _readerControl.DeleteBookmark(_selectionChangedArgs, strTIVSelected);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the header text, asks the plug-in for its page and goes there when a page is
        /// stored; the flags used by add, edit and delete are set here too.
        /// </summary>
        private void BookmarkItemsList_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (BookmarkItemsList.SelectedValue == null)
            {
                return;
            }
            string strTIVSelected = BookmarkItemsList.SelectedValue.ToString();

            strTIVSelected = strTIVSelected.Substring(strTIVSelected.IndexOf("Header") + 7, strTIVSelected.IndexOf("Items") - strTIVSelected.IndexOf("Header") - 7);

            try
            {
                string strPageNumber = _readerControl.GetBookmarkPageNumber(e, strTIVSelected);
                // _selectionChangedArgs is updated only after the plug-in returns a page number
                // without throwing.
                _selectionChangedArgs = e;

                // An empty page string means the node has no page, so the view stays where it is.
                if (strPageNumber.Length != 0)
                {
                    int intPage = int.Parse(strPageNumber);
                    _readerControl.GoToPage(intPage);
                }

                try
                {
                    // ContainerFromIndex(0) is the first root node, which is treated as fixed:
                    // selecting it sets BlIsTreeView.
                    if (BookmarkItemsList.ItemContainerGenerator.ContainerFromIndex(0).Equals((TreeViewItem)((TreeView)sender).SelectedItem) == true)
                    {
                        BlIsTreeView = true;
                    }
                    else
                    {
                        BlIsTreeView = false;
                        TreeViewItemSelected = (TreeViewItem)((TreeView)sender).SelectedItem;

                        // A node whose Parent is the TreeView is a root node; otherwise its parent
                        // node is kept for add and delete.
                        if (((TreeViewItem)((TreeView)sender).SelectedItem).Parent is TreeView)
                        {
                            BlParentIsTreeView = true;
                        }
                        else
                        {
                            if (sender is TreeView)
                            {
                                if (((TreeViewItem)((TreeView)sender).SelectedItem).Parent != null)
                                {
                                    TreeViewItemParent = (TreeViewItem)((TreeViewItem)((TreeView)sender).SelectedItem).Parent;
                                    BlParentIsTreeView = false;
                                }
                            }



                        }
                    }
                }
                catch (Exception)
                { }
            }
            catch (Exception)
            {
                // The node could not be resolved, so the flags of an earlier node are not kept:
                // add, edit and delete change nothing until another node is selected.
                BlIsTreeView = true;
            }
        }

        /// <summary>
        /// The dialog opens in edit mode with the current header; the node and the plug-in's entry
        /// get the new text.
        /// </summary>
        private void btEditBookmark_Click(object sender, RoutedEventArgs e)
        {
            if (BookmarkItemsList.SelectedValue == null)
            {
                return;
            }
            string strTIVSelected = BookmarkItemsList.SelectedValue.ToString();
            strTIVSelected = strTIVSelected.Substring(strTIVSelected.IndexOf("Header") + 7, strTIVSelected.IndexOf("Items") - strTIVSelected.IndexOf("Header") - 7);

            string strTotalPageNumber = lbTotalPageNo.Text;
            bool blIsEditMode = true;
            BookmarkHeader w = new BookmarkHeader(strTotalPageNumber, blIsEditMode, strTIVSelected);
            if (w.ShowDialog() == true)
            {
                string strHeader = w.StrHeader;


                if (BlIsTreeView == true)
                {

                }
                else
                {
                    TreeViewItemSelected.Header = strHeader;
                    _readerControl.UpdateBookmark(_selectionChangedArgs, strTIVSelected, strHeader);

                }
            }
        }

        /// <summary>
        /// Same capture as btNote_MouseEnter, for the translate button.
        /// </summary>
        private void btTranslate_MouseEnter(object sender, MouseEventArgs e)
        {
            if (_readerControl != null)
            {
                if (".pdf".Equals(_checkFileType))
                {
                    _readerControl.PressKeys();
                    strSelectedTextGlobal = _readerControl.GetSelectedText();
                }
                else
                {
                    strSelectedTextGlobal = _readerControl.GetSelectedText();
                }
            }
        }

        /// <summary>
        /// Opens the Blank window without blocking for the one selected note; other selection
        /// counts do nothing.
        /// </summary>
        private void HandleDoubleClick(Object sender, MouseButtonEventArgs e)
        {
            if (this.NoteWordListView.SelectedItems.Count == 1)
            {
                Note note = (Note)this.NoteWordListView.SelectedItem;
                CapstoneProjectAEReader.GUIs.Others.Blank win = new CapstoneProjectAEReader.GUIs.Others.Blank(note, _ebook.Id, _dao.Dto, this);
                win.Show();
            }
        }

        /// <summary>
        /// Confirmation is asked first; then the note's detail for this book is deleted, not the
        /// note itself, and the list rebinds.
        /// </summary>
        private void HandleBtDelNote(object sender, RoutedEventArgs e)
        {
            MessageBoxResult msgResult = Utilities.ShowConfirmationMesBox(ResourceReader.GetResourceContent(DeleteNoteDetailConfirmation));
            if (MessageBoxResult.OK == msgResult)
            {
                if (this.NoteWordListView.SelectedItems.Count > 0)
                {
                    Note note = (Note)this.NoteWordListView.SelectedItem;
                    NoteDetail noteDetail = _dao.GetNoteDetail(note.NoteId, _ebook.Id);
                    _dao.DeleteNoteDetail(noteDetail);
                    RebindData();
                }
                else
                {
                    Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(SelectNoteWarn));
                }
            }
        }

        /// <summary>
        /// Any parse failure of either box (empty, not a number, too large) gives the same warning.
        /// Example: with 120 pages, "0" and "121" warn, "45" goes to page 45.
        /// </summary>
        private void btGotoPage_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                int i = int.Parse(this.txtPageNo.Text);
                if (i < 1 || i > int.Parse(this.lbTotalPageNo.Text))
                {
                    Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(InvalidPageNo));
                }
                else
                {
                    _readerControl.GoToPage(i);
                    intCurrentPageNumber = i; CurrentPage.Content = intCurrentPageNumber.ToString();
                }
            }
            catch (Exception)
            {
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(InvalidPageNo));
            }
        }

        /// <summary>
        /// Same capture as btNote_MouseEnter, for the add-bookmark button.
        /// </summary>
        private void btAddBookmark_MouseEnter(object sender, MouseEventArgs e)
        {
            if (_readerControl != null)
            {
                if (".pdf".Equals(_checkFileType))
                {
                    _readerControl.PressKeys();
                    strSelectedTextGlobal = _readerControl.GetSelectedText();
                }
                else
                {
                    strSelectedTextGlobal = _readerControl.GetSelectedText();
                }
            }
        }

        /// <summary>
        /// Captures the selection only for PDF; other formats keep the last captured text.
        /// </summary>
        private void toolBar_MouseEnter(object sender, MouseEventArgs e)
        {
            if (_readerControl != null)
            {
                if (".pdf".Equals(_checkFileType))
                {
                    if (_readerControl != null)
                    {
                        _readerControl.PressKeys();
                        strSelectedTextGlobal = _readerControl.GetSelectedText();
                    }
                    else
                    {
                        strSelectedTextGlobal = _readerControl.GetSelectedText();
                    }
                }
            }
        }

        /// <summary>
        /// Same capture as btNote_MouseEnter, when the mouse enters the status bar.
        /// </summary>
        private void statusbar_MouseEnter(object sender, MouseEventArgs e)
        {
            if (_readerControl != null)
            {
                if (".pdf".Equals(_checkFileType))
                {
                    _readerControl.PressKeys();
                    strSelectedTextGlobal = _readerControl.GetSelectedText();
                }
                else
                {
                    strSelectedTextGlobal = _readerControl.GetSelectedText();
                }
            }
        }

        /// <summary>
        /// Same capture as btNote_MouseEnter, when the mouse enters the panel.
        /// </summary>
        private void panel_MouseEnter(object sender, MouseEventArgs e)
        {
            if (_readerControl != null)
            {
                if (".pdf".Equals(_checkFileType))
                {
                    _readerControl.PressKeys();
                    strSelectedTextGlobal = _readerControl.GetSelectedText();
                }
                else
                {
                    strSelectedTextGlobal = _readerControl.GetSelectedText();
                }
            }
        }

        /// <summary>
        /// Opens the Blank window for exactly one selected note; with none selected it warns, and
        /// with more than one it does nothing.
        /// </summary>
        private void HandleBtEditNote(object sender, RoutedEventArgs e)
        {
            if (this.NoteWordListView.SelectedItems.Count == 1)
            {
                Note note = (Note)this.NoteWordListView.SelectedItem;
                CapstoneProjectAEReader.GUIs.Others.Blank win = new CapstoneProjectAEReader.GUIs.Others.Blank(note, _ebook.Id, _dao.Dto, this);
                win.Show();
            }
            else if (this.NoteWordListView.SelectedItems.Count == 0)
            {
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(SelectNoteWarn));
            }
        }

        /// <summary>
        /// Goes to the page stored in this book's detail for the selected note; with none selected
        /// it warns, and with more than one it does nothing.
        /// </summary>
        private void HandleBtGoto(object sender, RoutedEventArgs e)
        {
            if (this.NoteWordListView.SelectedItems.Count == 1)
            {
                Note note = (Note)this.NoteWordListView.SelectedItem;
                NoteDetail noteDetail = _dao.GetNoteDetail(note.NoteId, _ebook.Id);
                _readerControl.GoToPage(noteDetail.PageNumber);
            }
            else if (this.NoteWordListView.SelectedItems.Count == 0)
            {
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(SelectNoteWarn));
            }
        }

        /// <summary>
        /// Stops the timer if it still exists; for PDF it was already stopped and set to null once
        /// loading finished.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            
            if (ReaderDispatcher != null)
            {
                ReaderDispatcher.Stop();
                ReaderDispatcher = null;
            }
        }
    }
}
