/*
 * One row of the note list: three column texts for display plus the note and detail the row came
 * from, which the selection handler reads back.
 */
using CapstoneProjectAEReader.Entities.Models;

namespace CapstoneProjectAEReader.GUIs.Others
{
	public class GridContent
	{
		private string _firstColumn;
		public string FirstColumn
		{
			get { return _firstColumn; }
			set { _firstColumn = value; }
		}

		private string _secondColumn;
		public string SecondColumn
		{
			get { return _secondColumn; }
			set { _secondColumn = value; }
		}

		private string _thirdColumn;
		public string ThirdColumn
		{
			get { return _thirdColumn; }
			set { _thirdColumn = value; }
		}

		/// <summary>
		/// Start as empty objects; GenerateItemSource sets both for every row it builds.
		/// </summary>
		public Note NoteData = new Note();
		public NoteDetail NoteDetailData = new NoteDetail();
	}
}
