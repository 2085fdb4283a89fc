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

            // The first run is the 1-module guard bar.
            string actual = "";
            foreach (int run in BarcodeImage.Runs(bmp, 30))
            {
                actual += run / 3;
            }
            Assert.Equal(expected, actual);
        }
    }
}
