using CapstoneProjectAEReader.Entities.Models;

namespace CapstoneProjectAEReader.GUIs.DictionaryGUI
{
    /// <summary>
    /// One row of the note detail list: the book's title, the date and the description, with the
    /// note detail it shows.
    /// </summary>
    public class DisplayNoteDetail
    {
        private string _bookTitle;
        private string _date;
        private string _description;
        private NoteDetail _currentNoteDetail;

        #region Properties

        public string BookTitle
        {
            get { return _bookTitle; }
            set { _bookTitle = value; }
        }

        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public NoteDetail CurrentNoteDetail
        {
            get { return _currentNoteDetail; }
            set { _currentNoteDetail = value; }
        }

        #endregion
    }
}
