/*
 * Pairs one Ebook with the EbookGroup it belongs to, and carries a display name and a file type
 * stored as plain fields with no checks.
 */
using CapstoneProjectAEReader.Entities.Models;

namespace CapstoneProjectAEReader.GUIs.LibraryGUI
{
    public class BookInGroup
    {

        public Ebook Source;
        public EbookGroup Parent;
        private string _bookName;
        private string _fileType;

        #region Properties

        /// <summary>
        /// Nothing here fills this from Source, so callers must set it separately.
        /// </summary>
        public string BookName
        {
            get { return _bookName; }
            set { _bookName = value; }
        }

        public string FileType
        {
            get { return _fileType; }
            set { _fileType = value; }
        }

        #endregion
    }
}
