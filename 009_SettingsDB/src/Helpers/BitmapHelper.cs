using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace SettingsDB.Helpers
{
    public class BitmapHelper
    {
        /// <summary>
        /// Returns null for a null or empty string; any other input that is not valid Base64 makes
        /// Convert.FromBase64String throw a FormatException.
        /// </summary>
        public static Bitmap Base64ToBitmap(string base64String)
        {
            if (string.IsNullOrEmpty(base64String))
                return null;
            byte[] imageBytes = Convert.FromBase64String(base64String);
            MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);
            Bitmap image;
            using (Bitmap decoded = new Bitmap(ms))
                image = new Bitmap(decoded);
            // The GDI+ documentation requires the stream to stay open for the bitmap's lifetime,
            // so the returned bitmap is a copy that no longer depends on the stream.
            ms.Close();
            return image;
        }

        /// <summary>
        /// A null image gives an empty string, which Base64ToBitmap turns back into null.
        /// </summary>
        public static String BitmapToBase64(Bitmap image)
        {
            if(image == null)
                return "";

            MemoryStream ms = new MemoryStream();

            // JPEG is lossy and has no alpha channel, so a round trip through Base64ToBitmap does
            // not give back the same pixels or transparency.
            image.Save(ms, ImageFormat.Jpeg);
            Byte[] bitmapData = ms.ToArray();
            string base64 = Convert.ToBase64String(bitmapData);
            ms.Close();
            return base64;
        }

    }
}
