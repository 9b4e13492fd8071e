/*
 * Makes a fixed-size thumbnail from an image file and saves it in the source image's format.
 */
using System.Drawing;

namespace Solsabex.Common
{
    /// <summary>
    /// 上传图片处理
    /// </summary>
    public class UploadImages
    {
        /// <summary>
        /// 生成缩略图：mode为Cut时裁去超出比例的部分后缩放，否则直接缩放到指定大小
        /// </summary>
        public static void MakeThumbnail(string originalImagePath, string thumbnailPath, int width, int height, string mode)
        {
            using (Image original = Image.FromFile(originalImagePath))
            using (Bitmap thumbnail = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(thumbnail))
            {
                Rectangle source = new Rectangle(0, 0, original.Width, original.Height);
                if (mode == "Cut")
                {
                    // Cut mode crops the relatively wider dimension, centred, to the target aspect
                    // ratio. For example, a 400x200 source for a 100x100 target has ratio 2 > 1,
                    // so the source rectangle becomes 200 wide starting at x=100.
                    if ((double)original.Width / original.Height > (double)width / height)
                    {
                        source.Width = original.Height * width / height;
                        source.X = (original.Width - source.Width) / 2;
                    }
                    else
                    {
                        source.Height = original.Width * height / width;
                        source.Y = (original.Height - source.Height) / 2;
                    }
                }
                // Without Cut, the whole source is stretched to width x height, so a different
                // aspect ratio distorts the image.
                g.DrawImage(original, new Rectangle(0, 0, width, height), source, GraphicsUnit.Pixel);
                thumbnail.Save(thumbnailPath, original.RawFormat);
            }
        }
    }
}
