/*
 * Shows a stored note with a list of related details and lets the user save this note's
 * description for one book. The list has two modes: mode 0 shows every note detail in the current
 * book, mode 1 shows every book's detail for this note; the radio buttons switch between them.
 * Picking a row shows that detail below, and the description becomes read-only unless the row is
 * this note in this book. _detailStored decides whether Save updates the stored detail or inserts
 * a new one. Closing always makes the parent reader rebind.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using CapstoneProjectAEReader.GUIs.ReaderGUI;
using Application = System.Windows.Application;
using Color = System.Windows.Media.Color;
using ComboBox = System.Windows.Controls.ComboBox;
using ComboBoxItem = System.Windows.Controls.ComboBoxItem;
using Cursors = System.Windows.Input.Cursors;

namespace CapstoneProjectAEReader.GUIs.Others
{
	/// <summary>
	/// This gui to view information about note
	/// </summary>
	public partial class Exist : Window
	{
		#region Init parameters

		//constr resource
		private const string BtSaveName = "saveButton";
		private const string BtCancelName = "cancelButton";
		private const string Ebook = "ebook";
		private const string PageNo = "page";
		private const string Date = "date";
		private const string Description = "description";
		private const string NoteDetail = "noteDetail";
		private const string DisplayEbook = "displayEbook";
		private const string DisplayNoteDetail = "displayNoteDetail";
        private const string Note = "note";
        private readonly Note _note;
        private readonly DAO _dao;
        private readonly int _bookId;
        private readonly NoteDetail _noteDetail;
        /// <summary>
        /// True once a detail for this note and book is known to exist, either found in the
        /// constructor or shown by selecting a row; Save then updates instead of inserting.
        /// </summary>
        private bool _detailStored = false;
		private readonly ReaderGui _parentGui;

		#endregion Init parameters

		#region Constructor

		public Exist(Note note, DTO dto, NoteDetail noteDetail, ReaderGui parent)
		{
			_parentGui = parent;
			_note = note;
			_dao = new DAO(dto);
			_bookId = noteDetail.Bookid;
			_noteDetail = noteDetail;
			InitializeComponent();
			ReloadFormLanguage();
			// The window opens in mode 0, listing every note in the current book.
			BindColumnName(0);
			noteListBox.ItemsSource = GenerateItemSource(_bookId, 0);
			// A stored detail wins over the one passed in, so the form shows what is saved rather
			// than an unsaved draft.
			if (_dao.CheckNoteDetailExist(_note.NoteId, _bookId))
			{
				BindNoteDetail(_dao.GetNoteDetail(_note.NoteId, _bookId));
				_detailStored = true;
			}
			else
			{
				BindNoteDetail(_noteDetail);
			}
		}

		#endregion Constructor

		public void ReloadFormLanguage()
		{
			btCancelName.Content = ResourceReader.GetResourceContent(BtCancelName);
			btSaveName.Content = ResourceReader.GetResourceContent(BtSaveName);
			lbNoteWord.Content = _note.NoteContent;
			lbBookTitle.Content = ResourceReader.GetResourceContent(Ebook);
			lbDate.Content = ResourceReader.GetResourceContent(Date);
			lbPageNo.Content = ResourceReader.GetResourceContent(PageNo);
			lbDesCription.Content = ResourceReader.GetResourceContent(Description);
			lbNoteDetail.Content = ResourceReader.GetResourceContent(NoteDetail);
			rbAllBook.Content = ResourceReader.GetResourceContent(DisplayEbook);
			rbAllDetail.Content = ResourceReader.GetResourceContent(DisplayNoteDetail);
		}

		#region all handle part

		/// <summary>
		/// Only 0 means the note column; any other mode labels the first column as the ebook.
		/// </summary>
		public void BindColumnName(int mode)
		{
			if (mode == 0) // by note
			{
				firstColumn.Header = ResourceReader.GetResourceContent(Note);
			}
			else // by ebook
			{
				firstColumn.Header = ResourceReader.GetResourceContent(Ebook);
			}
			secondColumn.Header = ResourceReader.GetResourceContent(PageNo);
			thirdColumn.Header = ResourceReader.GetResourceContent(Description);
		}

		/// <summary>
		/// In mode 0 the id is a book id, in mode 1 a note id; any other mode returns an empty
		/// list. Each row costs one or two DAO lookups.
		/// </summary>
		private List<GridContent> GenerateItemSource(int id, int mode)
		{
			var source = new List<GridContent>();
			//get all note with bookId
			if (mode == 0)
			{
				var lstNoteDetails = _dao.GetNoteDetailWithBookId(id);
				foreach (var noteDt in lstNoteDetails)
				{
					var note = _dao.GetNoteById(noteDt.Noteid);
					var content = new GridContent
					{
						NoteData = note,
						NoteDetailData = noteDt,
						FirstColumn = note.NoteContent,
        				SecondColumn = System.Convert.ToString(noteDt.PageNumber),
						ThirdColumn = noteDt.Description
					};
					source.Add(content);
				}
			}
			//get all note detail by note
			if (mode == 1)
			{
				var lstNoteDetails = _dao.GetNoteDetailWithId(id);
				foreach (var noteDt in lstNoteDetails)
				{
					// Every row in mode 1 belongs to the same note, so this fetches the same note
					// on each pass.
					var note = _dao.GetNoteById(id);
					var content = new GridContent
					{
						NoteData = note,
						NoteDetailData = noteDt,
						FirstColumn = _dao.GetEbookById(noteDt.Bookid).Title,
        				SecondColumn = System.Convert.ToString(noteDt.PageNumber),
						ThirdColumn = noteDt.Description
					};
					source.Add(content);
				}
			}
			return source;
		}

		private void BindNoteDetail(NoteDetail detail)
		{
			lbBookTitleDt.Content = _dao.GetEbookById(detail.Bookid).Title;
			lbDateDt.Content = detail.Createdate;
			lbPageNoDt.Content = detail.PageNumber;
			FlowDocument d = new FlowDocument();
			d.Blocks.Add(new Paragraph(new Run(detail.Description)));
			txtDescription.Document = d;
		}

		private void noteListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectionChanged can fire with no selected item, for example after ItemsSource is
			// replaced, so the null case is skipped.
			if (noteListBox.SelectedItem != null)
			{
				var content = (GridContent) noteListBox.SelectedItem;
				_detailStored = true;
				BindNoteDetail(content.NoteDetailData);
				// The word label follows the selected row; HandleRbAllDetail sets it back to this
				// note.
				lbNoteWord.Content = content.NoteData.NoteContent;
				// The description is read-only for a row of another note or another book: only this
				// note's detail in this book is edited here.
				if (content.NoteDetailData.Noteid != _note.NoteId || content.NoteDetailData.Bookid != _bookId)
				{
					txtDescription.IsReadOnly = true;
				}
				else
				{
					txtDescription.IsReadOnly = false;
				}
			}
		}

		#endregion all handle part

		#region Button handle

		private void HandleRbAllBook(object sender, RoutedEventArgs e)
		{
			// Both radio buttons are set here by hand so that exactly one of them stays checked.
			rbAllDetail.IsChecked = false;
			rbAllBook.IsChecked = true;
			BindColumnName(0);
			noteListBox.ItemsSource = GenerateItemSource(_bookId, 0);
		}

		private void HandleRbAllDetail(object sender, RoutedEventArgs e)
		{
			rbAllDetail.IsChecked = true;
			rbAllBook.IsChecked = false;
			BindColumnName(1);
			// Mode 1 lists this note's details in every book.
			noteListBox.ItemsSource = GenerateItemSource(_note.NoteId, 1);
			lbNoteWord.Content = _note.NoteContent;
		}
		
		/// <summary>
		/// Save writes the detail of _note in _bookId with the text in the description box, unless
		/// the box shows another row's read-only text.
		/// </summary>
		private void SaveButtonHandler(object sender, RoutedEventArgs e)
		{
			// The text shown is another row's, which is not saved over this detail.
			if (txtDescription.IsReadOnly)
			{
				Close();
				return;
			}
			// A stored detail is fetched again and only its description changes, keeping its date
			// and page; a new detail gets the current time and no page set here.
			NoteDetail noteDetail = new NoteDetail();
			if (_detailStored)
			{
				noteDetail = _dao.GetNoteDetail(_note.NoteId, _bookId);
				var range = new TextRange(txtDescription.Document.ContentStart, txtDescription.Document.ContentEnd);
				noteDetail.Description = range.Text;
				_dao.UpdateNoteDetail(noteDetail);
			}
			else
			{
				noteDetail.Noteid = _note.NoteId;
				noteDetail.Bookid = _bookId;
				noteDetail.Createdate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
				var range = new TextRange(txtDescription.Document.ContentStart, txtDescription.Document.ContentEnd);
				noteDetail.Description = range.Text;
				_dao.InsertNoteDetail(noteDetail);
			}
			Close();
		}


		private void CancelButtonHandler(object sender, RoutedEventArgs e)
		{
			Close();
		}

		#endregion Button handle

		/// <summary>
		/// Runs after both Save and Cancel, so the parent reader always refreshes.
		/// </summary>
		private void Window_Closed(object sender, EventArgs e)
		{
			_parentGui.RebindData();
		}
	}
}
