using System.Drawing;
using ZXing;

namespace MILELOR.Common
{
    public class QRCodeHelper
    {
        /// <summary>
        /// The text of the QR code in the image file, "" where none is found.
        /// </summary>
        public string DecoderWithZxing(string path)
        {
            var reader = new BarcodeReader();
            reader.Options.PossibleFormats = new[] { BarcodeFormat.QR_CODE };
            reader.Options.TryHarder = true;
            using (var bitmap = new Bitmap(path))
            {
                Result result = reader.Decode(bitmap);
                return result == null ? string.Empty : result.Text;
            }
        }

        public string Decoder(string path)
        {
            return DecoderWithZxing(path);
        }
    }
}
