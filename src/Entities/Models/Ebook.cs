using System.Collections.Generic;

namespace CapstoneProjectAEReader.Entities.Models
{
    /// <summary>
    /// A book of the library: its details, where its file and bookmark file are, and the names of
    /// the groups it belongs to.
    /// </summary>
    public class Ebook
    {
        #region Fields

        private int _id;
        private string _title;
        private string _author;
        private string _publisher;
        private string _type;
        private string _path;
        private string _bookmarkPath;
        private int _pageCount;
        private string _importDate;
        private double _rating;
        private string _description;
        private List<string> _group = new List<string>();
        private string _groupInText;

        #endregion

        #region Properties

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }

        public string Publisher
        {
            get { return _publisher; }
            set { _publisher = value; }
        }

        /// <summary>
        /// The file's extension with its dot, as ".pdf".
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public string BookmarkPath
        {
            get { return _bookmarkPath; }
            set { _bookmarkPath = value; }
        }

        public int PageCount
        {
            get { return _pageCount; }
            set { _pageCount = value; }
        }

        /// <summary>
        /// The import date as text, in the form "yyyy/MM/dd HH:mm:ss".
        /// </summary>
        public string ImportDate
        {
            get { return _importDate; }
            set { _importDate = value; }
        }

        /// <summary>
        /// Stars from 0 to 5.
        /// </summary>
        public double Rating
        {
            get { return _rating; }
            set { _rating = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// The names of the book's groups.
        /// </summary>
        public List<string> Group
        {
            get { return _group; }
            set { _group = value; }
        }

        /// <summary>
        /// The group names joined by commas, for display.
        /// </summary>
        public string GroupInText
        {
            get { return _groupInText; }
            set { _groupInText = value; }
        }

        #endregion
    }
}
