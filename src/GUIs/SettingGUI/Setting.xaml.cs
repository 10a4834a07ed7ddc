/*
 * Shows and edits the application settings held in the shared DTO, and starts uploads and
 * downloads of that data. The constructor wraps the given DTO in a DAO, sets the labels in the
 * current language, then fills the controls from SettingDetail. Save copies the controls back into
 * SettingDetail, switches ResourceReader to the chosen language, asks the main window to relabel
 * its tabs and forms, and then commits the DTO. Download replaces the DTO's collections with those
 * read from the downloaded data file and hands the DTO to the main window.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CapstoneProjectAEReader.DataAccess.DBAccess;
using CapstoneProjectAEReader.Entities.Models;
using CapstoneProjectAEReader.Business.Others;
using CapstoneProjectAEReader.Properties;
using CapstoneProjectAEReader.Common.Utility;

namespace CapstoneProjectAEReader.GUIs.SettingGUI
{
    /// <summary>
    /// Interaction logic for Setting.xaml
    /// </summary>
    public partial class Setting : UserControl
    {
        #region constants
        #region resource's constants
        /// <summary>
        /// Resource keys, not display text: each is passed to ResourceReader.GetResourceContent to
        /// get the label in the current language.
        /// </summary>
        private const string FontHeader = "fontHeader";
        private const string FontType = "fontType";
        private const string FontSizeLb = "fontSizeLb";
        private const string DisplayHeader = "displayHeader";
        private const string ReadingMode = "readingMode";
        private const string DayMode = "dayMode";
        private const string NightMode = "nightMode";
        private const string LanguageLb = "language";
        private const string Services = "services";
        private const string BtUpload = "btUpload";
        private const string BtDownLoad = "btDownload";
        private const string BtSave = "saveButton";
        private const string BtCancel = "cancelButton";
        private const string OnlineStorage = "onlineStorage";
        private const string EbookTabName = "ebookTab";
        private const string NoteTabName = "noteTab";
        private const string SettingName = "settingTab";
        #endregion
        #endregion

        /// <summary>
        /// Wraps the DTO given to the constructor; Save and Download write their changes through
        /// _dao.Dto.
        /// </summary>
        private DAO _dao;

        private SyncManager _syncManager;
        private FileHandler _fileHandler;
        /// <summary>
        /// The main window: used for the status text, for relabelling its tabs after Save and for
        /// receiving the DTO after a download.
        /// </summary>
        private MainWindow _parent;


        /// <summary>
        /// InitializeComponent has to run first, because ReloadFormLanguage and RebindData both
        /// write to the controls it creates.
        /// </summary>
        public Setting(DTO dto,MainWindow parent)
        {
            _parent = parent;
            this._dao = new DAO(dto);
            this._fileHandler = new FileHandler();
            this._syncManager = new SyncManager(0);
            InitializeComponent();
            ReloadFormLanguage();
            RebindData();
        }

        /// <summary>
        /// Fills the choices and shows the stored settings, which Save reads back.
        /// </summary>
        public void RebindData()
        {
            var setting = _dao.Dto.SettingDetail;
            // Range(8, 29) yields the 29 sizes 8 to 36 as strings, so a stored FontSize of 12
            // selects the entry "12" by string equality.
            cbFontSize.ItemsSource = Enumerable.Range(8, 29).Select(size => size.ToString()).ToList();
            cbFontSize.SelectedItem = setting.FontSize.ToString();
            // Font family names are listed in alphabetical order; the stored font type is selected
            // by matching its name exactly.
            cbFontType.ItemsSource = Fonts.SystemFontFamilies.Select(font => font.Source).OrderBy(name => name).ToList();
            cbFontType.SelectedItem = setting.SelectedFontType;
            cbLanguage.ItemsSource = Constants.SettingSupporter.SupportedLanguages.Keys.ToList();
            // Reverse lookup from the stored language value to its display key; First throws
            // InvalidOperationException when no entry has that value.
            cbLanguage.SelectedItem = Constants.SettingSupporter.SupportedLanguages
                .First(language => language.Value == setting.ApplicationLanguage).Key;
            rbDay.IsChecked = setting.ReadingMode == Constants.SettingSupporter.DayReadingMode;
            // Night is set as the negation of day, so any stored mode other than the day mode
            // shows as night.
            rbNight.IsChecked = !rbDay.IsChecked;
        }

        /// <summary>
        /// Hands the panel's root grid to the caller so it can be placed elsewhere.
        /// </summary>
        public Grid GetSettingTab()
        {
            return mainGrid;
        }

        /// <summary>
        /// Labels come from whichever language ResourceReader was last initialized with, which is
        /// why Save calls this only after ResourceReader.Initialize.
        /// </summary>
        public void ReloadFormLanguage()
        {
            gbFont.Header = ResourceReader.GetResourceContent(FontHeader);
            gbDisplay.Header = ResourceReader.GetResourceContent(DisplayHeader);
            gbOnlineStorage.Header = ResourceReader.GetResourceContent(OnlineStorage);
            lbFontSize.Content = ResourceReader.GetResourceContent(FontSizeLb);
            lbFontType.Content = ResourceReader.GetResourceContent(FontType);
            lbLanguage.Content = ResourceReader.GetResourceContent(LanguageLb);
            lbReadingMode.Content = ResourceReader.GetResourceContent(ReadingMode);
            lbServices.Content = ResourceReader.GetResourceContent(Services);
            btDownload.Content = ResourceReader.GetResourceContent(BtDownLoad);
            btSave.Content = ResourceReader.GetResourceContent(BtSave);
            btUpload.Content = ResourceReader.GetResourceContent(BtUpload);
            rbDay.Content = ResourceReader.GetResourceContent(DayMode);
            rbNight.Content = ResourceReader.GetResourceContent(NightMode);
        }

        /// <summary>
        /// Handle uploading. "Push" button action.
        /// </summary>
        private void HandleBtUpload(object sender, RoutedEventArgs e)
        {
            // The upload runs on its own STA thread so the panel stays responsive. After the
            // upload the thread's message loop runs what is left in its queue, then shuts down, so
            // the thread ends. IsBackground lets the process exit before that.
            System.Threading.Thread thread = new System.Threading.Thread(() =>
              {
                  _syncManager.UploadHandler(_dao.Dto);
                  System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvokeShutdown(
                      System.Windows.Threading.DispatcherPriority.Background);
                  System.Windows.Threading.Dispatcher.Run();
              }
              );
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public void closeStatusBar()
        {
            // Hands an empty text to the main window's status display.
            _parent.SetStatus("");
        }

        private void HandleBtDownload(object sender, RoutedEventArgs e)
        {
            // The download runs here, so the data file is read only once it has been written. Its
            // dialog is modal.
            _syncManager.DownloadHandler();

            // The relative path is resolved against the process's working directory; when the file
            // is absent the DTO is left as it was.
            if(Utilities.CheckFileExist(@"AeReaderData\AeAppData.dat"))
            {
                // The downloaded library goes into the DTO every tab shares, so they all work on it.
                var downloaded = this._fileHandler.ReadFile(@"AeReaderData\AeAppData.dat");
                _dao.Dto.Ebooks = downloaded.Ebooks;
                _dao.Dto.EbookGroup = downloaded.EbookGroup;
                _dao.Dto.Note = downloaded.Note;
                _dao.Dto.NoteDetail = downloaded.NoteDetail;
                // The setting controls show these downloaded values only once RebindData runs
                // again.
                _dao.Dto.SettingDetail = downloaded.SettingDetail;
                _parent.Dto = this._dao.Dto;
            }
        }

        private void HandleSaveBt(object sender, RoutedEventArgs e)
        {
            // Values are read from SelectionBoxItem, the text the combo box shows, so the size
            // string is parsed back to an int, e.g. "14" becomes 14.
            this._dao.Dto.SettingDetail.FontSize = int.Parse(cbFontSize.SelectionBoxItem.ToString());
            this._dao.Dto.SettingDetail.SelectedFontType = cbFontType.SelectionBoxItem.ToString();
            if (rbDay.IsChecked == true)
            {
                this._dao.Dto.SettingDetail.ReadingMode = Constants.SettingSupporter.DayReadingMode;
            }
            else
            {
                this._dao.Dto.SettingDetail.ReadingMode = Constants.SettingSupporter.NightReadingMode;
            }

            // The shown language name is mapped back to its stored value through the dictionary;
            // the indexer throws KeyNotFoundException for a name that is not a key.
            this._dao.Dto.SettingDetail.ApplicationLanguage =
                Constants.SettingSupporter.SupportedLanguages[cbLanguage.SelectionBoxItem.ToString()];

            // These tab names are read before Initialize switches the language, so they are the
            // names under the old language, which the main window's reload methods receive.
            string ebookName = ResourceReader.GetResourceContent(EbookTabName);
            string settingName = ResourceReader.GetResourceContent(SettingName);
            string noteName = ResourceReader.GetResourceContent(NoteTabName);
            // From here on, every GetResourceContent call returns text in the newly chosen
            // language.
            ResourceReader.Initialize(_dao.Dto.SettingDetail.ApplicationLanguage);

            _parent.ReloadEbookTabLanguage(ebookName);
            _parent.ReloadNoteTabLanguage(noteName);
            _parent.ReloadSettingTabLanguage(settingName);
            _parent.ReloadEbooksTabLanguage();
            ReloadFormLanguage();
            _parent.ReloadFormLanguage();
            // The DTO is committed last, after the settings have been changed and every form
            // relabelled.
            DAO.CommitData(_dao.Dto);
            
        }
    }
}
