/*
 * Runs the library screen. The left side shows a tree of ebook groups, each listing its books, and
 * a recent-read list. The center shows a list of ebooks filtered by the selected group or by a
 * search. Every list is built from the DTO held by `_dao`. Top-level tree nodes keep a
 * "name(count)" header, and the handlers get the group name back by cutting at '('. When the
 * selection is a book row instead, the cast fails and the catch branch uses the row's Parent.
 * `_ebookGroup` remembers the last group clicked, and later refreshes of the center list use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Microsoft.Win32;
using CapstoneProjectAEReader.GUIs.Others;
using System.IO;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.GUIs;
using CapstoneProjectAEReader.GUIs.LibraryGUI;
using CapstoneProjectAEReader.Business.Others;
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.Common;
using CapstoneProjectAEReader.Entities.Models;
using StringParser;

namespace CapstoneProjectAEReader.GUIs.LibraryGUI
{
    /// <summary>
    /// Interaction logic for LocalLibrary.xaml
    /// </summary>
    public partial class LocalLibrary : UserControl
    {

        #region Constants

        /// <summary>
        /// Resource keys, not display text: each one is passed to ResourceReader.GetResourceContent
        /// to get the string for the current language.
        /// </summary>
        private const string Search = "search";
        private const string Sort = "sort";
        private const string AddGroup = "addGroup";
        private const string DeleteGroup = "deleteGroup";
        private const string AddEbook = "addEbook";
        private const string DeleteEbook = "deleteEbook";
        private const string UpdateEbook = "editEbook";

        //left sidebar
        private const string Group = "group";
        private const string RecentRead = "recentRead";

        //right sidebar
        private const string Alphabet = "alphabet";
        private const string DateTimeLb = "datetime";

        //center sidebar
        private const string BookList = "bookList";

        private const string TitleOrder = "titleOrder";
        private const string AuthorOrder = "authorOrder";
        private const string DateOrder = "dateOrder";
        private const string InvalidDateTime = "invalidDateTime";
        private const string SelectGroupWarn = "selectGroupWarn";
        private const string EditGroup = "editGroup";
        private const string SelectEbookWarn = "selectEbookWarn";
        private const string ExportEbook = "exportEbook";
        private const string ExportSuccess = "exportSuccess";
        /// <summary>
        /// Key of the error shown when a recent-read entry's file no longer exists on disk.
        /// </summary>
        private const string DeletedEbook = "ebookInvalidPath";
        private const string EbookExisted = "ebookExisted";
        private const string DeleteGroupConfirmation = "deleteGroupConfirmation";
        private const string DeleteEbookConfirmation = "deleteEbookDetailConfirmation";
        /// <summary>
        /// Its resource text is used as a format string, with the ebook title as argument {0}, for
        /// the "opening" message.
        /// </summary>
        private const string OpenEbook = "statusOpenind";
        /// <summary>
        /// Name of the DataTemplate resource looked up with FindResource to render the book rows
        /// under each group node.
        /// </summary>
        private const string GroupItemTemplate = "GroupItemTemplate";
        /// <summary>
        /// Pack URI of the category icon drawn beside every group node in the tree.
        /// </summary>
        private const string BookCategoryUri = "pack://application:,,,/GUIs/LibraryGUI/Image/BookCategory.png";

        //icons
        private const string NullCircle = "Image/NULLCircle.png";
        private const string PdfCircle = "Image/PDFCircle.png";
        private const string EpubCircle = "Image/EPUBCircle.png";
        private const string FileIcon = "Image/file.png";
        private const string PdfIcon = "Image/PDF.png";
        private const string EpubIcon = "Image/ePUB.png";

        /// <summary>
        /// Keys for the recent-read context menu items and for the warning that a group cannot be
        /// deleted.
        /// </summary>
        private const string RemoveFromList = "removeFromList";
        private const string OpenNewEbook = "openFileButton";
        private const string CannotDeleteGroup = "notDeleteGroup";
        #endregion
        #region Private Properties
        /// <summary>
        /// Built in the constructor from the shared DTO; its Dto property is the source of every
        /// list on this screen.
        /// </summary>
        private DAO _dao;
        /// <summary>
        /// Used to open an ebook with OpenNewEbook when the user double-clicks or chooses Open.
        /// </summary>
        private MainWindow _mainWindow;
        /// <summary>
        /// Last group selected in the tree, or the parent group of the selected book row. It is
        /// null until the first selection. GetCheckedItem and the refresh after an edit or removal
        /// read it.
        /// </summary>
        private EbookGroup _ebookGroup;
        /// <summary>
        /// Top-level group node. Header holds a StackPanel of icon plus label, so the plain
        /// "name(count)" text is also kept in ItemHeader for handlers to parse.
        /// </summary>
        private class NewTreeViewItem : TreeViewItem
        {
            public string ItemHeader;
            private Image _image = null;
            private Label _label = null;
            public NewTreeViewItem(string header)
            {
                var stackpanel = new StackPanel();
                stackpanel.Orientation = Orientation.Horizontal;

                ItemHeader = header;
                _image = new Image();
                // Each node loads its own BitmapImage from the pack URI at a fixed 24x24 size.
                _image.Source = new BitmapImage(new Uri(BookCategoryUri));
                _image.VerticalAlignment = VerticalAlignment.Center;
                _image.Height = 24;
                _image.Width = 24;
                stackpanel.Children.Add(_image);
                _label = new Label();
                _label.Content = header;
                _label.FontSize = 15;
                _label.Margin = new Thickness(2, 0, 0, 0);
                _label.FontWeight = FontWeights.SemiBold;
                _label.VerticalAlignment = VerticalAlignment.Center;
                stackpanel.Children.Add(_label);
                Header = stackpanel;
            }
        }
        #endregion
        /// <summary>
        /// Binds the control to the given DTO and main window, then fills labels, the group tree
        /// and the recent-read list.
        /// </summary>
        public LocalLibrary(DTO dto, MainWindow mainWindow)
        {
            _dao = new DAO(dto);
            _mainWindow = mainWindow;

            // Must run before the calls below, because they use named controls that exist only
            // after InitializeComponent.
            InitializeComponent();

            ReloadFormLanguage();

            RebindGroupData();
            RebindRecentReadData();
        }
        /// <summary>
        /// Reads every caption again from the resources, so it can be called again after a language
        /// change to relabel the whole control.
        /// </summary>
        public void ReloadFormLanguage()
        {
            //left sidebar
            lbSearch.Content = ResourceReader.GetResourceContent(Search);

            lbGroup.Content = ResourceReader.GetResourceContent(Group);
            lbAddGroup.Content = ResourceReader.GetResourceContent(AddGroup);
            lbDeleteGroup.Content = ResourceReader.GetResourceContent(DeleteGroup);

            lbRecentRead.Content = ResourceReader.GetResourceContent(RecentRead);

            //center sidebar
            lbBookList.Content = ResourceReader.GetResourceContent(BookList);
            lbAddBook.Content = ResourceReader.GetResourceContent(AddEbook);
            lbEditBook.Content = ResourceReader.GetResourceContent(UpdateEbook);
            lbDeleteBook.Content = ResourceReader.GetResourceContent(DeleteEbook);
            lbExportBook.Content = ResourceReader.GetResourceContent(ExportEbook);

            //ComboBox
            var cbItems = new List<ComboBoxItem>();
            var item = new ComboBoxItem();
            item.Content = ResourceReader.GetResourceContent(TitleOrder);
            cbItems.Add(item);
            item = new ComboBoxItem();
            item.Content = ResourceReader.GetResourceContent(AuthorOrder);
            cbItems.Add(item);
            item = new ComboBoxItem();
            item.Content = ResourceReader.GetResourceContent(DateOrder);
            cbItems.Add(item);

            cbSearch.ItemsSource = cbItems;
            // Index 0 is the title item, so a search by title is the default after every reload.
            cbSearch.SelectedIndex = 0;

            lbEditGroup.Content = ResourceReader.GetResourceContent(EditGroup);

            //Context menu
            ContextMenu recentReadMenu = this.Resources["RecentReadContextMenu"] as ContextMenu;
            MenuItem menuItem = recentReadMenu.Items[0] as MenuItem;
            menuItem.Header = ResourceReader.GetResourceContent(OpenNewEbook);
            menuItem = recentReadMenu.Items[1] as MenuItem;
            menuItem.Header = ResourceReader.GetResourceContent(RemoveFromList);

            ContextMenu groupMenu = this.Resources["GroupContextMenu"] as ContextMenu;
            menuItem = groupMenu.Items[0] as MenuItem;
            menuItem.Header = ResourceReader.GetResourceContent(EditGroup);
            menuItem = groupMenu.Items[1] as MenuItem;
            menuItem.Header = ResourceReader.GetResourceContent(DeleteGroup);

        }

        /// <summary>
        /// Shows the union of ebooks that belong to any of the given groups. With groups A and B
        /// and a book tagged ["A","B"], the book is added on A and the inner loop breaks, so it
        /// appears once. An empty group list leaves the center list empty.
        /// </summary>
        public void RebindBookListData(List<EbookGroup> groups)
        {
            // Cleared first, so the list is blank when no group is passed rather than keeping old
            // results.
            listBook.ItemsSource = null;
            if (groups.Count != 0)
            {
                var list = new List<Ebook>();
                foreach (var item in _dao.Dto.Ebooks)
                {
                    foreach (var group in item.Group)
                    {
                        // Contains keeps a book out of the list if the same object was already
                        // added.
                        if (groups.Any(e => e.Groupname == group)) { if (!list.Contains(item)) list.Add(item); break; }
                    }
                }
                listBook.ItemsSource = TransformEbook(list);
            }
        }
        /// <summary>
        /// Rebuilds the tree from scratch, one node per group. For example, a group "Novels" with 3
        /// members gets the header "Novels(3)", which the handlers later split back to "Novels".
        /// </summary>
        public void RebindGroupData()
        {
            GroupTreeView.Items.Clear();
            foreach (var item in _dao.Dto.EbookGroup)
            {
                var header = String.Format("{0}({1})", item.Groupname, _dao.CountMembers(item));
                var groupItem = new NewTreeViewItem(header);
                // Child rows come from the group's ebooks, wrapped so each row knows its parent
                // group.
                groupItem.ItemsSource = TransformBookInGroup(_dao.GetEbookOfGroup(item), item);
                groupItem.ItemTemplate = this.FindResource(GroupItemTemplate) as DataTemplate;
                GroupTreeView.Items.Add(groupItem);
            }
        }
        /// <summary>
        /// Wraps each ebook as a tree row. The icon is chosen by exact, case-sensitive match on
        /// Type: ".pdf" or ".epub" get their circle, and any other value, such as ".PDF", gets the
        /// null circle.
        /// </summary>
        List<BookInGroup> TransformBookInGroup(List<Ebook> source, EbookGroup group)
        {
            var result = new List<BookInGroup>();
            foreach (var item in source)
            {
                var model = new BookInGroup();
                // Parent lets row handlers find the group of a clicked book without parsing a
                // header.
                model.Parent = group;
                model.Source = item;
                model.BookName = item.Title;
                model.FileType = NullCircle;
                if (item.Type == ".pdf") { model.FileType = PdfCircle; }
                else if (item.Type == ".epub") { model.FileType = EpubCircle; }
                result.Add(model);
            }
            return result;
        }
        /// <summary>
        /// ItemsSource is reset to null first so the view rebuilds from the recent-read list, even
        /// if the same list object is assigned again.
        /// </summary>
        public void RebindRecentReadData()
        {
            tvRecentRead.ItemsSource = null;
            tvRecentRead.ItemsSource = TransformEbook(this._dao.Dto.SettingDetail.RecentRead);
        }

        /// <summary>
        /// Opens the group dialog for a new group and rebuilds the tree only when the dialog
        /// returns true.
        /// </summary>
        private void HandleAddEbookGroup(object sender, RoutedEventArgs e)
        {
            AddItems groupSetupItem = new AddItems(_dao.Dto);
            if (groupSetupItem.ShowDialog() == true)
            {
                RebindGroupData();
            }
        }

        /// <summary>
        /// A double-click on a group node only records that group. On a book row, the cast to
        /// NewTreeViewItem throws, and the catch branch records the row's parent and opens the
        /// book.
        /// </summary>
        private void HandleDoubleClickGroup(object sender, RoutedEventArgs e)
        {
            if (GroupTreeView.SelectedItem != null)
            {
                try
                {
                    var item = (NewTreeViewItem)((TreeView)sender).SelectedItem;
                    string selectedGroup = item.ItemHeader.Split('(')[0];
                    _ebookGroup = _dao.SelectEbookGroup(selectedGroup);
                }
                catch (Exception)
                {
                    var item = (BookInGroup)((TreeView)sender).SelectedItem;
                    _ebookGroup = item.Parent;
                    // The message window stays visible while OpenNewEbook runs and is closed as
                    // soon as the call returns.
                    Message msg = new Message(string.Format(ResourceReader.GetResourceContent(OpenEbook), item.Source.Title));
                    msg.Show();
                    this._mainWindow.OpenNewEbook(item.Source.Path, 0);
                    msg.Close();
                }
            }
        }
        /// <summary>
        /// Opens the book of the selected tree row at position 0. It casts the selection directly
        /// to BookInGroup, so it only works when a book row is selected.
        /// </summary>
        private void HandleOpenEbookInGroup(object sender, RoutedEventArgs e)
        {
            if (GroupTreeView.SelectedItem != null)
            {
                var item = (BookInGroup)GroupTreeView.SelectedItem;
                _ebookGroup = item.Parent;

                Message msg = new Message(string.Format(ResourceReader.GetResourceContent(OpenEbook), item.Source.Title));
                msg.Show();
                this._mainWindow.OpenNewEbook(item.Source.Path, 0);
                msg.Close();
            }
        }
        /// <summary>
        /// Takes the selected book out of its parent group only, then rebuilds the tree so counts
        /// update and refreshes the center list for that group.
        /// </summary>
        private void HandleRemoveEbookInGroup(object sender, RoutedEventArgs e)
        {
            if (GroupTreeView.SelectedItem != null)
            {
                var item = (BookInGroup)GroupTreeView.SelectedItem;
                _ebookGroup = item.Parent;

                _dao.RemoveGroupOfEbook(item.Source, _ebookGroup);
                RebindGroupData();
                RebindBookListData(new List<EbookGroup>() { _ebookGroup });
            }
        }
        /// <summary>
        /// Asks for confirmation, finds the group from either a node or a book row, and deletes it.
        /// The group named "UnGroup" is refused with a warning. The tree is rebuilt in both cases.
        /// </summary>
        private void HandleDeleteEbookGroup(object sender, RoutedEventArgs e)
        {
            if (GroupTreeView.SelectedItem != null)
            {
                if (MessageBoxResult.OK == Utilities.ShowConfirmationMesBox(ResourceReader.GetResourceContent(DeleteGroupConfirmation)))
                {
                    EbookGroup selectedGroup;
                    try
                    {
                        var item = (NewTreeViewItem)GroupTreeView.SelectedItem;
                        var readableText = item.ItemHeader.Split('(')[0];
                        selectedGroup = _dao.SelectEbookGroup(readableText);
                    }
                    catch (Exception)
                    {
                        var item = (BookInGroup)GroupTreeView.SelectedItem;
                        selectedGroup = item.Parent;
                    }
                    if (selectedGroup.Groupname != "UnGroup")
                    {
                        _dao.DeleteEbookGroup(selectedGroup);
                    }
                    else
                    {
                        Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(CannotDeleteGroup));
                    }
                    RebindGroupData();
                }
            }
            else
            {
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(SelectGroupWarn));
            }
        }

        /// <summary>
        /// Opens a recent-read entry only if its file still exists. A path that has been moved or
        /// deleted since it was last read shows an error.
        /// </summary>
        private void HandleDbMouseClickTvRecentRead(object sender, RoutedEventArgs e)
        {
            if (tvRecentRead.SelectedItem != null)
            {
                var item = (EbookForDisplay)tvRecentRead.SelectedItem;
                if (File.Exists(item.Ebook.Path))
                {
                    Message msg = new Message(string.Format(ResourceReader.GetResourceContent(OpenEbook), item.Title));
                    msg.Show();
                    this._mainWindow.OpenNewEbook(item.Ebook.Path, 0);
                    msg.Close();
                }
                else
                {
                    Utilities.ShowErrorMesBox(ResourceReader.GetResourceContent(DeletedEbook));
                }
            }
        }
        /// <summary>
        /// Removes the selected entry through the DAO and rebinds, so the list shows the updated
        /// recent-read setting.
        /// </summary>
        private void HandleRemoveRecentReadItem(object sender, RoutedEventArgs e)
        {
            if (tvRecentRead.SelectedItem != null)
            {
                var item = (EbookForDisplay)tvRecentRead.SelectedItem;
                _dao.RemoveRecentReadItem(item.Ebook);
                RebindRecentReadData();
            }
        }

        /// <summary>
        /// Runs only when exactly one book is selected. The details of that book are written with
        /// CreateMsWord to whatever file name the save dialog returns, whatever filter was chosen.
        /// </summary>
        private void HandleBtExportBook(object sender, RoutedEventArgs e)
        {
            if (listBook.SelectedItems.Count == 1)
            {
                var item = (EbookForDisplay)listBook.SelectedItem;

                var ebookExporter = new EbookDetailExporter(_dao.Dto);
                var saveFileDialog = new SaveFileDialog
                {
                    Filter = "doc|*.doc | docx|*.docx |pdf files (*.pdf) |*.pdf| All Files |*.*"
                };
                if (saveFileDialog.ShowDialog() == true)
                {
                    ebookExporter.CreateMsWord(_dao, item.Ebook.Id, saveFileDialog.FileName);
                    Utilities.ShowSuccessfulMesbox(ResourceReader.GetResourceContent(ExportSuccess));
                }

            }
        }
        /// <summary>
        /// Opens the group dialog in edit mode for the group found from a node or a book row. After
        /// a save, the center list is refreshed for `_ebookGroup`, the last clicked group, which
        /// may differ from the edited one.
        /// </summary>
        private void HandleEditEbookGroup(object sender, RoutedEventArgs e)
        {
            if (GroupTreeView.SelectedItem != null)
            {
                EbookGroup selectedGroup;
                try
                {
                    var item = (NewTreeViewItem)GroupTreeView.SelectedItem;
                    var readableText = item.ItemHeader.Split('(')[0];
                    selectedGroup = _dao.SelectEbookGroup(readableText);
                }
                catch (Exception)
                {
                    var item = (BookInGroup)GroupTreeView.SelectedItem;
                    selectedGroup = item.Parent;
                }
                AddItems editItem = new AddItems(_dao.Dto, selectedGroup);
                if (editItem.ShowDialog() == true)
                {
                    RebindGroupData();
                    RebindBookListData(new List<EbookGroup>() { _ebookGroup });
                }
            }
            else
            {
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(SelectGroupWarn));
            }
        }

        /// <summary>
        /// Returns a list with zero or one group: the last selected group, if any.
        /// </summary>
        public List<EbookGroup> GetCheckedItem()
        {
            var result = new List<EbookGroup>();
            if (_ebookGroup != null) { result.Add(_ebookGroup); }
            return result;
        }

        /// <summary>
        /// Exposes the root grid of this control to callers.
        /// </summary>
        public Grid GetLibraryTab()
        {
            return LibraryGrid;
        }

        /// <summary>
        /// The search mode is chosen by comparing the selected combo text with the current resource
        /// strings. Title and author searches pass the trimmed text, even if it is empty. A date
        /// search runs only if DateTime.TryParse accepts the text under the current culture.
        /// Otherwise a warning is shown and the list keeps its old contents.
        /// </summary>
        private void HandleBtSearch(object sender, RoutedEventArgs e)
        {
            var txt = txtSearch.Text.Trim();
            var includeByComboBox = (ComboBoxItem)cbSearch.SelectedItem;
            List<Ebook> result;
            if (includeByComboBox.Content.Equals(ResourceReader.GetResourceContent(AuthorOrder)))
            {
                result = _dao.SearchEbookByAuthor(txt);
                listBook.ItemsSource = TransformEbook(result);
            }
            if (includeByComboBox.Content.Equals(ResourceReader.GetResourceContent(TitleOrder)))
            {
                result = _dao.SearchEbookByTitle(txt);
                listBook.ItemsSource = TransformEbook(result);
            }
            if (includeByComboBox.Content.Equals(ResourceReader.GetResourceContent(DateOrder)))
            {
                DateTime datetime;
                if (DateTime.TryParse(txt, out datetime))
                {
                    result = _dao.SearchEbookByDate(datetime);
                    listBook.ItemsSource = TransformEbook(result);
                }
                else
                {
                    Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(InvalidDateTime));
                }

            }
        }

        /// <summary>
        /// Opens the single selected book from the center list. With zero or several books
        /// selected, nothing happens.
        /// </summary>
        private void HandleDoubleClick(object sender, RoutedEventArgs e)
        {
            if (listBook.SelectedItems.Count == 1)
            {
                var item = (EbookForDisplay)listBook.SelectedItem;
                Message msg = new Message(string.Format(ResourceReader.GetResourceContent(OpenEbook), item.Title));
                msg.Show();
                this._mainWindow.OpenNewEbook(item.Ebook.Path, 0);
                msg.Close();
            }
        }

        /// <summary>
        /// Deletes the one selected book after confirmation, then refreshes the center list for the
        /// last selected group. If no group was selected yet, GetCheckedItem is empty and the list
        /// is left blank.
        /// </summary>
        private void HandleBtDeleteEbook(object sender, RoutedEventArgs e)
        {
            if (listBook.SelectedItems.Count == 1)
            {
                if (MessageBoxResult.OK == Utilities.ShowConfirmationMesBox(ResourceReader.GetResourceContent(DeleteEbookConfirmation)))
                {
                    var item = (EbookForDisplay)listBook.SelectedItem;
                    _dao.DeleteEbook(item.Ebook);
                    var checkedItems = GetCheckedItem();
                    RebindBookListData(checkedItems);
                }
            }
            else
            {
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(SelectEbookWarn));
            }
        }

        /// <summary>
        /// Shows the detail editor for the one selected book inside the control's dialog presenter,
        /// titled with the book title. This control is passed along to the editor.
        /// </summary>
        private void HandleEditEbookDetail(object sender, RoutedEventArgs e)
        {
            if (listBook.SelectedItems.Count == 1)
            {
                var ebookDisplay = (EbookForDisplay)listBook.SelectedItem;

                var update = ebookDisplay.Ebook;
                listBoxDialogPresenter.Show(new BookInformation(_dao.Dto, update, this), update.Title);
            }
            else
            {
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(SelectEbookWarn));
            }
        }

        /// <summary>
        /// Wraps ebooks for the center and recent-read lists, keeping the original Ebook for
        /// handlers. The icon is chosen by exact Type match like TransformBookInGroup, with the
        /// generic file icon as fallback.
        /// </summary>
        private List<EbookForDisplay> TransformEbook(List<Ebook> listEbook)
        {
            var result = new List<EbookForDisplay>();
            foreach (var item in listEbook)
            {
                var ebook = new EbookForDisplay();
                ebook.FileType = FileIcon;
                if (item.Type == ".pdf") { ebook.FileType = PdfIcon; }
                else if (item.Type == ".epub") { ebook.FileType = EpubIcon; }
                ebook.Title = item.Title;
                ebook.Author = item.Author;
                ebook.GroupInText = item.GroupInText;
                ebook.Ebook = item;
                result.Add(ebook);
            }
            return result;
        }

        /// <summary>
        /// Opens the detail editor with no ebook, in the same presenter used for editing.
        /// </summary>
        private void HandleBtAddBook(object sender, RoutedEventArgs e)
        {
            listBoxDialogPresenter.Show(new BookInformation(_dao.Dto, this));
        }

        /// <summary>
        /// Runs on every tree selection change and shows the matching books in the center list. A
        /// group node is resolved by its parsed name. A book row falls into the catch branch and
        /// uses its parent group. Both paths update `_ebookGroup`.
        /// </summary>
        private void HandleGroupClick(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (GroupTreeView.SelectedItem != null)
            {
                // The null check above skips events where nothing is selected.
                try
                {
                    var item = (NewTreeViewItem)((TreeView)sender).SelectedItem;

                    var listGroup = new List<EbookGroup>();
                    string selectedGroup = item.ItemHeader.Split('(')[0];
                    _ebookGroup = _dao.SelectEbookGroup(selectedGroup);
                    listGroup.Add(_ebookGroup);
                    RebindBookListData(listGroup);
                }
                catch (Exception)
                {
                    var item = (BookInGroup)((TreeView)sender).SelectedItem;

                    var listGroup = new List<EbookGroup>();
                    _ebookGroup = item.Parent;
                    listGroup.Add(item.Parent);
                    RebindBookListData(listGroup);
                }

            }
        }

        private void listBook_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
