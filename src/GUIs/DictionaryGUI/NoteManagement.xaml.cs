using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using System.ComponentModel;
using CapstoneProjectAEReader.Common.Utility;
using System.Windows.Documents;
using CapstoneProjectAEReader.GUIs.LibraryGUI;

namespace CapstoneProjectAEReader.GUIs.DictionaryGUI
{
    /// <summary>
    /// Phần này là Form Note Management
    /// </summary>
    public partial class NoteManagement : UserControl
    {
        //Resource key
        private const string NoteFormTitle = "noteFormTitle";
        private const string NoteList = "noteList";
        private const string NoteDetailList = "noteDetailList";
        private const string NoteDetail = "noteDetail";
        private const string BtDeleteNoteDetail = "deleteNoteDetail";
        private const string BtDeleteNote = "deleteNote";
        private const string BtApply = "applyButton";
        private const string BtEdit = "edit";
        private const string Ebook = "ebook";
        private const string Date = "datetime";
        private const string Description = "description";
        private const string DeleteNoteConf = "deleteNoteConfirmation";
        private const string DeleteNoteDetailConf = "deleteNoteDetailConfirmation";
        /// <summary>
        /// This text is used as a format string; its {0} receives the title of the book being
        /// opened.
        /// </summary>
        private const string OpenEbook = "statusOpenind";
        private const string DeleteNoteDetail = "deleteNoteDetail";
        private const string EditNoteDetail = "editNoteDetail";
        private const string GoToNoteDetail = "gotoNoteDetail";
        private const string DeleteNote = "deleteNote";

        //Cho việc truy cập vào cơ sở dữ liệu
        private DAO _dao;

        //Ghi nhận đang chọn Note nào
        private Note _selectedNote;

        //Ghi nhận các Note Detail của Note đang chọn
        private List<NoteDetail> _noteDetails;

        //Ghi nhận Note Detail đang chọn
        private NoteDetail _selectedNoteDetail;

        //Để giao tiếp ngược trở lại Main Window
        private MainWindow _parent;

        public NoteManagement(DTO dto, MainWindow parent)
        {
            _parent = parent;
            // The named controls and the context menu resources only exist after this call, so the
            // language and list setup below must follow it.
            InitializeComponent();

            //Constructor của DAO
            _dao = new DAO(dto);

            //Load language từ file resource
            ReloadFormLanguage();

            //Hiển thị tất cả Note lên ListView
            RebindNoteList(_dao.Dto.Note);
        }

        /// <summary>
        /// Phương thức này để Load language từ file resource
        /// </summary>
        public void ReloadFormLanguage()
        {
            //General Control
            lbNoteFormTitle.Content = ResourceReader.GetResourceContent(NoteFormTitle);
            lbNoteList.Content = ResourceReader.GetResourceContent(NoteList);
            lbNoteDetails.Content = ResourceReader.GetResourceContent(NoteDetailList);
            lbNoteDetail.Content = ResourceReader.GetResourceContent(NoteDetail);

            lbDelete.Content = ResourceReader.GetResourceContent(BtDeleteNoteDetail);
            lbApply.Content = ResourceReader.GetResourceContent(BtApply);
            lbEdit.Content = ResourceReader.GetResourceContent(BtEdit);
            lbDeleteNote.Content = ResourceReader.GetResourceContent(BtDeleteNote);
            columnEbookTitle.Header = ResourceReader.GetResourceContent(Ebook);
            columnDate.Header = ResourceReader.GetResourceContent(Date);
            columnDescription.Header = ResourceReader.GetResourceContent(Description);


            //Context Menu of NoteDetail
            ContextMenu detailCtnmnu = (ContextMenu)Resources["NoteDetailContextMenu"];
            // Menu items are taken by position, so this order must match the XAML: go to, edit,
            // delete.
            MenuItem menui = (MenuItem)detailCtnmnu.Items[0];
            menui.Header = ResourceReader.GetResourceContent(GoToNoteDetail);
            menui = (MenuItem)detailCtnmnu.Items[1];
            menui.Header = ResourceReader.GetResourceContent(EditNoteDetail);
            menui = (MenuItem)detailCtnmnu.Items[2];
            menui.Header = ResourceReader.GetResourceContent(BtDeleteNoteDetail);

            //Context Menu of Note
            ContextMenu noteCtnmnu = (ContextMenu)Resources["NoteContextMenu"];
            menui = (MenuItem)noteCtnmnu.Items[0];
            menui.Header = ResourceReader.GetResourceContent(BtDeleteNote);
        }

