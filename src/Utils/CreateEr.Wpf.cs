using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QRCoder;

namespace zenmevik.Utils
{
    /// <summary>
    /// QR codes for the pay page.
    /// </summary>
    public class CreateEr
    {
        /// <summary>
        /// The QR code of the text (the pay URL) as an image.
        /// </summary>
        public static ImageSource Create(string text)
        {
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q))
            using (MemoryStream stream = new MemoryStream(new PngByteQRCode(data).GetGraphic(10)))
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}
