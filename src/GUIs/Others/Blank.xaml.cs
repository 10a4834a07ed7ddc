/*
 * Records a note word against a book and saves it through the DAO. The first constructor starts
 * from a bare word and a page number; the second starts from a stored note and loads its detail
 * for the book. Both call InitializeComponent before ReloadFormLanguage and RebindData, because
 * those two write to the window's controls. Save reuses or creates the note, then inserts or
 * updates its one detail for the book. Closing the window by any route makes the parent reader
 * rebind.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.Entities.Models;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.GUIs.ReaderGUI;
using Application = System.Windows.Application;

namespace CapstoneProjectAEReader.GUIs.Others
{
	/// <summary>
	/// This gui to handle blank word (dont have meaning in database)
	/// </summary>
	public partial class Blank : Window
	{

		//const resource string
		private const string BtSaveName = "saveButton";
		private const string BtCancelName = "cancelButton";
		private const string AddNoteSuccessfully = "addSuccessNote";
		private const string PageNumber = "pageNo";
		private const string InvalidPageNo = "invalidPageNo";

		//other
		private Note _note = new Note();
		/// <summary>
		/// Holds the book, page, date and description; the second constructor replaces it with the
		/// stored detail.
		/// </summary>
		private readonly NoteDetail _noteDetail = new NoteDetail();
		private readonly ReaderGui _parentGui;
		private readonly DAO _dao;
		#region Constructor

		/// <summary>
		/// New word: the page passed in is shown by RebindData only when it is above zero.
		/// </summary>
		public Blank(string note, int bookId, DTO dto, int pageNo, ReaderGui parent)
		{
			_parentGui = parent;
			_note.NoteContent = note;
			_dao = new DAO(dto);
			_noteDetail.Bookid = bookId;
			_noteDetail.PageNumber = pageNo;
			InitializeComponent();
			ReloadFormLanguage();
			RebindData();
		}

		public Blank(Note note, int bookId, DTO dto, ReaderGui parent)
		{
			_parentGui = parent;
			_note = note;
			_dao = new DAO(dto);
			// The stored detail for this note and book replaces the empty one, so its page and
			// description show in the form.
			_noteDetail = _dao.GetNoteDetail(_note.NoteId, bookId);
			InitializeComponent();
			ReloadFormLanguage();
			RebindData();
		}

		#endregion Constructor

		public void ReloadFormLanguage()
		{
			btCancelName.Content = ResourceReader.GetResourceContent(BtCancelName);
			btSaveName.Content = ResourceReader.GetResourceContent(BtSaveName);
		}

		public void RebindData()
		{
			lbNoteWord.Text = _note.NoteContent;
			// The create date is reset to the current time in year/month/day 24-hour form on every
			// rebind, so a saved detail carries the time this dialog was bound.
			_noteDetail.Createdate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
			lbBookTitle.Content = _dao.GetEbookById(_noteDetail.Bookid).Title;
			lbDate.Content = _noteDetail.Createdate;
			lbPageNo.Content = ResourceReader.GetResourceContent(PageNumber);
			// A page of 0 or less leaves the page box empty, so the user must type a page before
			// saving.
			if (_noteDetail.PageNumber > 0)
			{
				txtPageNo.Text = _noteDetail.PageNumber.ToString();
			}
			//add description
			txtNoteDescription.Document = new FlowDocument(new Paragraph(new Run(_noteDetail.Description)));
		}

		#region Hanle btn

		public void btSaveHandler(object sender, RoutedEventArgs e)
		{
			int noteId;
            int pageNo;
            // Empty or non-numeric page text fails TryParse and gives the same warning as an
            // out-of-range page; the dialog stays open.
            if (Int32.TryParse(txtPageNo.Text, out pageNo))
            {
                // The accepted range is 0 to the book's PageCount inclusive: with PageCount 120, 0
                // and 120 pass and 121 is refused.
                if (pageNo < 0 || pageNo > _dao.GetEbookById(_noteDetail.Bookid).PageCount)
                {
                    Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(InvalidPageNo));
                }
                else
                {
                    // Notes are matched by their text, so the same word shared across books reuses
                    // one note row and its id instead of inserting a duplicate.
                    if (_dao.CheckNoteExist(_note.NoteContent))
                    {
                        _note = _dao.GetNote(_note.NoteContent);
                        noteId = _note.NoteId;
                    }
                    else
                    {
                        noteId = _dao.InsertNote(_note);
                    }
                    _noteDetail.PageNumber = pageNo;
                    _noteDetail.Noteid = noteId;
                    var range = new TextRange(txtNoteDescription.Document.ContentStart, txtNoteDescription.Document.ContentEnd);
                    // The whole-document text keeps the line break WPF adds after the last
                    // paragraph.
                    _noteDetail.Description = range.Text;
                    // A note has at most one detail per book here: insert when none exists for the
                    // pair, otherwise overwrite it.
                    if (!_dao.CheckNoteDetailExist(_noteDetail.Noteid, _noteDetail.Bookid))
                    {
                        _dao.InsertNoteDetail(_noteDetail);
                    }
                    else
                    {
                        _dao.UpdateNoteDetail(_noteDetail);
                    }

                    // Closing only on success lets Window_Closed refresh the parent with the saved
                    // detail.
                    Close();
                }
            }
            else
            {
                Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(InvalidPageNo));
            }
			
		}

		public void btCancelHandler(object sender, RoutedEventArgs e)
		{
			Close();
		}

		#endregion Hanle btn

		/// <summary>
		/// Closed fires after Save and Cancel alike, so the parent reader rebinds in both cases.
		/// </summary>
		private void Window_Closed(object sender, EventArgs e)
		{
			_parentGui.RebindData();
		}
	}
}
