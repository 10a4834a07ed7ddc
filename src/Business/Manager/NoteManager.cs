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
        public void DeleteNote(Note temp)
        { }
        public List<Note> OrderNotes(int mode) { return null; }

        public void AddNoteDetail(Note root, NoteDetail temp) { }
        public void DeleteNoteDetail(NoteDetail temp) { }
        public void UpdateNoteDetail(NoteDetail temp)
        {
        }
        public List<Note> SearchNote(string text) { return null; }

    }
}
