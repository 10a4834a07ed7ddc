/*
 * Tests the reader plug-ins end to end on two small books built in the test folder. The PDF is
 * made with PdfPig and the EPUB is zipped by hand. Each book is opened through the plug-in type
 * that Mapping.xml names for its extension, as ReaderGui does. The tests check the Ebook metadata
 * each reader fills in, the bookmark XML file it writes, paging and search. A separate test checks
 * BookmarkFile edits on their own. Within a test the reader is used in a fixed order: it is
 * created, GenerateEbookObj runs, and then CheckLoading is expected to change from Loading to Done
 * before paging and search.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using CapstoneProjectAEReader.Business.E_book_Reader;
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.Readers;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Outline;
using UglyToad.PdfPig.Outline.Destinations;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace AeReader.Tests
{
    /// <summary>
    /// The reader plug-ins, made as ReaderGui makes them, on small books made here.
    /// </summary>
    public class ReaderPluginTests : TempFolder
    {
        /// <summary>
        /// Mapping.xml gives the assembly for the extension, and the one type whose name holds the
        /// extension without its dot is created for the file.
        /// </summary>
        private static IBook CreateReader(string file)
        {
            // Mapping.xml sits under Controllers next to the running assembly. mapping[extension]
            // gives the file name of the plug-in assembly for an extension such as .pdf.
            var location = Utilities.GetCurrentLocation();
            var mapping = Utilities.LoadXml(Path.Combine(location, "Controllers", "Mapping.xml"));
            var extension = Path.GetExtension(file);
            // For sample.pdf, splitting ".pdf" at the dot gives "pdf", and the type whose name
            // contains it is taken (the match is case-sensitive). Assert.Single fails if the
            // assembly has no such type or more than one.
            var types = Assembly.LoadFrom(Path.Combine(location, mapping[extension])).GetTypes()
                .Where(type => type.Name.Contains(extension.Split('.')[1])).ToList();
            Assert.Single(types);
            // GetReadingController builds the controller for that type and file, and the test
            // needs it to be an IBook.
            return (IBook)Utilities.GetReadingController(types[0], file);
        }

        private static BookmarkNode Chapter(string title, int page, params BookmarkNode[] children)
        {
            // Each outline entry points at a whole page (FitPage) with no coordinates given.
            var destination = new ExplicitDestination(page, ExplicitDestinationType.FitPage, new ExplicitDestinationCoordinates(null));
            return new DocumentBookmarkNode(title, 0, destination, children);
        }

        private string MakePdf()
        {
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            // Three pages of 595 by 842 points, each with one line of Helvetica. "Alpha" is
            // capitalised on page 1 and lower-case on page 3, which the search steps rely on.
            foreach (var text in new[] {"Alpha page one", "Beta page two", "Gamma page three alpha"})
            {
                builder.AddPage(595, 842).AddText(text, 12, new PdfPoint(50, 700), font);
            }
            builder.DocumentInformation.Title = "Sample Book";
            builder.DocumentInformation.Author = "Tester";
            // Two chapters at the top level, the second holding one section on page 3.
            builder.Bookmarks = new Bookmarks(new List<BookmarkNode>
            {
                Chapter("Chapter 1", 1),
                Chapter("Chapter 2", 2, Chapter("Section 2.1", 3))
            });
            var path = Path.Combine(Folder, "sample.pdf");
            File.WriteAllBytes(path, builder.Build());
            return path;
        }

        private string MakeEpub()
        {
            var path = Path.Combine(Folder, "sample.epub");
            // A minimal EPUB 3. container.xml points at OEBPS/content.opf, whose metadata gives
            // the title, creator, publisher and description. Its spine orders c1 before c2, and
            // its manifest marks nav.xhtml as the navigation document and cover.png as the cover
            // image. c1 holds a run of spaces, a newline and an escaped ampersand for the search
            // test.
            var files = new Dictionary<string, string>
            {
                {"mimetype", "application/epub+zip"},
                {"META-INF/container.xml", "<?xml version=\"1.0\"?><container version=\"1.0\" xmlns=\"urn:oasis:names:tc:opendocument:xmlns:container\"><rootfiles><rootfile full-path=\"OEBPS/content.opf\" media-type=\"application/oebps-package+xml\"/></rootfiles></container>"},
                {"OEBPS/content.opf", "<?xml version=\"1.0\"?><package xmlns=\"http://www.idpf.org/2007/opf\" version=\"3.0\" unique-identifier=\"id\"><metadata xmlns:dc=\"http://purl.org/dc/elements/1.1/\"><dc:identifier id=\"id\">sample</dc:identifier><dc:title>Little Epub</dc:title><dc:creator>Writer</dc:creator><dc:publisher>House</dc:publisher><dc:description>Two chapters</dc:description><dc:language>en</dc:language></metadata><manifest><item id=\"nav\" href=\"nav.xhtml\" media-type=\"application/xhtml+xml\" properties=\"nav\"/><item id=\"c1\" href=\"c1.xhtml\" media-type=\"application/xhtml+xml\"/><item id=\"c2\" href=\"c2.xhtml\" media-type=\"application/xhtml+xml\"/><item id=\"cover\" href=\"cover.png\" media-type=\"image/png\" properties=\"cover-image\"/></manifest><spine><itemref idref=\"c1\"/><itemref idref=\"c2\"/></spine></package>"},
                {"OEBPS/nav.xhtml", "<?xml version=\"1.0\"?><html xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:epub=\"http://www.idpf.org/2007/ops\"><head><title>Nav</title></head><body><nav epub:type=\"toc\"><ol><li><a href=\"c1.xhtml\">Opening</a></li><li><a href=\"c2.xhtml\">Ending</a></li></ol></nav></body></html>"},
                {"OEBPS/c1.xhtml", "<?xml version=\"1.0\"?><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><title>One</title><style>p {}</style></head><body><h1>Opening</h1><p>The first   chapter &amp; its\n words.</p></body></html>"},
                {"OEBPS/c2.xhtml", "<?xml version=\"1.0\"?><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><title>Two</title></head><body><p>The second chapter.</p></body></html>"},
                {"OEBPS/cover.png", "cover bytes"}
            };
            // Each entry is written as UTF-8 without a byte-order mark, so each entry holds
            // exactly its text, with no extra bytes in front.
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var file in files)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(file.Key).Open(), new UTF8Encoding(false)))
                    {
                        writer.Write(file.Value);
                    }
                }
            }
            return path;
        }

        [Fact]
        public void PdfBookIsReadPagedSearchedAndItsOutlineWritten()
        {
            var file = MakePdf();
            var reader = CreateReader(file);
            // The plug-in type is chosen by name, so a PDF must give pdfReader.
            Assert.Equal("pdfReader", reader.GetType().Name);
            Assert.Equal("Loading", reader.CheckLoading());

            var ebook = reader.GenerateEbookObj(file);
            Assert.Equal("Sample Book", ebook.Title);
            Assert.Equal("Tester", ebook.Author);
            Assert.Equal(".pdf", ebook.Type);
            Assert.Equal(3, ebook.PageCount);
            Assert.Equal(file, ebook.Path);
            // A newly read book has no groups, and ImportDate only has to parse as a date.
            Assert.Empty(ebook.Group);
            DateTime importDate;
            Assert.True(DateTime.TryParse(ebook.ImportDate, out importDate));

            // GenerateEbookObj is expected to write the PDF outline to a bookmark file whose root
            // header is the book title.
            var bookmarks = new BookmarkFile(ebook.BookmarkPath);
            Assert.Equal("Sample Book", BookmarkFile.GetHeader(bookmarks.Root));
            Assert.Equal(new[] {"Chapter 1", "Chapter 2"}, bookmarks.Root.Elements().Select(BookmarkFile.GetHeader));
            // Lookups take the header followed by one space. Section 2.1 sits under Chapter 2 and
            // is still found, so GetPageNumber is expected to search nested entries too.
            Assert.Equal("3", bookmarks.GetPageNumber("Section 2.1 "));
            // The bookmark file is named after the title and goes under AeReaderData/Temp in the
            // current folder, which TempFolder created.
            Assert.Equal(Path.Combine(Folder, "AeReaderData", "Temp", "Sample Book.xml"), ebook.BookmarkPath);

            Assert.Equal("Done", reader.CheckLoading());
            Assert.Equal("1", reader.CheckCurrentPage());
            reader.DisplayNextPage();
            Assert.Equal("2", reader.CheckCurrentPage());
            // Paging stops at both ends. From the last page, DisplayNextPage stays on 3, and
            // GoToPage(0) followed by DisplayPreviousPage leaves page 1.
            reader.DisplayLastPage();
            reader.DisplayNextPage();
            Assert.Equal("3", reader.CheckCurrentPage());
            reader.GoToPage(0);
            reader.DisplayPreviousPage();
            Assert.Equal("1", reader.CheckCurrentPage());

            // Each SearchContent call moves to the next match, ignoring case but returning the
            // text as it is written. The first call finds "Alpha" on page 1, the second finds
            // "alpha" on page 3, and the third finds no later match and stays on page 3.
            reader.SearchContent("alpha");
            Assert.Equal("Alpha", reader.GetSelectedText());
            reader.SearchContent("alpha");
            Assert.Equal("3", reader.CheckCurrentPage());
            Assert.Equal("alpha", reader.GetSelectedText());
            reader.SearchContent("alpha");
            Assert.Equal("3", reader.CheckCurrentPage());
        }

        [Fact]
        public void EpubBookIsReadChapterByChapterWithItsNavigationAndCover()
        {
            var file = MakeEpub();
            var reader = CreateReader(file);
            Assert.Equal("epubReader", reader.GetType().Name);

            var ebook = reader.GenerateEbookObj(file);
            Assert.Equal("Little Epub", ebook.Title);
            Assert.Equal("Writer", ebook.Author);
            Assert.Equal("House", ebook.Publisher);
            Assert.Equal("Two chapters", ebook.Description);
            Assert.Equal(".epub", ebook.Type);
            // Each spine item counts as one page, so two chapters give a PageCount of 2.
            Assert.Equal(2, ebook.PageCount);
            // The cover is expected to be copied under the book title into AeReaderData/Temp,
            // relative to the current folder, keeping the .png extension.
            Assert.Equal("cover bytes", File.ReadAllText(Path.Combine("AeReaderData", "Temp", "Little Epub.png")));

            var bookmarks = new BookmarkFile(ebook.BookmarkPath);
            // The navigation entry "Ending" links c2.xhtml, the second spine item, so its page is
            // 2.
            Assert.Equal("2", bookmarks.GetPageNumber("Ending "));

            Assert.Equal("Done", reader.CheckLoading());
            // The phrase is expected to match even though c1 has a run of spaces, a newline and
            // &amp;. The selected text comes back exactly as searched.
            reader.SearchContent("first chapter & its words");
            Assert.Equal("first chapter & its words", reader.GetSelectedText());
            // The reader moves to chapter 2 before searching for a word that appears only there.
            reader.DisplayNextPage();
            reader.SearchContent("second");
            Assert.Equal("second", reader.GetSelectedText());
        }

        [Fact]
        public void BookmarksAreAddedEditedAndDeletedInTheFile()
        {
            var path = Path.Combine(Folder, "marks.xml");
            // Writes a new bookmark file with root header Book: Chapter 1 on page 1, and Chapter 2
            // on page 2 with a child Part on page 3.
            BookmarkFile.Write(path, "Book", new[]
            {
                BookmarkFile.CreateBookmark("Chapter 1", "1", null),
                BookmarkFile.CreateBookmark("Chapter 2", "2", new[] {BookmarkFile.CreateBookmark("Part", "3", null)})
            });

            // Each edit opens a new BookmarkFile, so every change must be saved to disk for the
            // next one to see it. The added entry is expected at the top level, right after
            // Chapter 1, not inside it.
            new BookmarkFile(path).Add("Chapter 1 ", "Mine", "4");
            new BookmarkFile(path).Update("Mine ", "Ours");
            new BookmarkFile(path).Delete("Chapter 2 ");

            var bookmarks = new BookmarkFile(path);
            Assert.Equal(new[] {"Chapter 1", "Ours"}, bookmarks.Root.Elements().Select(BookmarkFile.GetHeader));
            Assert.Equal("4", bookmarks.GetPageNumber("Ours "));
            // Deleting Chapter 2 also removed its child Part, so the lookup for Part gives an
            // empty string.
            Assert.Equal("", bookmarks.GetPageNumber("Part "));
        }
    }
}
