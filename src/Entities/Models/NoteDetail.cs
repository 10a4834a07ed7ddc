namespace CapstoneProjectAEReader.Entities.Models
{
    /// <summary>
    /// What is written about a note in one book, at one page. A note has at most one detail per book.
    /// </summary>
    public class NoteDetail
    {
        #region Fields

        private int _noteid;
        private int _bookid;
        private int _pageNumber;
        private string _createdate;
        private string _description;

        #endregion

        #region Properties

        public int Noteid
        {
            get { return _noteid; }
            set { _noteid = value; }
        }

        public int Bookid
        {
            get { return _bookid; }
            set { _bookid = value; }
        }

        public int PageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }

        /// <summary>
        /// The creation date as text, in the form "yyyy/MM/dd HH:mm:ss".
        /// </summary>
        public string Createdate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        #endregion
    }
}
