/*
 * Scales a bitmap to exactly the given width and height with high-quality bicubic interpolation,
 * so aspect ratio is not kept; the new bitmap belongs to the caller.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Hiwitt.Utilities {
    public static class ImageHelper {
        public static Bitmap ResizeImage(Bitmap image, int width, int height) {
            Bitmap resized = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(resized)) {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, width, height);
            }
            return resized;
        }
    }
}
