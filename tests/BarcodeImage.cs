using System.Drawing;
using System.IO;
using Net.DrameVex;
using ZXing;

// Mono's libgdiplus and its text layout are not safe across threads, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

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
        /// The image as SaveBarcodeAsImage writes it, read back from the file.
        /// </summary>
        public static Bitmap Saved(BarcodeControl control)
        {
            string file = Path.GetTempFileName();
            control.SaveBarcodeAsImage(file, System.Drawing.Imaging.ImageFormat.Png);
            Bitmap bmp = new Bitmap(new MemoryStream(File.ReadAllBytes(file)));
            File.Delete(file);
            return bmp;
        }

        /// <summary>
        /// Row y as modules of px pixels, 'b' dark and 'w' light, from the first dark module to
        /// the last.
        /// </summary>
        public static string Modules(Bitmap bmp, int y, int px)
        {
            string modules = "";
            int[] runs = Runs(bmp, y);
            for (int i = 0; i < runs.Length; i++)
                modules += new string(i % 2 == 0 ? 'b' : 'w', (runs[i] + px / 2) / px);
            return modules;
        }

        /// <summary>
        /// An encoder's pattern as modules in the same form: 'b'/'w' stay, 'A'-'I' and 'a'-'i' are
        /// dark and light elements of 1 to 9 modules, and with narrowWide 't' and 'w' are narrow
        /// (1) and wide (3) elements alternating from dark.
        /// </summary>
        public static string Modules(string pattern, bool narrowWide)
        {
            string modules = "";
            bool widths = pattern.IndexOfAny("ABCDEFGHI".ToCharArray()) >= 0;
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (narrowWide)
                    modules += new string(i % 2 == 0 ? 'b' : 'w', c == 'w' ? 3 : 1);
                else if (widths && c >= 'A' && c <= 'I')
                    modules += new string('b', c - 'A' + 1);
                else if (widths && c >= 'a' && c <= 'i')
                    modules += new string('w', c - 'a' + 1);
                else
                    modules += c;
            }
            return modules.Trim('w');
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
            reader.Options.UseCode39ExtendedMode = true;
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
