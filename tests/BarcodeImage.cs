using System.Drawing;
using System.IO;
using Net.DrameVex;
using ZXing;

namespace Fenvibex.Tests
{
    /// <summary>
    /// Renders a control as its callers do and reads the image back.
    /// </summary>
    internal static class BarcodeImage
    {
        public static Bitmap Draw(BarcodeControl control)
        {
            return new Bitmap(new MemoryStream(control.GetPNGImage()));
        }

        /// <summary>
        /// The image with a white quiet zone on each side, decoded by ZXing; null when unread.
        /// </summary>
        public static string Decode(Bitmap bmp, BarcodeFormat format)
        {
            Bitmap framed = new Bitmap(bmp.Width + 80, bmp.Height + 20);
            using (Graphics g = Graphics.FromImage(framed))
            {
                g.Clear(Color.White);
                g.DrawImage(bmp, 40, 10, bmp.Width, bmp.Height);
            }
            BarcodeReader reader = new BarcodeReader();
            reader.Options.PossibleFormats = new[] { format };
            reader.Options.TryHarder = true;
            Result result = reader.Decode(framed);
            return result == null ? null : result.Text;
        }

        /// <summary>
        /// The widths of the dark and light runs along row y, from the first dark pixel to the
        /// last, dark first.
        /// </summary>
        public static int[] Runs(Bitmap bmp, int y)
        {
            var runs = new System.Collections.Generic.List<int>();
            bool? last = null;
            for (int x = 0; x < bmp.Width; x++)
            {
                bool dark = bmp.GetPixel(x, y).GetBrightness() < 0.5f;
                if (last == null && !dark)
                    continue;
                if (dark == last)
                    runs[runs.Count - 1]++;
                else
                    runs.Add(1);
                last = dark;
            }
            if (last == false)
                runs.RemoveAt(runs.Count - 1);
            return runs.ToArray();
        }
    }
}
