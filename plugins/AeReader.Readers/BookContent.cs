using System.Collections.Generic;
using System.Xml.Linq;

namespace CapstoneProjectAEReader.Readers
{
    /// <summary>
    /// What a plug-in reads from a book file: its details, the text of each page, its table of
    /// contents as Bookmark elements, and its cover image, if any.
    /// </summary>
    public class BookContent
    {
        public string Title { get; set; }

        public string Author { get; set; }

        public string Publisher { get; set; }

        public string Description { get; set; }

        public List<string> Pages { get; set; }

        public List<XElement> Outline { get; set; }

        public byte[] Cover { get; set; }
    }
}
