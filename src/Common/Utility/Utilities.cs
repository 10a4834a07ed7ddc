using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace CapstoneProjectAEReader.Common.Utility
{
    /// <summary>
    /// Helpers the screens share: folders and files, the reader plug-ins and the message boxes.
    /// </summary>
    public static class Utilities
    {
        #region Constants

        private const string ApplicationTitle = "AeReader";
        private const string DataFolder = "AeReaderData";
        private static readonly Random Random = new Random();

        #endregion

        #region Files

        /// <summary>
        /// Creates AeReaderData with its Books and Temp folders in the current folder.
        /// </summary>
        public static void BuildDirectoryStructure()
        {
            Directory.CreateDirectory(Path.Combine(DataFolder, "Books"));
            Directory.CreateDirectory(Path.Combine(DataFolder, "Temp"));
        }

        public static bool CheckFileExist(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Copies a file over any file at the destination; a file copied onto itself stays as it is.
        /// </summary>
        public static void CopyFile(string source, string destination)
        {
            if (!Path.GetFullPath(source).Equals(Path.GetFullPath(destination), StringComparison.OrdinalIgnoreCase))
            {
                File.Copy(source, destination, true);
            }
        }

        /// <summary>
        /// The folder that holds the program.
        /// </summary>
        public static string GetCurrentLocation()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }

        #endregion

        #region Reader plug-ins

        /// <summary>
        /// Reads Controllers/Mapping.xml: each Controller element maps a file extension, with its
        /// dot, to the plug-in assembly's path relative to the program's folder.
        /// </summary>
        public static Dictionary<string, string> LoadXml(string path)
        {
            return XDocument.Load(path).Root.Elements("Controller")
                .ToDictionary(e => (string)e.Attribute("extension"), e => (string)e.Attribute("path"));
        }

        /// <summary>
        /// Creates the plug-in of the given type for a book file.
        /// </summary>
        public static object GetReadingController(Type type, string fileName)
        {
            return Activator.CreateInstance(type, fileName);
        }

        #endregion

        #region Text

        /// <summary>
        /// A name of eight random letters, fit to name a control.
        /// </summary>
        public static string GenerateRandomString()
        {
            lock (Random)
            {
                return new string(Enumerable.Range(0, 8).Select(i => (char)('a' + Random.Next(26))).ToArray());
            }
        }

        /// <summary>
        /// The group names joined by commas.
        /// </summary>
        public static string ReturnGroupInText(List<string> groups)
        {
            return string.Join(",", groups);
        }

        #endregion

        #region Message boxes

        public static MessageBoxResult ShowConfirmationMesBox(string message)
        {
            return MessageBox.Show(message, ApplicationTitle, MessageBoxButton.OKCancel, MessageBoxImage.Question);
        }

        public static void ShowWarningMesbox(string message)
        {
            MessageBox.Show(message, ApplicationTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static void ShowErrorMesBox(string message)
        {
            MessageBox.Show(message, ApplicationTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void ShowSuccessfulMesbox(string message)
        {
            MessageBox.Show(message, ApplicationTitle, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        #endregion
    }
}
