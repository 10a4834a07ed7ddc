using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using VersOne.Epub;

namespace CapstoneProjectAEReader.Readers
{
    /// <summary>
    /// The reader plug-in for ".epub" files: ReaderGui picks it because its name holds "epub".
    /// Each chapter of the reading order is one page.
    /// </summary>
    public class epubReader : PagedTextReader
    {
        public epubReader(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// The chapters' text, the book's metadata, its navigation and its cover.
        /// </summary>
        protected override BookContent ReadBook(string filePath)
        {
            var book = EpubReader.ReadBook(filePath);
            var chapters = book.ReadingOrder;
            return new BookContent
            {
                Title = book.Title,
                Author = book.Author,
                Publisher = string.Join(", ", book.Schema.Package.Metadata.Publishers.Select(p => p.Publisher)),
                Description = book.Description,
                Pages = chapters.Select(chapter => HtmlToText(chapter.Content)).ToList(),
                Outline = book.Navigation.Select(item => CreateBookmark(item, chapters)).ToList(),
                Cover = book.CoverImage
            };
        }

        /// <summary>
        /// A navigation item's page is the place of its chapter in the reading order.
        /// </summary>
        private static XElement CreateBookmark(EpubNavigationItem item, List<EpubLocalTextContentFile> chapters)
        {
            var page = item.HtmlContentFile == null ? 0 : chapters.FindIndex(c => c.FilePath == item.HtmlContentFile.FilePath) + 1;
            return BookmarkFile.CreateBookmark(item.Title, page == 0 ? null : page.ToString(),
                item.NestedItems.Select(nested => CreateBookmark(nested, chapters)));
        }

        /// <summary>
        /// The text of an XHTML chapter: the body's words, with a line break after each block.
        /// </summary>
        private static string HtmlToText(string html)
        {
            var text = Regex.Replace(html, @"<(head|script|style)\b.*?</\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"<(br\b[^>]*|/(p|div|h[1-6]|li|tr|blockquote))>", "\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
            return Regex.Replace(text, @" *\n[ \n]*", "\n").Trim();
        }
    }
}
