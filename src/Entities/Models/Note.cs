namespace CapstoneProjectAEReader.Entities.Models
{
    /// <summary>
    /// A noted text. What is written about it in each book is a NoteDetail.
    /// </summary>
    public class Note
    {
        #region Fields

        private int _noteId;
        private string _noteContent;

        #endregion

        #region Properties

        public int NoteId
        {
            get { return _noteId; }
            set { _noteId = value; }
        }

        public string NoteContent
        {
            get { return _noteContent; }
            set { _noteContent = value; }
        }

        #endregion
    }
}
