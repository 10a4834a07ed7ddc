// Plain stand-in for the online storage service and its sign-in, which cannot be reached here.
// Files are kept in a folder on this machine: the one named by the environment variable
// AEREADER_STORAGE, else AeReaderStorage under the user's application data. Any non-empty
// authorisation code signs in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace OnlineStorage
{
    public class StorageClient
    {
        public const string FolderVariable = "AEREADER_STORAGE";

        private bool _signedIn;

        /// <summary>
        /// The folder that holds the stored files.
        /// </summary>
        public string Folder
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(FolderVariable);
                return string.IsNullOrEmpty(folder)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AeReaderStorage")
                    : folder;
            }
        }

        /// <summary>
        /// Signs in with an authorisation code; an empty code is refused.
        /// </summary>
        public bool SignIn(string authCode)
        {
            _signedIn = !string.IsNullOrEmpty(authCode);
            return _signedIn;
        }

        /// <summary>
        /// Stores a local file under a name such as "Books/Title.pdf".
        /// </summary>
        public void Upload(string localPath, string remoteName)
        {
            var target = RemotePath(remoteName);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(localPath, target, true);
        }

        /// <summary>
        /// Writes a stored file to a local path.
        /// </summary>
        public void Download(string remoteName, string localPath)
        {
            var source = RemotePath(remoteName);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(localPath)));
            File.Copy(source, localPath, true);
        }

        /// <summary>
        /// The names of the files stored in a remote folder, such as "Books".
        /// </summary>
        public List<string> GetFileNames(string remoteFolder)
        {
            var folder = RemotePath(remoteFolder);
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }
            return Directory.GetFiles(folder).Select(Path.GetFileName).ToList();
        }

        private string RemotePath(string remoteName)
        {
            if (!_signedIn)
            {
                throw new UnauthorizedAccessException("Not signed in.");
            }
            return Path.Combine(Folder, remoteName.Replace('/', Path.DirectorySeparatorChar));
        }
    }
}