        /// <summary>
        /// Lựa chọn lại ItemSource giúp cập nhật lại giao diện
        /// </summary>
        public void RebindNoteList(List<Note> temp)
        {
            // Assigning the same List instance again would not change the property, so the view
            // would not re-read it; clearing it first forces a refresh.
            NoteListView.ItemsSource = null;
            NoteListView.ItemsSource = temp;
        }

        /// <summary>
        /// Lựa chọn lại ItemSource giúp cập nhật lại giao diện
        /// </summary>
        private void RebindNoteDetails(List<NoteDetail> noteDetails)
        {
            NoteDetailListView.ItemsSource = null;
            NoteDetailListView.ItemsSource = TransformNoteDetail(noteDetails);
        }

        /// <summary>
        /// Lựa chọn lại ItemSource giúp cập nhật lại nội dung của Note Detail 
        /// khi người dùng bấm vào một note detail trong List Note  Detail
        /// </summary>
        private void RebindNoteDetail(NoteDetail temp)
        {
            //Note đang chọn
            Note selectedNote = _dao.GetNoteById(temp.Noteid);

            //Điền giá trị vào các control
            txtNotedWord.Text = selectedNote.NoteContent;
            txtTitle.Text = _dao.GetEbookById(temp.Bookid).Title;
            txtDate.Text = temp.Createdate;

            FlowDocument flowdoc = new FlowDocument();
            flowdoc.Blocks.Add(new Paragraph(new Run(temp.Description)));
            //Add(Sử dụng hàm Paragraph rồi đưa vào block) FlowDocuments
            txtDescription.Document = flowdoc;
            txtPageNo.Text = temp.PageNumber.ToString();
        }

        /// <summary>
        /// Lựa chọn giá trị ban đầu cho Note Detail
        /// </summary>
        private void SetBlankNoteDetail()
        {
            txtNotedWord.Text = "";
            txtTitle.Text = "";
            txtDate.Text = "";
            FlowDocument flowdoc = new FlowDocument();

            txtDescription.Document = flowdoc;
            txtPageNo.Text = "";
        }

        /// <summary>
        /// Lấy Grid cho việc hiển thị lên Main Window
        /// </summary>
        /// <returns></returns>
        public Grid GetNoteManagementTab()
        {
            return NoteManagementGrid;
        }

        /// <summary>
        /// Chuyển danh sách note detail sang kiểu display dưới dạng DisplayNoteDetail
        /// </summary>
        /// <param name="noteDetails"></param>
        /// <returns></returns>
        public List<DisplayNoteDetail> TransformNoteDetail(List<NoteDetail> noteDetails)
        {
            // Each row keeps its NoteDetail in CurrentNoteDetail so handlers can get the entity
            // back from the selected row; the ebook title is looked up once per entry.
            List<DisplayNoteDetail> displayNoteDetails = new List<DisplayNoteDetail>();
            foreach (NoteDetail noteDetail in noteDetails)
            {
                DisplayNoteDetail temp = new DisplayNoteDetail();
                temp.BookTitle = _dao.GetEbookById(noteDetail.Bookid).Title;
                temp.Date = noteDetail.Createdate;
                temp.Description = noteDetail.Description;
                temp.CurrentNoteDetail = noteDetail;
                displayNoteDetails.Add(temp);
            }
            return displayNoteDetails;
        }

        //Khi người dùng bấm vào trong list note
        //Note detail list sẽ được cập nhật
        private void HandleSelectNote(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also fires when the selection is cleared, for example when the note
            // list is rebound, so SelectedItem can be null here; the detail list then keeps its
            // old rows.
            _selectedNote = (Note)NoteListView.SelectedItem;
            if (_selectedNote != null)
            {
                _noteDetails = _dao.GetNoteDetailWithId(_selectedNote.NoteId);
                RebindNoteDetails(_noteDetails);
                // The panel may still show an entry of the previously selected note, so it is
                // blanked.
                SetBlankNoteDetail();
            }
        }

        //Khi đã chọn Note detail
        //Nội dung chi tiết của note detail đó sẽ hiển thị lên phần Note Detail
        private void HandleUpdateButton(object sender, RoutedEventArgs e)
        {
            // Edit loads the row into the panel and records it as the entry that Apply will write
            // to.
            if (NoteDetailListView.SelectedItem != null)
            {
                DisplayNoteDetail displayNoteDetail = (DisplayNoteDetail)NoteDetailListView.SelectedItem;
                NoteDetail noteDetail = displayNoteDetail.CurrentNoteDetail;

                RebindNoteDetail(noteDetail);

                _selectedNoteDetail = noteDetail;
            }
        }

