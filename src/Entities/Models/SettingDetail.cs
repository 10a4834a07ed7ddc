using System.Collections.Generic;
using CapstoneProjectAEReader.Common.Utility;

namespace CapstoneProjectAEReader.Entities.Models
{
    /// <summary>
    /// The reader's settings and the books read last.
    /// </summary>
    public class SettingDetail
    {
        #region Fields

        private string _applicationLanguage = Constants.SettingSupporter.English;
        private int _fontSize = 12;
        private string _selectedFontType = "Times New Roman";
        private int _readingMode = Constants.SettingSupporter.DayReadingMode;
        private List<Ebook> _recentRead = new List<Ebook>();

        #endregion

        #region Properties

        /// <summary>
        /// The culture name of the language, one of Constants.SettingSupporter.SupportedLanguages' values.
        /// </summary>
        public string ApplicationLanguage
        {
            get { return _applicationLanguage; }
            set { _applicationLanguage = value; }
        }

        public int FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        public string SelectedFontType
        {
            get { return _selectedFontType; }
            set { _selectedFontType = value; }
        }

        /// <summary>
        /// Constants.SettingSupporter.DayReadingMode or NightReadingMode.
        /// </summary>
        public int ReadingMode
        {
            get { return _readingMode; }
            set { _readingMode = value; }
        }

        /// <summary>
        /// The books opened last, the oldest first.
        /// </summary>
        public List<Ebook> RecentRead
        {
            get { return _recentRead; }
            set { _recentRead = value; }
        }

        #endregion
    }
}
