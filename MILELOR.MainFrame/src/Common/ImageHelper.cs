using System;
using System.Drawing;

namespace MILELOR.Common
{
    public class ImageHelper
    {
        /// <summary>
        /// Cuts the image down to its dark content (the QR code), keeping a white margin of an
        /// eighth of its size around it that the decoder needs to find the code. An image with
        /// no dark content comes back whole.
        /// </summary>
        public Bitmap CropImage(Bitmap source)
        {
            int left = source.Width, top = source.Height, right = -1, bottom = -1;
            for (int y = 0; y < source.Height; y++)
            {
                for (int x = 0; x < source.Width; x++)
                {
                    if (source.GetPixel(x, y).GetBrightness() < 0.5f)
                    {
                        left = Math.Min(left, x);
                        right = Math.Max(right, x);
                        top = Math.Min(top, y);
                        bottom = Math.Max(bottom, y);
                    }
                }
            }
            if (right < 0)
            {
                return (Bitmap)source.Clone();
            }
            int margin = Math.Max(right - left, bottom - top) / 8 + 1;
            Rectangle rectangle = Rectangle.FromLTRB(Math.Max(0, left - margin), Math.Max(0, top - margin),
                Math.Min(source.Width, right + 1 + margin), Math.Min(source.Height, bottom + 1 + margin));
            return source.Clone(rectangle, source.PixelFormat);
        }
    }
}