        //Bấm vào button Apply để thực hiện thay đổi của Note Detail
        private void HandleApplyButton(object sender, RoutedEventArgs e)
        {
            // Apply needs an entry loaded by Edit; its note's id is used to reload the list, since a
            // search may have cleared the selected note.
            if (_selectedNoteDetail == null)
            {
                return;
            }

            TextRange textRange = new TextRange(
                txtDescription.Document.ContentStart,
                txtDescription.Document.ContentEnd
            );

            // Text over the whole document includes the paragraph's closing line break, so the
            // stored description ends with one.
            _selectedNoteDetail.Description = textRange.Text;
            _dao.UpdateNoteDetail(_selectedNoteDetail);

            // The list is reloaded from the database, so its rows show the stored values; the
            // panel keeps the edited text.
            RebindNoteDetails(_dao.GetNoteDetailWithId(_selectedNoteDetail.Noteid));
        }

        //Double click trên Note Detail List  
        //Sẽ mở Sách tại trang và vị trí highlights
        private void HandleNoteDtLvMouseDbClick(object sender, RoutedEventArgs e)
        {
            // This is also the handler for the context menu item, so it relies on the selection
            // rather than on the sender or the click position.
            if (NoteDetailListView.SelectedItems.Count == 1)
            {
                //Nếu người dùng chọn Note Detail nào đó và double click vô
                DisplayNoteDetail displayNoteDetail = (DisplayNoteDetail)NoteDetailListView.SelectedItem;
                Ebook ebook = _dao.GetEbookById(displayNoteDetail.CurrentNoteDetail.Bookid);

                //Message thông tin
                Message mes = new Message(
                    string.Format(
                        ResourceReader.GetResourceContent(OpenEbook),
                        ebook.Title
                    )
                );
                // Show does not block, so the message stays visible while the book opens and is
                // closed once OpenNewEbook returns.
                mes.Show();

                //Mở sách tại vị trí
                _parent.OpenNewEbook(ebook.Path, displayNoteDetail.CurrentNoteDetail.PageNumber);

                //Tắt message thông tin
                mes.Close();
            }
        }

        /// <summary>
        /// Xóa Note Detail, phương thức này cũng xóa Note đó khi Note Detail rỗng
        /// </summary>
        private void HandleBtDeleteNoteDetail(object sender, RoutedEventArgs e)
        {
            if (NoteDetailListView.SelectedItems.Count == 1)
            {
                DisplayNoteDetail noteDetail = (DisplayNoteDetail)NoteDetailListView.SelectedItem;
                // Only OK deletes; Cancel or closing the box leaves the entry.
                if (MessageBoxResult.OK == Utilities.ShowConfirmationMesBox(
                    ResourceReader.GetResourceContent(DeleteNoteDetailConf)))
                {
                    _dao.DeleteNoteDetail(noteDetail.CurrentNoteDetail);
                    // The row's own note is reloaded, since a search may have cleared the
                    // selected note.
                    _noteDetails = _dao.GetNoteDetailWithId(noteDetail.CurrentNoteDetail.Noteid);
                    RebindNoteDetails(_noteDetails);
                    SetBlankNoteDetail();
                }
            }
        }

        //Xóa toàn bộ Note
        private void HandleBtDeleteNote(object sender, RoutedEventArgs e)
        {
            // The note that is deleted is _selectedNote, which HandleSelectNote keeps in step with
            // this selection.
            if (NoteListView.SelectedItems.Count == 1)
            {
                if (MessageBoxResult.OK == Utilities.ShowConfirmationMesBox(
                    ResourceReader.GetResourceContent(DeleteNoteConf)))
                {
                    // The search text is read before the delete so that the refreshed list keeps
                    // the current filter.
                    string searchWord = txtSearch.Text.Trim();
                    _dao.DeleteNote(_selectedNote);
                    RebindNoteList(_dao.SearchNote(searchWord));
                    // The deleted note's entries are gone, so the detail list is emptied.
                    RebindNoteDetails(new List<NoteDetail>());
                    SetBlankNoteDetail();
                }
            }
        }

        //Search Note
        private void HandleBtSearch(object sender, RoutedEventArgs e)
        {
            string searchWord = txtSearch.Text.Trim();
            RebindNoteList(_dao.SearchNote(searchWord));
        }
    }
}
