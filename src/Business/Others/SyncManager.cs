using System.IO;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using CapstoneProjectAEReader.GUIs;
using OnlineStorage;

namespace CapstoneProjectAEReader.Business.Others
{
    /// <summary>
    /// Merges an imported library into the current one, and sends the library to the online
    /// storage and brings it back.
    /// </summary>
    public class SyncManager
    {
        #region Fields

        private const string DataFileName = "AeAppData.dat";
        private const string BooksFolder = "Books";

        private string _authCode;
        private int _continueCheck;

        #endregion

        #region Constructor

        /// <param name="syncMode">1 where the library is imported, 0 where it goes to the online storage.</param>
        public SyncManager(int syncMode)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The authorisation code SyncAuthGUI was given.
        /// </summary>
        public string AuthCode
        {
            get { return _authCode; }
            set { _authCode = value; }
        }

        /// <summary>
        /// SyncAuthGUI sets it to 0 when the user cancels.
        /// </summary>
        public int ContinueCheck
        {
            get { return _continueCheck; }
            set { _continueCheck = value; }
        }

        #endregion

        #region Import

        /// <summary>
        /// Adds the imported groups whose names the current library does not have.
        /// </summary>
        public void SyncEbookGroup(DTO current, DTO imported)
        {
            var dao = new DAO(current);
            foreach (var group in imported.EbookGroup)
            {
                if (!dao.CheckEbookGroupExist(group.Groupname))
                {
                    dao.InsertEbookGroup(new EbookGroup {Groupname = group.Groupname, Description = group.Description});
                }
            }
        }

        /// <summary>
        /// Adds the imported notes whose texts the current library does not have.
        /// </summary>
        public void SyncNote(DTO current, DTO imported)
        {
            var dao = new DAO(current);
            foreach (var note in imported.Note)
            {
                if (!dao.CheckNoteExist(note.NoteContent))
                {
                    dao.InsertNote(new Note {NoteContent = note.NoteContent});
                }
            }
        }

        /// <summary>
        /// Adds each imported note detail under the current ids of its note and book, found by the
        /// note's text and the book's title and author. A detail whose note or book the current
        /// library lacks, or which the note already has in that book, is left out.
        /// </summary>
        public void SyncNoteDetail(DTO current, DTO imported)
        {
            var dao = new DAO(current);
            var importedDao = new DAO(imported);
            foreach (var detail in imported.NoteDetail)
            {
                var importedNote = importedDao.GetNoteById(detail.Noteid);
                var importedBook = importedDao.GetEbookById(detail.Bookid);
                var note = importedNote == null ? null : dao.GetNote(importedNote.NoteContent);
                var book = importedBook == null ? null : dao.SelectEbook(importedBook.Title, importedBook.Author);
                if (note != null && book != null && !dao.CheckNoteDetailExist(note.NoteId, book.Id))
                {
                    dao.InsertNoteDetail(new NoteDetail
                    {
                        Noteid = note.NoteId,
                        Bookid = book.Id,
                        PageNumber = detail.PageNumber,
                        Createdate = detail.Createdate,
                        Description = detail.Description
                    });
                }
            }
        }

        #endregion

        #region Online storage

        /// <summary>
        /// Asks for the authorisation code and signs in; null when the user cancels.
        /// </summary>
        private StorageClient SignIn()
        {
            _authCode = null;
            _continueCheck = 1;
            new SyncAuthGUI(this).ShowDialog();
            var storage = new StorageClient();
            return _continueCheck != 0 && storage.SignIn(_authCode) ? storage : null;
        }

        /// <summary>
        /// Writes the library to the data file, then sends the data file and the book files.
        /// </summary>
        public void UploadHandler(DTO dto)
        {
            var storage = SignIn();
            if (storage == null)
            {
                return;
            }
            DAO.CommitData(dto);
            storage.Upload(DAO.DataFile, DataFileName);
            foreach (var file in Directory.GetFiles(Path.Combine("AeReaderData", BooksFolder)))
            {
                storage.Upload(file, BooksFolder + "/" + Path.GetFileName(file));
            }
        }

        /// <summary>
        /// Brings the data file and the book files back into AeReaderData.
        /// </summary>
        public void DownloadHandler()
        {
            var storage = SignIn();
            if (storage == null)
            {
                return;
            }
            storage.Download(DataFileName, DAO.DataFile);
            foreach (var name in storage.GetFileNames(BooksFolder))
            {
                storage.Download(BooksFolder + "/" + name, Path.Combine("AeReaderData", BooksFolder, name));
            }
        }

        #endregion
    }
}
