using System.Collections.Generic;

namespace CapstoneProjectAEReader.Common.Utility
{
    public static class Constants
    {
        /// <summary>
        /// The values the settings can take.
        /// </summary>
        public static class SettingSupporter
        {
            #region Languages

            public const string English = "en-US";
            public const string Vietnamese = "vi-VN";

            /// <summary>
            /// The language names shown in the setting, with the culture name each stands for.
            /// </summary>
            public static readonly Dictionary<string, string> SupportedLanguages = new Dictionary<string, string>
            {
                {"English", English},
                {"Tiếng Việt", Vietnamese}
            };

            #endregion

            #region Reading modes

            public const int DayReadingMode = 0;
            public const int NightReadingMode = 1;

            #endregion
        }
    }
}
