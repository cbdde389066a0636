using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Telrilin.DesktopManager.Framework.Util
{
    /// <summary>
    /// Thumbnails for the photo, video and contact lists.
    /// </summary>
    public class ImageUtil
    {
        /// <summary>
        /// Reads the picture at path and makes its thumbnail; null when the file cannot be read as
        /// a picture.
        /// </summary>
        public static Image MakePic(string path, int width, int height, string color)
        {
            using (Image image = ImageFromFile(path))
            {
                return MakePic(image, width, height, color);
            }
        }

        /// <summary>
        /// A new width x height picture filled with color (HTML form, such as "#FFFFFF") with the
        /// image centred on it, shrunk to fit and keeping its proportions; a smaller image is not
        /// enlarged. The source image is left as it is. Null when image is null or cannot be
        /// drawn.
        /// </summary>
        public static Image MakePic(Image image, int width, int height, string color)
        {
            if (image == null || width <= 0 || height <= 0)
            {
                return null;
            }
            Bitmap thumbnail = null;
            try
            {
                double scale = Math.Min(1.0, Math.Min((double)width / image.Width, (double)height / image.Height));
                int w = Math.Max(1, (int)Math.Round(image.Width * scale));
                int h = Math.Max(1, (int)Math.Round(image.Height * scale));

                thumbnail = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(thumbnail))
                {
                    g.Clear(ColorTranslator.FromHtml(color));
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.DrawImage(image, new Rectangle((width - w) / 2, (height - h) / 2, w, h));
                }
                return thumbnail;
            }
            catch
            {
                if (thumbnail != null)
                {
                    thumbnail.Dispose();
                }
                return null;
            }
        }

        /// <summary>
        /// Reads a picture into memory without keeping the file open or locked, so the file can
        /// be replaced or deleted while the picture is shown. Null when the file is missing or is
        /// not a picture.
        /// </summary>
        public static Image ImageFromFile(string path)
        {
            try
            {
                byte[] bytes = File.ReadAllBytes(path);
                using (MemoryStream stream = new MemoryStream(bytes))
                using (Image image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
