using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CapstoneProjectAEReader.Business.Manager;
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.Entities.Models;

namespace CapstoneProjectAEReader.DataAccess.DBAccess
{
    /// <summary>
    /// Every read and change the screens make on the library. It works on the DTO it is given,
    /// which the screens share, through the managers, and writes each change to the data file.
    /// </summary>
    public class DAO
    {
        #region Fields

        /// <summary>
        /// The data file, relative to the current folder.
        /// </summary>
        public static readonly string DataFile = Path.Combine("AeReaderData", "AeAppData.dat");

        /// <summary>
        /// The group a book falls back to when it has no other.
        /// </summary>
        private const string UnGroup = "UnGroup";

        private const StringComparison SameText = StringComparison.InvariantCultureIgnoreCase;

        private DTO _dto;

        #endregion

        #region Constructor

        public DAO(DTO dto)
        {
            _dto = dto;
        }

        #endregion

        #region Properties

        public DTO Dto
        {
            get { return _dto; }
            set { _dto = value; }
        }

        #endregion

        #region Data file

        /// <summary>
        /// Writes the whole library to the data file.
        /// </summary>
        public static void CommitData(DTO dto)
        {
            new FileHandler().WriteFile(dto, DataFile);
        }

        private EbookManager GetEbookManager()
        {
            return new EbookManager(_dto.Ebooks, _dto.EbookGroup);
        }

        private NoteManager GetNoteManager()
        {
            return new NoteManager(_dto.Note, _dto.NoteDetail);
        }

        /// <summary>
        /// One more than the highest id in use.
        /// </summary>
        private static int NextId(IEnumerable<int> ids)
        {
            return ids.DefaultIfEmpty(0).Max() + 1;
        }

        #endregion

        #region Ebook

        /// <summary>
        /// A book is there when one has its title and author, ignoring case, as EbookManager counts duplicates.
        /// </summary>
        public bool CheckEbookExist(Ebook ebook)
        {
            return SelectEbook(ebook.Title, ebook.Author) != null;
        }

        public Ebook SelectEbook(string title, string author)
        {
            return _dto.Ebooks.Find(e => title.Equals(e.Title, SameText) && author.Equals(e.Author, SameText));
        }

        public Ebook GetEbookById(int id)
        {
            return _dto.Ebooks.Find(e => e.Id == id);
        }

        /// <summary>
        /// Gives the book a new id, adds it and returns the id.
        /// </summary>
        public int InsertEbook(Ebook ebook)
        {
            ebook.Id = NextId(_dto.Ebooks.Select(e => e.Id));
            GetEbookManager().AddEbook(ebook);
            CommitData(_dto);
            return ebook.Id;
        }

        public void UpdateEbook(Ebook ebook)
        {
            GetEbookManager().UpdateEbook(ebook);
            CommitData(_dto);
        }

        /// <summary>
        /// Deletes the book with what its notes say of it.
        /// </summary>
        public void DeleteEbook(Ebook ebook)
        {
            GetEbookManager().DeleteEbook(ebook);
            var noteManager = GetNoteManager();
            GetNoteDetailWithBookId(ebook.Id).ForEach(noteManager.DeleteNoteDetail);
            CommitData(_dto);
        }

        public List<Ebook> SearchEbookByTitle(string title)
        {
            return GetEbookManager().SearchEbook(title, 0);
        }

        public List<Ebook> SearchEbookByAuthor(string author)
        {
            return GetEbookManager().SearchEbook(author, 1);
        }

        /// <summary>
        /// The books imported before the date.
        /// </summary>
        public List<Ebook> SearchEbookByDate(DateTime date)
        {
            return GetEbookManager().SearchEbook(date.ToString("o"), 2);
        }

        public void RemoveRecentReadItem(Ebook ebook)
        {
            _dto.SettingDetail.RecentRead.Remove(ebook);
            CommitData(_dto);
        }

        #endregion

        #region Ebook group

        /// <summary>
        /// A group is there when one has the name, ignoring case, as EbookManager counts duplicates.
        /// </summary>
        public bool CheckEbookGroupExist(string groupName)
        {
            return SelectEbookGroup(groupName) != null;
        }

        public EbookGroup SelectEbookGroup(string groupName)
        {
            return _dto.EbookGroup.Find(g => g.Groupname.Equals(groupName, SameText));
        }

        public void InsertEbookGroup(EbookGroup group)
        {
            group.Groupid = NextId(_dto.EbookGroup.Select(g => g.Groupid));
            GetEbookManager().AddGroup(group);
            CommitData(_dto);
        }

