/*
 * Tests merging an imported library into the current one, and exporting a book with its notes. The
 * merge test builds the current DTO through a DAO and the imported DTO by hand with its own ids.
 * It runs the three SyncManager steps, groups then notes then details, twice, and checks the data
 * file. The export test writes the Word file twice to the same path and expects the Word and PDF
 * outputs to hold the same text.
 */
using System.IO;
using System.Linq;
using CapstoneProjectAEReader.Business.Others;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using Xunit;

namespace AeReader.Tests
{
    public class SyncAndExportTests : TempFolder
    {
        [Fact]
        public void ImportedGroupsNotesAndDetailsAreMergedOnceUnderTheCurrentIds()
        {
            var current = new DTO();
            var dao = new DAO(current);
            // Current ids are Dune 1, Emma 2, Novels 1 and spice 1, with one detail for note 1 on
            // book 1.
            dao.InsertEbook(new Ebook {Title = "Dune", Author = "Herbert"});
            dao.InsertEbook(new Ebook {Title = "Emma", Author = "Austen"});
            dao.InsertEbookGroup(new EbookGroup {Groupname = "Novels"});
            dao.InsertNote(new Note {NoteContent = "spice"});
            dao.InsertNoteDetail(new NoteDetail {Noteid = 1, Bookid = 1, Description = "mine"});

            var imported = new DTO();
            // The same books have other ids here, Emma 7 and Dune 9, so imported details have to
            // be mapped to current ids by matching the books.
            imported.Ebooks.Add(new Ebook {Id = 7, Title = "Emma", Author = "Austen"});
            imported.Ebooks.Add(new Ebook {Id = 9, Title = "Dune", Author = "Herbert"});
            // "novels" differs from "Novels" only in case and is expected to merge into it. Poems
            // is new and takes the next id, 2.
            imported.EbookGroup.Add(new EbookGroup {Groupid = 1, Groupname = "novels"});
            imported.EbookGroup.Add(new EbookGroup {Groupid = 2, Groupname = "Poems", Description = "verse"});
            imported.Note.Add(new Note {NoteId = 3, NoteContent = "worm"});
            // SPICE merges into spice (note 1), and worm is new and becomes note 2.
            imported.Note.Add(new Note {NoteId = 4, NoteContent = "SPICE"});
            // Traced through: 3/9 becomes note 2 on book 1 with page 5. 4/9 becomes note 1 on book
            // 1, which already has a detail, so it is not added. 4/7 becomes note 1 on book 2.
            // Book 99 is not among the imported books, so that detail is left out.
            imported.NoteDetail.Add(new NoteDetail {Noteid = 3, Bookid = 9, PageNumber = 5, Description = "sandworm"});
            imported.NoteDetail.Add(new NoteDetail {Noteid = 4, Bookid = 9, Description = "theirs"});
            imported.NoteDetail.Add(new NoteDetail {Noteid = 4, Bookid = 7, Description = "in Emma"});
            imported.NoteDetail.Add(new NoteDetail {Noteid = 3, Bookid = 99, Description = "no such book"});

            var sync = new SyncManager(1);
            // Running the three steps a second time must add nothing, which the exact lists below
            // check.
            for (var run = 0; run < 2; run++)
            {
                sync.SyncEbookGroup(current, imported);
                sync.SyncNote(current, imported);
                sync.SyncNoteDetail(current, imported);
            }

            var stored = new FileHandler().ReadFile(DAO.DataFile);
            Assert.Equal(new[] {"Novels", "Poems"}, stored.EbookGroup.Select(g => g.Groupname));
            Assert.Equal(new[] {1, 2}, stored.EbookGroup.Select(g => g.Groupid));
            Assert.Equal(new[] {"spice", "worm"}, stored.Note.Select(n => n.NoteContent));
            Assert.Equal(new[] {"1/1/mine", "2/1/sandworm", "1/2/in Emma"},
                stored.NoteDetail.Select(d => d.Noteid + "/" + d.Bookid + "/" + d.Description));
            // The merged detail keeps its imported page number.
            Assert.Equal(5, stored.NoteDetail[1].PageNumber);
        }

        [Fact]
        public void BookWithItsNotesIsExportedToWordAndPdf()
        {
            var dto = new DTO();
            var dao = new DAO(dto);
            var id = dao.InsertEbook(new Ebook {Title = "Dune", Author = "Herbert", ImportDate = "2024/03/05 10:00:00", Rating = 4, Description = "Sand"});
            dao.InsertEbook(new Ebook {Title = "Emma", Author = "Austen"});
            var spice = dao.InsertNote(new Note {NoteContent = "spice"});
            dao.InsertNote(new Note {NoteContent = "manners"});
            // Emma's detail and the manners note are there so the test can check that the export
            // is expected to leave out everything that does not belong to Dune.
            dao.InsertNoteDetail(new NoteDetail {Noteid = spice, Bookid = id, PageNumber = 3, Createdate = "2024/03/06 09:00:00", Description = "melange"});
            dao.InsertNoteDetail(new NoteDetail {Noteid = 2, Bookid = 2, PageNumber = 8, Description = "in Emma"});

            var file = Path.Combine(Folder, "dune.docx");
            var exporter = new EbookDetailExporter(dao.Dto);
            // The export is expected to write dune.pdf beside the .docx as well, because the
            // comparison below reads it.
            exporter.CreateMsWord(dao, id, file);
            // Word lets the file go after an export, so the book can be exported over it again.
            exporter.CreateMsWord(dao, id, file);

            // Both files are read as plain text and are expected to hold the same text. It is
            // split into CRLF lines, and lines starting with an underscore are skipped.
            var text = File.ReadAllText(file);
            Assert.Equal(text, File.ReadAllText(Path.Combine(Folder, "dune.pdf")));
            var lines = text.Split(new[] {"\r\n"}, System.StringSplitOptions.RemoveEmptyEntries).Where(l => !l.StartsWith("_")).ToArray();
            // The expected text is the book's fields with the rating shown out of 5, then Table of
            // Notes with the spice note's page, date and description.
            Assert.Equal(new[]
            {
                "Dune", "Author: Herbert", "Imported Date: 2024/03/05 10:00:00", "Rating: 4/5", "Description: Sand",
                "Table of Notes", "spice", "Page: 3", "Date: 2024/03/06 09:00:00", "Description: melange"
            }, lines);
        }
    }
}
