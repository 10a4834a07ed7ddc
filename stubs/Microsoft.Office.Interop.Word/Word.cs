// Plain stand-in for Word's interop assembly: Word is a host program that cannot be run here.
// Only the members the exporter calls exist. A document keeps the text written into it; SaveAs
// writes that text to the file, Documents.Open reads it back and, as Word does, holds the file
// until the document is closed, and ExportAsFixedFormat writes the text to the path it is given.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public enum WdExportFormat { wdExportFormatPDF = 17, wdExportFormatXPS = 18 }

    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0, wdExportOptimizeForOnScreen = 1 }

    public enum WdExportRange { wdExportAllDocument = 0 }

    public enum WdExportItem { wdExportDocumentContent = 0 }

    public enum WdExportCreateBookmarks { wdExportCreateNoBookmarks = 0 }

    /// <summary>
    /// The Word program: its open documents.
    /// </summary>
    public class Application
    {
        private readonly Documents _documents = new Documents();

        public Documents Documents
        {
            get { return _documents; }
        }

        /// <summary>
        /// Ends the program. Nothing runs here to end; the caller closes its documents first.
        /// </summary>
        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
        }
    }

    public class Documents
    {
        public Document Add(ref object template, ref object newTemplate, ref object documentType, ref object visible)
        {
            return new Document();
        }

        /// <summary>
        /// Opens a saved file as a document holding its text. Others may read the file, not write
        /// it, until the document is closed.
        /// </summary>
        public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly,
            ref object addToRecentFiles, ref object passwordDocument, ref object passwordTemplate,
            ref object revert, ref object writePasswordDocument, ref object writePasswordTemplate,
            ref object format, ref object encoding, ref object visible, ref object openAndRepair,
            ref object documentDirection, ref object noEncodingDialog, ref object xmlTransform)
        {
            var document = new Document();
            document.OpenedFile = new FileStream(fileName.ToString(), FileMode.Open, FileAccess.Read, FileShare.Read);
            object missing = null;
            document.Content.Paragraphs.Add(ref missing).Range.Text = File.ReadAllText(fileName.ToString());
            return document;
        }
    }

    public class Document
    {
        private readonly Range _content = new Range(new Paragraphs());

        /// <summary>
        /// The file the document was opened from, held until Close.
        /// </summary>
        internal FileStream OpenedFile { get; set; }

        public Range Content
        {
            get { return _content; }
        }

        /// <summary>
        /// The text of every paragraph, in order.
        /// </summary>
        public string Text
        {
            get
            {
                var text = new StringBuilder();
                foreach (var paragraph in _content.Paragraphs.Items)
                {
                    text.Append(paragraph.Range.Text);
                }
                return text.ToString();
            }
        }

        public void SaveAs(ref object fileName, ref object fileFormat, ref object lockComments, ref object password,
            ref object addToRecentFiles, ref object writePassword, ref object readOnlyRecommended,
            ref object embedTrueTypeFonts, ref object saveNativePictureFormat, ref object saveFormsData,
            ref object saveAsAoceLetter, ref object encoding, ref object insertLineBreaks,
            ref object allowSubstitutions, ref object lineEnding, ref object addBiDiMarks)
        {
            File.WriteAllText(fileName.ToString(), Text);
        }

        public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
            if (OpenedFile != null)
            {
                OpenedFile.Dispose();
            }
        }

        public void ExportAsFixedFormat(string outputFileName, WdExportFormat exportFormat, bool openAfterExport,
            WdExportOptimizeFor optimizeFor, WdExportRange range, int from, int to, WdExportItem item,
            bool includeDocProps, bool keepIrm, WdExportCreateBookmarks createBookmarks, bool docStructureTags,
            bool bitmapMissingFonts, bool useIso190051, ref object fixedFormatExtClassPtr)
        {
            File.WriteAllText(outputFileName, Text);
        }
    }

    public class Paragraphs
    {
        private readonly List<Paragraph> _items = new List<Paragraph>();

        public List<Paragraph> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Adds an empty paragraph at the end of the document.
        /// </summary>
        public Paragraph Add(ref object range)
        {
            var paragraph = new Paragraph();
            _items.Add(paragraph);
            return paragraph;
        }
    }

    public class Paragraph
    {
        private readonly Range _range = new Range(null);

        public Range Range
        {
            get { return _range; }
        }
    }

    public class Range
    {
        private readonly Paragraphs _paragraphs;
        private readonly Font _font = new Font();
        private readonly InlineShapes _inlineShapes;

        public Range(Paragraphs paragraphs)
        {
            _paragraphs = paragraphs;
            _inlineShapes = new InlineShapes(this);
            Text = string.Empty;
        }

        public string Text { get; set; }

        public Font Font
        {
            get { return _font; }
        }

        public Paragraphs Paragraphs
        {
            get { return _paragraphs; }
        }

        public InlineShapes InlineShapes
        {
            get { return _inlineShapes; }
        }

        /// <summary>
        /// Ends the range's text with a paragraph mark.
        /// </summary>
        public void InsertParagraphAfter()
        {
            Text += "\r\n";
        }
    }

    public class Font
    {
        public int Bold { get; set; }

        public float Size { get; set; }
    }

    public class InlineShapes
    {
        private readonly Range _range;

        public InlineShapes(Range range)
        {
            _range = range;
        }

        /// <summary>
        /// Adds a horizontal rule, written as a line of underscores.
        /// </summary>
        public void AddHorizontalLineStandard(ref object range)
        {
            _range.Text += new string('_', 40) + "\r\n";
        }
    }
}
