/*
 * Holds the library in memory while the program runs; DAO reads and changes these lists in place,
 * passes them to the managers, and writes the whole object out through FileHandler after each
 * change.
 */
using System.Collections.Generic;
using CapstoneProjectAEReader.Entities.Models;

namespace CapstoneProjectAEReader.DataAccess.DBAccess
{
    /// <summary>
    /// The whole library as it is kept in the data file: books, groups, notes, note details and settings.
    /// </summary>
    public class DTO
    {
        #region Fields

        /// <summary>
        /// Each list starts empty, so a fresh library has no null list, and DAO's NextId gives 1 as
        /// the first id.
        /// </summary>
        private List<Ebook> _ebooks = new List<Ebook>();
        private List<EbookGroup> _ebookGroup = new List<EbookGroup>();
        private List<Note> _note = new List<Note>();
        private List<NoteDetail> _noteDetail = new List<NoteDetail>();
        private SettingDetail _settingDetail = new SettingDetail();

        #endregion

        #region Properties

        public List<Ebook> Ebooks
        {
            get { return _ebooks; }
            set { _ebooks = value; }
        }

        public List<EbookGroup> EbookGroup
        {
            get { return _ebookGroup; }
            set { _ebookGroup = value; }
        }

        public List<Note> Note
        {
            get { return _note; }
            set { _note = value; }
        }

        public List<NoteDetail> NoteDetail
        {
            get { return _noteDetail; }
            set { _noteDetail = value; }
        }

        /// <summary>
        /// XmlSerializer writes only public properties it can both read and set, so the settings
        /// need this setter to reach the file.
        /// </summary>
        public SettingDetail SettingDetail
        {
            get { return _settingDetail; }
            set { _settingDetail = value; }
        }

        #endregion
    }
}
