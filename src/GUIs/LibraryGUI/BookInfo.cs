namespace CapstoneProjectAEReader.GUIs.LibraryGUI
{
    /// <summary>
    /// A book as BookList shows it: its cover, its rating image and its title.
    /// </summary>
    public class BookInfo
    {
        private readonly string _cover;
        private readonly string _rating;
        private readonly string _title;

        public BookInfo(string cover, string rating, string title)
        {
            _cover = cover;
            _rating = rating;
            _title = title;
        }

        #region Properties

        public string Cover
        {
            get { return _cover; }
        }

        public string Rating
        {
            get { return _rating; }
        }

        public string Title
        {
            get { return _title; }
        }

        #endregion
    }
}
