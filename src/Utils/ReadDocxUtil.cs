using NPOI.XWPF.Extractor;
using NPOI.XWPF.UserModel;
using System.IO;

namespace zenmevik.Utils
{
    public static class ReadDocxUtil
    {
        /// <summary>The text of a .docx file (paragraphs and tables), read with NPOI.</summary>
        public static string ReadFileContentDoc(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                var document = new XWPFDocument(stream);
                return new XWPFWordExtractor(document).Text;
            }
        }
    }
}
