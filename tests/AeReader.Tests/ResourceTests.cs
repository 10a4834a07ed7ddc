/*
 * Checks the English and Vietnamese texts the screens use. One test scans the C# files under src
 * for every key passed to GetResourceContent and requires both cultures to have text for each. The
 * other test switches ResourceReader's language and reads captions back. The chosen language stays
 * set between calls, so that test restores English when it ends.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using CapstoneProjectAEReader.Common.Utility;
using Xunit;
using ResourceReader = CapstoneProjectAEReader.Common.Utility.ResourceReader;

namespace AeReader.Tests
{
    public class ResourceTests
    {
        /// <summary>
        /// Reads the resources directly from the assembly that holds ResourceReader, whatever
        /// culture ResourceReader has set.
        /// </summary>
        private static readonly ResourceManager Resources =
            new ResourceManager("CapstoneProjectAEReader.Properties.Resources", typeof(ResourceReader).Assembly);

        /// <summary>
        /// Every key the screens pass to ResourceReader: the string constants they name in its calls.
        /// </summary>
        private static string[] KeysTheCodeNames()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test output folder until a parent holds src/AeReader.csproj.
            while (!File.Exists(Path.Combine(folder.FullName, "src", "AeReader.csproj")))
            {
                folder = folder.Parent;
            }
            return Directory.GetFiles(Path.Combine(folder.FullName, "src"), "*.cs", SearchOption.AllDirectories)
                .Select(File.ReadAllText)
                .SelectMany(code =>
                {
                    // A key is found only when it is passed as a named string constant declared in
                    // the same file, because the dictionary is built per file.
                    var constants = Regex.Matches(code, @"const string (\w+)\s*=\s*""([^""]*)""").Cast<Match>()
                        .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
                    return Regex.Matches(code, @"GetResourceContent\((\w+)\)").Cast<Match>()
                        .Select(m => constants[m.Groups[1].Value]);
                })
                .Distinct().ToArray();
        }

        [Fact]
        public void EveryKeyTheCodeNamesHasEnglishAndVietnameseText()
        {
            var keys = KeysTheCodeNames();
            // A low count would mean the scan missed the calls, and an empty key list would pass
            // the check below with nothing tested.
            Assert.True(keys.Length > 100);
            // tryParents is false, so the invariant set (English) and the vi set are each read
            // alone with no fallback, and a key missing from vi shows up as missing.
            var english = Resources.GetResourceSet(CultureInfo.InvariantCulture, true, false);
            var vietnamese = Resources.GetResourceSet(new CultureInfo("vi"), true, false);
            var missing = keys.Where(key => string.IsNullOrEmpty(english.GetString(key)) || string.IsNullOrEmpty(vietnamese.GetString(key)));
            Assert.Equal(new string[0], missing);
        }

        [Fact]
        public void InitializeSwitchesTheLanguageOfEveryCaption()
        {
            try
            {
                ResourceReader.Initialize(Constants.SettingSupporter.SupportedLanguages["Tiếng Việt"]);
                Assert.Equal("Thư viện", ResourceReader.GetResourceContent("ebookTab"));
                Assert.Equal("Đang mở Dune...", string.Format(ResourceReader.GetResourceContent("statusOpenind"), "Dune"));
                ResourceReader.Initialize(Constants.SettingSupporter.SupportedLanguages["English"]);
                Assert.Equal("Library", ResourceReader.GetResourceContent("ebookTab"));
            }
            finally
            {
                // Puts English back for the tests that run after this one.
                ResourceReader.Initialize(Constants.SettingSupporter.English);
            }
        }
    }
}
