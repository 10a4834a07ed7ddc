using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CapstoneProjectAEReader.Readers
{
    /// <summary>
    /// A book's bookmark file: Bookmark elements, each with a Header and a Page, all under one
    /// first Bookmark for the book itself. Bookmarks are found by header, the first in document
    /// order; each change is saved at once.
    /// </summary>
    public class BookmarkFile
    {
        #region Constants

        private const string Bookmark = "Bookmark";
        private const string Header = "Header";
        private const string Page = "Page";

        #endregion

        #region Fields

        private readonly string _path;
        private readonly XDocument _document;

        #endregion

        #region Constructor

        public BookmarkFile(string path)
        {
            _path = path;
            _document = XDocument.Load(path);
        }

        #endregion

        /// <summary>
        /// The first bookmark, for the book itself, with the others under it.
        /// </summary>
        public XElement Root
        {
            get { return _document.Root.Element(Bookmark); }
        }

        #region Methods

        /// <summary>
        /// Writes a bookmark file with the book's title at page 1 as its first bookmark.
        /// </summary>
        public static void Write(string path, string title, IEnumerable<XElement> outline)
        {
            new XDocument(new XElement("Bookmarks", CreateBookmark(title, "1", outline))).Save(path);
        }

        /// <summary>
        /// A bookmark element; a bookmark with no page has an empty one.
        /// </summary>
        public static XElement CreateBookmark(string header, string page, IEnumerable<XElement> children)
        {
            return new XElement(Bookmark, new XAttribute(Header, header ?? string.Empty), new XAttribute(Page, page ?? string.Empty), children);
        }

        /// <summary>
        /// The header of a bookmark element.
        /// </summary>
        public static string GetHeader(XElement bookmark)
        {
            return (string)bookmark.Attribute(Header);
        }

        /// <summary>
        /// The page of the bookmark, "" when it has none or there is no such bookmark.
        /// </summary>
        public string GetPageNumber(string header)
        {
            var bookmark = Find(header);
            return bookmark == null ? string.Empty : (string)bookmark.Attribute(Page);
        }

        /// <summary>
        /// Adds a bookmark at the end of the selected bookmark's level, where the tree adds it.
        /// </summary>
        public void Add(string selectedHeader, string header, string page)
        {
            var selected = Find(selectedHeader);
            if (selected != null)
            {
                selected.Parent.Add(CreateBookmark(header, page, null));
                _document.Save(_path);
            }
        }

        public void Update(string selectedHeader, string header)
        {
            var selected = Find(selectedHeader);
            if (selected != null)
            {
                selected.SetAttributeValue(Header, header);
                _document.Save(_path);
            }
        }

        /// <summary>
        /// Deletes the bookmark with the bookmarks under it.
        /// </summary>
        public void Delete(string selectedHeader)
        {
            var selected = Find(selectedHeader);
            if (selected != null)
            {
                selected.Remove();
                _document.Save(_path);
            }
        }

        /// <summary>
        /// The first bookmark with the header. ReaderGui passes headers with a space after them,
        /// which is dropped.
        /// </summary>
        private XElement Find(string header)
        {
            var key = header.EndsWith(" ") ? header.Substring(0, header.Length - 1) : header;
            return _document.Descendants(Bookmark).FirstOrDefault(e => GetHeader(e) == key);
        }

        #endregion
    }
}