        /// <summary>
        /// Saves the group; when it was renamed from oldName, its books follow it to the new name.
        /// </summary>
        public void UpdateEbookGroup(EbookGroup group, string oldName = null)
        {
            GetEbookManager().UpdateGroup(group);
            foreach (var ebook in _dto.Ebooks.Where(e => oldName != null && e.Group.Contains(oldName)))
            {
                ebook.Group[ebook.Group.IndexOf(oldName)] = group.Groupname;
                ebook.GroupInText = Utilities.ReturnGroupInText(ebook.Group);
            }
            CommitData(_dto);
        }

        /// <summary>
        /// Deletes the group and takes it out of its books.
        /// </summary>
        public void DeleteEbookGroup(EbookGroup group)
        {
            GetEbookManager().DeleteGroup(group);
            GetEbookOfGroup(group).ForEach(e => RemoveGroupName(e, group.Groupname));
            CommitData(_dto);
        }

        public void RemoveGroupOfEbook(Ebook ebook, EbookGroup group)
        {
            RemoveGroupName(ebook, group.Groupname);
            CommitData(_dto);
        }

        /// <summary>
        /// A book left with no group goes back to "UnGroup", so that it always has one.
        /// </summary>
        private static void RemoveGroupName(Ebook ebook, string groupName)
        {
            ebook.Group.Remove(groupName);
            if (ebook.Group.Count == 0)
            {
                ebook.Group.Add(UnGroup);
            }
            ebook.GroupInText = Utilities.ReturnGroupInText(ebook.Group);
        }

        public List<Ebook> GetEbookOfGroup(EbookGroup group)
        {
            return _dto.Ebooks.FindAll(e => e.Group.Contains(group.Groupname));
        }

        public int CountMembers(EbookGroup group)
        {
            return GetEbookOfGroup(group).Count;
        }

        #endregion

        #region Note

        /// <summary>
        /// A note is there when one has the text, ignoring case, as NoteManager counts duplicates.
        /// </summary>
        public bool CheckNoteExist(string noteContent)
        {
            return GetNote(noteContent) != null;
        }

        public Note GetNote(string noteContent)
        {
            return _dto.Note.Find(n => n.NoteContent.Equals(noteContent, SameText));
        }

        public Note GetNoteById(int noteId)
        {
            return _dto.Note.Find(n => n.NoteId == noteId);
        }

        /// <summary>
        /// Gives the note a new id, adds it and returns the id.
        /// </summary>
        public int InsertNote(Note note)
        {
            note.NoteId = NextId(_dto.Note.Select(n => n.NoteId));
            GetNoteManager().AddNote(note);
            CommitData(_dto);
            return note.NoteId;
        }

        /// <summary>
        /// Deletes the note with all its details.
        /// </summary>
        public void DeleteNote(Note note)
        {
            GetNoteManager().DeleteNote(note);
            CommitData(_dto);
        }

        public List<Note> SearchNote(string text)
        {
            return GetNoteManager().SearchNote(text);
        }

        /// <summary>
        /// The notes that have a detail in the book.
        /// </summary>
        public List<Note> GetNoteOfEbook(int bookId)
        {
            return _dto.Note.FindAll(n => CheckNoteDetailExist(n.NoteId, bookId));
        }

        #endregion

        #region Note detail

        public bool CheckNoteDetailExist(int noteId, int bookId)
        {
            return GetNoteDetail(noteId, bookId) != null;
        }

        public NoteDetail GetNoteDetail(int noteId, int bookId)
        {
            return _dto.NoteDetail.Find(d => d.Noteid == noteId && d.Bookid == bookId);
        }

        public List<NoteDetail> GetNoteDetailWithId(int noteId)
        {
            return _dto.NoteDetail.FindAll(d => d.Noteid == noteId);
        }

        public List<NoteDetail> GetNoteDetailWithBookId(int bookId)
        {
            return _dto.NoteDetail.FindAll(d => d.Bookid == bookId);
        }

        public void InsertNoteDetail(NoteDetail noteDetail)
        {
            GetNoteManager().AddNoteDetail(GetNoteById(noteDetail.Noteid), noteDetail);
            CommitData(_dto);
        }

        public void UpdateNoteDetail(NoteDetail noteDetail)
        {
            GetNoteManager().UpdateNoteDetail(noteDetail);
            CommitData(_dto);
        }

        public void DeleteNoteDetail(NoteDetail noteDetail)
        {
            GetNoteManager().DeleteNoteDetail(noteDetail);
            CommitData(_dto);
        }

        #endregion
    }
}
