using System.Collections.Generic;
using System.Drawing;
using Net.DrameVex;
using Net.DrameVex.Barcode;
using Xunit;
using ZXing;

namespace Fenvibex.Tests
{
    /// <summary>
    /// GS1 DataBar Expanded and Limited as drawn by the control.
    /// </summary>
    public class GS1DatabarTests
    {
        private static Bitmap draw(Barcodes.BarcodeEnum type, string data)
        {
            BarcodeControl control = new BarcodeControl();
            control.Size = new Size(1600, 60);
            control.BarcodeType = type;
            control.HumanText = Barcodes.YesNoEnum.No;
            // 45 twips = 3 px per module at the 96 dpi of a new Bitmap.
            control.MinBarWidth = 45;
            control.Data = data;
            return BarcodeImage.Draw(control);
        }

        [Theory]
        [InlineData("(01)98898765432106(3202)012345(15)991231")]
        [InlineData("(01)98898765432106(10)ABC123(21)xyz-9")]
        public void ExpandedReadsBack(string data)
        {
            Bitmap bmp = draw(Barcodes.BarcodeEnum.GS1DatabarExpanded, data);
            Assert.Equal(data, BarcodeImage.Decode(bmp, BarcodeFormat.RSS_EXPANDED));
        }

        [Fact]
        public void LimitedMatchesReference()
        {
            // Element widths after the leading 1-module space, from bwip-js 4.11.4
            // databarlimited for (01)15012345678907.
            string expected = "132223212111123112111121122112121123213222211";
            Bitmap bmp = draw(Barcodes.BarcodeEnum.GS1DatabarLimited, "15012345678907");

            // Runs along one row from the first dark pixel to the last; the first run is the
            // 1-module guard bar.
            List<int> runs = new List<int>();
            bool last = false;
            for (int x = 0; x < bmp.Width; x++)
            {
                bool dark = bmp.GetPixel(x, 30).GetBrightness() < 0.5f;
                if (runs.Count == 0 && !dark)
                {
                    continue;
                }
                if (runs.Count == 0 || dark != last)
                {
                    runs.Add(0);
                }
                runs[runs.Count - 1]++;
                last = dark;
            }
            if (!last)
            {
                runs.RemoveAt(runs.Count - 1);
            }
            string actual = "";
            foreach (int run in runs)
            {
                actual += run / runs[0];
            }
            Assert.Equal(expected, actual);
        }
    }
}
