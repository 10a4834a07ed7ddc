/*
 * A window that translates a text between English, Vietnamese and Japanese and saves the result as
 * a note on an ebook. Language names are read from the resources, so the combo boxes and the
 * Translator receive names in the current language. Adding a note first checks that the ebook
 * exists, then finds or creates a Note keyed by the source text, and then appends to or creates
 * the NoteDetail for that note and ebook. Nothing is stored for an ebook that does not exist; a
 * warning is shown instead.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using StringParser;
using CapstoneProjectAEReader.Properties;
using CapstoneProjectAEReader.Business.Others;

namespace CapstoneProjectAEReader.GUIs.TranslationGUI
{
    /// <summary>
    /// Interaction logic for Translation.xaml
    /// </summary>
    public partial class Translation : System.Windows.Window
    {
        #region constants
        #region resource's constants
        /// <summary>
        /// Resource keys, not display text: each is passed to ResourceReader.GetResourceContent.
        /// </summary>
        private const string SelectedText = "selectedText";
        private const string From = "from";
        private const string To = "to";
        private const string TranslatedText = "translatedText";
        private const string AddNote = "addNote";
        private const string Translate = "translate";
        private const string Cancel = "cancelButton";
        private const string Vietnamese = "vietnamese";
        private const string English = "english";
        private const string Japanese = "japanese";
        private const string EbookNotExist = "ebookNotExist";
        #endregion
        #endregion

        private DAO _dao;
        private Ebook _ebook;
        private string _selectedText;
        /// <summary>
        /// Page recorded on a new NoteDetail.
        /// </summary>
        private int _currentPage;
        /// <summary>
        /// With this constructor _selectedText stays null, _currentPage stays 0 and the text box
        /// starts empty: the text typed there keys the note.
        /// </summary>
        public Translation(DTO dto, Ebook ebook)
        {
            _ebook = ebook;
            _dao = new DAO(dto);
            InitializeComponent();
            ReloadFormLanguage();
        }
        public Translation(string strSelectedText, DTO dto, Ebook ebook, int currentPage)
        {
            _currentPage = currentPage;
            _ebook = ebook;
            _dao = new DAO(dto);
            InitializeComponent();
            ReloadFormLanguage();
            // The text is set after ReloadFormLanguage, which leaves the text boxes untouched.
            _selectedText = strSelectedText;
            txtSelectedText.Text = strSelectedText;
        }

        public void ReloadFormLanguage()
        {
            this.lbTranslateTitle.Content = ResourceReader.GetResourceContent(SelectedText);
            this.lbFrom.Content = ResourceReader.GetResourceContent(From);
            this.lbTo.Content = ResourceReader.GetResourceContent(To);
            this.lbResultTitle.Content = ResourceReader.GetResourceContent(TranslatedText);
            this.lbTranslation.Content = ResourceReader.GetResourceContent(Translate);
            this.lbAddNote.Content = ResourceReader.GetResourceContent(AddNote);
            this.lbCancel.Content = ResourceReader.GetResourceContent(Cancel);
            // The languages offered, from English to Vietnamese at first.
            var languages = new[] {English, Vietnamese, Japanese}.Select(ResourceReader.GetResourceContent).ToList();
            cbSourceLanguage.ItemsSource = languages;
            cbSourceLanguage.SelectedIndex = 0;
            // Both combo boxes share one list but keep separate selections.
            cbTargetLanguage.ItemsSource = languages;
            cbTargetLanguage.SelectedIndex = 1;
        }

        private void btTranslate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Translator translator = new Translator();
            translator.SourceLanguage = cbSourceLanguage.SelectionBoxItem.ToString();
            translator.TargetLanguage = cbTargetLanguage.SelectionBoxItem.ToString();
            // The shown names are compared, so choosing the same language for source and target
            // does nothing and leaves the previous translation in place.
            if (!translator.SourceLanguage.Equals(translator.TargetLanguage))
            {
                translator.SourceText = txtSelectedText.Text;
                translator.Translate();
                txtTranslatedText.Text = translator.Translation;
            }
        }

        private void HandleBtClose(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }
        private void HandleBtAddNote(object sender, System.Windows.RoutedEventArgs e)
        {
            // Without a selection, the typed text is the one translated and noted.
            string selectedText = _selectedText ?? txtSelectedText.Text;
            // With source "English", text "hello", target "Vietnamese" and translation "chao", the
            // note reads "(English)hello : (Vietnamese)chao ", with a trailing space.
            string noteContent = string.Format("({0}){1} : ({2}){3} "
                , cbSourceLanguage.SelectionBoxItem
                , selectedText
                , cbTargetLanguage.SelectionBoxItem
                , txtTranslatedText.Text.Trim());
            if (_dao.CheckEbookExist(this._ebook))
            {
                // Notes are looked up by their text, so the same word noted again reuses its Note.
                if (_dao.CheckNoteExist(selectedText))
                {
                    Note item = _dao.GetNote(selectedText);
                    NoteDetail noteDetail = new NoteDetail();
                    // Each note has at most one detail per ebook: a repeat appends a new line to
                    // its description and keeps the first page number and creation date.
                    if (_dao.CheckNoteDetailExist(item.NoteId, _ebook.Id))
                    {
                        noteDetail = _dao.GetNoteDetail(item.NoteId, _ebook.Id);
                        noteDetail.Description = noteDetail.Description + "\r\n" + noteContent;
                        _dao.UpdateNoteDetail(noteDetail);
                    }
                    else
                    {
                        noteDetail.Bookid = _ebook.Id;
                        noteDetail.PageNumber = _currentPage;
                        noteDetail.Noteid = item.NoteId;
                        // The "/" in the format string is the culture's date separator, so other
                        // cultures may show a different character there.
                        noteDetail.Createdate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                        noteDetail.Description = noteContent;
                        _dao.InsertNoteDetail(noteDetail);
                    }

                }
                else
                {
                    Note note = new Note();
                    note.NoteContent = selectedText;
                    // InsertNote returns the new note's id, which the detail below needs, so the
                    // note has to be inserted first.
                    note.NoteId = _dao.InsertNote(note);
                    NoteDetail noteDetail = new NoteDetail();
                    noteDetail.Bookid = _ebook.Id;
                    noteDetail.PageNumber = _currentPage;
                    noteDetail.Noteid = note.NoteId;
                    noteDetail.Createdate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    noteDetail.Description = noteContent;
                    _dao.InsertNoteDetail(noteDetail);
                }
            }
            else
            {
                // Nothing is stored; only a warning is shown.
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(EbookNotExist));
            }
        }
    }
}
