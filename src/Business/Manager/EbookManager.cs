/*
 * Keeps one in-memory list of ebooks and one of ebook groups, with add, update, delete, sort and
 * search on them. Adds skip an entry that matches an existing one ignoring case, while updates
 * find their target by exact, case-sensitive match and replace it in place. Lists given to the
 * constructor or the properties are shared with the caller, so changes here show there too.
 */
using CapstoneProjectAEReader.Entities.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CapstoneProjectAEReader.Business.Manager
{
    public class EbookManager
    {
        private List<Ebook> _ebookData = new List<Ebook>();
        private List<EbookGroup> _ebookGroup = new List<EbookGroup>();

        // handle data 
        public EbookManager() { }
        /// <summary>
        /// Stores the given lists themselves, not copies, so the caller and this manager work on
        /// the same data.
        /// </summary>
        public EbookManager(List<Ebook> eBooks, List<EbookGroup> eGroups)
        {
            this._ebookData = eBooks;
            this._ebookGroup = eGroups;
        }

        public List<Ebook> EbookData { get => _ebookData; set => _ebookData = value; }
        public List<EbookGroup> EbookGroup { get => _ebookGroup; set => _ebookGroup = value; }

        /// <summary>
        /// A book counts as present when Title and Author both match an existing one ignoring case;
        /// then nothing is added and nothing is reported. Adding "dune" by "frank herbert" while
        /// "Dune" by "Frank Herbert" exists leaves the list unchanged.
        /// </summary>
        public void AddEbook(Ebook temp)
        {
            int flag = 0;
            if (_ebookData.Any(e => temp.Title.Equals(e.Title, StringComparison.InvariantCultureIgnoreCase) &&
            temp.Author.Equals(e.Author, StringComparison.InvariantCultureIgnoreCase)))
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
                _ebookData.Add(temp);
            }
        }
        public void DeleteEbook(Ebook temp)
        {
            _ebookData.Remove(temp);
        }

        /// <summary>
        /// Matches Title and Author with ==, which is case-sensitive, and overwrites the first
        /// match at its index so order holds; no match changes nothing. So "dune" does not update
        /// "Dune", although AddEbook treats them as one book.
        /// </summary>
        public void UpdateEbook(Ebook temp)
        {
            var fEbook = _ebookData.Find(e => e.Title == temp.Title && e.Author == temp.Author);
            if (fEbook != null)
            {
                int index = _ebookData.IndexOf(fEbook);
                _ebookData[index] = temp;
            }
            else
            {
                // khong tim thay
            }
        }

        /// <summary>
        /// Mode 0 sorts by Title, mode 1 by ImportDate, ascending into a new list; other modes
        /// return null. ImportDate is text here, so mode 1 orders by that text.
        /// </summary>
        public List<Ebook> OrderEbook(int mode)
        {
            if (mode == 0)
            {
                return _ebookData.OrderBy(e => e.Title).ToList();
            }
            else if( mode == 1)
            {
                return _ebookData.OrderBy(e => e.ImportDate).ToList();
            }
            return null;
        }

        /// <summary>
        /// Modes 0 and 1 keep books whose Title or Author contains the text, case-sensitive; mode 2
        /// keeps books imported strictly before the date in text; other modes give an empty list.
        /// Mode 2 parses both dates with DateTime.Parse, so a value it cannot read throws
        /// FormatException.
        /// </summary>
        public List<Ebook> SearchEbook(string text, int mode)
        {
            var ebooks = new List<Ebook>();
            if(mode == 0)
            {
                // by title
                ebooks = _ebookData.FindAll(e => e.Title.Contains(text));
                return ebooks;
            }
            else if(mode == 1)
            {
                // by author
                ebooks = _ebookData.FindAll(e => e.Author.Contains(text));
                return ebooks;
            }
            else if(mode == 2)
            {
                // by importdate
                ebooks = _ebookData.FindAll(e => DateTime.Parse(e.ImportDate) < DateTime.Parse(text));
                return ebooks;
            }
            else
            return ebooks;
        }

        // for Ebook Group ===========================================================

        public void AddGroup(EbookGroup temp)
        {
            int flag = 0;
            // Group names compare ignoring case, so "Fiction" blocks "fiction" and the duplicate
            // is dropped silently.
            if (_ebookGroup.Any(e => e.Groupname.Equals(temp.Groupname, StringComparison.InvariantCultureIgnoreCase)))
            {
                flag = 1;
            }
            if(flag == 1)
            {
                // đã tồn tại rùi 
            }
            else
            {
                // add vô
                _ebookGroup.Add(temp);
            }
        }

        public void UpdateGroup(EbookGroup temp)
        {
            // Unlike AddGroup this lookup is case-sensitive; the first exact Groupname match is
            // replaced at its index.
            var fGroup = _ebookGroup.Find(e => e.Groupname == temp.Groupname);
            if (fGroup != null)
            {
                int index = _ebookGroup.IndexOf(fGroup);
                _ebookGroup[index] = temp;
            }
            else
            {
                // khong tim thay
            }
        }

        public void DeleteGroup(EbookGroup temp)
        {
            _ebookGroup.Remove(temp);
        }
    }
}
