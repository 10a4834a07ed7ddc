/*
 * Adds two paragraphs to the Word document for each note. The first is a bold 11-point paragraph
 * with the note's text. The second gives its page, date and description in the given book, read
 * from _dao.
 */
using System.Collections.Generic;
using CapstoneProjectAEReader.Entities.Models;

namespace CapstoneProjectAEReader.Business.Others
{
    public partial class EbookDetailExporter
    {
        #region WRITER METHODS

        /// <summary>
        /// Writes each note with what it says in the book: its page, date and description.
        /// </summary>
        public void NoteDetailInformationWriter(List<Note> notes, int bookId)
        {
            foreach (var note in notes)
            {
                var noteDetail = _dao.GetNoteDetail(note.NoteId, bookId);
                Microsoft.Office.Interop.Word.Paragraph paraNote = _doc.Content.Paragraphs.Add(ref _objMiss);
                paraNote.Range.Font.Bold = 1;
                paraNote.Range.Font.Size = 11;
                paraNote.Range.Text = note.NoteContent;
                paraNote.Range.InsertParagraphAfter();

                Microsoft.Office.Interop.Word.Paragraph paraDetail = _doc.Content.Paragraphs.Add(ref _objMiss);
                // Bold is set back to 0 so the details are not bold like the note above.
                paraDetail.Range.Font.Bold = 0;
                paraDetail.Range.Text = "Page: " + noteDetail.PageNumber + "\r\n";
                // Each += reads the range's text back and writes it again with one more line.
                paraDetail.Range.Text += "Date: " + noteDetail.Createdate + "\r\n";
                paraDetail.Range.Text += "Description: " + noteDetail.Description + "\r\n";
                paraDetail.Range.InsertParagraphAfter();
            }
        }

        #endregion
    }
}
