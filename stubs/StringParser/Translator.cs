// Plain stand-in for the online translation service, which cannot be reached here. It does not
// translate: the result is the source text marked with the target language.
namespace StringParser
{
    public class Translator
    {
        public string SourceLanguage { get; set; }

        public string TargetLanguage { get; set; }

        public string SourceText { get; set; }

        public string Translation { get; private set; }

        /// <summary>
        /// Fills Translation from SourceText and TargetLanguage.
        /// </summary>
        public void Translate()
        {
            Translation = string.Format("[{0}] {1}", TargetLanguage, SourceText);
        }
    }
}
