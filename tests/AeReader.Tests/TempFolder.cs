using System;
using System.IO;
using CapstoneProjectAEReader.Common.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AeReader.Tests
{
    /// <summary>
    /// Runs each test in a new current folder holding AeReaderData, as the program makes it at start.
    /// </summary>
    public abstract class TempFolder : IDisposable
    {
        private readonly string _previous = Environment.CurrentDirectory;

        protected TempFolder()
        {
            Folder = Path.Combine(Path.GetTempPath(), "AeReaderTest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
            Utilities.BuildDirectoryStructure();
        }

        protected string Folder { get; private set; }

        public void Dispose()
        {
            Environment.CurrentDirectory = _previous;
            Directory.Delete(Folder, true);
        }
    }
}
