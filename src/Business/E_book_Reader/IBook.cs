using CapstoneProjectAEReader.Entities.Models;

namespace CapstoneProjectAEReader.Business.E_book_Reader
{
    /// <summary>
    /// A reader plug-in: a WinForms control that shows one kind of book file. ReaderGui and
    /// BookInformation create it for a file through Utilities.GetReadingController.
    /// The bookmark tree and the selection change that ReaderGui passes are typed object here, so
    /// that a plug-in's type names no WPF type and loads where WPF is missing.
    /// </summary>
    public interface IBook
    {
        /// <summary>
        /// Reads the book's details, writes its bookmark file and, where it has one, its cover
        /// (AeReaderData\Temp\title.png). It may run on a worker thread, so it touches no control.
        /// </summary>
        Ebook GenerateEbookObj(string filePath);

        /// <summary>
        /// "Done" once the book is shown.
        /// </summary>
        string CheckLoading();

        /// <summary>
        /// The number of the page shown, from 1.
        /// </summary>
        string CheckCurrentPage();

        void DisplayFirstPage();

        void DisplayPreviousPage();

        void DisplayNextPage();

        void DisplayLastPage();

        void GoToPage(int pageNumber);

        void ZoomIn();

        void ZoomOut();

        /// <summary>
        /// Finds the text from the selection on and shows it selected.
        /// </summary>
        void SearchContent(string text);

        string GetSelectedText();

        /// <summary>
        /// Makes the selection ready for GetSelectedText.
        /// </summary>
        void PressKeys();

        /// <summary>
        /// Fills the TreeView from the bookmark file: one first node, with the bookmarks under it.
        /// </summary>
        void LoadBookmark(object treeView, string bookmarkPath);

        /// <summary>
        /// The page of the bookmark with the header, or "" when it has none. ReaderGui passes the
        /// header with a space after it.
        /// </summary>
        string GetBookmarkPageNumber(object e, string header);

        /// <summary>
        /// Adds a bookmark after the one with the selected header, at its level.
        /// </summary>
        void AddBookmark(object e, string selectedHeader, string header, string pageNumber);

        void UpdateBookmark(object e, string selectedHeader, string header);

        void DeleteBookmark(object e, string selectedHeader);
    }
}
