/*
 * Turns a GDI+ Bitmap into a frozen WPF BitmapSource by locking its pixels, handing them to WPF
 * and unlocking them again.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ElmeBex.UI.Tools
{
    public class FHBitmapToImageSourceConverter
    {
        /// <summary>
        /// Copies the pixels as 32-bit BGRA, so transparent areas stay transparent in WPF.
        /// </summary>
        public static BitmapSource BitmapToBitmapSource(Bitmap inBitmap)
        {
            Rectangle rect = new Rectangle(0, 0, inBitmap.Width, inBitmap.Height);
            // Asking for Format32bppArgb converts any source format, so the locked buffer's byte
            // order matches Bgra32.
            BitmapData data = inBitmap.LockBits(rect, ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            try
            {
                // The buffer size is Stride times Height, e.g. a 100-pixel-wide image has stride
                // 400.
                BitmapSource result = BitmapSource.Create(data.Width, data.Height, inBitmap.HorizontalResolution, inBitmap.VerticalResolution,
                    PixelFormats.Bgra32, null, data.Scan0, data.Stride * data.Height, data.Stride);
                // A frozen image is read-only and can be used from other threads.
                result.Freeze();
                return result;
            }
            finally
            {
                inBitmap.UnlockBits(data);
            }
        }
    }
}
