/*
 * Holds an ebook entity together with four display strings (file type, title, author, group text)
 * as plain get/set properties, with no formatting or validation.
 */
namespace CapstoneProjectAEReader.GUIs.LibraryGUI
{
	public class EbookForDisplay
	{
		private string _fileType;
		private string _title;
		private string _author;
		private string _groupInText;
		
		CapstoneProjectAEReader.Entities.Models.Ebook _ebook;
		
		/// <summary>
		/// Setting Ebook leaves the four display strings unchanged, so callers must update each one
		/// themselves.
		/// </summary>
		public CapstoneProjectAEReader.Entities.Models.Ebook Ebook
		{
			get{ return _ebook;}
			set{ _ebook=value; }
		}
		
		public string FileType {
			get { return _fileType; }
			set { _fileType = value; }
		}
		
		public string Title {
			get { return _title; }
			set { _title = value; }
		}
		
		public string Author {
			get { return _author; }
			set { _author = value; }
		}
		public string GroupInText {
			get { return _groupInText; }
			set { _groupInText = value; }
		}

		/// <summary>
		/// Sets nothing, so every field starts as null.
		/// </summary>
		public EbookForDisplay ()
		{
		}
	}
}
