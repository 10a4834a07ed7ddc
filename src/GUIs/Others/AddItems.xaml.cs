using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CapstoneProjectAEReader.Business.Others;
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using Application = System.Windows.Application;

namespace CapstoneProjectAEReader.GUIs.Others
{
	/// <summary>
	/// This gui to add group and edit
	/// </summary>
	public partial class AddItems : Window
	{
		//const resource string
		private const string AddNewGroup = "addNewGroup";
		private const string UpdateGroup = "updateGroup";
		private const string GroupName = "groupName";
		private const string Description = "description";
		private const string Save = "saveButton";
		private const string Cancel = "cancelButton";
        private const string GroupEbookExist = "ebookGroupExist";

		//other
		private readonly EbookGroup _group = new EbookGroup();
		private DAO _dao;
		private int _mode;
		#region Constructor

		/// <summary>
		/// if mode = 0, create new group ; if mode = 1, edit group
		/// </summary>
		public AddItems(DTO dto)
		{
			InitializeComponent();
			_mode = 0;
			_dao = new DAO(dto);
			ReloadFormLanguage();
		}

		/// <summary>
		/// Edit mode. _group and _mode are set before ReloadFormLanguage because that method reads
		/// both to prefill the form.
		/// </summary>
		public AddItems(DTO dto, EbookGroup oldGroup)
		{
			InitializeComponent();
			_group = oldGroup;
			_mode = 1;
			_dao = new DAO(dto);

			ReloadFormLanguage();
		}

		#endregion Constructor

		/// <summary>
		/// Mode 0 shows only the create title. Mode 1 also fills the name and description boxes
		/// from _group.
		/// </summary>
		public void ReloadFormLanguage()
		{
			lbCancel.Content = ResourceReader.GetResourceContent(Cancel);
			lbSave.Content = ResourceReader.GetResourceContent(Save);
			lbName.Content = ResourceReader.GetResourceContent(GroupName);
			lbDescription.Content = ResourceReader.GetResourceContent(Description);
			if (_mode == 0)
			{
				lbContent.Content = ResourceReader.GetResourceContent(AddNewGroup);
			}
			if (_mode == 1)
			{
				lbContent.Content = ResourceReader.GetResourceContent(UpdateGroup);
				txtName.Text = _group.Groupname;
				// The description goes into a single paragraph because a RichTextBox only shows a
				// FlowDocument.
				var p = new Paragraph(new Run(_group.Description));
				FlowDocument d = new FlowDocument();
				d.Blocks.Add(p);
				txtDescription.Document = d;
			}
		}

		#region Handle button

		/// <summary>
		/// Names are compared after Trim, so " Novels " and "Novels" count as the same group. If
		/// the name is taken, a warning is shown and the dialog stays open.
		/// </summary>
		private void HandleBtSave(object sender, RoutedEventArgs e)
		{
			//for create new group
			if (_mode == 0)
			{
				//check group exist
				if (_dao.CheckEbookGroupExist(txtName.Text.Trim()))
				{
                    Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(GroupEbookExist));
				}
				else
				{
					_group.Groupname = txtName.Text.Trim();
					//get all text
					TextRange range = new TextRange(txtDescription.Document.ContentStart, txtDescription.Document.ContentEnd);
					// A TextRange over the whole document also returns the line break WPF adds
					// after the last paragraph, so that break is saved too.
					_group.Description = range.Text;
					_dao.InsertEbookGroup(_group);
					DialogResult = true;
					Close();
				}
			}
			if (_mode == 1)
			{
				// An unchanged name skips the existence check. Otherwise the group's own name
				// would count as a duplicate and block the save.
				if (_group.Groupname == txtName.Text.Trim())
				{
					//get all text, less the line breaks WPF adds after the last paragraph, so they do
					//not pile up on every save
					TextRange range = new TextRange(txtDescription.Document.ContentStart, txtDescription.Document.ContentEnd);
					_group.Description = range.Text.TrimEnd('\r', '\n');
					_dao.UpdateEbookGroup(_group);
					DialogResult = true;
					Close();
				}
				else
				{
					if (_dao.CheckEbookGroupExist(txtName.Text.Trim()))
					{
                        Utilities.ShowWarningMesbox(ResourceReader.GetResourceContent(GroupEbookExist));
					}
					else
					{
						// The old name is passed on so that the group's books follow the new one.
						var oldName = _group.Groupname;
						_group.Groupname = txtName.Text.Trim();
						//get all text, less the closing line breaks
						TextRange range = new TextRange(txtDescription.Document.ContentStart, txtDescription.Document.ContentEnd);
						_group.Description = range.Text.TrimEnd('\r', '\n');
						_dao.UpdateEbookGroup(_group, oldName);
						DialogResult = true;
						Close();
					}
				}
			}
		}

		private void HandleBtCancel(object sender, RoutedEventArgs e)
		{
			// False tells the ShowDialog caller that nothing was saved.
			DialogResult = false;
			Close();
		}

		#endregion Handle button
	}
}
