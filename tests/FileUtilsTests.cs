/*
 * Each test builds its input in code, so the expected output is known exactly: ciphertext from
 * .NET DES, a docx from NPOI, and a WAV written byte by byte. Files go to the temp folder under
 * GUID names, and none of these tests needs the backend.
 */
using NPOI.XWPF.UserModel;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using zenmevik.Utils;

namespace zenmevik.Tests
{
    /// <summary>DesUtil, ReadDocxUtil and MediaInfo on input made here.</summary>
    public class FileUtilsTests
    {
        [Fact]
        public void DesUtil_DecryptsTheAgreedScheme()
        {
            byte[] key = Encoding.UTF8.GetBytes("YOUR_KEY");
            using var des = DES.Create();
            byte[] plain = Encoding.UTF8.GetBytes("{\"status\":\"2\",\"result\":\"文字\"}");
            // The key bytes double as the IV, with .NET's default DES mode and padding (CBC,
            // PKCS7), and the result is Base64. This is the scheme Decrypt has to undo.
            string cipher = Convert.ToBase64String(des.CreateEncryptor(key, key).TransformFinalBlock(plain, 0, plain.Length));

            Assert.Equal("{\"status\":\"2\",\"result\":\"文字\"}", DesUtil.Decrypt(cipher, "YOUR_KEY"));
        }

        [Fact]
        public void ReadDocxUtil_ReadsTheParagraphs()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".docx");
            var doc = new XWPFDocument();
            // Two paragraphs of one run each, so the test shows that text from both paragraphs is
            // read, not just the first.
            doc.CreateParagraph().CreateRun().SetText("第一段");
            doc.CreateParagraph().CreateRun().SetText("second");
            using (var stream = File.Create(path))
            {
                doc.Write(stream);
            }

            string text = ReadDocxUtil.ReadFileContentDoc(path);
            Assert.Contains("第一段", text);
            Assert.Contains("second", text);
        }

        [Fact]
        public void MediaInfo_SizeInMbAndTimeInSeconds()
        {
            // 3 s of 8 kHz, 8-bit mono silence: a 24 000-byte WAV.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
            int data = 24000;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // RIFF size is 36 plus the data length. The 16-byte format chunk holds PCM (1),
                // one channel, 8000 Hz, a byte rate of 8000, block align 1 and 8 bits per sample.
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + data); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(data); w.Write(new byte[data]);
            }

            // The file is 24 044 bytes, about 0.023 MB, yet the size reads 1, so a file under a
            // megabyte still counts as 1. The 24 000 data bytes at 8000 bytes per second give 3
            // seconds.
            Assert.Equal(1, MediaInfo.GetMediaSize(path));
            Assert.Equal(3, MediaInfo.GetVideoTime(path));
        }
    }
}
