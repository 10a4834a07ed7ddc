/*
 * Books point at a group only by its name, matched ignoring case, so a renamed group keeps its
 * books only when DAO.UpdateEbookGroup is given the old name.
 */
namespace CapstoneProjectAEReader.Entities.Models
{
    /// <summary>
    /// A named group of books. Books name their groups by Groupname.
    /// </summary>
    public class EbookGroup
    {
        #region Fields

        /// <summary>
        /// Set by DAO.InsertEbookGroup to one more than the highest id in use.
        /// </summary>
        private int _groupid;
        private string _groupname;
        private string _description;

        #endregion

        #region Properties

        public int Groupid
        {
            get { return _groupid; }
            set { _groupid = value; }
        }

        public string Groupname
        {
            get { return _groupname; }
            set { _groupname = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        #endregion
    }
}
