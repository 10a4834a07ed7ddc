/*
 * Opens a PDF with PdfPig and turns it into BookContent for PagedTextReader. Each page's text,
 * extracted in content order, becomes one page, and the document information gives the title,
 * author and description. The outline, when there is one, becomes nested Bookmark elements. No
 * cover or publisher is set.
 */
using System.Linq;
using System.Xml.Linq;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using UglyToad.PdfPig.Outline;

namespace CapstoneProjectAEReader.Readers
{
    /// <summary>
    /// The reader plug-in for ".pdf" files: ReaderGui picks it because its name holds "pdf".
    /// </summary>
    public class pdfReader : PagedTextReader
    {
        public pdfReader(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// The pages' text in reading order, the document information and the outline.
        /// </summary>
        protected override BookContent ReadBook(string filePath)
        {
            // ToList reads every page before the using block disposes the document, because Select
            // alone would read later.
            using (var document = PdfDocument.Open(filePath))
            {
                Bookmarks bookmarks;
                // Without an outline, Outline stays null, so the bookmark file holds only the
                // title bookmark.
                var hasOutline = document.TryGetBookmarks(out bookmarks, false);
                return new BookContent
                {
                    Title = document.Information.Title,
                    Author = document.Information.Author,
                    Description = document.Information.Subject,
                    Pages = document.GetPages().Select(page => ContentOrderTextExtractor.GetText(page)).ToList(),
                    Outline = hasOutline ? bookmarks.Roots.Select(CreateBookmark).ToList() : null
                };
            }
        }

        private static XElement CreateBookmark(BookmarkNode node)
        {
            // Only document nodes carry a page; any other node gets an empty Page, which
            // GetPageNumber returns as "".
            var documentNode = node as DocumentBookmarkNode;
            return BookmarkFile.CreateBookmark(node.Title, documentNode == null ? null : documentNode.PageNumber.ToString(),
                node.Children.Select(CreateBookmark));
        }
    }
}
