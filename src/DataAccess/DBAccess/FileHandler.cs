using System.IO;
using System.Xml.Serialization;

namespace CapstoneProjectAEReader.DataAccess.DBAccess
{
    /// <summary>
    /// Reads and writes the data file, which holds the whole DTO as XML.
    /// </summary>
    public class FileHandler
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(DTO));

        public DTO ReadFile(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (DTO)Serializer.Deserialize(stream);
            }
        }

        public void WriteFile(DTO dto, string path)
        {
            using (var stream = File.Create(path))
            {
                Serializer.Serialize(stream, dto);
            }
        }
    }
}
