using System.Globalization;
using CapstoneProjectAEReader.Properties;

namespace CapstoneProjectAEReader.Common.Utility
{
    /// <summary>
    /// Gives the captions and messages of the screens in the chosen language.
    /// </summary>
    public static class ResourceReader
    {
        private static CultureInfo _culture = new CultureInfo(Constants.SettingSupporter.English);

        /// <summary>
        /// Chooses the language by its culture name, as "vi-VN".
        /// </summary>
        public static void Initialize(string language)
        {
            _culture = new CultureInfo(language);
        }

        /// <summary>
        /// The text stored under the key in the chosen language, or the key itself when there is none.
        /// </summary>
        public static string GetResourceContent(string key)
        {
            return Resources.ResourceManager.GetString(key, _culture) ?? key;
        }
    }
}
