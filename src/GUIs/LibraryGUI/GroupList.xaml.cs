/*
 * A modal dialog for choosing which groups a book belongs to. The caller passes the library's
 * groups, a DTO and the book's current group names. ReloadFormData binds every group except
 * "UnGroup", and on Loaded BindFormData ticks the boxes whose text matches a current name. Done
 * collects the ticked boxes, maps their text back to EbookGroup objects from the DTO, stores them
 * in SelectedItems and sets DialogResult to true. Both passes reach each checkbox by walking the
 * item container's visual tree to its ContentPresenter and looking up "myCheckBox" in the
 * template.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;

namespace CapstoneProjectAEReader.GUIs.LibraryGUI
{
    /// <summary>
    /// Interaction logic for GroupList.xaml
    /// </summary>
    public partial class GroupList : Window
    {
        private const string Cancel = "cancelButton";
        private const string Done = "done";
        private const string Group = "groupList";
        private List<EbookGroup> _groups = new List<EbookGroup>();
        private readonly DAO _dao;
        /// <summary>
        /// Names of the book's groups, used only to decide which boxes start ticked.
        /// </summary>
        private List<string> _selectedGroups = new List<string>();

        /// <summary>
        /// Stays empty unless Done is pressed.
        /// </summary>
        private List<EbookGroup> _selectedItems = new List<EbookGroup>();

        public GroupList(List<EbookGroup> groups, DTO dto, List<string> selectedGroup)
        {
            _groups = groups;
            _dao = new DAO(dto);
            _selectedGroups = selectedGroup;
            InitializeComponent();

            // This runs after InitializeComponent because it needs GroupListBox to exist.
            ReloadFormData();
            ReloadFormLanguage();
        }

        public void ReloadFormLanguage()
        {
            lbCancel.Content = ResourceReader.GetResourceContent(Cancel);
            lbDone.Content = ResourceReader.GetResourceContent(Done);
            lbGroup.Content = ResourceReader.GetResourceContent(Group);
        }

        public void ReloadFormData()
        {
            // "UnGroup" is never offered. It is left out of a copy, so the list passed in, which is
            // the library's own, keeps it.
            _groups = _groups.FindAll(e => e.Groupname != "UnGroup");
            GroupListBox.ItemsSource = _groups;
        }

        /// <summary>
        /// Item containers exist only after layout, so this runs from Window_Loaded and not from
        /// the constructor.
        /// </summary>
        private void BindFormData()
        {
            foreach (var g in GroupListBox.Items)
            {
                var listBoxItem = (ListBoxItem) GroupListBox.ItemContainerGenerator.ContainerFromItem(g);


                var presenter = FindVisualChild<ContentPresenter>(listBoxItem);
                var datatemplate = presenter.ContentTemplate;
                var checkBox = (CheckBox) datatemplate.FindName("myCheckBox", presenter);

                // Compares the checkbox content with each group name using object equality, which
                // matches equal strings.
                if (_selectedGroups.Contains<object>(checkBox.Content))
                {
                    checkBox.IsChecked = true;
                }
            }
        }


        private void HandleBtDone(object sender, RoutedEventArgs e)
        {
            _selectedItems = GetCheckedItem();
            // Setting DialogResult closes a window opened with ShowDialog and becomes its return
            // value.
            DialogResult = true;
        }


        private void HandleBtCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        public List<EbookGroup> SelectedItems
        {
            get { return _selectedItems; }
            set { _selectedItems = value; }
        }

        private List<EbookGroup> GetCheckedItem()
        {
            var checkedGroups = new List<EbookGroup>();

            foreach (var g in GroupListBox.Items)
            {
                var listBoxItem = (ListBoxItem) GroupListBox.ItemContainerGenerator.ContainerFromItem(g);


                var presenter = FindVisualChild<ContentPresenter>(listBoxItem);
                var datatemplate = presenter.ContentTemplate;
                var checkBox = (CheckBox) datatemplate.FindName("myCheckBox", presenter);


                if (checkBox.IsChecked == true)
                {
                    var content = checkBox.Content.ToString();
                    // Looks the group up by name in the DTO's list. A name with no match adds
                    // null.
                    var group = _dao.Dto.EbookGroup.Find(e => e.Groupname == content);
                    checkedGroups.Add(group);
                }
            }
            return checkedGroups;
        }

        /// <summary>
        /// Depth first: a child is tested before its descendants, and the first TChild found is
        /// returned. Returns null when there is none.
        /// </summary>
        private TChild FindVisualChild<TChild>(DependencyObject obj)
            where TChild : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is TChild)
                    return (TChild) child;
                TChild childOfChild = FindVisualChild<TChild>(child);

                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BindFormData();
        }
    }
}
