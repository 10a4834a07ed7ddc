/*
 * Tests the library data layer the way the screens use it. Several DAO objects share one DTO, and
 * each test checks both the objects in memory and the data file read back from disk. Each test
 * runs in the new current folder that TempFolder builds, so DAO.DataFile starts from what
 * BuildDirectoryStructure makes there. Ids are expected to start at 1 and follow insert order, and
 * later steps look up rows by those ids, so the order of calls inside a test matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using Xunit;

namespace AeReader.Tests
{
    /// <summary>
    /// The library's data as the screens change it: each screen has its own DAO over the one DTO.
    /// </summary>
    public class LibraryTests : TempFolder
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own empty DTO and sees
        /// no books from another test.
        /// </summary>
        private readonly DTO _dto = new DTO();

        /// <summary>
        /// Books carry the fields the DAO calls rely on: an import date as text in the yyyy/MM/dd
        /// HH:mm:ss form, a .pdf type, and UnGroup as their only group.
        /// </summary>
        private static Ebook Book(string title, string author, string importDate = "2024/03/05 10:00:00")
        {
            return new Ebook {Title = title, Author = author, ImportDate = importDate, Type = ".pdf", Group = new List<string> {"UnGroup"}};
        }

        /// <summary>
        /// Reads the data file again, so the asserts check what the DAO wrote to disk rather than
        /// the shared DTO in memory.
        /// </summary>
        private DTO Reload()
        {
            return new FileHandler().ReadFile(DAO.DataFile);
        }

        [Fact]
        public void FirstStartIsWrittenAndReadBackAtTheNextStart()
        {
            // Only the language is set. The test expects the Vietnamese constant to be stored as
            // vi-VN, and the reading mode read back from the file to be DayReadingMode.
            var dto = new DTO {SettingDetail = {ApplicationLanguage = Constants.SettingSupporter.Vietnamese}};
            dto.EbookGroup.Add(new EbookGroup {Groupid = 1, Groupname = "UnGroup"});
            // CommitData is called on the type and writes straight to DAO.DataFile, without any
            // DAO instance.
            DAO.CommitData(dto);

            var read = Reload();
            Assert.Equal("vi-VN", read.SettingDetail.ApplicationLanguage);
            Assert.Equal("UnGroup", read.EbookGroup.Single().Groupname);
            Assert.Equal(Constants.SettingSupporter.DayReadingMode, read.SettingDetail.ReadingMode);
        }

        [Fact]
        public void BooksAreAddedEditedAndDeletedInTheSharedLibraryAndTheDataFile()
        {
            // Two DAOs over one DTO stand for two screens, so a change made through one must be
            // seen through the other.
            var library = new DAO(_dto);
            var details = new DAO(_dto);
            var dune = Book("Dune", "Herbert");
            // InsertEbook is expected to return the next id and to write it back into the object
            // passed in, which the Dune id assert checks.
            Assert.Equal(1, library.InsertEbook(dune));
            Assert.Equal(2, library.InsertEbook(Book("Emma", "Austen")));
            Assert.Equal(1, dune.Id);
            // The duplicate check is expected to ignore case in both title and author, so DUNE by
            // herbert matches Dune by Herbert.
            Assert.True(details.CheckEbookExist(Book("DUNE", "herbert")));

            dune.Description = "Sand";
            dune.Rating = 4;
            details.UpdateEbook(dune);
            var stored = Reload().Ebooks.Single(e => e.Id == 1);
            Assert.Equal("Sand", stored.Description);
            Assert.Equal(4, stored.Rating);

            // A note with a detail on book 1 is set up so the test can check that deleting the
            // book also takes its note details, as seen through the other DAO.
            var noteId = library.InsertNote(new Note {NoteContent = "spice"});
            library.InsertNoteDetail(new NoteDetail {Noteid = noteId, Bookid = 1, PageNumber = 3});
            library.DeleteEbook(dune);
            Assert.Equal(new[] {"Emma"}, Reload().Ebooks.Select(e => e.Title));
            Assert.Empty(details.GetNoteDetailWithBookId(1));
        }

        [Fact]
        public void SearchFindsByTitleAuthorOrEarlierImportDate()
        {
            var dao = new DAO(_dto);
            // The three import dates fall on either side of the end of 2023.
            dao.InsertEbook(Book("Dune", "Herbert", "2020/01/01 00:00:00"));
            dao.InsertEbook(Book("Dune Messiah", "Frank Herbert", "2023/06/01 00:00:00"));
            dao.InsertEbook(Book("Emma", "Austen", "2024/01/01 00:00:00"));

            // Title search is expected to match part of the title and to respect case: "Dune"
            // finds both Dune books, while "dune" finds none.
            Assert.Equal(2, dao.SearchEbookByTitle("Dune").Count);
            Assert.Empty(dao.SearchEbookByTitle("dune"));
            // Author search also matches part of the name, and only "Frank Herbert" contains
            // "Frank".
            Assert.Equal("Dune Messiah", dao.SearchEbookByAuthor("Frank").Single().Title);
            // Date search returns the books imported before the given date, in insert order. The
            // 2020 and June 2023 books are before the end of 2023, and the 2024 book is not.
            Assert.Equal(new[] {"Dune", "Dune Messiah"}, dao.SearchEbookByDate(new DateTime(2023, 12, 31)).Select(e => e.Title));
        }

        [Fact]
        public void GroupsAreAddedRenamedDeletedAndUnGroupKeepsTheBooks()
        {
            var dao = new DAO(_dto);
            // UnGroup is inserted first, so it gets id 1 and Novels gets id 2.
            dao.InsertEbookGroup(new EbookGroup {Groupname = "UnGroup"});
            var novels = new EbookGroup {Groupname = "Novels"};
            dao.InsertEbookGroup(novels);
            Assert.Equal(2, novels.Groupid);
            // The caller trims the name before the check. The lower-case "novels" still matches
            // "Novels", so the check is expected to ignore case.
            Assert.True(dao.CheckEbookGroupExist(" novels ".Trim()));

            var dune = Book("Dune", "Herbert");
            dune.Group = new List<string> {"Novels"};
            dao.InsertEbook(dune);

            var oldName = novels.Groupname;
            novels.Groupname = "Sci-fi";
            // UpdateEbookGroup is given the old name because books name their groups as text.
            // Renaming must rewrite each member's Group list, as the GroupInText assert shows.
            dao.UpdateEbookGroup(novels, oldName);
            Assert.Equal(1, dao.CountMembers(novels));
            Assert.Equal("Sci-fi", Reload().Ebooks.Single().GroupInText);

            // Deleting a group is expected to move its books to UnGroup, not delete them.
            // Assert.Same checks that the same Ebook object comes back, not a copy.
            dao.DeleteEbookGroup(novels);
            Assert.Equal(new[] {"UnGroup"}, Reload().EbookGroup.Select(g => g.Groupname));
            Assert.Same(dune, dao.GetEbookOfGroup(dao.SelectEbookGroup("UnGroup")).Single());
        }

        [Fact]
        public void RemovingABookFromItsLastGroupLeavesItInUnGroup()
        {
            var dao = new DAO(_dto);
            var dune = Book("Dune", "Herbert");
            dune.Group = new List<string> {"Novels", "Classics"};
            dao.InsertEbook(dune);

            // The group to remove is matched by name, so a new EbookGroup with only a name is
            // enough.
            dao.RemoveGroupOfEbook(dune, new EbookGroup {Groupname = "Novels"});
            Assert.Equal("Classics", dune.GroupInText);
            // Removing the last group is expected to put the book back in UnGroup, so its Group
            // list is not left empty in the file.
            dao.RemoveGroupOfEbook(dune, new EbookGroup {Groupname = "Classics"});
            Assert.Equal(new[] {"UnGroup"}, Reload().Ebooks.Single().Group);
        }

        [Fact]
        public void RecentReadItemIsRemovedFromTheDataFile()
        {
            var dao = new DAO(_dto);
            var dune = Book("Dune", "Herbert");
            // RecentRead is filled directly in the DTO, so only the removal below writes the file,
            // and Reload shows that the removal was committed.
            _dto.SettingDetail.RecentRead.Add(dune);
            _dto.SettingDetail.RecentRead.Add(Book("Emma", "Austen"));

            dao.RemoveRecentReadItem(dune);
            Assert.Equal(new[] {"Emma"}, Reload().SettingDetail.RecentRead.Select(e => e.Title));
        }

        [Fact]
        public void NotesAndTheirDetailsAreListedSearchedEditedAndDeleted()
        {
            var reader = new DAO(_dto);
            var noteTab = new DAO(_dto);
            reader.InsertEbook(Book("Dune", "Herbert"));
            reader.InsertEbook(Book("Emma", "Austen"));
            var spice = new Note {NoteContent = "spice"};
            // Note ids also count up from 1 and are returned by InsertNote. CheckNoteExist ignores
            // case, so SPICE matches spice.
            Assert.Equal(1, reader.InsertNote(spice));
            Assert.Equal(2, reader.InsertNote(new Note {NoteContent = "worm"}));
            Assert.True(noteTab.CheckNoteExist("SPICE"));
            // Four details are inserted: note 1 on book 1 twice (pages 3 and 9), note 1 on book 2,
            // and note 2 on book 1.
            reader.InsertNoteDetail(new NoteDetail {Noteid = 1, Bookid = 1, PageNumber = 3, Description = "melange"});
            reader.InsertNoteDetail(new NoteDetail {Noteid = 1, Bookid = 1, PageNumber = 9, Description = "twice"});
            reader.InsertNoteDetail(new NoteDetail {Noteid = 1, Bookid = 2, PageNumber = 5});
            reader.InsertNoteDetail(new NoteDetail {Noteid = 2, Bookid = 1, PageNumber = 7});

            // The two counts add up to 3 although four details were inserted, and the pair note 1
            // and book 1 was given twice. GetNoteDetail(1, 1) is expected to give the first of
            // these, on page 3.
            Assert.Equal(3, noteTab.GetNoteDetailWithId(1).Count + noteTab.GetNoteDetailWithId(2).Count);
            Assert.Equal(3, noteTab.GetNoteDetail(1, 1).PageNumber);
            // GetNoteOfEbook gives each note that has a detail on the book, once each, in note-id
            // order.
            Assert.Equal(new[] {"spice", "worm"}, noteTab.GetNoteOfEbook(1).Select(n => n.NoteContent));
            // SearchNote matches part of the note content, and an empty string matches every note.
            Assert.Equal(new[] {"worm"}, noteTab.SearchNote("wo").Select(n => n.NoteContent));
            Assert.Equal(2, noteTab.SearchNote("").Count);

            var detail = noteTab.GetNoteDetail(1, 1);
            detail.Description = "edited";
            // After the update, the first detail in the file carries the new text, so the detail
            // is expected to be replaced where it stands rather than added at the end.
            noteTab.UpdateNoteDetail(detail);
            Assert.Equal("edited", Reload().NoteDetail.First().Description);

            // Deleting one detail leaves its note in place: GetNoteById(1) still finds it.
            noteTab.DeleteNoteDetail(noteTab.GetNoteDetail(1, 2));
            Assert.False(reader.CheckNoteDetailExist(1, 2));
            Assert.NotNull(reader.GetNoteById(1));

            // Deleting a note is expected to delete all of its details as well, which leaves only
            // note 2's detail in the file.
            noteTab.DeleteNote(spice);
            var stored = Reload();
            Assert.Equal(new[] {"worm"}, stored.Note.Select(n => n.NoteContent));
            Assert.Equal(new[] {2}, stored.NoteDetail.Select(d => d.Noteid));
        }
    }
}
