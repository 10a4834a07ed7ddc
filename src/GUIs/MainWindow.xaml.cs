using CapstoneProjectAEReader.Business.Others;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using CapstoneProjectAEReader.Common.Exceptions;
using CapstoneProjectAEReader.Common.Utility;
using CapstoneProjectAEReader.GUIs.DictionaryGUI;
using CapstoneProjectAEReader.GUIs.LibraryGUI;
using CapstoneProjectAEReader.GUIs.ReaderGUI;
using CapstoneProjectAEReader.GUIs.SettingGUI;
using Microsoft.Win32;

namespace CapstoneProjectAEReader.GUIs
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : INotifyPropertyChanged
  {
    #region Variable

    private const string GeneralTabName = "generalTab";
    private const string EbookTabName = "ebookTab";
    private const string NoteTabName = "noteTab";
    private const string SettingName = "settingTab";
    private const string OpenFileName = "openFileButton";
    private const string ImportFilesName = "importFilesButton";
    private const string ExitName = "exitButton";
    private const string OpenEbook = "statusOpenind";
    private const string TabHeader = "TabHeader";
    //Class that will handle the functions of library GUI



    private LocalLibrary _library;
    private NoteManagement _noteManagement;
    private Setting _setting;
    private SyncManager _syncManager;

    /// <summary>
    /// Kept in the same order as tabDynamic.Items, so an index found here is used on
    /// tabDynamic.Items and SelectedIndex. Every add or remove must touch both lists.
    /// </summary>
    private readonly List<TabItem> _tabItems;
    private readonly FileHandler _fileHandler = new FileHandler();
    private DTO _dto;
    private string _currentTabHeader;
    /// <summary>
    /// Keyed by file name without extension, which is the same text as the reader tab's header. An
    /// entry must be removed when its tab closes, or opening that book again would fail on a
    /// duplicate key.
    /// </summary>
    private Dictionary<string, ReaderGui> OpeningEbook = new Dictionary<string, ReaderGui>();
    public string[] ArrNoteDetail;
    public NoteDetail NoteDetailData;
    private GetHeaderText _getHeaderTextClass;

    /// <summary>
    /// Tells the menu's bindings that HeaderClass has changed.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Properties

        public GetHeaderText HeaderClass
        {
            get { return _getHeaderTextClass; }
        }

        public LocalLibrary Library
        {
            get { return _library; }
            set { _library = value; }
        }

        #endregion

        #region Constructor

        public MainWindow()
    {
      InitializeComponent();
      _tabItems = new List<TabItem>();
      Utilities.BuildDirectoryStructure();
      _syncManager = new SyncManager(1);
      // Without the data file, a fresh library starts in Vietnamese with one group, id 1, named
      // "UnGroup", and is saved at once.
      if (Utilities.CheckFileExist("AeReaderData\\AeAppData.dat"))
      {
        _dto = _fileHandler.ReadFile("AeReaderData\\AeAppData.dat");
      }
      else
      {
        _dto = new DTO {SettingDetail = {ApplicationLanguage = Constants.SettingSupporter.Vietnamese}};
        EbookGroup group = new EbookGroup() {Groupid = 1, Groupname = "UnGroup"};
        _dto.EbookGroup.Add(group);
        DataAccess.DBAccess.DAO.CommitData(_dto);
      }
      // Resources must be loaded before any header is read, so this precedes ReloadFormLanguage
      // and OpenEbookTab.
      ResourceReader.Initialize(_dto.SettingDetail.ApplicationLanguage);
      ReloadFormLanguage();
      Title = "AeReader";

        OpenEbookTab();
    }

    public DTO Dto
    {
      get { return _dto; }
      set { _dto = value; }
    }
    #endregion

    #region Reload

    /// <summary>
    /// A new GetHeaderText is announced through PropertyChanged so the menu bindings re-read every
    /// header in the current language.
    /// </summary>
    public void ReloadFormLanguage()
    {
        _getHeaderTextClass = new GetHeaderText();
        if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("HeaderClass"));
    }

        #endregion

        #region Methods

        /// <summary>
        /// Function to create a new tab name
        /// </summary>
        /// <returns>The new tab name</returns>
        private string CreateNewTabName()
    {
            // Names must be unique among open tabs because BtnDeleteClick finds the tab to close
            // by its Name.
            var tabName = Utilities.GenerateRandomString();

            while (_tabItems.Any(x => x.Name == tabName))
                tabName = Utilities.GenerateRandomString();

            return tabName;
        }

    private void ImportHandler(object sender, RoutedEventArgs e)
    {
      bool checkExist = true;
      Dictionary<int, int> idEbookDictionary = new Dictionary<int, int>();
      Dictionary<int, int> idNoteDictionary = new Dictionary<int, int>();
      //Ask the user choose the folder contain .pdf or .epub file to import
      System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        string path;
        //Read the data base in the folder chosen
        DTO importedDto = _fileHandler.ReadFile(dlg.SelectedPath + "\\AeAppData.dat");
        DTO importedGroupDto = _fileHandler.ReadFile(dlg.SelectedPath + "\\AeAppData.dat");
        DTO importedNoteDto = _fileHandler.ReadFile(dlg.SelectedPath + "\\AeAppData.dat");
        DTO importedNoteDetailDto = _fileHandler.ReadFile(dlg.SelectedPath + "\\AeAppData.dat");
        path = dlg.SelectedPath + "\\Books";
        if (importedDto.Ebooks.Count > 0)
        {
           
            for (int i = 0; i < importedDto.Ebooks.Count; i++)
            {
                for (int j = 0; j < _dto.Ebooks.Count; j++)
                {
                    // Here checkExist true means no library book has both this Author and this
                    // Title. A match stops the search and the book is not imported.
                    checkExist = true;
                    if (importedDto.Ebooks.ElementAt(i).Author.Equals(_dto.Ebooks.ElementAt(j).Author) &&
                        importedDto.Ebooks.ElementAt(i).Title.Equals(_dto.Ebooks.ElementAt(j).Title))
                    {
                        checkExist = false;
                        break;
                    }
                }


                if (checkExist)
                {
                    Ebook temp = importedDto.Ebooks.ElementAt(i);
                    // The files keep the names the library gave them in the other Books folder.
                    var bookFile = System.IO.Path.GetFileName(temp.Path);
                    var bookmarkFile = System.IO.Path.GetFileName(temp.BookmarkPath);
                    temp.Path = @"AeReaderData\Books\" + bookFile;
                    temp.BookmarkPath = @"AeReaderData\Books\" + bookmarkFile;
                    DataAccess.DBAccess.DAO dao = new DataAccess.DBAccess.DAO(_dto);
                    dao.InsertEbook(temp);
                        // The last book in _dto.Ebooks is taken as the one InsertEbook just added,
                        // so the map pairs the imported id with the new id.
                        idEbookDictionary.Add(importedDto.Ebooks.ElementAt(i).Id,
                                           _dto.Ebooks.ElementAt(_dto.Ebooks.Count - 1).Id);

                        // Files are copied from the chosen folder's Books subfolder, e.g.
                        // D:\Export\Books\a.pdf to AeReaderData\Books\a.pdf.
                        Utilities.CopyFile(path + "\\" + bookFile, temp.Path);
                        Utilities.CopyFile(path + "\\" + bookmarkFile, temp.BookmarkPath);
                }

            }
                    

        }
        // Groups, notes and note details are synced even when no book was imported.
        _syncManager.SyncEbookGroup(_dto, importedGroupDto);
        _syncManager.SyncNote(_dto, importedNoteDto);
        _syncManager.SyncNoteDetail(_dto, importedNoteDetailDto);

      }
      // Runs even when the dialog is cancelled. If the library tab is already open, this only
      // rebinds its lists and selects it.
      OpenEbookTab();
    }

    private void OpenFileHandler(object sender, RoutedEventArgs e)
    {
      // Launch a dialog for the user to choose an ebook
      OpenFileDialog dlg = new OpenFileDialog();
      dlg.Filter = "pdf files (*.pdf) |*.pdf| epub files (*.epub)|*.epub| All Files|*.*";
      if (dlg.ShowDialog() == true)
      {
          System.IO.FileInfo fileInfo = new System.IO.FileInfo(dlg.FileName);
          var fileName = System.IO.Path.GetFileNameWithoutExtension(fileInfo.Name);
          // Tabs are matched by file name without extension, so a second file with the same name
          // from another folder or of another type is not opened, and the existing tab is not
          // selected.
          if (!CheckTabExist(fileName))
          {
              var itemCount = _tabItems.Count;

              var tabItem = new TabItem()
              {
                  Header = fileName,
                  Name = CreateNewTabName(),
                  HeaderTemplate = tabDynamic.FindResource(TabHeader) as DataTemplate,
              };
              
              ReaderGui reader;
              // On AeException nothing has been added to _tabItems or OpeningEbook yet, so
              // returning here leaves both untouched.
              try { reader = new ReaderGui(fileInfo.FullName, _dto); }
              catch (AeException ex) { Utilities.ShowErrorMesBox(ex.Message); return; }
              OpeningEbook.Add(fileName, reader);
              var content = reader.GetReaderTab();
              tabItem.Content = content;
              // BtnDeleteClick closes the Tag when it is a Window.
              tabItem.Tag = reader;
              // Inserting at the current count appends, matching the Add on tabDynamic.Items
              // below.
              _tabItems.Insert(itemCount, tabItem);
              tabDynamic.Items.Add(tabItem);
              tabDynamic.SelectedItem = tabItem;
          }

      }
        }

        /// <summary>
        /// Same steps as OpenFileHandler for a path given by the caller. A pageNo of zero or less
        /// leaves the page box as the reader set it.
        /// </summary>
        public void OpenNewEbook(string filePath, int pageNo)
        {
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
            var fileName = System.IO.Path.GetFileNameWithoutExtension(fileInfo.Name);

            if (!CheckTabExist(fileName))
            {
                var itemCount = _tabItems.Count;

                var tabItem = new TabItem()
                {
                    Header = fileName,
                    Name = CreateNewTabName(),
                    HeaderTemplate = tabDynamic.FindResource(TabHeader) as DataTemplate,
                };

                ReaderGui reader;
                try { reader = new ReaderGui(fileInfo.FullName, _dto); }
                catch (AeException ex) { Utilities.ShowErrorMesBox(ex.Message); return; }
                OpeningEbook.Add(fileName, reader);
                var content = reader.GetReaderTab();
                tabItem.Content = content;
                tabItem.Tag = reader;
                _tabItems.Insert(itemCount, tabItem);
                tabDynamic.Items.Add(tabItem);
                tabDynamic.SelectedItem = tabItem;

                // The reader goes to the page in its box once the book has loaded.
                if (pageNo>0) {
                    reader.txtPageNo.Text = pageNo.ToString();
                }
            }
        }

        /// <summary>
        /// Reload the tab language
        /// </summary>
        /// <param name="oldTabHeader"></param>
        public void ReloadEbookTabLanguage(string oldTabHeader)
    {
      // oldTabHeader must be the header text from before the language switch, since tabs are found
      // by header. _library is set whenever this tab exists, because only the library tab methods
      // create it.
      if (CheckTabExist(oldTabHeader))
      {
        //Get the index of tab in tab collection
        var i = GetIndexOfSelectedItem(oldTabHeader);
        //Get the tab
        var selectedTabItem = (TabItem)tabDynamic.Items[i];
        //Change its header
        selectedTabItem.Header = ResourceReader.GetResourceContent(EbookTabName);
        _library.ReloadFormLanguage();
      }
    }

    /// <summary>
    /// Check if the tab is opening or not, show library gui into a new tab
    /// </summary>
    /// <param name="sender">Source of the event</param>
    /// <param name="e">Arguments pass from the event</param>
    private void OpenEBookTab(object sender, RoutedEventArgs e)
    {
      //Get the tab header
       var tabHeader = ResourceReader.GetResourceContent(EbookTabName);

      //Check if the tab is already opening
      if (!CheckTabExist(tabHeader))
      {
        //Get the index of the tab
        var itemCount = _tabItems.Count;

        var tabItem = new TabItem()
                          {
                              Header = ResourceReader.GetResourceContent(EbookTabName),
                              Name = CreateNewTabName(),
                              HeaderTemplate = tabDynamic.FindResource(TabHeader) as DataTemplate,
                          };

        //Create local library instance
        _library = new LocalLibrary(_dto,this);

        //Get the UI of the tab
        var content = _library.GetLibraryTab();
        tabItem.Content = content;

        //if it isn't create, create a new one
        _tabItems.Insert(itemCount, tabItem);
        tabDynamic.Items.Add(tabItem);
        tabDynamic.SelectedItem = tabItem;
      }
      else
      {
          _library.RebindBookListData(_library.GetCheckedItem());
          _library.RebindRecentReadData();
        //If the tab is existed, bring it (set it as selected) to the forewart
        tabDynamic.SelectedIndex = GetIndexOfSelectedItem(tabHeader);
      }
    }

        /// <summary>
        /// Same as OpenEBookTab, except that an open library tab also rebinds its groups. Startup
        /// and import call this one.
        /// </summary>
        private void OpenEbookTab()
        {
            //Get the tab header
            var tabHeader = ResourceReader.GetResourceContent(EbookTabName);

            //Check if the tab is already opening
            if (!CheckTabExist(tabHeader))
            {
                //Get the index of the tab
                var itemCount = _tabItems.Count;

                var tabItem = new TabItem()
                {
                    Header = ResourceReader.GetResourceContent(EbookTabName),
                    Name = CreateNewTabName(),
                    HeaderTemplate = tabDynamic.FindResource(TabHeader) as DataTemplate,
                };

                //Create local library instance
                _library = new LocalLibrary(_dto, this);

                //Get the UI of the tab
                var content = _library.GetLibraryTab();
                tabItem.Content = content;

                //if it isn't create, create a new one
                _tabItems.Insert(itemCount, tabItem);
                tabDynamic.Items.Add(tabItem);
                tabDynamic.SelectedItem = tabItem;
            }
            else
            {
                _library.RebindBookListData(_library.GetCheckedItem());
                _library.RebindGroupData();
                _library.RebindRecentReadData();
                //If the tab is existed, bring it (set it as selected) to the forewart
                tabDynamic.SelectedIndex = GetIndexOfSelectedItem(tabHeader);
            }
        }

    /// <summary>
    /// Reload the tab language
    /// </summary>
    /// <param name="oldTabHeader"></param>
    public void ReloadNoteTabLanguage(string oldTabHeader)
    {
      if (CheckTabExist(oldTabHeader))
      {
        //Get the index of tab in tab collection
        var i = GetIndexOfSelectedItem(oldTabHeader);
        //Get the tab
        var selectedTabItem = (TabItem)tabDynamic.Items[i];
        //Change its header
        selectedTabItem.Header = ResourceReader.GetResourceContent(NoteTabName);
        _noteManagement.ReloadFormLanguage();
      }
    }

    /// <summary>
    /// Check if the tab is opening or not, show note management gui into a new tab
    /// </summary>
    /// <param name="sender">Source of the event</param>
    /// <param name="e">Arguments pass from the event</param>
    private void OpenNoteTab(object sender, RoutedEventArgs e)
    {
      //Get the tab header
      var tabHeader = ResourceReader.GetResourceContent(NoteTabName);

      //Check if the tab is already opening
      if (!CheckTabExist(tabHeader))
      {
        //Get the index of the tab
        var itemCount = _tabItems.Count;

        var tabItem = new TabItem
        {
          Header = ResourceReader.GetResourceContent(NoteTabName),
          Name = CreateNewTabName(),
          HeaderTemplate = tabDynamic.FindResource(TabHeader) as DataTemplate,
        };

        //Create note management instance
        _noteManagement = new NoteManagement(_dto,this);
        //Get the UI of the tab
        var content = _noteManagement.GetNoteManagementTab();
        tabItem.Content = content;

        //if it isn't create, create a new one
        _tabItems.Insert(itemCount, tabItem);
        tabDynamic.Items.Add(tabItem);
        tabDynamic.SelectedItem = tabItem;
      }
      else
      {
          // A non-empty search box keeps its filtered results instead of being replaced by the
          // full note list.
          if (string.IsNullOrEmpty(_noteManagement.txtSearch.Text))
          {
              _noteManagement.RebindNoteList(_dto.Note);
          }
        //If the tab is existed, bring it (set it as selected) to the forewart
        tabDynamic.SelectedIndex = GetIndexOfSelectedItem(tabHeader);

      }
    }

    /// <summary>
    /// Reload the tab language
    /// </summary>
    /// <param name="oldTabHeader"></param>
    public void ReloadSettingTabLanguage(string oldTabHeader)
    {
      if (CheckTabExist(oldTabHeader))
      {
        //Get the index of tab in tab collection
        var i = GetIndexOfSelectedItem(oldTabHeader);
        //Get the tab
        var selectedTabItem = (TabItem)tabDynamic.Items[i];
        //Change its header
        selectedTabItem.Header = ResourceReader.GetResourceContent(SettingName);
        _setting.ReloadFormLanguage();
      }
    }

    /// <summary>
    /// Only books whose tab is still open are reloaded.
    /// </summary>
    public void ReloadEbooksTabLanguage()
    {
      foreach (string formName in OpeningEbook.Keys)                                           
      {
        if (CheckTabExist(formName))
        {
          OpeningEbook[formName].ReloadFormLanguage();
        }
      }
    }

    /// <summary>
    /// Check if the tab is opening or not, show library setting into a new tab
    /// </summary>
    /// <param name="sender">Source of the event</param>
    /// <param name="e">Arguments pass from the event</param>
    private void OpenSettingTab(object sender, RoutedEventArgs e)
    {
      //Get the tab header
      var tabHeader = ResourceReader.GetResourceContent(SettingName);

      //Check if the tab is already opening
      if (!CheckTabExist(tabHeader))
      {
        //Get the index of the tab
        var itemCount = _tabItems.Count;

        var tabItem = new TabItem
                          {
                              Header = ResourceReader.GetResourceContent(SettingName),
                              Name = CreateNewTabName(),
                              HeaderTemplate = tabDynamic.FindResource(TabHeader) as DataTemplate,
                          };
        //Create setting instance
        _setting = new Setting(_dto,this);
        //Get the UI of the tab
        var content = _setting.GetSettingTab();
        tabItem.Content = content;

        //if it isn't create, create a new one
        _tabItems.Insert(itemCount, tabItem);
        tabDynamic.Items.Add(tabItem);
        tabDynamic.SelectedItem = tabItem;
      }
      else
      {
        //If the tab is existed, bring it (set it as selected) to the forewart
        tabDynamic.SelectedIndex = GetIndexOfSelectedItem(tabHeader);
      }
    }

    /// <summary>
    /// Check if a tab with a specific header is already opening or not
    /// </summary>
    /// <param name="tabHeader">Header of the tab need to check</param>
    /// <returns>True if the tab is already opening, false otherwise</returns>
    private bool CheckTabExist(string tabHeader)
    {
      var result = false;
      // Compares header text exactly and case-sensitively. Library, note and setting tabs carry
      // their localized header, reader tabs the book's file name.
      for (int i = 0; i < _tabItems.Count; ++i)
      {
        var tabName = _tabItems.ElementAt(i).Header.ToString();

        if (tabHeader.Equals(tabName))
        {
          result = true;
        }
      }

      return result;
    }

    /// <summary>
    /// Get the index of a tabs in collection
    /// </summary>
    /// <param name="tabHeader">Tab header that need to check</param>
    /// <returns>The index of the tab</returns>
    private int GetIndexOfSelectedItem(string tabHeader)
    {
      // Returns -1 when no tab has that header. Used as SelectedIndex, that clears the selection.
      for (int i = 0; i < _tabItems.Count; i++)
      {
        var tabName = _tabItems.ElementAt(i).Header.ToString();

        if (tabName.Equals(tabHeader))
        {
          return i;
        }
      }

      return -1;
    }

    /// <summary>
    /// Handler when a tab's close button is clicked
    /// </summary>
    /// <param name="sender">Source of the event</param>
    /// <param name="e">Arguments pass from the event</param>
    private void BtnDeleteClick(object sender, RoutedEventArgs e)
    {
      var btnDelete = sender as Button;
      if (btnDelete != null)
      {
        // CommandParameter carries the tab's Name, which CreateNewTabName keeps unique, so
        // SingleOrDefault finds at most one tab.
        var tabName = btnDelete.CommandParameter.ToString();

        TabItem deleteTarget = tabDynamic.Items.Cast<TabItem>().Where(i => i.Name.Equals(tabName)).SingleOrDefault();
        if (deleteTarget != null)
        {
          var currentItem = tabDynamic.SelectedItem as TabItem;

            //close the window
            var window = deleteTarget.Tag as Window;
            if (window!=null) window.Close();

            // Removing by header frees the file name so the same book can be opened again.
            if (OpeningEbook.ContainsKey(deleteTarget.Header.ToString()))
            {
                OpeningEbook.Remove(deleteTarget.Header.ToString());
            }

          _tabItems.Remove(deleteTarget);
          tabDynamic.Items.Remove(deleteTarget);

          // When the closed tab was the selected one, or nothing was selected, the first remaining
          // tab is selected.
          if (currentItem == null || currentItem.Equals(deleteTarget))
          {
            if (_tabItems.Count != 0)
            {
              currentItem = _tabItems[0];
            }
          }
          tabDynamic.SelectedItem = currentItem;
        }

      }
    }

    /// <summary>
    /// Handler when the window is closed
    /// </summary>
    /// <param name="sender">Source of the event</param>
    /// <param name="e">Arguments pass from the event</param>
    private void WindowClosedHandler(object sender, System.EventArgs e)
    {
      // Closing the main window ends the whole application, not just this window.
      Application.Current.Shutdown();
    }

    private void btExit_Click(object sender, RoutedEventArgs e)
    {
      Application.Current.Shutdown();
    }

    #endregion

    #region SetStatus

    //Reload status
    public void SetStatus(string content)
    {
      txtStatus.Content = content;
    }

    #endregion
    
    /// <summary>
    /// Handler when the current tab is changed to another tab
    /// </summary>
    /// <param name="sender">Source of the event</param>
    /// <param name="e">Arguments pass from the event</param>
    private void HandleChangeTabItem(object sender, SelectionChangedEventArgs e)
    {
        if (tabDynamic.SelectedItem != null)
        {
            //Get the header (name) of the selected tab
            var newTabName = "";
            var newSelectedTab = (TabItem)tabDynamic.SelectedItem;
            if (newSelectedTab != null)
            {
                newTabName = newSelectedTab.Header.ToString();
            }
            //if the current selecting tab and the new selected tab is different, re-synchronize
            if (_currentTabHeader != newTabName)
            {

                // Library and note lists are rebound on entry because their data may have changed
                // while another tab was shown.
                if (ResourceReader.GetResourceContent(EbookTabName).Equals(newTabName))
                {

                    if (_library != null)
                    {
                        _library.RebindBookListData(_library.GetCheckedItem());
                        _library.RebindGroupData();
                        _library.RebindRecentReadData();

                    }

                }

                if (ResourceReader.GetResourceContent(NoteTabName).Equals(newTabName))
                {

                    if (_noteManagement != null)
                    {
                        if (string.IsNullOrEmpty(_noteManagement.txtSearch.Text))
                        {
                            _noteManagement.RebindNoteList(_dto.Note);
                        }
                    }
                }

                //Set the current tab as olds

                tabDynamic.SelectedIndex = GetIndexOfSelectedItem(newTabName);
                _currentTabHeader = newTabName;
            }
        }
    }

        #region Class

        /// <summary>
        /// Each property reads ResourceReader on every get, so the text follows whatever language
        /// was last initialized.
        /// </summary>
        public class GetHeaderText
        {
            
                    public string GeneralTabString
                    {
                        get { return ResourceReader.GetResourceContent(GeneralTabName); }
                    }
                    public string EBookString
                    {
                        get { return ResourceReader.GetResourceContent(EbookTabName); }
                    }
                    public string NoteString
                    {
                        get { return ResourceReader.GetResourceContent(NoteTabName); }
                    }
                    public string SettingString
                    {
                        get { return ResourceReader.GetResourceContent(SettingName); }
                    }
            public string OpenString
            {
                get { return ResourceReader.GetResourceContent(OpenFileName); }
            }
            public string ImportString
            {
                get { return ResourceReader.GetResourceContent(ImportFilesName); }
            }
            public string ExitString
            {
                get { return ResourceReader.GetResourceContent(ExitName); }
            }

        }
        #endregion
    }
}
