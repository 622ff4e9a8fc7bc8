/*
 * Turns a GDI+ Bitmap into a WPF BitmapSource scaled to a size-by-size square, e.g. 32 gives 32 by
 * 32 whatever the source shape.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Aura.Util
{
    public static class BitmapConverter
    {
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(System.IntPtr hObject);

        public static BitmapSource BitmapToBitmapSource(Bitmap bitmap, int size)
        {
            // GetHbitmap creates a GDI object the caller owns; the finally block frees it even
            // when the conversion throws.
            var handle = bitmap.GetHbitmap();
            try
            {
                return Imaging.CreateBitmapSourceFromHBitmap(handle, System.IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(size, size));
            }
            finally
            {
                DeleteObject(handle);
            }
        }
    }
}
