/*
 * Builds a Word document for one ebook, its details and then its notes, read through a DAO, saves
 * it to the given path and exports a PDF copy next to it. CreateMsWord drives the flow; the writer
 * methods append to the document in _doc, so they only work after CreateMsWord has created it. The
 * PDF step reopens the saved file in a second Word instance and closes both afterwards.
 */
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;

namespace CapstoneProjectAEReader.Business.Others
{
    public partial class EbookDetailExporter
    {
        private const string EndOfDoc = @"\endofdoc";

        #region FIELDS
        private const string TableOfNotes = "Table of Notes";
        /// <summary>
        /// A Word instance starts as soon as the exporter is built and is reused by every
        /// CreateMsWord call.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application _msWord = new Microsoft.Office.Interop.Word.Application();
        private Document _doc;
        /// <summary>
        /// Missing.Value makes Word use its default for each optional COM argument it fills.
        /// </summary>
        private object _objMiss = System.Reflection.Missing.Value;
        /// <summary>
        /// Held as object because the interop SaveAs and Open take the file name by ref.
        /// </summary>
        private object _objFile;
        private Document _wordDocument;
        private DAO _dao;
        #endregion
        #region PROPERTIES

        public Document wordDocument { get => _wordDocument; set => _wordDocument = value; }
        #endregion
        #region METHODS
        #endregion
        /// <summary>
        /// Only builds a DAO from the DTO; CreateMsWord uses the DAO passed to it instead.
        /// </summary>
        public EbookDetailExporter(DTO dto)
        {
            _dao = new DAO(dto);
        }

        public void CreateMsWord(DAO dao, int bookId, string fileName)
        {
            _objFile = fileName;
            _doc = _msWord.Documents.Add(ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss);

            Ebook chosenBook = dao.GetEbookById(bookId);
            EbookInformationWriter(chosenBook);

            // Notes are fetched by the Id of the loaded book, so both queries refer to the same
            // record.
            List<Note> chosenBookNotesList = dao.GetNoteOfEbook(chosenBook.Id);
            WriteAParagraph(TableOfNotes);
            NoteDetailInformationWriter(chosenBookNotesList, chosenBook.Id);

            // Only the file name is given; every other save option, file format included, is left
            // to Word's defaults.
            _doc.SaveAs(ref _objFile, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss);
            _doc.Close(ref _objMiss, ref _objMiss, ref _objMiss);

            Microsoft.Office.Interop.Word.Application winword = new Microsoft.Office.Interop.Word.Application();
            Microsoft.Office.Interop.Word.Documents docs = winword.Documents;

            wordDocument = docs.Open(ref _objFile, ref _objMiss, ref _objMiss, ref _objMiss,
            ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss,
            ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss, ref _objMiss,
            ref _objMiss, ref _objMiss);

            // The PDF goes beside the document, under its name with .pdf. The page numbers 1, 1 only
            // matter for page ranges and have no effect when the whole document is exported.
            wordDocument.ExportAsFixedFormat(System.IO.Path.ChangeExtension(fileName, ".pdf"), Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatPDF, false
                      ,
           Microsoft.Office.Interop.Word.WdExportOptimizeFor.wdExportOptimizeForPrint,
               Microsoft.Office.Interop.Word.WdExportRange.wdExportAllDocument, 1, 1,
           WdExportItem.wdExportDocumentContent, false, true,
           WdExportCreateBookmarks.wdExportCreateNoBookmarks, true, true, false, ref _objMiss);

            // The reopened document and the second Word instance are closed, so neither the file
            // nor the program stays held.
            wordDocument.Close(ref _objMiss, ref _objMiss, ref _objMiss);
            winword.Quit(ref _objMiss, ref _objMiss, ref _objMiss);
        }

        #region WRITER METHODS
        public void EbookInformationWriter(Ebook ebook)
        {
            // Paragraphs.Add appends at the end of the document, so text appears in call order.
            Microsoft.Office.Interop.Word.Paragraph paraTitle = _doc.Content.Paragraphs.Add(ref _objMiss);
            paraTitle.Range.Font.Bold = 1;
            paraTitle.Range.Font.Size = 20;
            paraTitle.Range.Text = ebook.Title;
            paraTitle.Range.InsertParagraphAfter();

            paraTitle.Range.InlineShapes.AddHorizontalLineStandard(ref _objMiss);

            Microsoft.Office.Interop.Word.Paragraph para1 = _doc.Content.Paragraphs.Add(ref _objMiss);
            // Bold and size are set explicitly for the details block instead of relying on what
            // the new paragraph starts with.
            para1.Range.Font.Bold = 0;
            para1.Range.Font.Size = 11;
            // Each += rewrites the range text with one more line, and each \r\n becomes a
            // paragraph break in Word.
            para1.Range.Text = "Author: " + ebook.Author + "\r\n";
            para1.Range.Text += "Imported Date: " + ebook.ImportDate + "\r\n";
            // A Rating of 4 is written as "4/5".
            para1.Range.Text += "Rating: " + string.Format("{0}/5", ebook.Rating) + "\r\n";
            para1.Range.Text += "Description: " + ebook.Description + "\r\n";
            para1.Range.InsertParagraphAfter();

            para1.Range.InlineShapes.AddHorizontalLineStandard(ref _objMiss);
        }
        /// <summary>
        /// Writes one bold 15-point line, used for section headings such as Table of Notes, with no
        /// rule under it.
        /// </summary>
        public void WriteAParagraph(string text)
        {
            Microsoft.Office.Interop.Word.Paragraph paraTitle = _doc.Content.Paragraphs.Add(ref _objMiss);
            paraTitle.Range.Font.Bold = 1;
            paraTitle.Range.Font.Size = 15;
            paraTitle.Range.Text = text;
            paraTitle.Range.InsertParagraphAfter();
        }
        #endregion
    }
}
