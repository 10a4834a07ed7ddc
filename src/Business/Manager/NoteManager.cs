using CapstoneProjectAEReader.Entities.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CapstoneProjectAEReader.Business.Manager
{
    public class NoteManager
    {
        private List<Note> _noteData = new List<Note>();
        private List<NoteDetail> _noteDetail = new List<NoteDetail>();

        /// <summary>
        /// The list passed in is kept by reference, so notes added here also appear in the caller's
        /// list.
        /// </summary>
        public NoteManager(List<Note> noteDt)
        {
            _noteData = noteDt;
        }

        /// <summary>
        /// Both lists are kept by reference, like the notes in the constructor above.
        /// </summary>
        public NoteManager(List<Note> noteDt, List<NoteDetail> noteDetails)
        {
            _noteData = noteDt;
            _noteDetail = noteDetails;
        }
        public void AddNote(Note temp)
        {

            int flag = 0;
            // Two notes count as the same when their content matches, ignoring case. The second
            // one is not added.
            if (_noteData.Any(e => e.NoteContent.Equals(temp.NoteContent, StringComparison.InvariantCultureIgnoreCase)))
            {
                flag = 1;
            }

            if (flag == 1)
            {
                // đã tồn tại rùi 
            }
            else
            {
                // add vô
                _noteData.Add(temp);
            }
        }
        public void UpdateNote(Note temp)
        {
        }
        /// <summary>
        /// Removes the note and all its details.
        /// </summary>
        public void DeleteNote(Note temp)
        {
            _noteData.Remove(temp);
            _noteDetail.RemoveAll(e => e.Noteid == temp.NoteId);
        }
        public List<Note> OrderNotes(int mode) { return null; }

        /// <summary>
        /// Links the detail to the note. A note has one detail per book, so a second one for the
        /// same book is not added.
        /// </summary>
        public void AddNoteDetail(Note root, NoteDetail temp)
        {
            temp.Noteid = root.NoteId;
            if (!_noteDetail.Any(e => e.Noteid == temp.Noteid && e.Bookid == temp.Bookid))
            {
                _noteDetail.Add(temp);
            }
        }
        public void DeleteNoteDetail(NoteDetail temp)
        {
            _noteDetail.Remove(temp);
        }
        /// <summary>
        /// Replaces the detail of the same note and book, keeping its place.
        /// </summary>
        public void UpdateNoteDetail(NoteDetail temp)
        {
            var index = _noteDetail.FindIndex(e => e.Noteid == temp.Noteid && e.Bookid == temp.Bookid);
            if (index >= 0)
            {
                _noteDetail[index] = temp;
            }
        }
        /// <summary>
        /// The notes whose text contains the given text, case-sensitive like EbookManager's search.
        /// </summary>
        public List<Note> SearchNote(string text) { return _noteData.FindAll(e => e.NoteContent.Contains(text)); }

    }
}
